/*
 * Holds a beam's depth placement (Behind, Middle or Front) with an offset, and can mirror it or
 * present it as a column's horizontal placement. Mirroring swaps Behind and Front and keeps the
 * offset, while Middle stays Middle with the offset negated. The Horizontal view maps Front to
 * Left, Behind to Right and Middle to Middle; setting it changes only the depth and keeps the
 * offset.
 */
using TsDraft;

namespace TkClasses
{
    internal class TkPositionDepth
    {
        /// <summary>
        /// Defaults are Middle with no offset.
        /// </summary>
        private TkPosition.eTkVigaDepth depth = TkPosition.eTkVigaDepth.Middle;
        private double deslocDepth = 0;

        public TkPositionDepth()
        { }
        
        internal TkPosition.eTkVigaDepth Depth
        {
            get
            {
                return depth;
            }

            set
            {
                depth = value;
            }
        }

        internal double DeslocDepth
        {
            get
            {
                return deslocDepth;
            }

            set
            {
                deslocDepth = value;
            }
        }

        /// <summary>
        /// Both fields are value types, so the copy changes independently of the original.
        /// </summary>
        internal  TkPositionDepth GetCopy()
        {
            TkPositionDepth copy = new TkPositionDepth();
            copy.depth = this.depth;
            copy.deslocDepth = this.deslocDepth;
            return copy;
        }

        internal void SetDepth(TkPosition.eTkVigaDepth tipoDepth, double desloc)
        {
            depth = tipoDepth;
            deslocDepth = desloc;
        }

        /// <summary>
        /// Example: Middle with 20 becomes Middle with -20, and Behind with 20 becomes Front with
        /// 20. Any value that matches no case leaves both fields unchanged.
        /// </summary>
        internal void SetDepthOposto(TkPosition.eTkVigaDepth tipoDepth, double desloc)
        {
            switch(tipoDepth)
            {
                    case TkPosition.eTkVigaDepth.Middle:
                    depth = TkPosition.eTkVigaDepth.Middle;
                    deslocDepth = -desloc;                    
                    break;
                    case TkPosition.eTkVigaDepth.Behind:
                    depth = TkPosition.eTkVigaDepth.Front;
                    deslocDepth = desloc;
                    break;
                    case TkPosition.eTkVigaDepth.Front:
                    depth = TkPosition.eTkVigaDepth.Behind;                    
                    deslocDepth = desloc;
                    break;
            }
        }

        internal TkPosition.eTkColunaHorizontal Horizontal
        {
            get
            {
                // Any depth other than Behind or Front reads as Middle.
                switch (depth)
                {
                    case TkPosition.eTkVigaDepth.Behind: return TkPosition.eTkColunaHorizontal.Right;
                    case TkPosition.eTkVigaDepth.Front: return TkPosition.eTkColunaHorizontal.Left;                        
                }
                return TkPosition.eTkColunaHorizontal.Middle;
            }

            set
            {
                // Only depth is written, so deslocDepth keeps its previous value; a value that
                // matches no case leaves depth unchanged.
                switch (value)
                {
                    case TkPosition.eTkColunaHorizontal.Left:
                        depth= TkPosition.eTkVigaDepth.Front ; break;

                    case TkPosition.eTkColunaHorizontal.Right:
                        depth = TkPosition.eTkVigaDepth.Behind; break;
                    case TkPosition.eTkColunaHorizontal.Middle:
                        depth = TkPosition.eTkVigaDepth.Middle; break;                       
                }
            }
        }


        

    }//class TkPositionAuxiliar
}
