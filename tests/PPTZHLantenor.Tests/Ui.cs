using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PPTZHLantenor.Tests
{
    /// <summary>Drives MainForm as a user does: shown, clicked, its modal dialogs answered.</summary>
    static class Ui
    {
        // Mono's file dialog first opens the desktop folder, and stops on a message box where there is none.
        static Ui()
        {
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
        }

        public static string Data(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name);
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "pptzh-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>Builds and shows the main window as Program.Main does, answering what its Shown asks.</summary>
        public static MainForm Start(List<string> texts = null, params Action<Form>[] answers)
        {
            MainForm form = new MainForm();
            List<string> shown = Answer(() => { form.Show(); Application.DoEvents(); }, answers);
            texts?.AddRange(shown);
            return form;
        }

        public static T Get<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>Clicks a button; each modal dialog that opens meanwhile goes, in order, to the next answer.</summary>
        public static List<string> Click(Control parent, string button, params Action<Form>[] answers)
        {
            return Answer(() => Get<Button>(parent, button).PerformClick(), answers);
        }

        /// <summary>Runs action and returns the texts of the dialogs it opened; one with no answer left is closed.</summary>
        public static List<string> Answer(Action action, params Action<Form>[] answers)
        {
            Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
            List<string> texts = new List<string>();
            HashSet<Form> seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible && !seen.Contains(f));
                    if (dialog == null) return;
                    seen.Add(dialog);
                    FieldInfo message = dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    texts.Add(message != null ? (string)message.GetValue(dialog) : dialog.Text);
                    if (queue.Count > 0) queue.Dequeue()(dialog); else dialog.Close();
                };
                timer.Start();
                action();
            }
            Assert.Empty(queue);
            return texts;
        }

        public static void Ok(Form dialog)
        {
            ((Button)dialog.AcceptButton).PerformClick();
        }

        public static void Cancel(Form dialog)
        {
            ((Button)dialog.CancelButton).PerformClick();
        }

        /// <summary>Types a path into a file dialog and accepts it, once the dialog has drawn its folder's thumbnails.</summary>
        public static Action<Form> File(string path)
        {
            return dialog =>
            {
                // Mono's file dialog deadlocks when it is closed while a thread still makes thumbnails of the folder's pictures.
                for (DateTime end = DateTime.Now.AddMilliseconds(500); DateTime.Now < end; Application.DoEvents()) System.Threading.Thread.Sleep(10);
                dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                Ok(dialog);
            };
        }

        public static Action<Form> SignIn(string account, string password)
        {
            return dialog =>
            {
                Get<TextBox>(dialog, "txtAccount").Text = account;
                Get<TextBox>(dialog, "txtPassword").Text = password;
                Ok(dialog);
            };
        }
    }
}
