/*
 * Turns a stored integer type code back into a fresh, empty profile object of the matching
 * TkBitola subclass. The code is cast straight to LoadSave.IDObjectEnum and picked by one switch,
 * with one case per profile type, and newBitola is the only state carried from the switch to the
 * return.
 */
using DorviNia;

namespace WeldeTia
{
    /// <summary>
    /// Restores profiles from stored files by their saved type code.
    /// </summary>
    public class LoadSaveWeldeTia
    {
        /// <summary>
        /// Returns an empty profile of the stored type, ready to be filled by loading. Returns null
        /// for any code not listed, including the codes of non-profile objects.
        /// </summary>
        public static TkBitola CreateTkBitola(int tipoID)
        {
            // The cast does no checking: an int with no enum member still converts and then
            // matches no case below.
            LoadSave.IDObjectEnum tipoEnum = (LoadSave.IDObjectEnum)tipoID;
            // Starting at null is what makes unmatched codes come back as null, since the switch
            // has no default branch.
            TkBitola newBitola = null;
            switch (tipoEnum) 
            {
                    case LoadSave.IDObjectEnum.TkBitolaIW:
                        newBitola = new TkBitolaIW();
                        break;


                case LoadSave.IDObjectEnum.TkBitolaIW2:
                    newBitola = new TkBitolaIW2();
                    break;
            
                case LoadSave.IDObjectEnum.TkBitolaU:			
                    newBitola = new TkBitolaU();
                    break;

                case LoadSave.IDObjectEnum.TkBitolaUE:			
                    newBitola = new TkBitolaUE();
                    break;

                // The plain bar code builds a flat bar (TkBitolaBarraChata); round bars have their
                // own code just below.
                case LoadSave.IDObjectEnum.TkBitolaBarra:			
                    newBitola = new TkBitolaBarraChata();
                    break;

                case LoadSave.IDObjectEnum.TkBitolaBarraRedonda:			
                    newBitola = new TkBitolaBarraRedonda();
                    break;
			
                case LoadSave.IDObjectEnum.TkBitolaTuboRedondo:			
                    newBitola = new TkBitolaTuboRedondo();
                    break;
			
                case LoadSave.IDObjectEnum.TkBitolaTuboRetangular:			
                    newBitola = new TkBitolaTuboRetangular();
                    break;

                case LoadSave.IDObjectEnum.TkBitolaT:			
                    newBitola = new TkBitolaT();
                    break;

                case LoadSave.IDObjectEnum.TkBitolaZ:			
                    newBitola = new TkBitolaZ();
                    break;

                case LoadSave.IDObjectEnum.TkBitolaL:			
                    newBitola = new TkBitolaL();
                    break;

                case LoadSave.IDObjectEnum.TkBitolaPorca:			
                    newBitola = new TkBitolaPorca();
                    break;

                case LoadSave.IDObjectEnum.TkBitolaArruela:			
                    newBitola = new TkBitolaArruela();
                    break;

                case LoadSave.IDObjectEnum.TkBitolaArruelaQuadrada:			
                    newBitola = new TkBitolaArruelaQuadrada();
                    break;

            }
            return newBitola;
        }
    }
}
