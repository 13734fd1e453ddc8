/*
 * Drives the camera editor from the main window's IP cameras menu and checks what its video test
 * shows. TestVideo answers the start screen with a new MICROS project, presses New in the camera
 * list and fills the URL, mode and login through Type. It then presses Test video and hands the
 * viewer window to each test's check. WaitFor pumps the message loop so the viewer can fetch
 * frames while a check waits. The door-phone test presses OK instead and reads the table entries
 * the editor stored, after the room picker has checked a room.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft;
using NBTTABLE;
using be.cyladex.prosoft.forms;
using Xunit;

namespace Tests.Configuration
{
    /// <summary>
    /// The IP camera / door phone editor (FormIPCamera) from the main window's IP cameras list,
    /// and its video test (be.cyladex.mjpg.Camera) against the stand-in camera.
    /// </summary>
    public class IPCameraTests
    {
        /// <summary>
        /// Opens the IP cameras list of a new MICROS configuration, presses New and fills the
        /// camera's video settings as a user types them, then presses Test video; the viewer goes
        /// to inViewer, and the editor is cancelled.
        /// </summary>
        private static void TestVideo(string url, bool stream, string user, string password, Action<Form, ProgramRun> inViewer)
        {
            // The main-window step only opens the camera list; everything after that happens in
            // the handlers registered below, as the windows appear: start screen, list, editor,
            // viewer.
            ProgramRun.Run(new string[0], (main, run) =>
            {
                ((ToolStripMenuItem)typeof(FormMain).GetField("iPCamerasToolStripMenuItem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main)).PerformClick();
            }, run =>
            {
                run.On<FormOpen>(open => ProgramRun.Find<Button>(open, "btnNewMicros").PerformClick());
                run.On<FormList>(list =>
                {
                    // finally closes the list whether or not pressing New throws, so the list
                    // never stays open past its handler.
                    try { ProgramRun.Find<Button>(list, "btnNew").PerformClick(); }
                    finally { list.Close(); }
                });
                run.On<FormIPCamera>(editor =>
                {
                    Type(editor, "txbUrl", url);
                    // A true stream picks the server-streaming button, otherwise the still-image
                    // one; focus comes before Checked, the same order Type uses for text boxes.
                    RadioButton mode = ProgramRun.Find<RadioButton>(editor, stream ? "rdbServerStreaming" : "rdbStillImage");
                    mode.Focus();
                    mode.Checked = true;
                    Type(editor, "txbUserName", user);
                    Type(editor, "txbPassword", password);
                    // Test video is pressed while the fields are filled but unsaved, so the viewer
                    // works from these settings; Cancel only follows after that.
                    ProgramRun.Find<Button>(editor, "btnTestVideo").PerformClick();
                    ProgramRun.Find<OKCancelPanel>(editor, "okCancelPanel1").CancelButton.PerformClick();
                });
                run.On<be.cyladex.mjpg.Camera>(viewer =>
                {
                    // The viewer is closed even when the check's assertions throw.
                    try { inViewer(viewer, run); }
                    finally { viewer.Close(); }
                });
            });
        }

        /// <summary>
        /// Finds the box by name through ProgramRun.Find, focuses it, then sets the whole Text at
        /// once rather than key by key.
        /// </summary>
        private static void Type(Form form, string box, string text)
        {
            TextBox textBox = ProgramRun.Find<TextBox>(form, box);
            textBox.Focus();
            textBox.Text = text;
        }

        /// <summary>Lets the viewer run until the condition holds, at most 20 s.</summary>
        private static bool WaitFor(Func<bool> condition)
        {
            // Polls the condition every 20 ms while DoEvents pumps window messages, so the
            // viewer's own updates can run on this thread; stops once 20 seconds have passed.
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.Elapsed < TimeSpan.FromSeconds(20))
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // The condition is checked once more after the loop, so a result that arrives during
            // the last sleep still counts; false means the time ran out.
            return condition();
        }

        [Theory]
        [InlineData("/snapshot.jpg", false)]
        [InlineData("/video.mjpg", true)]
        public void TestVideoShowsTheCamerasPicturesWithTheLogin(string path, bool stream)
        {
            using (var camera = new CameraStandIn("door", "s3cret"))
            {
                int pictures = 0;
                // pictures counts the runs of the viewer check, so the later assertion of 1 proves
                // the viewer opened exactly once.
                TestVideo("127.0.0.1:" + camera.Port + path, stream, "door", "s3cret", (viewer, run) =>
                {
                    PictureBox picture = ProgramRun.Find<PictureBox>(viewer, "picCamera");
                    // first keeps the first image the box showed; the wait ends only when a
                    // different image object has taken its place, and on a timeout the status text
                    // becomes the failure message.
                    Image first = null;
                    // The frames are numbered: a second one replaces the first.
                    Assert.True(WaitFor(() => (first = first ?? picture.Image) != null && picture.Image != first), ProgramRun.Find<Label>(viewer, "lblStatus").Text);
                    // The image width and the status label must both report the 320 x 240 frame
                    // size.
                    Assert.Equal(320, picture.Image.Width);
                    Assert.Equal("320 x 240", ProgramRun.Find<Label>(viewer, "lblStatus").Text);
                    pictures++;
                });
                Assert.Equal(1, pictures);
            }
        }

        [Fact]
        public void TestVideoWithAWrongPasswordShowsTheRefusal()
        {
            using (var camera = new CameraStandIn("door", "s3cret"))
            {
                // With the wrong password on a still-image URL, the wait succeeds once the status
                // text mentions 401, and the picture box must still have no image.
                TestVideo("http://127.0.0.1:" + camera.Port + "/snapshot.jpg", false, "door", "wrong", (viewer, run) =>
                {
                    Label status = ProgramRun.Find<Label>(viewer, "lblStatus");
                    Assert.True(WaitFor(() => status.Text.Contains("401")), status.Text);
                    Assert.Null(ProgramRun.Find<PictureBox>(viewer, "picCamera").Image);
                });
            }
        }

        [Fact]
        public void TestVideoWarnsOfAnAddressTooLongForTheScreens()
        {
            // Port 1 and a path of 201 letters give an address over the limit the warning names;
            // the check waits for a message in run.Messages, not for anything in the viewer, and
            // reads only the first one.
            TestVideo("http://127.0.0.1:1/" + new string('a', 201), false, "", "", (viewer, run) =>
            {
                Assert.True(WaitFor(() => run.Messages.Count > 0));
                Assert.Contains("address is longer than the screens can hold", run.Messages[0]);
            });
        }

        [Fact]
        public void ANewDoorPhoneIsStoredWithItsRoomsOnOk()
        {
            TTVideoDoorPhone[] stored = null;
            // Same path to the editor as TestVideo, but the editor is confirmed with OK and the
            // table is read once the menu action returns.
            ProgramRun.Run(new string[0], (main, run) =>
            {
                // A room is added under key 5 before the list opens, so the room picker lists it
                // first and the stored phone can be checked for that key.
                WorkspaceContext.Current.DoipTableManager.DoipTable.rooms.Add(5, new Room("Hall", 0, new int[0]));
                ((ToolStripMenuItem)typeof(FormMain).GetField("iPCamerasToolStripMenuItem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main)).PerformClick();
                // Read after PerformClick returns, so it holds the door phones the editor saved
                // through OK.
                stored = WorkspaceContext.Current.DoipTableManager.DoipTable.videoDoorPhones.Values.ToArray();
            }, run =>
            {
                run.On<FormOpen>(open => ProgramRun.Find<Button>(open, "btnNewMicros").PerformClick());
                run.On<FormList>(list =>
                {
                    try { ProgramRun.Find<Button>(list, "btnNew").PerformClick(); }
                    finally { list.Close(); }
                });
                run.On<FormIPCamera>(editor =>
                {
                    Type(editor, "txbName", "Front door");
                    Type(editor, "txbUrl", "http://127.0.0.1/snapshot.jpg");
                    Type(editor, "txbCallID", "12");
                    Type(editor, "txbDtmfDoor", "#1");
                    // Rooms is pressed before OK; the FormSelectRoom handler below checks the
                    // room, and that selection is what OK stores.
                    ProgramRun.Find<Button>(editor, "btnRooms").PerformClick();
                    ProgramRun.Find<OKCancelPanel>(editor, "okCancelPanel1").OKButton.PerformClick();
                });
                run.On<FormSelectRoom>(rooms =>
                {
                    CheckedListBox list = ProgramRun.Find<CheckedListBox>(rooms, "clbRooms");
                    Assert.Equal("Hall", list.Items[0].ToString());
                    list.SetItemChecked(0, true);
                    ProgramRun.Find<Button>(rooms, "btnOK").PerformClick();
                });
            });
            // Assert.Single also proves New added exactly one entry; Room must then hold only key
            // 5.
            TTVideoDoorPhone phone = Assert.Single(stored);
            Assert.Equal("Front door", phone.Name);
            Assert.Equal("http://127.0.0.1/snapshot.jpg", phone.Url);
            // The test expects both flags set for an entry filled with a call ID, a door code and
            // a URL.
            Assert.True(phone.HasPhone && phone.HasCamera);
            Assert.Equal("#1", phone.DTMFDoor);
            Assert.Equal(new[] { 5 }, phone.Room);
        }
    }
}
