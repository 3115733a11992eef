/*
 * Hosts the add-in on one background STA thread, and every public call marshals its work there
 * through a blocking queue and waits. Start disposes leftover forms, clears the queued answers and
 * captured state, and deletes the add-in's registry settings. It then starts the add-in and maps
 * each ribbon control id to its onAction callback in the ribbon XML. Press invokes that callback
 * by reflection. While the job shows dialogs, a 50 ms timer answers them from the queues that
 * Answer and AnswerFileDialog fill, records message box texts and cancels dialogs left open.
 * Errors gathered on the UI thread are rethrown by Press.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Office.Core;
using Microsoft.Win32;
using Xunit;
using Visio = Microsoft.Office.Interop.Visio;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ELRITRA.Tests
{
    // Starts the add-in on a stand-in Visio as the host does, presses ribbon buttons and answers
    // the dialogs the jobs show. All WinForms work runs on one UI thread that the harness owns.
    public static class Harness
    {
        /// <summary>
        /// The control handed to ribbon callbacks; only its Id is set.
        /// </summary>
        class RibbonControl : IRibbonControl { public string Id { get; set; } }
        class RibbonUI : IRibbonUI { }

        /// <summary>
        /// Reaches private fields and methods of WinForms forms and dialogs by reflection.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// Actions the UI thread runs one at a time, in the order they were added.
        /// </summary>
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        static readonly Thread ui = new Thread(Loop) { IsBackground = true };
        /// <summary>
        /// Pending answers in the order they were added. The first whose key matches a form's type
        /// name is used and removed, so two answers for one type serve two forms in turn.
        /// </summary>
        static readonly List<KeyValuePair<string, Action<Form>>> answers = new List<KeyValuePair<string, Action<Form>>>();
        /// <summary>
        /// One entry per file or folder dialog, used first in, first out; the first path is used
        /// for a folder.
        /// </summary>
        static readonly Queue<string[]> fileAnswers = new Queue<string[]>();
        /// <summary>
        /// handled marks forms already seen, so texts are recorded and default answers given only
        /// once. answered marks forms already given a queued answer.
        /// </summary>
        static readonly HashSet<Form> handled = new HashSet<Form>(), answered = new HashSet<Form>();
        /// <summary>
        /// When each still-open modal form was first left unanswered; this is the start of its 20 s
        /// limit.
        /// </summary>
        static readonly Dictionary<Form, DateTime> seen = new Dictionary<Form, DateTime>();
        /// <summary>
        /// Failures from UI event handlers, answers and timeouts, which Press turns into one
        /// exception.
        /// </summary>
        static readonly List<string> errors = new List<string>();
        /// <summary>
        /// Ribbon control id to callback method name, filled by Start; Press fails with a null
        /// reference before any Start.
        /// </summary>
        static Dictionary<string, string> actions;

        public static Ribbon1 Ribbon { get; private set; }
        public static string RibbonXml { get; private set; }
        public static List<string> Messages { get; } = new List<string>();
        /// <summary>
        /// Used for message boxes without a queued answer when the box offers it; Start resets it
        /// to OK.
        /// </summary>
        public static DialogResult MessageBoxAnswer { get; set; }

        static Harness()
        {
            // WinForms dialogs and COM need a single-threaded apartment, which must be set before
            // the thread starts.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
        }

        static void Loop()
        {
            // Collects exceptions from UI event handlers instead of letting WinForms report them
            // itself.
            Application.ThreadException += (s, e) => errors.Add(e.Exception.ToString());
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            // The loop below blocks without pumping messages, so ticks arrive only while a modal
            // dialog or DoEvents pumps. That is why the scan answers only modal forms.
            timer.Tick += (s, e) => Scan(true);
            timer.Start();
            foreach (Action a in work.GetConsumingEnumerable())
                a();
        }

        // Runs a on the UI thread and waits; its exception is thrown here.
        static void OnUi(Action a)
        {
            // Calls from an answer already run on the UI thread. Queuing them would make the
            // thread wait on itself, so they run at once.
            if (Thread.CurrentThread == ui)
            {
                a();
                return;
            }
            Exception err = null;
            var done = new ManualResetEventSlim();
            // The exception is kept for the caller's thread, and done is set even when the action
            // throws.
            work.Add(() => { try { a(); } catch (Exception e) { err = e; } done.Set(); });
            if (!done.Wait(TimeSpan.FromMinutes(3)))
                throw new TimeoutException("The UI thread is still busy after 3 minutes");
            if (err != null)
                ExceptionDispatchInfo.Capture(err is TargetInvocationException ? err.InnerException : err).Throw();
        }

        static T OnUi<T>(Func<T> f)
        {
            // r is written on the UI thread and read only after OnUi's wait has returned.
            T r = default(T);
            OnUi(() => { r = f(); });
            return r;
        }

        public static Visio.Application Start()
        {
            return OnUi(() =>
            {
                // ToArray copies the collection because disposing a form removes it from
                // OpenForms.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                    f.Dispose();
                answers.Clear(); fileAnswers.Clear(); handled.Clear(); answered.Clear(); seen.Clear(); errors.Clear(); Messages.Clear();
                MessageBoxAnswer = DialogResult.OK;
                foreach (RegistryKey hive in new[] { Registry.CurrentUser, Registry.LocalMachine })
                    try { hive.DeleteSubKeyTree(@"Software\PrileLin\ELRITRA", false); } catch (Exception) { }
                var app = new Visio.Application();
                var addIn = new ThisAddIn(app);
                addIn.Startup();
                Ribbon = (Ribbon1)addIn.CreateRibbonExtensibilityObject();
                RibbonXml = Ribbon.GetCustomUI("Microsoft.Visio.Drawing");
                Ribbon.OnRibbonLoad(new RibbonUI());
                // Only elements with an onAction attribute get an entry; ToDictionary throws if
                // two of them share an id.
                actions = XDocument.Parse(RibbonXml).Descendants().Where(e => e.Attribute("onAction") != null)
                    .ToDictionary(e => (string)e.Attribute("id"), e => (string)e.Attribute("onAction"));
                return app;
            });
        }

        public static IRibbonControl Control(string id)
        {
            return new RibbonControl { Id = id };
        }

        public static void Press(string controlId)
        {
            string callback;
            // An unknown id fails at once, before any UI work.
            if (!actions.TryGetValue(controlId, out callback))
                throw new ArgumentException("No ribbon button " + controlId);
            OnUi(() =>
            {
                Exception job = null;
                // Calls the named Ribbon1 method with a control carrying the id. Exceptions from
                // the job arrive wrapped in TargetInvocationException.
                try { typeof(Ribbon1).GetMethod(callback).Invoke(Ribbon, new object[] { Control(controlId) }); }
                catch (TargetInvocationException e) { job = e.InnerException; }
                // Answers forms the job left open without a modal loop, then lets their queued
                // handlers run.
                Scan(false);
                Application.DoEvents();
                if (errors.Count > 0)
                {
                    // Errors from the UI thread are thrown first, and the job's own exception is
                    // appended after them.
                    string m = string.Join("\n", errors) + (job == null ? "" : "\nthen: " + job);
                    errors.Clear();
                    throw new Exception(m);
                }
                if (job != null)
                    ExceptionDispatchInfo.Capture(job).Throw();
            });
        }

        // Adds a row at the end of the section and names it, with the members the add-in calls.
        public static short NamedRow(Visio.Shape s, short section, string name)
        {
            // Using the section's row count as the index appends the row; for example, an empty
            // section gets row 0.
            short r = s.AddRow(section, s.RowCount[section], 0);
            s.CellsSRC[section, r, 0].RowNameU = name;
            return r;
        }

        public static void Answer(string formTypeName, Action<Form> act)
        {
            answers.Add(new KeyValuePair<string, Action<Form>>(formTypeName, act));
        }

        public static void AnswerFileDialog(params string[] paths)
        {
            fileAnswers.Enqueue(paths);
        }

        // Answers the open forms: queued answers, message boxes and file dialogs; a modal dialog
        // left open for 20 s is cancelled and fails the press. Only modal forms while a dialog runs.
        static void Scan(bool modalOnly)
        {
            // Newest forms are handled first. ToArray is needed because answers can open or close
            // forms during the loop.
            foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().ToArray())
            {
                if (f.IsDisposed || !f.Visible || (modalOnly && !f.Modal))
                    continue;
                string type = f.GetType().Name;
                bool first = handled.Add(f);
                // A message box's text is read from a private field, only on the form's first
                // sighting.
                if (first && type == "MessageBoxForm")
                    Messages.Add((string)f.GetType().GetField("msgbox_text", Any).GetValue(f));
                // A form already answered gets -1, so further answers queued for its type wait for
                // the next such form.
                int i = answered.Contains(f) ? -1 : answers.FindIndex(a => a.Key == type);
                if (i >= 0)
                {
                    Action<Form> act = answers[i].Value;
                    answers.RemoveAt(i);
                    answered.Add(f);
                    // Run outside this tick: a timer does not tick again inside its own handler,
                    // so dialogs that the answer opens could not be answered.
                    Action run = () =>
                    {
                        try { act(f); }
                        catch (Exception e) { errors.Add("Answer to " + type + " failed: " + e); if (f.Modal) f.DialogResult = DialogResult.Cancel; }
                    };
                    // Without a tick, as when called from Press, the answer runs at once.
                    if (modalOnly) f.BeginInvoke(run); else run();
                    continue;
                }
                if (first && type == "MessageBoxForm")
                {
                    // Parses the offered buttons from the private buttons value, "OK" or each
                    // capitalised word; for example, "YesNo" gives Yes and No.
                    var buttons = Regex.Matches(f.GetType().GetField("msgbox_buttons", Any).GetValue(f).ToString(), "OK|[A-Z][a-z]+")
                        .Cast<Match>().Select(m => (DialogResult)Enum.Parse(typeof(DialogResult), m.Value)).ToList();
                    // Uses the first offered button when MessageBoxAnswer is not among them, e.g.
                    // Yes on a Yes/No box while the answer is OK.
                    f.DialogResult = buttons.Contains(MessageBoxAnswer) ? MessageBoxAnswer : buttons[0];
                    continue;
                }
                // File and folder dialogs show as a DialogForm whose private owner field holds the
                // dialog component.
                object owner = type == "DialogForm" ? f.GetType().GetField("owner", Any).GetValue(f) : null;
                if (first && owner != null && fileAnswers.Count > 0)
                {
                    string[] paths = fileAnswers.Dequeue();
                    if (owner is FolderBrowserDialog)
                        ((FolderBrowserDialog)owner).SelectedPath = paths[0];
                    else
                    {
                        // Writes the queued paths into the file dialog's private name list and
                        // runs its own close step before the form returns OK.
                        typeof(FileDialog).GetField("fileNames", Any).SetValue(owner, paths);
                        typeof(FileDialog).GetMethod("CleanupOnClose", Any).Invoke(owner, null);
                    }
                    f.DialogResult = DialogResult.OK;
                    continue;
                }
                // Non-modal forms are never timed out.
                if (!f.Modal || f.IsDisposed)
                    continue;
                DateTime since;
                // The first unanswered scan records the time. A later scan after 20 s cancels the
                // form, which ends its ShowDialog and fails the press.
                if (!seen.TryGetValue(f, out since))
                    seen[f] = DateTime.Now;
                else if (DateTime.Now - since > TimeSpan.FromSeconds(20))
                {
                    errors.Add("Unanswered dialog '" + f.Text + "' (" + type + ")");
                    f.DialogResult = DialogResult.Cancel;
                }
            }
        }

        static Control Find(Form f, string name)
        {
            // Searches nested controls too; a missing name fails with the form's name.
            return f.Controls.Find(name, true).FirstOrDefault() ?? throw new ArgumentException("No control " + name + " on " + f.Name);
        }

        public static void Set(Form f, string controlName, object value)
        {
            OnUi(() =>
            {
                Control c = Find(f, controlName);
                // value must suit the control: bool for check and radio buttons, a number for
                // up-downs, and an int index for lists. Anything else, including a string for a
                // list, goes to Text.
                if (c is CheckBox) ((CheckBox)c).Checked = (bool)value;
                else if (c is RadioButton) ((RadioButton)c).Checked = (bool)value;
                else if (c is NumericUpDown) ((NumericUpDown)c).Value = Convert.ToDecimal(value);
                else if (c is ListControl && value is int) ((ListControl)c).SelectedIndex = (int)value;
                else c.Text = value.ToString();
            });
        }

        public static void Click(Form f, string buttonName)
        {
            // PerformClick runs the button's handlers on the UI thread as a real click would.
            OnUi(() => ((Button)Find(f, buttonName)).PerformClick());
        }

        public static string Output(string title = null)
        {
            return OnUi(() =>
            {
                // Takes the newest output dialog with that title, or any output dialog when title
                // is null; it returns "" when none is open.
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(o => o is OutputDialog && (title == null || o.Text == title));
                return f == null ? "" : Find(f, "richTextBox").Text;
            });
        }
    }
}
