using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests.ProjectFiles
{
    /// <summary>
    /// A fresh folder under the temp path with the program's work folder in it (the folder the
    /// writer and reader unpack to), deleted on Dispose.
    /// </summary>
    public sealed class ProjectFolder : IDisposable
    {
        public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "projectfiles-" + Guid.NewGuid().ToString("N"));

        public ProjectFolder() { Directory.CreateDirectory(Path); }

        /// <summary>A path in the folder; a work folder is simply one that does not exist yet.</summary>
        public string this[string name] => System.IO.Path.Combine(Path, name);

        public void Dispose()
        {
            try { Directory.Delete(Path, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }
    }

    /// <summary>
    /// Runs a call of the program's own code on a thread of its own, in a culture that writes
    /// numbers with a decimal comma (the program runs in its users' culture). The readers and
    /// writers show a message box where they give up; under test that would block for ever, so
    /// every form that opens meanwhile is recorded by its text and closed, and the call is given
    /// a time limit.
    /// </summary>
    static class Dialogs
    {
        private static readonly FieldInfo MessageText = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic)?
            .GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);

        public static T Run<T>(Func<T> call, List<string> shown, int seconds = 120)
        {
            T result = default(T);
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try { result = call(); }
                catch (Exception ex) { error = ex; }
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.CurrentCulture = CultureInfo.GetCultureInfo("nl-BE");
            thread.Start();
            DateTime limit = DateTime.Now.AddSeconds(seconds);
            while (!thread.Join(50))
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!form.IsHandleCreated || form.Tag as string == "closing")
                        continue;
                    form.Tag = "closing";
                    string text = MessageText != null && MessageText.DeclaringType.IsInstanceOfType(form) ? (string)MessageText.GetValue(form) : form.Text;
                    lock (shown) shown.Add(text);
                    form.BeginInvoke((Action)form.Close);
                }
                Assert.True(DateTime.Now < limit, "the call did not end; forms shown: " + string.Join(" | ", shown));
            }
            if (error != null)
                throw new Exception("the call threw", error);
            return result;
        }

        /// <summary>Runs the call and asserts that it showed no message.</summary>
        public static T Quiet<T>(Func<T> call)
        {
            List<string> shown = new List<string>();
            T result = Run(call, shown);
            Assert.True(shown.Count == 0, "messages shown: " + string.Join(" | ", shown));
            return result;
        }
    }
}
