/*
 * Builds the Licence and Plug-ins menus; the MainWindow constructor calls it right after CriaMenu,
 * which has already put menuLicence on the bar, so Plug-ins is added after Licence. Every item
 * goes through Item, so the window's Executa runs after each action. The two online licence
 * submenus share MostraLicenca and CriaLicenca through the delegate types below, and each lock
 * class supplies only its own methods. The vendor items read their inputs with Pergunta and report
 * with TsShowDialog.Message.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DorviNia;
using TkClasses;

namespace Start
{
    /// <summary>
    /// The Licence menu (the token, FTP and licence-server checks with their serial-key items, the
    /// server message and the vendor's server files) and the Plug-ins menu (the connection
    /// plug-ins that Components.LerComponentes loaded, and the drawing export).
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// TsLock2.LicencaValida and TsLock3.LicencaValida are passed as this type, so they must
        /// keep this exact signature; MostraLicenca builds its text from the out values.
        /// </summary>
        delegate bool VerificaLicenca(out bool[] options, out string message, out bool ValidButExpired, out bool IsTrial);
        /// <summary>
        /// The AddNewLicense methods of both lock classes are passed as this type; CriaLicenca
        /// treats a null result as no licence made.
        /// </summary>
        delegate string NovaLicenca(string firstPart, string clientName, bool[] options, DateTime validade);

        void CriaMenuLicenca()
        {
            Item(menuLicence, "Token licence", () => TsShowDialog.Message(TsLock.LicensaValida()
                ? "The token licence is valid." : "No valid token licence.", "Token licence"));

            // The FTP and licence-server submenus hold the same four items and differ only in the
            // lock class they call.
            var ftp = Sub(menuLicence, "Online licence (FTP server)");
            Item(ftp, "Check licence", () => MostraLicenca(TsLock2.LicencaValida));
            Item(ftp, "Register serial key...", TsLock2.RegisterSerialKey);
            Item(ftp, "Deactivate", TsLock2.Deactivate);
            Item(ftp, "New licence (vendor)...", () => CriaLicenca(TsLock2.AddNewLicense));

            var bd = Sub(menuLicence, "Online licence (licence server)");
            Item(bd, "Check licence", () => MostraLicenca(TsLock3.LicencaValida));
            Item(bd, "Register serial key...", TsLock3.RegisterSerialKey);
            Item(bd, "Deactivate", TsLock3.Deactivate);
            Item(bd, "New licence (vendor)...", () => CriaLicenca(TsLock3.AddNewLicense));

            menuLicence.DropDownItems.Add(new ToolStripSeparator());
            Item(menuLicence, "Server message", ServerMessage.CheckMessage);
            Item(menuLicence, "Publish server message (vendor)...", PublicaMensagem);
            Item(menuLicence, "Server files (vendor)...", ArquivosServidor);
            Item(menuLicence, "IP address", () => TsShowDialog.Message("Internet: " + LockFileInfo.GetInternetIPAddress()
                + "\nLocal: " + LockFileInfo.GetLocalIPAddresses(), "IP address"));

            // The plug-ins found at the start; each runs as a connection on the current model.
            var plugins = Menu("Plug-ins");
            // The two lists are read in parallel: botoes[i] is the caption for the plug-in named
            // nomes[i], so both must be in the same order, and botoes must be at least as long as
            // nomes.
            List<string> nomes = Components.GetListNomes();
            List<string> botoes = Components.GetListNomesButton();
            for (int i = 0; i < nomes.Count; i++)
            {
                // Copied into a loop-local variable so each lambda captures its own name; the
                // instance is looked up by that name at click time, not when the menu is built.
                string nome = nomes[i];
                // The model field is read at click time, so after LigaModelo joins another model
                // the plug-in runs on that one.
                Item(plugins, botoes[i], () => Components.GetInstance(nome).Executa(new TkPlugin(model)));
                Item(plugins, botoes[i] + " settings...", () => Components.GetInstance(nome).CallFormPadrao());
            }
            if (nomes.Count == 0)
                plugins.DropDownItems.Add(new ToolStripMenuItem("(none in " + string.Join(", ", Preferencias.ligacoesPath) + ")") { Enabled = false });
            plugins.DropDownItems.Add(new ToolStripSeparator());
            Item(plugins, "Export drawing (DWG)", () =>
            {
                if (!GerarDwg(vp)) TsShowDialog.Message("No drawing was made.", "Export drawing");
            });
        }

        /// <summary>
        /// Example: a valid trial licence, not expired, with message "ok" gives "Licence valid
        /// (trial).\nok". An exception from the check is shown as a refusal carrying its message,
        /// so it does not leave the menu click. The options array is not shown.
        /// </summary>
        static void MostraLicenca(VerificaLicenca verifica)
        {
            string texto;
            try
            {
                bool valida = verifica(out bool[] options, out string message, out bool validButExpired, out bool isTrial);
                texto = (valida ? "Licence valid" : "Licence refused") + (isTrial ? " (trial)" : "")
                        + (validButExpired ? ", expired" : "") + "." + (message != null ? "\n" + message : "");
            }
            catch (Exception ex)
            {
                texto = "Licence refused: " + ex.Message;
            }
            TsShowDialog.Message(texto, "Licence");
        }

        static void CriaLicenca(NovaLicenca nova)
        {
            TextBox[] tb = Pergunta("New licence", "First part of the key", "Client", "Valid until (date)");
            if (tb == null) return;
            // DateTime.TryParse uses the current culture; an unreadable date stops here, before
            // the lock is called.
            if (!DateTime.TryParse(tb[2].Text, out DateTime validade))
            {
                TsShowDialog.Message("Invalid date.", "New licence");
                return;
            }
            // A new bool array holds only false values, so all five options go out switched off.
            string serialKey = nova(tb[0].Text, tb[1].Text, new bool[5], validade);
            TsShowDialog.Message(serialKey != null ? "New serial key: " + serialKey : "The licence was not created.", "New licence");
        }

        static void PublicaMensagem()
        {
            TextBox[] tb = Pergunta("Server message", "Message");
            if (tb == null) return;
            var sm = new ServerMessage { msgDate = DateTime.Now, message = new[] { tb[0].Text } };
            // A relative path, so the file is written to the process's current directory. Because
            // && short-circuits, the upload runs only after the save succeeded.
            string arquivo = "message.tmp";
            TsShowDialog.Message(sm.SaveFile(arquivo) && sm.UploadMessageFile(arquivo)
                ? "The message was published." : "The message was not published.", "Server message");
        }

        /// <summary>
        /// The server's folders, listed with the administrator's password; an install log can then
        /// be deleted.
        /// </summary>
        static void ArquivosServidor()
        {
            TextBox[] tb = Pergunta("Server files", "Password", "Delete install log");
            if (tb == null) return;
            var ftp = new TsFTP();
            string senha = tb[0].Text;
            List<string> trial, license, log, install;
            // Only this first listing's result is checked; when it fails, nothing is deleted and
            // nothing else is listed. The results of the later listings are ignored.
            if (!ftp.ListTrialFiles(out trial, senha))
            {
                TsShowDialog.Message("The files could not be listed.", "Server files");
                return;
            }
            // A blank field skips the deletion. The deletion runs before the install logs are
            // listed, so that list is read after it.
            if (tb[1].Text != "")
                ftp.DeleteInstallLog(tb[1].Text);
            ftp.ListLicenseFiles(out license, senha);
            ftp.ListLogFiles(out log, senha);
            ftp.ListInstallLogFiles(out install, senha);
            TsShowDialog.Message("Trial: " + string.Join(", ", trial) + "\nLicense: " + string.Join(", ", license)
                + "\nLog: " + string.Join(", ", log) + "\nInstallLog: " + string.Join(", ", install), "Server files");
        }
    }
}
