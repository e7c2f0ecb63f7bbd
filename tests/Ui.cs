/*
 * Drives Form1 from a test on a dedicated STA thread. Run deletes the database, builds and shows
 * the form so its Load runs, pumps messages, then hands the Ui to the scenario. A timer on the
 * same thread closes any message box every 50 ms, so dialogs raised during Load or a click cannot
 * block the run. Get, Call and Click reach Form1's private members by reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Diabetes_Management_APP;

namespace Tests
{
    /// <summary>
    /// Runs a scenario against Form1 as Program.cs creates it, on its own STA thread, and answers
    /// every message box it shows (Answer), keeping their texts in Messages.
    /// </summary>
    public class Ui
    {
        public Form1 Form;
        public List<string> Messages = new List<string>();
        /// <summary>
        /// Read at every tick, so a scenario can change it before triggering a box.
        /// </summary>
        public DialogResult Answer = DialogResult.Yes;

        public static string DbFile
        {
            get { return Path.Combine(Application.StartupPath, "myDB", "DMA.db"); }
        }

        /// <summary>A fresh database unless keepDb, then Form1 shown (Load runs) and the scenario.</summary>
        public static void Run(Action<Ui> scenario, bool keepDb = false)
        {
            // Skipped with keepDb, so a scenario can reuse data left by an earlier one.
            if (!keepDb && File.Exists(DbFile)) File.Delete(DbFile);
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                Ui ui = new Ui();
                // A Windows Forms timer ticks through the message loop, including the modal loop
                // of an open message box, so it can close that box on this thread.
                System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 50 };
                answer.Tick += (s, e) => ui.AnswerBoxes();
                answer.Start();
                try
                {
                    ui.Form = new Form1();
                    ui.Form.Show();
                    ui.Pump();
                    scenario(ui);
                }
                catch (Exception ex) { error = ex; }
                finally
                {
                    // Stopped before disposal so no tick fires against a disposed form.
                    answer.Stop();
                    if (ui.Form != null) ui.Form.Dispose();
                }
            });
            // Windows Forms controls and dialogs require a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            // Rethrown on the calling thread so the test framework sees the failure, with the
            // original kept as InnerException.
            if (error != null) throw new Exception(error.Message, error);
        }

        private void AnswerBoxes()
        {
            // Copied first because closing a box changes Application.OpenForms during the loop.
            foreach (Form open in new List<Form>(EnumerateForms()))
            {
                if (!open.GetType().Name.Contains("MessageBox")) continue;
                // If the box type has no such field, its window title is recorded instead.
                FieldInfo text = open.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                Messages.Add(text != null ? (string)text.GetValue(open) : open.Text);
                // Setting DialogResult ends the box's modal loop with this result.
                open.DialogResult = Answer;
            }
        }

        private static IEnumerable<Form> EnumerateForms()
        {
            foreach (Form f in Application.OpenForms) yield return f;
        }

        /// <summary>Lets queued messages and BeginInvoke calls run.</summary>
        public void Pump(int ms = 100)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            // The sleep keeps the wait from spinning; with the default 100 ms this runs about 20
            // passes.
            while (DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(5); }
        }

        public T Get<T>(string name)
        {
            return (T)Field(name).GetValue(Form);
        }

        /// <summary>Calls a Form1 method by name, as its control or caller does.</summary>
        public object Call(string name, params object[] args)
        {
            foreach (MethodInfo m in typeof(Form1).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
            {
                // Matches on name and parameter count only, not parameter types.
                if (m.Name == name && m.GetParameters().Length == args.Length)
                    return m.Invoke(Form, args);
            }
            throw new MissingMethodException("Form1", name);
        }

        /// <summary>Raises a control's click as a user's click does.</summary>
        public void Click(string control)
        {
            // OnClick raises the Click handlers directly, then Pump lets their queued work run.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Get<Control>(control), new object[] { EventArgs.Empty });
            Pump();
        }

        private FieldInfo Field(string name)
        {
            FieldInfo f = typeof(Form1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (f == null) throw new MissingFieldException("Form1", name);
            return f;
        }
    }
}
