/*
 * Holds a beam's plane position (Left, Middle or Right) with an offset. It can be copied,
 * mirrored, and read or set as a column's vertical position. TkPositionRotacao rewrites Plano when
 * it turns a profile by quarter turns.
 */
namespace TkClasses
{
    internal class TkPositionPlane
    {
        /// <summary>
        /// Starts at the middle plane with no offset.
        /// </summary>
        private TkPosition.eTkVigaPlane plano = TkPosition.eTkVigaPlane.Middle;
        private double deslocPlane = 0;
        //-------------------------------------------------------------
        internal TkPositionPlane GetCopy()
        {
            // Returns a separate object, so changing the copy leaves this one untouched.
            TkPositionPlane n = new TkPositionPlane();
            n.plano = this.plano;
            n.deslocPlane = this.deslocPlane;
            return n;
        }
        //-------------------------------------------------------------
        internal TkPosition.eTkVigaPlane Plano
        {
            get { return this.plano; }
            set { this.plano = value; }
        }
        //-------------------------------------------------------------
        internal double DeslocPlane
        {
            get { return this.deslocPlane; }
            set { this.deslocPlane = value; }
        }
        //-------------------------------------------------------------
        internal void SetPlano(TkPosition.eTkVigaPlane tipoPlano, double desloc)
        {
            this.plano = tipoPlano;
            this.deslocPlane = desloc;
        }
        //-------------------------------------------------------------
        public void SetPlanoOposto(TkPosition.eTkVigaPlane tipoPlano, double desloc)
        {
            // Mirrors the given position. Middle keeps its plane and negates the offset (Middle 10
            // becomes Middle -10), while Left and Right swap and keep the offset (Left 10 becomes
            // Right 10). Any other value leaves both fields as they were.
            switch (tipoPlano)
            {
                case TkPosition.eTkVigaPlane.Middle:
                    this.plano = TkPosition.eTkVigaPlane.Middle;
                    this.deslocPlane = -desloc;
                    break;
                case TkPosition.eTkVigaPlane.Left:
                    this.plano = TkPosition.eTkVigaPlane.Right;
                    this.deslocPlane = desloc;
                    break;
                case TkPosition.eTkVigaPlane.Right:
                    this.plano =  TkPosition.eTkVigaPlane.Left;
                    this.deslocPlane = desloc;
                    break;
            }
        }
        //-------------------------------------------------------------
        public TkPosition.eTkColunaVertical Vertical
        {
            get
            {
                // Left maps to Up and Right maps to Down. Middle, and any other plane, reads as
                // Middle.
                switch (this.plano)
                {
                    case TkPosition.eTkVigaPlane.Left:
                        return TkPosition.eTkColunaVertical.Up;
                    case TkPosition.eTkVigaPlane.Right:
                        return TkPosition.eTkColunaVertical.Down;
                    case TkPosition.eTkVigaPlane.Middle:
                        break;
                }
                return TkPosition.eTkColunaVertical.Middle;
            }
            set
            {
                // Inverse of the getter's mapping. The offset is not changed.
                switch (value)
                {
                    case TkPosition.eTkColunaVertical.Down:
                        this.plano = TkPosition.eTkVigaPlane.Right;
                        break;
                    case TkPosition.eTkColunaVertical.Up:
                        this.plano = TkPosition.eTkVigaPlane.Left;
                        break;
                    case TkPosition.eTkColunaVertical.Middle:
                        this.plano = TkPosition.eTkVigaPlane.Middle;
                        break;
                }
            }
        }

    }
}
