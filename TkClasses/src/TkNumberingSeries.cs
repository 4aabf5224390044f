/*
 * Holds a part numbering series as a prefix and a start number, with helpers that move a part to
 * another series. The helpers clear the part's Mark only when a value actually changes.
 */
namespace TkClasses
{
    public class TkNumberingSeries
    {
        public string Prefix = "";
        /// <summary>
        /// Start numbers below 1 are rejected by ChangePartStartNumber.
        /// </summary>
        public int StartNumber = 1;
        private bool needToBeChecked = false;

        public TkNumberingSeries()
        {
        }

        public TkNumberingSeries(string prefix, int startNumber)
        {
            Prefix = prefix;
            StartNumber = startNumber;
        }

        //retorna uma cópia
        public TkNumberingSeries GetCopy()
        {
            // Only Prefix and StartNumber are copied; the copy's NeedToBeChecked starts false.
            TkNumberingSeries retorno = new TkNumberingSeries(Prefix, StartNumber);
            return retorno;
        }

        public bool NeedToBeChecked
        {
            get
            {
                return needToBeChecked;
            }

            set
            {
                needToBeChecked = value;
            }
        }

        #region Funçoes auxiliares para menudar as séries de numeração
        public static void ChangePartPrefix(TkPeca peca, string NewPrefix)
        {
            // A null prefix leaves the part untouched, while an empty string is accepted as a new
            // prefix.
            if (NewPrefix == null)
                return;

            if (NewPrefix != peca.PartNumber.Prefix)
            {
                peca.Mark = "";
                peca.PartNumber.Prefix= NewPrefix;
            }
        }

        public static void ChangePartStartNumber(TkPeca peca, int NewStartNumber)
        {
            // Values below 1, for example 0 or -3, are ignored and leave Mark as it is.
            if (NewStartNumber < 1)
                return;

            if (NewStartNumber != peca.PartNumber.StartNumber)
            {
                peca.Mark = "";
                peca.PartNumber.StartNumber = NewStartNumber;
            }
        }



        #endregion
    }
}
