/*
 * Decides whether the program may run by loading a local license file from a fixed path, checking
 * it against license and trial records in a remote database, and falling back to restoring or
 * creating a trial when no file exists. LicencaValida is the entry point. It logs the start, then
 * calls CheckUpdate, which uses UpdateLicense to refresh options, expiry and a rotating signature
 * from the server and rewrite the file. IsLockFileValido then tests expiry and may extend it with
 * days left on the server. The state shared by every flow is the file at UnlockFileName and the
 * matching server rows, and each signature match replaces the signature on both sides.
 * RegisterSerialKey, AddNewLicense and Deactivate create serial keys, bind them to a computer and
 * release them.
 */
using System;
using System.IO;
using TsMySqlLicense;

namespace DorviNia
{
    public class TsLock3
    {
        /// <summary>
        /// Fixed absolute path of the local license file; every load, save and delete in this class
        /// goes through it, so changing it moves the license state of all flows at once.
        /// </summary>
        static string UnlockFileName
        {
            get
            {
                return "C:\\Zalnovan\\zalnovan.license";
            }
        }

        /// <summary>
        /// Returns true when the program may run. options defaults to five false flags unless a
        /// file or trial supplies them; message carries user-facing text and stays null on a plain
        /// success; ValidButExpired is set only when IsLockFileValido finds an expired file with no
        /// extra server days; IsTrial stays true unless a loaded file carries a key other than
        /// "TRIAL".
        /// </summary>
        public static bool LicencaValida(out bool[] options, out string message, out bool ValidButExpired, out bool IsTrial)
        {
            options = new bool[5];
            message = null;
            IsTrial = true;
            ValidButExpired = false;
            LockFileInfo lockFile = new LockFileInfo();
            if (lockFile.LoadFile(UnlockFileName))
            {
                // Usage is logged before any check, with the file's key here or "Not Found" in the
                // other branch.
                TryRegistraLog(lockFile.serialKey);
                options = lockFile.options;
                // The server refresh must run before the expiry test, because UpdateLicense may
                // rewrite validadeLicenca from the server record.
                if (!CheckUpdate(lockFile, out message))
                    return false;

                IsTrial = lockFile.serialKey == "TRIAL";

                if (!IsLockFileValido(lockFile, out message, out ValidButExpired))
                    return false;

                return true;
            }
            else
            {
                TryRegistraLog("Not Found");
                // LoadFile failed while the file exists, so it is treated as unreadable and no
                // trial is restored or created over it.
                if (File.Exists(UnlockFileName))
                {
                    message = "Problems reading license file.";
                    return false;
                }
                else
                {
                    // testa o trial
                    IsTrial = true;
                    int n;
                    string sig;
                    bool ServeurAccessOK;
                    // No local file: the trial table is searched by the compID of the empty
                    // LockFileInfo just constructed.
                    switch (ExisteTrialRegister(lockFile.compID, out n, out sig, out ServeurAccessOK))
                    {
                        case LockFileInfo.StatusEnum.valido:
                            // A valid trial record with days left rebuilds the local file with
                            // those days and the server's current signature, so the next
                            // CheckUpdate comparison matches; a valid record with 0 days is
                            // reported as expired.
                            if (n > 0)
                            {
                                lockFile = LockFileInfo.Create(n);
                                lockFile.clientName = GetClientEmail();
                                lockFile.lastUpdateSignature = sig;
                                lockFile.SaveFile(UnlockFileName);
                                options = lockFile.options;
                                return true;
                            }
                            message = "We are sorry, we didn't find your license file and your trial license has expired.";
                            return false;
                        case LockFileInfo.StatusEnum.invalido:
                            // invalido here usually means no trial row exists; a new 30-day trial
                            // is registered only when the trial table was reachable, and a failed
                            // local save falls through to the same server message.
                            if (ServeurAccessOK)
                            {
                                // registra o trial no banco de dados e cria o arquivo de chave
                                OperacaoBDStatusEnum op;
                                LockFileInfo newFile;
                                op = RegistraNovoTrial(out newFile);
                                if (op == OperacaoBDStatusEnum.OperacaoOk)
                                {
                                    if (newFile.SaveFile(UnlockFileName))
                                    {
                                        message = "The trial time expires in 30 days.";
                                        return true;
                                    }
                                }
                                message = "It was not possible to access our server to register your trial time. Check your access to the internet and try again.";
                                return false;
                            }
                            message = "It was not possible to access our server to register your trial time. Check your access to the internet and try again.";
                            return false;
                        // vencido means this computer already has a trial row whose time ran out,
                        // so no new trial is offered.
                        case LockFileInfo.StatusEnum.vencido:
                            message = "Sorry, your trial time has expired.";
                            return false;
                    }
                    message = "It was not possible to access our server to register your trial time. Check your access to the internet and try again.";
                    return false;
                }
            }
        }

        /// <summary>
        /// Builds a 30-day LockFileInfo, copies its fields into a Trial row and inserts it. Returns
        /// OperacaoOk on insert, OperacaoFalhou when the insert failed but the table is reachable,
        /// and AcessoBDFalhou otherwise; the out file is filled in every case.
        /// </summary>
        static OperacaoBDStatusEnum RegistraNovoTrial(out LockFileInfo lockFile)
        {
            lockFile = LockFileInfo.Create(30);
            lockFile.clientName = GetClientEmail();
            Trial trial = new Trial()
            {
                ComputerID = lockFile.compID,
                IPAdress = lockFile.ipAdress,
                StringList = lockFile.compAditionalInfo,
                Validade = lockFile.validadeLicenca,
                ClientName = lockFile.clientName,
                LastUpdate = lockFile.lastUpdate,
                CreationDate = lockFile.creationDate,
                UpdateSignature = lockFile.lastUpdateSignature,
                CheckSum = lockFile.checkSum
            };
            MySqlTabTrial MysTabTrial = MySqlTabTrial.Open(LicenseDB.Open());
            if (MysTabTrial.AddTrial(trial))
                return OperacaoBDStatusEnum.OperacaoOk;

            if (MysTabTrial.ExisteTabela())
                return OperacaoBDStatusEnum.OperacaoFalhou;
            return OperacaoBDStatusEnum.AcessoBDFalhou;
        }

        /// <summary>
        /// Writes one usage record with this computer's ID, the local time and the given key text.
        /// </summary>
        static void TryRegistraLog(string serialKey)
        {
            LogUser log = new LogUser()
            {
                ComputerID = LockFileInfo.GenerateComputerID,
                Data = DateTime.Now,
                License = serialKey,
                Versao = "2.88"
            };
            log.Save();
        }

        public static string GetUserLogFileName(string computerID)
        {
            return "C:\\Zalnovan\\" + computerID + ".dat";
        }
        

        /// <summary>
        /// Returns the first line of the client file, or "" when the file is empty, missing or
        /// throws on read; the result becomes clientName for files created here.
        /// </summary>
        static string GetClientEmail()
        {
            try
            {
                string[] lines = File.ReadAllLines("C:\\Zalnovan\\client.log");
                if (lines.Length > 0)
                    return lines[0];
                return "";
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// The server clock, not the local one, drives the offline grace period in CheckUpdate.
        /// </summary>
        static DateTime GetDataServidor()
        {
            MySqlTabLog mySqlLog = MySqlTabLog.Open(LicenseDB.Open());
            return mySqlLog.ServerDateTime();
        }

        

        static bool CheckUpdate(LockFileInfo lockFile, out string message)
        {
            message = null;
            DateTime serverDate = GetDataServidor();
            // The age is taken before UpdateLicense runs, because a successful update overwrites
            // lastUpdate with the current time.
            TimeSpan ts = serverDate.Subtract(lockFile.lastUpdate);
            bool signatureOk = true;
            bool removeExit = true;
            bool serverOn = true;

            removeExit = UpdateLicense(lockFile, out signatureOk, out serverOn);

            // A reachable server with no matching record fails at once. If the server is
            // unreachable, the file's last update is measured instead: 3 days old passes with the
            // file unchanged, 10 days old fails. A failed local save after a found record also
            // leaves removeExit false.
            if (!removeExit && serverOn)
            {
                message = "Invalid license or computer ID";
                return false;
            }
            else if (ts.TotalDays > 7 && !removeExit)
            {
                message = "It was not possible to check the license in our web server. Please check your internet connection and try again.";
                return false;
            }
            // Reached only after a successful update or within the offline grace; in the offline
            // case no server record was read, so signatureOk is still true. A mismatch deletes the
            // local file.
            if (!signatureOk)
            {
                message = "Sorry, this serial key was assigned to another computer.";
                File.Delete(UnlockFileName);
                return false;
            }
            return true;
        }

        /// <param name="SignatureOK">Se a assinatura do servidor for diferente da assinatura do cliente -> false</param>
        /// <param name="AcessouServer">Se o acesso ao servidor retornar erro -> false</param>
        public static bool UpdateLicense(LockFileInfo lockFile, out bool SignatureOK, out bool AcessouServer)
        {
            LockFileInfo srvFile = null;
            SignatureOK = true;
            AcessouServer = true;

            if (SerialKey.IsValid(lockFile.serialKey))
            {
                OperacaoBDStatusEnum op;
                License srvLic;
                op = FindSerialKeyFile(lockFile.serialKey, out srvLic);
                if (op == OperacaoBDStatusEnum.OperacaoOk)
                {
                    // A record bound to a different compID is discarded, so the method returns
                    // false with AcessouServer still true, which CheckUpdate reports as an invalid
                    // license.
                    srvFile = LockFileInfo.FromLicense(srvLic);
                    // SerialKey pertence a outro computador ?
                    if (srvFile != null && srvFile.compID != lockFile.compID)
                        srvFile = null;
                }
                else
                {
                    // OperacaoFalhou means not found with the table reachable, so only
                    // AcessoBDFalhou clears AcessouServer.
                    AcessouServer = op != OperacaoBDStatusEnum.AcessoBDFalhou;
                    srvFile = null;
                }
            }
            else
            {
                // não é SerialKey então é trial
                OperacaoBDStatusEnum op = FindTrialKeyFile(lockFile.compID, out srvFile);
                AcessouServer = op != OperacaoBDStatusEnum.AcessoBDFalhou;
            }

            if (srvFile != null)
            {
                // Atualiza as informações relevantes e registra no arquivo local
                lockFile.validadeLicenca = srvFile.validadeLicenca;
                lockFile.clientName = srvFile.clientName;
                lockFile.options = srvFile.options;
                // Stamping the current time restarts the 7-day offline window measured by
                // CheckUpdate.
                lockFile.lastUpdate = LockFileInfo.RealDateTime;
                // On a mismatch the refreshed file is still saved with its old signature;
                // CheckUpdate then deletes it.
                SignatureOK = lockFile.lastUpdateSignature == srvFile.lastUpdateSignature;
                if (SignatureOK)
                {
                    // Atualiza a assinatura do cliente e servidor
                    string newSignature = TsLock.CreateRandomIDMaquina();
                    // The new signature is kept locally only when the server accepted it, so both
                    // sides keep the same value; if the server write fails, the old signature
                    // stays on both sides.
                    if (TryUpdateSignature(srvFile, newSignature))
                        lockFile.lastUpdateSignature = newSignature;
                }
                return lockFile.SaveFile(UnlockFileName);
            }
            return false;
        }

        /// <summary>
        /// Trial files are found by compID in the trial table and others by serial key in the
        /// license table; returns false when the record is missing or its update fails.
        /// </summary>
        static bool TryUpdateSignature(LockFileInfo serverFile, string newSignature)
        {
            bool res = false;
            if (serverFile.serialKey == "TRIAL")
            {
                MySqlTabTrial mySqlTrial = MySqlTabTrial.Open(LicenseDB.Open());
                Trial srvTrial = mySqlTrial.FindTrial(serverFile.compID);
                if (srvTrial != null)
                {
                    srvTrial.UpdateSignature = newSignature;
                    res = mySqlTrial.UpdateTrial(srvTrial);
                }
            }
            else
            {
                MySqlTabLicense mySqlLicense = MySqlTabLicense.Open(LicenseDB.Open());
                License srvLicens = mySqlLicense.FindLicense(serverFile.serialKey);
                if (srvLicens != null)
                {
                    srvLicens.UpdateSignature = newSignature;
                    res = mySqlLicense.UpdateLicense(srvLicens);
                }
            }
            return res;
        }

        /// <summary>
        /// Generates a key from firstPart and queries the license table. It returns false with a
        /// null key when the database is unreachable, and true once the lookup reports the key as
        /// not found; the loop runs while the lookup finds it.
        /// </summary>
        static bool CreateNewSerialKey(string firstPart, out string serialKey)
        {
            string key;
            key = SerialKey.CreateSerialKey(firstPart);

            OperacaoBDStatusEnum op = OperacaoBDStatusEnum.OperacaoOk;
            while(op == OperacaoBDStatusEnum.OperacaoOk)
            {
                License srvLic;
                op = FindSerialKeyFile(key, out srvLic);
                if (op == OperacaoBDStatusEnum.AcessoBDFalhou)
                {
                    serialKey = null;
                    return false;
                }
            }

            serialKey = key;
            return true;
        }
        /// <returns>Serialkey</returns>
        public static string AddNewLicense(string firstPart, string clientName, bool[] options, DateTime validade)
        {
            string serKey;
            if (CreateNewSerialKey(firstPart, out serKey))
            {
                LockFileInfo lockFile = new LockFileInfo()
                {
                    serialKey = serKey,
                    clientName = clientName,
                    compID = "",
                    options = options,
                    validadeLicenca = validade
                };
                License lic = lockFile.CreateLicense();
                MySqlTabLicense mySqlTLicense = MySqlTabLicense.Open(LicenseDB.Open());
                if (mySqlTLicense.AddLicense(lic))
                    return serKey;
            }
            return null;
        }

        /// <summary>
        /// Returns the loaded local file, or null when it is missing or unreadable.
        /// </summary>
        public static LockFileInfo GetCurrentLicense()
        {
            LockFileInfo lockFile = new LockFileInfo();
            if (lockFile.LoadFile(UnlockFileName))
            {
                return lockFile;
            }
            return null;
        }

        /// <summary>
        /// Binds a key only when its server record has an empty ComputerID. The local file is
        /// written first and the server record after; if the server update fails, the local file is
        /// removed. A cancelled dialog leaves mess empty, so no message is shown.
        /// </summary>
        public static void RegisterSerialKey()
        {
            frmRegisterSerialKey f = new frmRegisterSerialKey();
            string mess = "";
            if(f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string key = f.SerialKey;
                if (SerialKey.IsValid(key))
                {
                    OperacaoBDStatusEnum op;
                    License srvFile;
                    op = FindSerialKeyFile(key, out srvFile);
                    if(op == OperacaoBDStatusEnum.OperacaoOk)
                    {
                        if(srvFile.ComputerID == "")
                        {
                            string signature = TsLock.CreateRandomIDMaquina();
                            // Create(0) is used only to gather this computer's identity fields and
                            // checksum for the server record.
                            LockFileInfo lockFile = LockFileInfo.Create(0);
                            srvFile.ComputerID = lockFile.compID;
                            srvFile.IPAdress = lockFile.ipAdress;
                            srvFile.StringList = lockFile.compAditionalInfo;
                            srvFile.LastUpdate = DateTime.Today;
                            srvFile.UpdateSignature = signature;
                            srvFile.CheckSum = lockFile.checkSum;
                            lockFile = LockFileInfo.FromLicense(srvFile);
                            if (lockFile.SaveFile(UnlockFileName))
                            {
                                if (srvFile.Update())
                                    mess = "Serial key was registered.";
                                else
                                {
                                    mess = "It was not possible to update your license. Try again later.";
                                    try
                                    {
                                        File.Delete(UnlockFileName);
                                    }
                                    catch { }
                                }
                            }
                            else
                            {
                                mess = "Unexpected error trying to save the license file in your computer.";
                            }
                        }
                        else
                            mess = "This serial key is not available. There is another computer using it.";
                    }
                    else
                        mess = "Invalid Serial Key or problems reading the server register. Please try again later.";
                }
                else
                    mess = "The serial key is invalid.";
            }
            if(mess != "")
                TsShowDialog.Message(mess);
        }

        /// <summary>
        /// OperacaoOk means found or done; OperacaoFalhou means it failed while the table was
        /// reachable; AcessoBDFalhou means the table could not be reached, which callers treat as
        /// no server access.
        /// </summary>
        internal enum OperacaoBDStatusEnum
        {
            OperacaoOk, OperacaoFalhou, AcessoBDFalhou
        }

        internal static OperacaoBDStatusEnum FindTrialKeyFile(string compID, out LockFileInfo lockFile)
        {
            MySqlTabTrial mySqlTLicense = MySqlTabTrial.Open(LicenseDB.Open());
            Trial srvTrial = mySqlTLicense.FindTrial(compID);
            // A missing row is told apart from a connection problem by checking whether the table
            // itself can be seen.
            if(srvTrial == null)
            {
                lockFile = null;
                if (mySqlTLicense.ExisteTabela())
                    return OperacaoBDStatusEnum.OperacaoFalhou;
                else
                    return OperacaoBDStatusEnum.AcessoBDFalhou;
            }
            else
            {
                lockFile = LockFileInfo.FromTrial(srvTrial);
                return OperacaoBDStatusEnum.OperacaoOk;
            }
        }

        internal static OperacaoBDStatusEnum FindSerialKeyFile(string serial, out License serverLic)
        {
            MySqlTabLicense mySqlLicense = MySqlTabLicense.Open(LicenseDB.Open());
            License srvLicens = mySqlLicense.FindLicense(serial);
            // Same three-way result as FindTrialKeyFile: not found with the table visible is
            // OperacaoFalhou, otherwise AcessoBDFalhou.
            if (srvLicens == null)
            {
                serverLic = null;
                if(mySqlLicense.ExisteTabela())
                    return OperacaoBDStatusEnum.OperacaoFalhou;
                else
                    return OperacaoBDStatusEnum.AcessoBDFalhou;
            }
            serverLic = srvLicens;
            return OperacaoBDStatusEnum.OperacaoOk;
        }

        /// <summary>
        /// For a valid file with 3 days left, a server count of 30 passes 30 to AddLicenseDays and
        /// saves, while a server count of 2 only sets the warning message. Any positive server
        /// count revives an expired file, and an invalid file always fails.
        /// </summary>
        static bool IsLockFileValido(LockFileInfo lockFile, out string message, out bool ValidButExpired)
        {
            ValidButExpired = false;
            LockFileInfo.StatusEnum status;
            int daysLeft;
            status = lockFile.IsValid(out daysLeft, false);
            int n = 0;
            message = null;
            switch (status)
            {
                case LockFileInfo.StatusEnum.valido:
                    if (daysLeft <= 5)
                    {
                        n = CheckDaysLeft(lockFile);
                        if (n > daysLeft)
                        {
                            lockFile.AddLicenseDays(n);
                            lockFile.SaveFile(UnlockFileName);
                        }
                        else
                            message = "Your license will expire in " + daysLeft + " days.";
                    }
                    return true;
                case LockFileInfo.StatusEnum.vencido:
                    n = CheckDaysLeft(lockFile);
                    if (n > 0)
                    {
                        lockFile.AddLicenseDays(n);
                        lockFile.SaveFile(UnlockFileName);
                        return true;
                    }
                    message = "We are sorry, your license has expired.";
                    ValidButExpired = true;
                    return false;
                case LockFileInfo.StatusEnum.invalido:
                    message = "Your license file needs to be updated.";
                    return false;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Releases the current file's key; with no readable file, only the failure message is
        /// shown.
        /// </summary>
        public static void Deactivate()
        {
            Deactivate(GetCurrentLicense());
        }

        /// <summary>
        /// Clears compID and IP and pushes the record to the server; the local file is deleted only
        /// after the server accepts it, so a failed deactivation leaves this computer licensed.
        /// </summary>
        public static void Deactivate(LockFileInfo lockFile)
        {
            if (lockFile != null)
            {
                lockFile.compID = "";
                lockFile.ipAdress = "";
                lockFile.lastUpdate = LockFileInfo.RealDateTime;
                License license = lockFile.CreateLicense();
                MySqlTabLicense mySqlLicense = MySqlTabLicense.Open(LicenseDB.Open());
                if (mySqlLicense.UpdateLicense(license))
                {
                    File.Delete(UnlockFileName);
                    TsShowDialog.Message("License deactivated.");
                }
                else
                    TsShowDialog.Message("It was not possible to deactivate the license, try again later.");
            }
            else
                TsShowDialog.Message("It was not possible to deactivate the license, try again later.");
        }

        /// <summary>
        /// Returns 0 for "TRIAL" files, so trials are never extended. For other files it returns
        /// the days left computed from the server license record, or 0 when no record is found.
        /// </summary>
        static int CheckDaysLeft(LockFileInfo lockFile)
        {
            int daysLeft = 0;
            if(lockFile.serialKey == "TRIAL")
            {
                return 0;
            }
            else
            {
                MySqlTabLicense mySqlLicense = MySqlTabLicense.Open(LicenseDB.Open());
                License srvLicens = mySqlLicense.FindLicense(lockFile.serialKey);
                if(srvLicens != null)
                {
                    LockFileInfo srvLockFile = LockFileInfo.FromLicense(srvLicens);
                    srvLockFile.IsValid(out daysLeft, true);
                }
                return daysLeft;
            }
        }

        /// <summary>
        /// Returns the trial row's status, filling daysLeft and signature only when it is valido.
        /// With no row it returns invalido, and AcessouServer turns false only when the trial table
        /// cannot be seen.
        /// </summary>
        static LockFileInfo.StatusEnum ExisteTrialRegister(string computerID, out int daysLeft, out string signature, out bool AcessouServer)
        {
            signature = "";
            daysLeft = 0;
            AcessouServer = true;
            MySqlTabTrial mySqlTrial = MySqlTabTrial.Open(LicenseDB.Open());
            Trial srvTrial = mySqlTrial.FindTrial(computerID);
            if(srvTrial != null)
            {
                LockFileInfo lockFile = LockFileInfo.FromTrial(srvTrial);
                LockFileInfo.StatusEnum status;
                int daysLft;
                status = lockFile.IsValid(out daysLft, false);
                if (status == LockFileInfo.StatusEnum.valido)
                {
                    daysLeft = daysLft;
                    signature = lockFile.lastUpdateSignature;
                }
                return status;
            }
            else
            {
                AcessouServer = mySqlTrial.ExisteTabela();
                return LockFileInfo.StatusEnum.invalido;
            }
        }
    }
}
