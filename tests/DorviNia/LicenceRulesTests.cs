using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DorviNia;
using Xunit;

namespace Tests.DorviNia
{
    public class LicenceRulesTests
    {
        // Opens TsLock's token form, types the token the given function computes from the form's
        // key number, presses OK, and returns what LicensaValida answered.
        static bool LicensaValidaTyping(Func<string, string> tokenFor)
        {
            bool result = false;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f is frmToken).ToList())
                    {
                        string key = f.Controls["tbTokenCheck"].Text;
                        if (key == "") continue;
                        f.Controls["tbToken"].Text = tokenFor(key);
                        f.DialogResult = DialogResult.OK;
                        f.Close();
                    }
                };
                timer.Start();
                result = TsLock.LicensaValida();
            }
            return result;
        }

        static string UnlockFile
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\zalnovan-license.dat"; }
        }

        [Fact]
        public void TokenOfTheDayUnlocksAndAWrongTokenIsRefused()
        {
            if (File.Exists(UnlockFile)) File.Delete(UnlockFile);
            try
            {
                Assert.False(LicensaValidaTyping(key => "12345"));
                Assert.False(File.Exists(UnlockFile));

                // The token of the day for 30 days, plus the key number shown in the form.
                Assert.True(LicensaValidaTyping(key =>
                    (Token.CalcToken(Token.tipoToken.token30dias) + Convert.ToDouble(key)).ToString("R")));
                Assert.True(File.Exists(UnlockFile));

                // The file written now unlocks without asking again.
                Assert.True(TsLock.LicensaValida());
            }
            finally
            {
                if (File.Exists(UnlockFile)) File.Delete(UnlockFile);
            }
        }

        [Fact]
        public void SerialKeyCarriesItsOwnCheckCharacters()
        {
            string key = SerialKey.CreateSerialKey("abcdefg");
            Assert.Equal(29, key.Length);
            Assert.StartsWith("ABCDE-", key);
            Assert.True(SerialKey.IsValid(key));

            // Any changed character of a group breaks its check character.
            char other = key[7] == 'A' ? 'B' : 'A';
            Assert.False(SerialKey.IsValid(key.Substring(0, 7) + other + key.Substring(8)));
            Assert.False(SerialKey.IsValid(key.Substring(0, 28)));
        }
    }
}
