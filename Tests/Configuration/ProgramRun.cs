using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using be.cyladex.prosoft;
using be.cyladex.prosoft.forms;

namespace Tests.Configuration
{
    /// <summary>
    /// Runs the configuration program as Program.Main joins it (the workspace, then
    /// FormMain.ShowForm with the arguments) on an STA thread, and drives it as a user does: the
    /// script runs on the UI thread once the main window shows, and every dialog that opens
    /// meanwhile (modal or not, message boxes too) goes to the first handler of its type, which
    /// works its controls and closes it. When the script returns the main window closes and the
    /// run ends; an exception on the UI thread fails the run.
    /// </summary>
    public sealed class ProgramRun
    {
        private readonly List<KeyValuePair<Type, Action<Form>>> mHandlers = new List<KeyValuePair<Type, Action<Form>>>();
        private readonly HashSet<Form> mHandled = new HashSet<Form>();
        private readonly List<string> mMessages = new List<string>();
        private Func<string, DialogResult> mMessageAnswer = text => DialogResult.OK;
        private bool mClosing;
        private Exception mFailure;

        /// <summary>The texts of the message boxes shown so far.</summary>
        public IReadOnlyList<string> Messages { get { return mMessages; } }

        /// <summary>Handles the next dialogs of type T (a handler stays until the run ends).</summary>
        public ProgramRun On<T>(Action<T> handle) where T : Form
        {
            mHandlers.Add(new KeyValuePair<Type, Action<Form>>(typeof(T), f => handle((T)f)));
            return this;
        }

        /// <summary>How message boxes are answered (default: OK, or Yes/No/Cancel as asked).</summary>
        public ProgramRun Answer(Func<string, DialogResult> answer)
        {
            mMessageAnswer = answer;
            return this;
        }

        public static void Run(string[] args, Action<FormMain, ProgramRun> script, Action<ProgramRun> setup = null)
        {
            var run = new ProgramRun();
            if (setup != null)
                setup(run);
            run.Start(args, script);
        }

        private void Start(string[] args, Action<FormMain, ProgramRun> script)
        {
            Exception failure = null;
            var thread = new Thread(() =>
            {
                ThreadExceptionEventHandler onError = (s, e) => { failure = failure ?? e.Exception; CloseAll(); };
                Application.ThreadException += onError;
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                // Mono posts every await continuation through one control, made on the first UI
                // thread; each run's own thread gets it, or the continuations of later runs are lost.
                var invoker = new Control();
                invoker.CreateControl();
                typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.NonPublic | BindingFlags.Static)?.SetValue(null, invoker);
                FormMain main = null;
                bool started = false;
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                EventHandler step = (s, e) =>
                {
                    HandleDialogs(main);
                    if (started || main == null || !main.Visible || InsideDialog())
                        return;
                    started = true;
                    // Mono does not tick a timer again while its tick runs, so what may open a
                    // dialog runs from the message loop instead.
                    main.BeginInvoke((Action)(() =>
                    {
                        try
                        {
                            script(main, this);
                        }
                        catch (Exception ex)
                        {
                            failure = failure ?? ex;
                        }
                        // The save question on closing is answered No.
                        mClosing = true;
                        main.Close();
                    }));
                };
                // Mono fires no tick of a timer while its last tick still runs, so the dialogs that
                // a handler or the script opens are handled by a timer of their own.
                EventHandler tick = null;
                tick = (s, e) =>
                {
                    using (var nested = new System.Windows.Forms.Timer { Interval = 100 })
                    {
                        nested.Tick += tick;
                        nested.Start();
                        step(s, e);
                    }
                };
                timer.Tick += tick;
                timer.Start();
                try
                {
                    if (WorkspaceContext.Current == null)
                        WorkspaceContext.Current = new WorkspaceContext();
                    main = new FormMain();
                    main.ShowForm(args);
                }
                catch (Exception ex)
                {
                    failure = failure ?? ex;
                }
                finally
                {
                    // The forms the program keeps hidden (and any left open) go with it.
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                        form.Dispose();
                    timer.Dispose();
                    Application.ThreadException -= onError;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(TimeSpan.FromMinutes(3)))
                throw new TimeoutException("the configuration program did not end");
            failure = failure ?? mFailure;
            if (failure != null)
                throw new Exception("the configuration program failed: " + failure.Message, failure);
        }

        private void HandleDialogs(FormMain main)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form == main || !form.Visible || mHandled.Contains(form))
                    continue;
                if (form.GetType().Name == "MessageBoxForm")
                {
                    mHandled.Add(form);
                    string text = MessageText(form);
                    mMessages.Add(text);
                    form.DialogResult = mClosing ? DialogResult.No : mMessageAnswer(text);
                    continue;
                }
                foreach (var handler in mHandlers)
                {
                    if (handler.Key.IsInstanceOfType(form))
                    {
                        mHandled.Add(form);
                        Action<Form> handle = handler.Value;
                        form.BeginInvoke((Action)(() =>
                        {
                            // Mono drops what a BeginInvoke call throws.
                            try
                            {
                                handle(form);
                            }
                            catch (Exception ex)
                            {
                                mFailure = mFailure ?? ex;
                                form.Close();
                            }
                        }));
                        break;
                    }
                }
            }
        }

        /// <summary>Whether the tick runs in the loop of a modal dialog rather than the main loop.</summary>
        private static bool InsideDialog()
        {
            return new System.Diagnostics.StackTrace().GetFrames().Any(f => f.GetMethod().Name == "ShowDialog" || f.GetMethod().Name == "Show" && f.GetMethod().DeclaringType == typeof(MessageBox));
        }

        private static string MessageText(Form box)
        {
            FieldInfo field = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return field != null ? (string)field.GetValue(box) : box.Text;
        }

        private static void CloseAll()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Close();
        }

        /// <summary>The control of a form (or user control) by its field name, as a user finds it on screen.</summary>
        public static T Find<T>(Control owner, string name) where T : Control
        {
            Control[] found = owner.Controls.Find(name, true);
            if (found.Length == 0)
                throw new InvalidOperationException(owner.GetType().Name + " has no control " + name);
            return (T)found[0];
        }
    }
}
