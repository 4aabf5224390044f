using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Tests.Parts
{
    /// <summary>
    /// Answers the open/save file dialog that the code under test shows, as a user typing the
    /// file name and pressing Open/Save would (Mono's dialogs are managed forms).
    /// </summary>
    static class FileDialogs
    {
        public static void Answer(string path, Action action)
        {
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        var all = All(f).ToList();
                        var name = all.OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                        var ok = all.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Open" || b.Text.Replace("&", "") == "Save");
                        if (name == null || ok == null)
                        {
                            f.Close();          // anything else (a message box) is dismissed
                            continue;
                        }
                        name.Text = path;
                        ok.PerformClick();
                    }
                };
                timer.Start();
                action();
            }
        }

        static IEnumerable<Control> All(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control x in All(child)) yield return x;
            }
        }
    }
}
