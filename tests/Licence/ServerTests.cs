/*
 * Exercises the server message and usage-log round trips through FTP. For messages, a
 * ServerMessage is saved to a temp file and uploaded. CheckMessage then runs while a WinForms
 * timer answers each modal message window, recording its text and ticking "do not show again". A
 * second check must show nothing, and a newer upload must be shown once more. For logs, a LogFile
 * is sent in the background and the test waits for its local copy to vanish. The log is then
 * downloaded and parsed, listing is checked with a bad and a good credential, and the file is
 * deleted from the server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DorviNia;
using Tests.Helpers;
using Xunit;

namespace Tests.Licence
{
    /// <summary>
    /// Server message and usage log through the local FTP server (.ci/ftp-server).
    /// </summary>
    public class ServerTests
    {
        // Runs CheckMessage; each message window shown gets "do not show again" ticked and OK.
        static List<string> CheckMessageTickingDoNotShowAgain()
        {
            var shown = new List<string>();
            // A WinForms timer ticks through the message loop, so it keeps firing while
            // CheckMessage's modal dialog runs its own loop; 50 ms is the polling interval.
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // ToList takes a snapshot of OpenForms, because closing a form changes that
                    // collection during enumeration.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f is frmShowServerMessage).ToList())
                    {
                        shown.Add(f.Controls["tbMessage"].Text);
                        ((CheckBox)f.Controls["cbDoNotShowAgain"]).Checked = true;
                        // DialogResult is set before Close so that the modal call returns OK.
                        f.DialogResult = DialogResult.OK;
                        f.Close();
                    }
                };
                timer.Start();
                // Runs synchronously; the timer is disposed when the using block ends, which stops
                // further polling.
                ServerMessage.CheckMessage();
            }
            return shown;
        }

        /// <summary>
        /// Returns true only when both saving and uploading succeed; &amp;&amp; skips the upload if
        /// the save fails.
        /// </summary>
        static bool Upload(DateTime date, string line)
        {
            var sm = new ServerMessage { msgDate = date, message = new[] { line } };
            return sm.SaveFile("message.tmp") && sm.UploadMessageFile("message.tmp");
        }

        [Fact]
        public void ServerMessageIsFetchedAndShownOnce()
        {
            // The local file is removed before and after the test, so each run starts without
            // state left by another run.
            const string local = @"C:\Zalnovan\ListMessages.dat";
            if (File.Exists(local)) File.Delete(local);
            var ftp = new TsFTP();
            try
            {
                // The message is dated yesterday, so the later upload dated today counts as newer.
                Assert.True(Upload(DateTime.Today.AddDays(-1), "Maintenance on Sunday"));
                Assert.Equal(new[] { "Maintenance on Sunday" }, CheckMessageTickingDoNotShowAgain());
                // After the box was ticked, the same message must not be shown again.
                Assert.Empty(CheckMessageTickingDoNotShowAgain());

                // A newer message on the server is shown again, once.
                Assert.True(Upload(DateTime.Today, "New version"));
                Assert.Equal(new[] { "New version" }, CheckMessageTickingDoNotShowAgain());
                Assert.Empty(CheckMessageTickingDoNotShowAgain());
            }
            finally
            {
                // The uploaded message file is removed from the server even when an assertion
                // above fails.
                ftp.DeleteFile(TorriNorSoftwareFTP.ftpMessages, TorriNorSoftwareFTP.userName, TorriNorSoftwareFTP.senha);
                if (File.Exists(local)) File.Delete(local);
            }
        }

        [Fact]
        public void UsageLogIsUploadedListedAndDeleted()
        {
            // LOG-TEST is the licence value that is read back from the downloaded copy.
            var log = new LogFile("LOG-TEST");
            string name = log.fileName;
            log.SaveAndTryToSend();
            // Sent on the thread pool; the local copy is removed after the upload.
            for (int i = 0; i < 100 && File.Exists(name); i++) Thread.Sleep(100);
            // The loop above waits at most 100 × 100 ms = 10 s; if the file still exists after
            // that, the upload did not finish in time.
            Assert.False(File.Exists(name));

            var ftp = new TsFTP();
            string url = TorriNorSoftwareFTP.ftpLog + "/" + name;
            try
            {
                // The download is addressed by the name without its extension.
                Assert.Equal(TsFTP.FTPDownloadResultEnum.OK, ftp.LoadFileFromLogFTP(Path.GetFileNameWithoutExtension(name), "fetched.dat"));
                LogFile read = LogFile.ReadLogFile("fetched.dat");
                Assert.Equal("LOG-TEST", read.license);

                // With a bad credential, ListLogFiles returns false and leaves the out list null.
                Assert.False(ftp.ListLogFiles(out List<string> refused, "wrong password"));
                Assert.Null(refused);
                Assert.True(ftp.DirectoryList(TorriNorSoftwareFTP.ftpLog, TorriNorSoftwareFTP.userName, TorriNorSoftwareFTP.senha, out List<string> files));
                Assert.Contains(name, files);
            }
            finally
            {
                // The log is removed from the server whether or not the checks above pass.
                Assert.True(ftp.DeleteFile(url, TorriNorSoftwareFTP.userName, TorriNorSoftwareFTP.senha));
            }
            // After the delete, the same download must report FileDoNotExist.
            Assert.Equal(TsFTP.FTPDownloadResultEnum.FileDoNotExist, ftp.LoadFileFromLogFTP(Path.GetFileNameWithoutExtension(name), "fetched.dat"));
        }
    }
}
