/*
 * Checks that cLanguage gives a key's text in the active culture and that changing the language
 * saves the choice to settings without changing the running culture. The tests set the private
 * static culture name through reflection, read the settings object of the TkLanguages assembly,
 * and restore what they changed in finally.
 */
using System.Configuration;
using System.Reflection;
using TkLanguages;
using Tests.Helpers;
using Xunit;

namespace Tests.TkLanguagesTests
{
    public class cLanguageTests
    {
        /// <summary>
        /// Lets a test switch culture directly, without going through ChangeIdioma.
        /// </summary>
        static readonly PropertyInfo culture = typeof(cLanguage).GetProperty("cultura_nome", BindingFlags.NonPublic | BindingFlags.Static);
        static ApplicationSettingsBase Settings => (ApplicationSettingsBase)typeof(cLanguage).Assembly
            .GetType("TkLanguages.Properties.Settings").GetProperty("Default").GetValue(null);

        [Fact]
        public void GivesAKeysTextInEachLanguage()
        {
            string before = cLanguage.Cultura;
            try
            {
                culture.SetValue(null, "en-US");
                Assert.Equal("Washer", cLanguage.GetString("Arruela"));
                Assert.Equal(cLanguage.eIdioma.Ingles, cLanguage.Idioma);
                culture.SetValue(null, "pt-BR");
                Assert.Equal("Arruela", cLanguage.GetString("Arruela"));
                Assert.Equal(cLanguage.eIdioma.Portugues, cLanguage.Idioma);
            }
            finally { culture.SetValue(null, before); }
        }

        [Fact]
        public void ChangeIdiomaKeepsTheChoiceForTheNextStart()
        {
            string before = cLanguage.Cultura;
            // Picks the language not in use, so the change is a real one.
            cLanguage.eIdioma other = cLanguage.Idioma == cLanguage.eIdioma.Ingles ? cLanguage.eIdioma.Portugues : cLanguage.eIdioma.Ingles;
            try
            {
                var shown = Dialogs.AutoClose(() => cLanguage.ChangeIdioma(other));
                Assert.Single(shown);
                // Reload reads the stored settings, proving the new name was saved; Cultura
                // staying as before shows the switch waits for the next start.
                Settings.Reload();
                Assert.Equal(other == cLanguage.eIdioma.Ingles ? "en-US" : "pt-BR", Settings["NomeCultura"]);
                Assert.Equal(before, cLanguage.Cultura);
            }
            finally
            {
                // Writes back the previous culture so later runs start as before.
                Settings["NomeCultura"] = before;
                Settings.Save();
            }
        }
    }
}
