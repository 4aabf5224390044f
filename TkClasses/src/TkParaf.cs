/*
 * Keeps the current default settings used when bolts are created. Each static property reads and
 * writes the matching property of one private DefaultValues instance, so the class holds
 * process-wide shared state: a value assigned here is what every later reader gets, until it is
 * assigned again. The values start from the initializers in DefaultValues, which are only the
 * starting point and not fixed defaults.
 */
namespace TkClasses
{
    /// <summary>
    /// Classe Para gerar parafusos
    ///
    /// AVISO: os valores default do TkParaf na verdade são os valores que estão atualmente armazenados na classe, portanto devem ser modificados caso os parafusos devem ser criados inicialmente com valore distintos
    /// </summary>
    static class TkParaf
    {
        /// <summary>
        /// Each wrapper forwards to Values with no checks or conversion, so any value, including
        /// null for the string properties, is stored as given.
        /// </summary>
        public static bool SoFuro { get => Values.SoFuro; set => Values.SoFuro = value; }
        public static bool ArruelaAnterior { get => Values.ArruelaAnterior; set => Values.ArruelaAnterior = value; }
        public static bool ArruelaPosterior { get => Values.ArruelaPosterior; set => Values.ArruelaPosterior = value; }
        public static bool SegundaPorca { get => Values.SegundaPorca; set => Values.SegundaPorca = value; }
        public static double Diam { get => Values.Diam; set => Values.Diam = value; }
        public static string Qualidade { get => Values.Qualidade; set => Values.Qualidade = value; }
        public static double Tolerancia { get => Values.Tolerancia; set => Values.Tolerancia = value; }
        public static TkBoltGroup.BoltFormEnum Forma { get => Values.Forma; set => Values.Forma = value; }
        public static string CoordX { get => (Values.CoordX); set => Values.CoordX = value; }
        public static string CoordY { get => Values.CoordY; set => Values.CoordY = value; }
        public static TkPosition Position { get => Values.Position; set => Values.Position = value; }
        public static double Dx1 { get => Values.Dx1; set => Values.Dx1 = value; }
        public static double Dy1 { get => Values.Dy1; set => Values.Dy1 = value; }
        public static double Dz1 { get => Values.Dz1; set => Values.Dz1 = value; }
        public static double Dx2 { get => Values.Dx2; set => Values.Dx2 = value; }
        public static double Dy2 { get => Values.Dy2; set => Values.Dy2 = value; }
        public static double Dz2 { get => Values.Dz2; set => Values.Dz2 = value; }

        /// <summary>
        /// Readonly only fixes which DefaultValues object is used; its properties stay writable
        /// through the static wrappers above.
        /// </summary>
        static readonly DefaultValues Values = new DefaultValues();

        /// <summary>
        /// Holds the starting values. For example, Diam reads 19.05 and Tolerancia reads 1.6 until
        /// a caller assigns something else through TkParaf.
        /// </summary>
        class DefaultValues
        {
            public bool SoFuro { get; set; } = false;
            public bool ArruelaAnterior { get; set; } = false;
            public bool ArruelaPosterior { get; set; } = true;
            public bool SegundaPorca { get; set; } = false;
            public double Diam { get; set; } = 19.05;
            public string Qualidade { get; set; } = "A325";
            public double Tolerancia { get; set; } = 1.6;
            public TkBoltGroup.BoltFormEnum Forma { get; set; } = TkBoltGroup.BoltFormEnum.Array;
            //Tentar não usar mais string
            public string CoordX { get; set; } = "100.0";
            /// <summary>
            /// Like CoordX, this is kept as text, and callers read it as the string they stored.
            /// </summary>
            public string CoordY { get; set; } = "100.0";
            /// <summary>
            /// One TkPosition is created with the Values instance and is returned by the Position
            /// getter until Position is assigned again.
            /// </summary>
            public TkPosition Position { get; set; } = new TkPosition();
            public double Dx1 { get; set; } = 0;
            public double Dy1 { get; set; } = 0;
            public double Dz1 { get; set; } = 0;
            public double Dx2 { get; set; } = 0;
            public double Dy2 { get; set; } = 0;
            public double Dz2 { get; set; } = 0;
        }
    }
}
