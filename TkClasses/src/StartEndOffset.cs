namespace TkClasses
{
    /// <summary>
    /// Offsets of a member's two ends along its local axes: Dx1, Dy1, Dz1 at the start and Dx2,
    /// Dy2, Dz2 at the end. Deslocs gives the six values in that order.
    /// </summary>
    public class StartEndOffset
    {
        public double Dx1 { get; set; } = 0;
        public double Dy1 { get; set; } = 0;
        public double Dz1 { get; set; } = 0;
        public double Dx2 { get; set; } = 0;
        public double Dy2 { get; set; } = 0;
        public double Dz2 { get; set; } = 0;

        public void SetOffsets(double dx1, double dy1, double dz1, double dx2, double dy2, double dz2)
        {
            Dx1 = dx1;
            Dy1 = dy1;
            Dz1 = dz1;
            Dx2 = dx2;
            Dy2 = dy2;
            Dz2 = dz2;
        }

        public void SetEqualTo(StartEndOffset offset)
        {
            SetOffsets(offset.Dx1, offset.Dy1, offset.Dz1, offset.Dx2, offset.Dy2, offset.Dz2);
        }

        public StartEndOffset GetCopy()
        {
            StartEndOffset copia = new StartEndOffset();
            copia.SetEqualTo(this);
            return copia;
        }

        public double[] Deslocs
        {
            get { return new double[] { Dx1, Dy1, Dz1, Dx2, Dy2, Dz2 }; }
            set { SetOffsets(value[0], value[1], value[2], value[3], value[4], value[5]); }
        }
    }
}
