using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DorviNia;
using Tests.Helpers;
using Xunit;

namespace Tests.Licence
{
    /// <summary>
    /// The licence checks refuse, run against this machine: the token form, the FTP trial on the
    /// local FTP server (.ci/ftp-server) and the licence server stand-in.
    /// </summary>
    public class LicenceTests
    {
        const string LicenseFile = "C:\\Zalnovan\\zalnovan.license";

        [Fact]
        public void TokenForAnotherKeyNumberOrACancelIsRefused()
        {
            string unlockFile = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\zalnovan-license.dat";
            if (File.Exists(unlockFile)) File.Delete(unlockFile);

            bool result = true;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f is frmToken).ToList())
                    {
                        string key = f.Controls["tbTokenCheck"].Text;
                        if (key == "") continue;
                        // The token of the day, but for a key number other than the one shown.
                        f.Controls["tbToken"].Text = (Token.CalcToken(Token.tipoToken.token30dias) + Convert.ToDouble(key) + 1).ToString("R");
                        f.DialogResult = DialogResult.OK;
                        f.Close();
                    }
                };
                timer.Start();
                result = TsLock.LicensaValida();
            }
            Assert.False(result);

            Dialogs.AutoClose(() => result = TsLock.LicensaValida(), DialogResult.Cancel);
            Assert.False(result);
            Assert.False(File.Exists(unlockFile));
        }

        // The Trial folder of the local FTP server (.ci/ftp-server), read-only over FTP: only the
        // vendor puts records there.
        const string ServerTrialFolder = "/srv/tsftp/vendor.example/TorriNor/Trial/";

        [Fact]
        public void NewOrExpiredTrialIsRefused()
        {
            if (File.Exists(LicenseFile)) File.Delete(LicenseFile);
            var ftp = new TsFTP();

            // No record of this computer: the server takes no new trial.
            Assert.False(TsLock2.LicencaValida(out _, out string message, out _, out _));
            Assert.Contains("not possible to access our server to register your trial", message);
            Assert.False(File.Exists(LicenseFile));

            // The vendor's record of this computer's trial, ended 10 days ago.
            LockFileInfo trial = LockFileInfo.Create(-10);
            string record = ServerTrialFolder + trial.compID + ".lic";
            Assert.True(trial.SaveFile(record));
            try
            {
                Assert.False(TsLock2.LicencaValida(out _, out message, out _, out _));
                Assert.Contains("trial license has expired", message);
                Assert.False(File.Exists(LicenseFile));
                // The refused attempt is reported to the server.
                Assert.Equal(TsFTP.FTPDownloadResultEnum.OK,
                    ftp.DownloadFtpFile(TorriNorSoftwareFTP.ftpTrialExpiredLog + "/" + trial.compID + ".log", "expired.log",
                                        TorriNorSoftwareFTP.userName, TorriNorSoftwareFTP.senha));
            }
            finally
            {
                File.Delete(record);
                ftp.DeleteFile(TorriNorSoftwareFTP.ftpTrialExpiredLog + "/" + trial.compID + ".log", TorriNorSoftwareFTP.userName, TorriNorSoftwareFTP.senha);
            }
        }

        [Fact]
        public void UnreachableServersAreRefused()
        {
            if (File.Exists(LicenseFile)) File.Delete(LicenseFile);
            var settings = global::DorviNia.Properties.Settings.Default;
            string server = settings.FtpServidor;
            settings.FtpServidor = "ftp://127.0.0.1:1";   // nothing listens there
            try
            {
                Assert.False(TsLock2.LicencaValida(out _, out string message, out _, out _));
                Assert.Contains("not possible to access our server to check your trial", message);
            }
            finally
            {
                settings.FtpServidor = server;
            }

            // The MySQL licence server never answers.
            Assert.False(TsLock3.LicencaValida(out _, out string message3, out _, out _));
            Assert.Contains("not possible to access our server", message3);
            Assert.False(File.Exists(LicenseFile));

            // Nothing answers the IP look-up where nothing listens either: the code's own error value.
            string ip = settings.EnderecoIP;
            settings.EnderecoIP = "http://127.0.0.1:1/";
            try
            {
                Assert.Equal("FAIL TO IDENTIFY", LockFileInfo.GetInternetIPAddress());
            }
            finally
            {
                settings.EnderecoIP = ip;
            }
        }
    }
}
