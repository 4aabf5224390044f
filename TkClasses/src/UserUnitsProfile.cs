/*
 * Converts profile names between display and storage: catalog names pass through unchanged, while
 * other names are converted to the user's length unit for display or back to millimetres when
 * read.
 */
using WeldeTia;

namespace TkClasses
{   // necessário para teste
    public  class UserUnitsProfile
    {
        public  static string MostrarBitola(string profileName)
        {
            if (TkModel.Current.Tabelas.PertenceCatalogo(profileName))
                return profileName;
            else
                return BitolaParametrica.ConverteUnidade(profileName, DorviNia.UserUnits.LengthUnit);
        }
        public  static string LerBitola(string profileName)
        {
            if (TkModel.Current.Tabelas.PertenceCatalogo(profileName))
                return profileName;
            else
                return BitolaParametrica.ConverteParaMilimetros(profileName);
        }
    }
}
