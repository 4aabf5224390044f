using System;
using System.Windows.Forms;
using TkClasses;

namespace Start
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The .NET Framework shows an exception left in an event handler and lets the user go
            // on; Mono ends Application.Run instead. The start does as the .NET Framework does.
            Application.ThreadException += (s, e) =>
            {
                if (new ThreadExceptionDialog(e.Exception).ShowDialog() == DialogResult.Abort)
                    Application.Exit();
            };

            // The language: cLanguage reads TkLanguages.Properties.Settings.NomeCultura once, at
            // its first use; Start.exe.config (App.config) gives it, and ChangeIdioma saves it.

            // Connection plug-ins, from the first existing folder of Preferencias.ligacoesPath.
            Components.LerComponentes();

            // The model first: every object and viewport belongs to TkModel.Current. Its tables
            // (profiles, materials, bolts) are built by TkModelTabelas, the class colours are
            // PartClasses' own.
            TkModel model = new TkModel();

            MainWindow form = new MainWindow();
            TkViewPort.FormPrincipal = form;
            form.LigaModelo(model);

            Application.Run(form);
        }
    }
}
