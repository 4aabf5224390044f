/*
 * Implements a machine-bound local license file and a token dialog that extends it. LicensaValida
 * first calls UnlockEncontrado, which reads the file from the user's Personal folder. That method
 * checks the day count, the machine fingerprint lines and a checksum line, and deletes the file
 * when any check fails. When the file is not accepted, AskNewToken shows a form with a random
 * machine ID, and a matching token makes Unlock write a new file. Days are stored as a count from
 * a fixed reference date. DaysLeft is shared state: it is set while reading and added on when
 * writing.
 */
using System;
using System.Linq;
using System.IO;
using System.Security.Cryptography;
using DorviNia;
using System.Windows.Forms;

namespace DorviNia
{
    public static class TsLock
    {
        /// <summary>
        /// Expiry as short date text, filled in while the license file is read.
        /// </summary>
        public static string DataLimite { get; set; } = "";
        /// <summary>
        /// Days until expiry, computed in UnlockEncontrado; Unlock adds it so that remaining days
        /// carry over into a new license.
        /// </summary>
        static private int DaysLeft { get; set; } = 0;

        /// <summary>
        /// Returns true only when every listed network path exists.
        /// </summary>
        public static bool IsOnZalnovanNetwork()
        {
            foreach (var s in FilesInZalnovanNetwork)
            {
                if (!File.Exists(s))
                    return false;
            }
            return true;
        }

        public static bool LicensaValida()
        {
            if (!UnlockEncontrado())
            {
                return AskNewToken();
                
            }
            else
                return true;
        }

        /// <summary>
        /// Compares the entered token with each token type's computed value followed by the machine
        /// ID shown in the form. For example, a 60-day match calls Unlock(60). No match, or a
        /// cancelled dialog, returns false and writes nothing.
        /// </summary>
        private static bool AskNewToken()
        {
            frmToken f = new frmToken(CreateRandomIDMaquina());
            if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                bool tokenOK = false;
                int days = 0;
                if (f.Token == Token.CalcToken(Token.tipoToken.token30dias) + f.IDMaq)
                {
                    tokenOK = true;
                    days = 30;
                }
                else
                if (f.Token == Token.CalcToken(Token.tipoToken.token60dias) + f.IDMaq)
                {
                    tokenOK = true;
                    days = 60;
                }
                else
                if (f.Token == Token.CalcToken(Token.tipoToken.tokenilimitado) + f.IDMaq)
                {
                    tokenOK = true;
                    // The unlimited token is recorded as 3650 days.
                    days = 10 * 365;
                }

                if (tokenOK)
                {
                    Unlock(days);
                    return true;
                }
                else
                    return false;

            }
            else
                return false;
        }


        #region Nomes dos arquivos

        static private string UnlockFileName
        {
            get
            {
                string pathName = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                pathName = pathName + "\\zalnovan-license.dat";
                return pathName;
            }
        }

        static private string[] FilesInZalnovanNetwork
        {
            get
            {
                string[] ret = { "\\\\server\\sistema$\\Galmeren arquivos\\Galmeren.mht",
                                 "\\\\server\\sistema$\\TorriNor\\TorriNor.application" };
                return ret;
            }
        }

        #endregion

        #region Métodos relativos ao Lock/Unlock

        /// <summary>
        /// Returns the days elapsed since the fixed reference date; InformaDataLimite uses the same
        /// date to turn a stored day count back into a calendar date.
        /// </summary>
        static private int DataHoje()
        {
            DateTime d1 = DateTime.Now;
            /**** Data inicial do mundo para conta *******/
            DateTime d2 = new DateTime(1965, 10, 9);
            TimeSpan ts = d1 - d2;
            return ts.Days;
        }

        /// <summary>
        /// Replaces each character with its decimal character code and joins the codes; for
        /// example, "AB" becomes "6566".
        /// </summary>
        static private string Encrypt(string s)
        {
            string ret = "";
            for (int i = 0; i < s.Length; i++)
            {
                int c = s[i];
                ret += c.ToString();
            }
            return ret;
        }

        static private void InformaDataLimite(int days)
        {
            DateTime d2 = new DateTime(1965, 10, 9);
            d2 = d2.AddDays(days);
            DataLimite = d2.ToShortDateString();
        }

        static private string NomeMaquina()
        {
            string s = System.Environment.MachineName;
            return Encrypt(s);
        }

        /// <summary>
        /// Returns the fingerprint lines: the machine name, the OS version string and the user
        /// domain, each encoded. Their order must be the same when writing and reading.
        /// </summary>
        static private string[] LockStrings()
        {
            OperatingSystem os = Environment.OSVersion;

            string[] ret = { NomeMaquina(), Encrypt(os.VersionString),
                             Encrypt(Environment.UserDomainName)};
            return ret;
        }
        /// <summary>
        /// Expects this layout: a line "n code(n)", then one line per fingerprint, then the
        /// character count followed by the checksum. Any exception, including a missing file,
        /// returns false.
        /// </summary>
        static private bool UnlockEncontrado()
        {
            string fileName = UnlockFileName;
            try
            {
                StreamReader sr = new StreamReader(fileName);
                int checkSum = 0;
                int contFarpw = 0;
                string s = sr.ReadLine(); /*** Data limite de acordo com a chave de segurança ****/
                CheckSum(s, ref checkSum, ref contFarpw);
                int days = StringUtil.GetNumberInt(ref s); /*** Dias válidos da chave */
                InformaDataLimite(days);
                string tokenData = StringUtil.GetToken(ref s);
                // Stored day number minus today's day number; a negative result means the license
                // has expired.
                DaysLeft = days - DataHoje();
                bool OK = false;
                if (DaysLeft >= 0 && Encrypt(days.ToString()) == tokenData)
                {
                    string[] lockstrings = LockStrings();
                    OK = true;
                    for (int i = 0; i < lockstrings.Length; i++)
                    {
                        s = sr.ReadLine();
                        CheckSum(s, ref checkSum, ref contFarpw);
                        OK = OK && s == lockstrings[i];
                    }
                    s = sr.ReadLine();
                    // The last line must equal the character count followed by the checksum, both
                    // accumulated over the lines read above.
                    OK = OK && (s == contFarpw.ToString() + checkSum.ToString());
                }
                sr.Close();

                // The expiry prompt depends only on DaysLeft, not on whether the file validated.
                if (DaysLeft <= 5)
                {
                    // avisa que irá expirar a licença
                    if (TsShowDialog.Message("License expirtation date is " + DataLimite + ". Do you want to enter a new token?",
                              "License is about to expire", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        AskNewToken();
                }

                // Removing a rejected file sends the next start straight to the token dialog.
                if (!OK)
                    File.Delete(fileName);
                return OK;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Maps each character through the substitution table and adds its code to sum, then adds
        /// the string's length to cont. Null or empty lines add nothing.
        /// </summary>
        static private void CheckSum(string s, ref int sum, ref int cont)
        {
            string strOrig = "1234567890abcdefghijklmnopkqrstuuvxz";
            string strDest = "mnshgdftueion465hd12pqas209478cnzxcs";
            if (s == null || s == "") return;
            for (int i = 0; i < s.Length; i++)
            {
                char c;
                if (strOrig.Contains(s[i]))
                    c = strDest[strOrig.IndexOf(s[i])];
                else
                    c = s[i];
                sum += c;
            }
            cont += s.Length;
        }

        /// <summary>
        /// Writes the layout that UnlockEncontrado expects. The expiry day is today plus dias plus
        /// any DaysLeft; for example, 10 days left plus a 30-day token gives today+40. Write errors
        /// are swallowed.
        /// </summary>
        static private void Unlock(int dias)
        {
            string fileName = UnlockFileName;
            try
            {
                StreamWriter sw = new StreamWriter(fileName);
                int n = DataHoje() + dias + DaysLeft;
                string ss = n.ToString() + " " + Encrypt(n.ToString());
                int checkSum = 0;
                int contFarpw = 0;

                CheckSum(ss, ref checkSum, ref contFarpw);
                sw.WriteLine(ss);
                string[] lockStrings = LockStrings();
                for (int i = 0; i < lockStrings.Length; i++)
                {
                    CheckSum(lockStrings[i], ref checkSum, ref contFarpw);
                    sw.WriteLine(lockStrings[i]);
                }
                sw.WriteLine(contFarpw.ToString() + checkSum.ToString());
                sw.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds six random digits from 0 to 8. Bytes of 252 or more are redrawn because 252 = 28
        /// × 9, which makes each remainder equally likely.
        /// </summary>
        internal static string CreateRandomIDMaquina()
        {
            string s = "";
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                byte[] b = new byte[1];
                for (int i = 0; i < 6; i++)
                {
                    do
                        rng.GetBytes(b);
                    while (b[0] >= 252);
                    s += (b[0] % 9).ToString();
                }
            }
            return s;
        }

        public static void Check()
        {
        }
        #endregion
    }
}
