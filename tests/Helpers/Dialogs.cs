using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

// Dialogs.AutoClose closes every modal window, so tests that open them must not run side by side.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests.Helpers
{
    /// <summary>
    /// Closes the modal windows (message boxes, dialogs) that the code under test opens, as a user
    /// pressing OK would, and keeps their texts for the test to read.
    /// </summary>
    public static class Dialogs
    {
        public static List<string> AutoClose(Action action, DialogResult answer = DialogResult.OK)
        {
            var texts = new List<string>();
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        // Mono's message box draws its text itself, from a private field.
                        var body = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                        texts.Add(f.Text + "|" + body?.GetValue(f) + "|" + string.Join("|", AllTexts(f)));
                        f.DialogResult = answer;
                        f.Close();
                    }
                };
                timer.Start();
                action();
            }
            return texts;
        }

        static IEnumerable<string> AllTexts(Control c)
        {
            foreach (Control child in c.Controls)
            {
                if (!string.IsNullOrEmpty(child.Text)) yield return child.Text;
                foreach (string t in AllTexts(child)) yield return t;
            }
        }
    }
}
