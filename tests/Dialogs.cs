using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Weighing_System.Tests
{
    /// <summary>
    /// Plays the user at modal windows: while show runs, each window that opens is handed to
    /// answer, which fills it in, and returns the result to close it with (None leaves it open). A
    /// click that opens another modal window must be posted (BeginInvoke), as the timer that plays
    /// the user does not tick while its own handler runs. The texts of the message boxes shown are
    /// collected.
    /// </summary>
    internal static class Dialogs
    {
        public static List<string> Answer(Action show, Func<Form, DialogResult> answer)
        {
            List<string> messages = new List<string>();
            List<Form> before = Application.OpenForms.Cast<Form>().ToList();
            HashSet<Form> seen = new HashSet<Form>();
            Exception failure = null;
            using (Timer timer = new Timer { Interval = 150 })
            {
                timer.Tick += (s, e) =>
                {
                    Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !before.Contains(f));
                    if (form == null)
                        return;
                    if (IsMessageBox(form) && seen.Add(form))
                        messages.Add(MessageText(form));
                    DialogResult result;
                    try
                    {
                        result = answer(form);
                    }
                    catch (Exception ex)
                    {
                        failure = failure ?? ex;
                        result = DialogResult.Cancel;
                    }
                    if (result != DialogResult.None)
                        form.DialogResult = result;
                };
                timer.Start();
                show();
            }
            if (failure != null)
                throw new InvalidOperationException("Answering a window failed", failure);
            return messages;
        }

        /// <summary>
        /// Shows the dialog, types the texts into its controls of those names, in order, and clicks
        /// its btnOK; message boxes get messageAnswer, and the dialog is cancelled if it is still open
        /// afterwards.
        /// </summary>
        public static DialogResult Fill(Form dialog, IEnumerable<KeyValuePair<string, string>> texts, DialogResult messageAnswer, List<string> messages)
        {
            DialogResult result = DialogResult.None;
            bool filled = false;
            messages.AddRange(Answer(() => result = dialog.ShowDialog(), form =>
            {
                if (Dialogs.IsMessageBox(form))
                    return messageAnswer;
                if (filled)
                    return DialogResult.Cancel;
                filled = true;
                foreach (KeyValuePair<string, string> text in texts)
                    dialog.Controls.Find(text.Key, true)[0].Text = text.Value;
                dialog.BeginInvoke(new Action(((Button)dialog.Controls.Find("btnOK", true)[0]).PerformClick));
                return DialogResult.None;
            }));
            return result;
        }

        public static bool IsMessageBox(Form form)
        {
            return form.GetType().Name == "MessageBoxForm";
        }

        private static string MessageText(Form form)
        {
            FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return text == null ? form.Text : (string)text.GetValue(form);
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }
    }
}
