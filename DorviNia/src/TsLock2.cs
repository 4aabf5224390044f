/*
 * Manages a server-backed license: a local file at a fixed path, loaded and saved through
 * LockFileInfo. The file is mirrored on FTP, keyed by serial key or, for trials, by computer ID.
 * LicencaValida is the entry point. With a readable local file, it logs the start, refreshes from
 * the server through CheckUpdate and UpdateLicense, and then checks expiry. Without one, it looks
 * up or registers a trial on the server. A random signature stored both locally and on the server
 * reveals a serial key used on two machines. Many methods share one scratch file for downloads and
 * uploads, so their calls must not overlap.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DorviNia
{
    public class TsLock2
    {
        #region Nomes dos arquivos
        static private string UnlockFileName
        {
            get
            {
                string pathName = "C:\\Zalnovan\\zalnovan.license";
                return pathName;
            }
        }

        /// <summary>
        /// Local copy of a trial record, downloaded from or sent to the trial FTP area.
        /// </summary>
        static private string TrialFileName
        {
            get
            {
                string pathName = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                pathName = pathName + "\\" + "zalnovan.trial";
                return pathName;
            }
        }

        /// <summary>
        /// Scratch file reused for every download and upload in this class.
        /// </summary>
        static private string LoadFileName
        {
            get
            {
                string pathName = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                pathName = pathName + "\\" + "zalnovan.tmp";
                return pathName;
            }
        }
        #endregion
        /// <summary>
        /// Returns true when the program may run. options receives the licensed feature flags and
        /// message any text to show the user. ValidButExpired is set only for an expired serial
        /// license. IsTrial stays true unless a loaded file carries a serial key other than
        /// "TRIAL".
        /// </summary>
        public static bool LicencaValida(out bool[] options, out string message, out bool ValidButExpired, 
                                            out bool IsTrial)
        {
            options = null;
            message = null;
            IsTrial = true;
            ValidButExpired = false;

            LockFileInfo lockFile = new LockFileInfo();
            if (lockFile.LoadFile(UnlockFileName))
            {
                LogFile log = new LogFile(lockFile.serialKey); //let's register every time we open TorriNor
                log.SaveAndTryToSend();
                options = lockFile.options;
                // A failed server refresh, or a key claimed by another computer, returns false
                // here before expiry is checked.
                if (CheckUpdate(lockFile, out message))
                {
                    IsTrial = lockFile.serialKey == "TRIAL";
                    if (IsLockFileValido(lockFile, out message, out ValidButExpired))
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            }
            else
            {
                LogFile log = new LogFile("Not Found");
                log.SaveAndTryToSend();
                // A file that exists but will not load is reported as an error rather than
                // replaced by a trial.
                if (File.Exists(UnlockFileName))
                {
                    message = "Problems reading license file.";
                    return false;
                }
                IsTrial = true;
                int daysLeft;
                string signature;
                // Uses the compID of the instance whose load failed as this computer's key on the
                // trial server.
                TsFTP.FTPDownloadResultEnum result = ExisteTrialRegister(lockFile.compID, out daysLeft, out signature);
                if (result == TsFTP.FTPDownloadResultEnum.OK)
                {
                    // A trial registered earlier that still has days left is rebuilt locally with
                    // those days and the server's signature, so later signature comparisons match.
                    if (daysLeft > 0)
                    {
                        lockFile = LockFileInfo.Create(daysLeft);
                        lockFile.clientName = GetClientEmail();
                        lockFile.lastUpdateSignature = signature;
                        lockFile.SaveFile(UnlockFileName);
                        options = lockFile.options;
                        return true;
                    }
                    else
                    {
                        message = "We are sorry, we didn't find your license file and your trial license has expired.";

                        // The attempt with an expired trial is written to a local log named after
                        // the computer ID and uploaded. Any failure in that step is ignored, and
                        // the result stays false.
                        string[] Comp = { "Tentativa de acesso com Trial Vencido",  
                                           DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString(),
                                           "Comp. ID: " + lockFile.compID};
                        try
                        {
                            string logFile = lockFile.compID + ".log";
                            File.WriteAllLines(logFile, Comp);
                            TsFTP ftp = new TsFTP();
                            ftp.SendFileToTrialExpiredFtp(logFile);
                        }
                        catch
                        {
                        }

                        return false;
                    }
                }
                else
                    if (result == TsFTP.FTPDownloadResultEnum.FileDoNotExist)
                {
                    // No trial exists on the server yet. A 30-day trial file is created and
                    // uploaded up to three times, then downloaded again to confirm the
                    // registration before the local license is written.
                    lockFile = LockFileInfo.Create(30);
                    lockFile.clientName = GetClientEmail();
                    options = lockFile.options;
                    lockFile.SaveFile(TrialFileName);
                    TsFTP ftp = new TsFTP();
                    int tries = 0;
                    bool success = false;
                    while (!success && tries < 3)
                    {
                        success = ftp.SendFileToTrialFTP(TrialFileName, lockFile.compID);
                        tries++;
                    }
                    result = ExisteTrialRegister(lockFile.compID, out daysLeft, out signature);
                    if (success && result == TsFTP.FTPDownloadResultEnum.OK)
                    {
                        lockFile.SaveFile(UnlockFileName);
                        message = "The trial time expires in " + 30 + " days.";
                        return true;
                    }
                    else
                    {
                        // On failure the local trial copy is deleted, so no half-registered record
                        // remains.
                        File.Delete(TrialFileName);
                        message = "It was not possible to access our server to register your trial time. Check your access to the internet and try again.";
                        return false;
                    }
                }
                else
                {
                    message = "It was not possible to access our server to check your trial time. Check your access to the internet and try again.";
                    return false;
                }
            }
        }

        public static string GetUserLogFileName(string computerID)
        {
            return "C:\\Zalnovan\\" + computerID + ".dat";
        }

        /// <summary>
        /// Returns true only when this computer's ID, taken from a fresh LockFileInfo, is in the
        /// fixed list.
        /// </summary>
        public static bool IsAnAuthorizedComputer()
        {
            string[] listAuthorizedComputers = { 
                                                    "1PHK1NJ-1D6AHFL-1B1X001-1LPNDF"
                                               };
            LockFileInfo lockfile = LockFileInfo.Create(0);
            return listAuthorizedComputers.Contains(lockfile.compID);
        }

        /// <summary>
        /// Returns the first line of the client log file, or "" when the file is missing, empty or
        /// unreadable.
        /// </summary>
        private static string GetClientEmail()
        {
            string emailFileName = "C:\\Zalnovan\\client.log";
            try
            {
                string[] line = File.ReadAllLines(emailFileName);
                if (line.Length > 0)
                    return line[0];
                else
                    return "";
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Checks only that the local license loads; there is no expiry or server check.
        /// </summary>
        public static bool FastCheckLicense()
        {
            LockFileInfo lockFile = new LockFileInfo();
            if (!lockFile.LoadFile(UnlockFileName))
                return false;
            else
                return true;
        } 

        /// <summary>
        /// Queries the server when the last update is more than 7 days old, and otherwise on a
        /// random one run in four, since Next(0,4) returns 0 to 3. An unreachable server causes
        /// failure only when the update is overdue. A signature mismatch always fails and deletes
        /// the local license.
        /// </summary>
        private static bool CheckUpdate(LockFileInfo lockFile, out string message)
        {
            message = null;
            TimeSpan ts = LockFileInfo.RealToday.Subtract(lockFile.lastUpdate);
            bool SerialNumberFree = true;
            bool QueriedServer = true;
            Random random = new Random();
            int randVal = random.Next(0, 4);
            if (ts.TotalDays > 7 || randVal == 0) //1a cada 4 vezes em q é rodado
            {
                // UpdateLicense leaves SerialNumberFree true when it cannot reach the server, so
                // only a real signature mismatch leads to deletion.
                QueriedServer = UpdateLicense(lockFile, out SerialNumberFree);
            }
            if (ts.TotalDays > 7 && !QueriedServer)
            {
                message = "It was not possible to check the license in our web server. Please check your internet connection and try again.";
                return false;
            }
            if (!SerialNumberFree)
            {
                message = "Sorry, this serial key was assigned to another computer.";
                File.Delete(UnlockFileName);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fetches the server copy by serial key, or by computer ID for trials. It copies the
        /// validity, client name and options into lockFile and saves it locally. Returns false when
        /// there is no usable server copy, including a serial key whose server record names another
        /// computer.
        /// </summary>
        public static bool UpdateLicense(LockFileInfo lockFile, out bool SignatureOK)
        {
            LockFileInfo fileOnServer = null;
            SignatureOK = true;
            if (SerialKey.IsValid(lockFile.serialKey))
            {
                fileOnServer = FindSerialKeyFile(lockFile.serialKey);
                if (fileOnServer != null && fileOnServer.compID != lockFile.compID) 
                    fileOnServer = null; //SERIAL NUMBER ASSIGNED TO ANOTHER COMPUTER
            }
            else
            {
                TsFTP ftp = new TsFTP();
                TsFTP.FTPDownloadResultEnum result = ftp.LoadFileFromTrialFTP(lockFile.compID, LoadFileName);
                if (result == TsFTP.FTPDownloadResultEnum.OK)
                {
                    fileOnServer = new LockFileInfo();
                    if (!fileOnServer.LoadFile(LoadFileName))
                        fileOnServer = null; //PROBLEMS DECRYPTING FILE
                }
                else
                    fileOnServer = null;
            }
            if (fileOnServer != null)
            {
                lockFile.validadeLicenca = fileOnServer.validadeLicenca;
                lockFile.clientName = fileOnServer.clientName;
                lockFile.options = fileOnServer.options;
                lockFile.lastUpdate = LockFileInfo.RealDateTime;
                // The signatures match only if no other machine has refreshed this record since
                // this machine's last update. A match rotates both sides to a new random
                // signature.
                SignatureOK = lockFile.lastUpdateSignature == fileOnServer.lastUpdateSignature;
                if (SignatureOK)
                {
                    string rnd = TsLock.CreateRandomIDMaquina();
                    fileOnServer.lastUpdateSignature = rnd;
                    fileOnServer.lastUpdate = LockFileInfo.RealDateTime;
                    TsFTP ftp = new TsFTP();
                    // The local signature advances only after the server upload succeeds, so a
                    // failed upload leaves both sides on the old value.
                    if (fileOnServer.SaveFile(LoadFileName) &&
                        UploadLockFile(fileOnServer))
                        lockFile.lastUpdateSignature = rnd;
                }
                // The return value is whether the local save succeeded, whatever happened with the
                // signature.
                return lockFile.SaveFile(UnlockFileName);
            }
            else
                return false;
        }

        /// <summary>
        /// Sends the scratch file to the license area for a valid serial key, and otherwise to the
        /// trial area under the computer ID. The caller must already have saved the record to the
        /// scratch path.
        /// </summary>
        private static bool UploadLockFile(LockFileInfo lockFile)
        {
            TsFTP ftp = new TsFTP();
            return SerialKey.IsValid(lockFile.serialKey) ?
                ftp.SendFileToLicenseFTP(LoadFileName, lockFile.serialKey)
                :
                ftp.SendFileToTrialFTP(LoadFileName, lockFile.compID);
        }

        /// <summary>
        /// Draws serial keys until one has no file on the server; a failed download also counts as
        /// a free key.
        /// </summary>
        private static string CreateNewSerialKey(string firstPart)
        {
            string serialKey;
            LockFileInfo lockFile;
            serialKey = SerialKey.CreateSerialKey(firstPart);
            lockFile = FindSerialKeyFile(serialKey);
            while (lockFile != null)
            {
                serialKey = SerialKey.CreateSerialKey(firstPart);
                lockFile = FindSerialKeyFile(serialKey);
            }
            return serialKey;
        }

        /// <summary>
        /// Creates a server-side license record with no computer assigned, which RegisterSerialKey
        /// can claim later. Returns the new key, or null when saving or uploading fails.
        /// </summary>
        public static string AddNewLicense(string firstPart, string clientName, bool[] options, DateTime validade)
        {
            LockFileInfo lockFile = new LockFileInfo();
            lockFile.serialKey = CreateNewSerialKey(firstPart);
            lockFile.clientName = clientName;
            lockFile.compID = "";
            lockFile.options = options;
            lockFile.validadeLicenca = validade;
            if (lockFile.SaveFile(LoadFileName))
            {
                TsFTP ftp = new TsFTP();
                if (ftp.SendFileToLicenseFTP(LoadFileName, lockFile.serialKey))
                    return lockFile.serialKey;
                else
                    return null;
            }
            else
                return null;
        }

        public static LockFileInfo GetCurrentLicense()
        {
            LockFileInfo lockFile = new LockFileInfo();
            if (lockFile.LoadFile(UnlockFileName))
                return lockFile;
            else
                return null;
        }

        /// <summary>
        /// Asks for a serial key and checks it on the server. If no computer has claimed it, the
        /// method writes a license for this computer with a fresh signature. It uploads that
        /// license up to three times before saving it locally. Outcomes are reported in one message
        /// at the end; a cancelled dialog shows nothing.
        /// </summary>
        public static void RegisterSerialKey()
        {
            frmRegisterSerialKey f = new frmRegisterSerialKey();
            string s = "";
            if (f.ShowDialog() == DialogResult.OK)
            {
                string serialKey = f.SerialKey;
                if (SerialKey.IsValid(serialKey))
                {
                    TkProgressBar.Start("Registering serial key...", false);
                    LockFileInfo lockFilefromServer = FindSerialKeyFile(serialKey);
                    if (lockFilefromServer != null)
                    {
                        // An empty compID marks a key that no computer has claimed.
                        if (lockFilefromServer.compID == "")
                        {
                            string rnd = TsLock.CreateRandomIDMaquina();

                            // Create(0) supplies this computer's ID and default values; the lines
                            // below copy the server's terms over them.
                            LockFileInfo lockFile = LockFileInfo.Create(0);
                            lockFile.serialKey = serialKey;
                            lockFile.validadeLicenca = lockFilefromServer.validadeLicenca;
                            lockFile.clientName = lockFilefromServer.clientName;
                            lockFile.options = lockFilefromServer.options;
                            lockFile.lastUpdate = LockFileInfo.RealDateTime;
                            lockFile.lastUpdateSignature = rnd;
                            lockFile.creationDate = LockFileInfo.RealDateTime;
                            if (lockFile.SaveFile(LoadFileName))
                            {
                                TsFTP ftp = new TsFTP();
                                int tries = 0;
                                bool success = false;
                                while (!success && tries < 3)
                                {
                                    success = ftp.SendFileToLicenseFTP(LoadFileName, serialKey);
                                    tries++;
                                }
                                if (success)
                                {
                                    lockFile.SaveFile(UnlockFileName);
                                    s = "Serial key was registered.";
                                }
                                else
                                    s = "Problems conecting with the server. Try again later.";
                            }
                            else
                                TsShowDialog.Message("Unexpected error trying to save the license file in your computer.");
                        }
                        else
                            s = "This serial key is not available. There is another computer using it.";
                    }
                    else
                        s = "Invalid Serial Key or problems reading the server register. Please try again later.";
                    TkProgressBar.Close();
                }
                else
                    s = "The serial key is invalid.";
            }
            if (s != "")
                TsShowDialog.Message(s);
        }

        /// <summary>
        /// Downloads the serial key's record into the scratch file and parses it. Returns null for
        /// a failed download and a failed parse alike.
        /// </summary>
        internal static LockFileInfo FindSerialKeyFile(string serial)
        {
            TsFTP ftp = new TsFTP();
            if (ftp.LoadFileFromLicenseFTP(serial, LoadFileName) == TsFTP.FTPDownloadResultEnum.OK)
            {
                LockFileInfo lockFileFromServer = new LockFileInfo();
                if (lockFileFromServer.LoadFile(LoadFileName))
                    return lockFileFromServer;
                else
                    return null;
            }
            else
                return null;
        }

        /// <summary>
        /// Turns the file's status into a result. For a valid license with 5 or fewer days left, or
        /// an expired one, it asks the server for its days left. If the server has more, those days
        /// are added and saved. Otherwise a valid license still passes with a warning, while an
        /// expired one fails with ValidButExpired set.
        /// </summary>
        private static bool IsLockFileValido(LockFileInfo lockFile, out string message, out bool ValidButExpired)
        {
            ValidButExpired = false;
            int daysLeft;
            LockFileInfo.StatusEnum status = lockFile.IsValid(out daysLeft, true);
            int ret = 0;
            message = null;
            switch (status)
            {
                case LockFileInfo.StatusEnum.valido:
                    if (daysLeft <= 5)
                    {
                        ret = CheckDaysLeft(lockFile);
                        if (ret > daysLeft)
                        {
                            lockFile.AddLicenseDays(ret);
                            lockFile.SaveFile(UnlockFileName);
                        }
                        else
                            message = "Your license will expire in " + daysLeft + " days.";
                    }
                    else
                        message = null;
                    return true;
                case LockFileInfo.StatusEnum.vencido:
                    ret = CheckDaysLeft(lockFile);
                    if (ret > 0)
                    {
                        lockFile.AddLicenseDays(ret);
                        lockFile.SaveFile(UnlockFileName);
                        return true;
                    }
                    else
                    {
                        message = "We are sorry, your license has expired.";
                        ValidButExpired = true;
                        return false;
                    }
                case LockFileInfo.StatusEnum.invalido:
                    message = "Your license file needs to be updated.";
                    return false;
                default:
                    return false;
            }
        }

        public static void Deactivate()
        {
            Deactivate(GetCurrentLicense());
        }

        /// <summary>
        /// Clears the computer ID and address and uploads the record, so the key can be claimed
        /// elsewhere. The local license is deleted only after the upload succeeds. A null license
        /// shows the failure message.
        /// </summary>
        public static void Deactivate(LockFileInfo lockFile)
        {
            if (lockFile != null)
            {
                lockFile.compID = "";
                lockFile.ipAdress = "";
                lockFile.lastUpdate = LockFileInfo.RealDateTime;
                lockFile.SaveFile(LoadFileName);
                TsFTP ftp = new TsFTP();

                TkProgressBar.Start("Deactivating license...", false);
                bool success = ftp.SendFileToLicenseFTP(LoadFileName, lockFile.serialKey);
                TkProgressBar.Close();
                if (success)
                {
                    File.Delete(UnlockFileName);
                    TsShowDialog.Message("License deactivated.");
                    return;
                }
            }
            TsShowDialog.Message("It was not possible to deactivate the license, try again later.");
        }

        /// <summary>
        /// Returns the server's remaining days for a serial key, or 0 for trials and for any failed
        /// download or parse.
        /// </summary>
        private static int CheckDaysLeft(LockFileInfo lockFile)
        {
            int daysLeft = 0;
            if (lockFile.serialKey == "TRIAL")
                return 0;
            else
            {
                TsFTP ftp = new TsFTP();
                if (ftp.LoadFileFromLicenseFTP(lockFile.serialKey, LoadFileName) == TsFTP.FTPDownloadResultEnum.OK)
                {
                    LockFileInfo lf = new LockFileInfo();
                    if (lf.LoadFile(LoadFileName))
                        lf.IsValid(out daysLeft, true);
                }
                return daysLeft;
            }
        }
        /// <summary>
        /// Downloads this computer's trial record. daysLeft and signature are filled only when the
        /// record loads and is valid, but the download result is returned either way. So OK with
        /// daysLeft 0 means an expired or unreadable trial.
        /// </summary>
        private static TsFTP.FTPDownloadResultEnum ExisteTrialRegister(string computerID, out int daysLeft, out string signature)
        {
            signature = "";
            daysLeft = 0;
            TsFTP ftp = new TsFTP();
            TsFTP.FTPDownloadResultEnum resultado = ftp.LoadFileFromTrialFTP(computerID, TrialFileName);
            if (resultado == TsFTP.FTPDownloadResultEnum.OK)
            {
                LockFileInfo lf = new LockFileInfo();
                if (lf.LoadFile(TrialFileName))
                {
                    int days;
                    LockFileInfo.StatusEnum status = lf.IsValid(out days, true);
                    if (status == LockFileInfo.StatusEnum.valido)
                    {
                        daysLeft = days;
                        signature = lf.lastUpdateSignature;
                    }
                }
            }
            return resultado;
        }
    }
}
