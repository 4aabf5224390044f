/*
 * Looks up translated text for the active culture in a flat string table and saves a new culture
 * choice. The culture name is read once from application settings when the type initializes.
 * Idioma maps "pt-BR" to Portuguese and any other name to English, and GetString uses that to pick
 * a column in each three-entry row. GetArrayString pulls quoted items out of one translated entry.
 * ChangeIdioma only writes settings, so the running process keeps its starting culture.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace TkLanguages
{
    public static class cLanguage
    {
        public enum eIdioma
        {
            Portugues,
            Ingles
        }

        public static string Cultura
        {
            get
            {
                return cultura_nome;
            }
        }
        public static eIdioma Idioma
        {
            get
            {
                if (cultura_nome == "pt-BR")
                    return eIdioma.Portugues;
                else
                    return eIdioma.Ingles;
            }
        }

       
        /// <summary>
        /// Static initializers run in textual order, and cultureInfo reads cultura_nome, so this
        /// line must stay above it.
        /// </summary>
        private static string cultura_nome { get; set; } = Properties.Settings.Default.NomeCultura;
        private static CultureInfo cultureInfo { get; set; } = System.Globalization.CultureInfo.CreateSpecificCulture(cultura_nome);
        private static ResourceManager res_man { get; set; } = new ResourceManager("TkLanguages.Resources.Res", typeof(cLanguage).Assembly);

     

        static readonly List<string> listErrors = new List<string>();
        

        public static string GetString(string nome, [CallerLineNumber]  int line = 0, [CallerFilePath] string fileName= "")
        {
            // Rows are key, then two translations. For a key at index 6, Portuguese returns index
            // 8 and any other culture returns index 7.
            int n = 1; //default
            if (Idioma == eIdioma.Portugues)
                n = 2;
            // The first matching key wins, so later duplicates are never reached.
            for (int i = 0; i < Biblioteca.biblioteca.Length; i += 3)
            {
                if (Biblioteca.biblioteca[i] == nome)
                    return Biblioteca.biblioteca[i + n];
            }                
            
            // A missing key shows the caller's line and path, records the key in listErrors and
            // returns a placeholder instead of throwing.
            MessageBox.Show("Translation error, code '" + nome + "', line " + line + " at " + fileName);

            listErrors.Add(nome);

            
            return "*Translation error*";
        }

        public static string[] GetArrayString(string nome)
        {
            // The caller line and path GetString reports here point to this method, not to whoever
            // called GetArrayString.
            string str = GetString(nome);
            List<string> arr = new List<string>();
            if (str != null && str.Length>0)
            {
                int i = 0;
                // For the text "a" x "b" this yields {a, b}: text outside quotes is skipped, and
                // an unclosed last quote drops that item.
                while (i < str.Length)
                {
                    while (i < str.Length && str[i] != '"') i++;
                    if (i < str.Length && str[i] == '"')
                    {
                        i++;
                        string s = "";
                        while (i < str.Length && str[i] != '"')
                            s += str[i++];
                        if (i < str.Length && str[i] == '"')
                        {
                            i++;
                            arr.Add(s);
                        }
                    }

                }
            }
            return arr.ToArray();
        }

        

    

        public static void ChangeIdioma(eIdioma newIdioma)
        {
            // Choosing the current language does nothing.
            if (newIdioma != Idioma)
            {
                MessageBox.Show(GetString("changeIdioma"));
                switch (newIdioma)
                {
                    case eIdioma.Ingles:
                        
                        Properties.Settings.Default.NomeCultura = "en-US";
                       Properties.Settings.Default.Save();
                        break;

                    case eIdioma.Portugues:
                    
                        Properties.Settings.Default.NomeCultura = "pt-BR";
                       Properties.Settings.Default.Save();
                        break;

                    default:
                        break;
                }
            
            }
        }
    }
}
