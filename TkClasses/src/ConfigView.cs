/*
 * Holds the viewer's display options as process-wide static state. Every public property simply
 * reads or writes a property of one of three private holder objects: general display settings,
 * boolean-related flags and cut-plane flags. Nothing is validated, persisted or synchronised here.
 * A value set anywhere is seen by every later reader, and each property starts from the default
 * written in its holder class.
 */
namespace TkClasses
{
  public static class ConfigView
  {
    public static bool ShowProblemsBooleans
    {
      get { return ValuesBooleans.ShowProblemsBooleans; }
      set { ValuesBooleans.ShowProblemsBooleans = value; }
    }

    public static bool ShowSolidContorno
    {
      get { return Values.ShowSolidContorno; }
      set { Values.ShowSolidContorno = value; }
    }

    public static bool ShowLinhaEixo
    {
      get { return Values.ShowLinhaEixo; }
      set { Values.ShowLinhaEixo = value; }
    }

    public static bool ShowPlanosCorte
    {
      get { return ValuesPlanos.ShowPlanosCorte; }
      set { ValuesPlanos.ShowPlanosCorte = value; }
    }

    public static bool ShowPlanosCorteAtPick
    {
      get { return ValuesPlanos.ShowPlanosCorteAtPick; }
      set { ValuesPlanos.ShowPlanosCorteAtPick = value; }
    }

    public static bool ShowBooleanAtPick
    {
      get { return ValuesBooleans.ShowBooleanAtPick; }
      set { ValuesBooleans.ShowBooleanAtPick = value; }
    }

    public static bool ShowPlanoContouPlateAtPick
    {
      get { return ValuesPlanos.ShowPlanoContouPlateAtPick; }
      set { ValuesPlanos.ShowPlanoContouPlateAtPick = value; }
    }

    public static bool ShowGrid
    {
      get { return Values.ShowGrid; }
      set { Values.ShowGrid = value; }
    }

    public static bool ShowTextoBitola
    {
      get { return Values.ShowTextoBitola; }
      set { Values.ShowTextoBitola = value; }
    }

    public static bool ShowLinesPontos
    {
      get { return Values.ShowLinesPontos; }
      set { Values.ShowLinesPontos = value; }
    }



    public static bool ConsideraPlanoCorte
    {
      get { return ValuesPlanos.ConsideraPlanoCorte; }
      set { ValuesPlanos.ConsideraPlanoCorte = value; }
    }

    public static bool ShowLocalAxis
    {
      get { return Values.ShowLocalAxis; }
      set { Values.ShowLocalAxis = value; }
    }

    public static bool ShowParafusos
    {
      get { return Values.ShowParafusos; }
      set { Values.ShowParafusos = value; }
    }

    public static bool ShowPlanoParafusos
    {
      get { return ValuesPlanos.ShowPlanoParafusos; }
      set { ValuesPlanos.ShowPlanoParafusos = value; }
    }

    public static bool ShowPlanoTeklaParafusos
    {
      get { return ValuesPlanos.ShowPlanoTeklaParafusos; }
      set { ValuesPlanos.ShowPlanoTeklaParafusos = value; }
    }

    public static bool ShowBooleanParts
    {
      get { return ValuesBooleans.ShowBooleanParts; }
      set { ValuesBooleans.ShowBooleanParts = value; }
    }

    public static bool ShowComponentSymbols
    {
      get { return Values.ShowComponentSymbols; }
      set { Values.ShowComponentSymbols = value; }
    }

    public static bool ShowOriginSymbol
    {
      get { return Values.ShowOriginSymbol; }
      set { Values.ShowOriginSymbol = value; }
    }

    /// <summary>
    /// Depth values are stored exactly as given, so negative, zero or very large values are
    /// accepted. Both depths start at 500.
    /// </summary>
    public static double ProfundidadeAcima
    {
      get { return Values.ProfundidadeAcima; }
      set { Values.ProfundidadeAcima = value; }
    }

    public static double ProfundidadeAbaixo
    {
      get { return Values.ProfundidadeAbaixo; }
      set { Values.ProfundidadeAbaixo = value; }
    }

    /// <summary>
    /// Starts at 50 and, like the depths, has no range check.
    /// </summary>
    public static double TamTexto
    {
      get { return Values.TamTexto; }
      set { Values.TamTexto = value; }
    }

    /// <summary>
    /// Exposed as Tipo3D although the holder property is named Tipo3DEnum. It starts as ortogonal.
    /// </summary>
    public static Tipo3DEnum Tipo3D
    {
      get { return Values.Tipo3DEnum; }
      set { Values.Tipo3DEnum = value; }
    }

    /// <summary>
    /// The enum is nested in ConfigView, so outside code writes ConfigView.Tipo3DEnum. By
    /// declaration order perspectiva is 0 and ortogonal is 1.
    /// </summary>
    public enum Tipo3DEnum { perspectiva, ortogonal };



    /// <summary>
    /// Static readonly initializers run before the first use of any ConfigView member, so the
    /// accessors above never meet a null holder even though these fields are declared after them.
    /// Readonly fixes only the references; the holders' properties stay writable.
    /// </summary>
    private static readonly ConfigData Values = new ConfigData();
    private static readonly ConfigDataBooleans ValuesBooleans = new ConfigDataBooleans();
    private static readonly ConfigDataPlanos ValuesPlanos = new ConfigDataPlanos();

    /// <summary>
    /// The split into three holders is internal only; callers see one flat set of properties.
    /// </summary>
    private class ConfigDataBooleans
    {
      /// <summary>
      /// The only flag in this group that starts true; the other two start false.
      /// </summary>
      public bool ShowProblemsBooleans { get; set; } = true; 
      public bool ShowBooleanAtPick { get; set; } = false;
      public bool ShowBooleanParts { get; set; } = false;
    }

    private class ConfigDataPlanos
    {
      public bool ShowPlanosCorte { get; set; } = false;
      public bool ShowPlanosCorteAtPick { get; set; } = false;
      public bool ShowPlanoContouPlateAtPick { get; set; } = false;
      /// <summary>
      /// Starts true, while every other flag in this group starts false.
      /// </summary>
      public bool ConsideraPlanoCorte { get; set; } = true;
      public bool ShowPlanoParafusos { get; set; } = false;
      public bool ShowPlanoTeklaParafusos { get; set; } = false;
    }

    private class ConfigData
    {
      public bool ShowSolidContorno { get; set; } = true;

      public bool ShowLinhaEixo { get; set; } = false;

      public bool ShowGrid { get; set; } = true;

      public bool ShowTextoBitola { get; set; } = false;

      public bool ShowLinesPontos { get; set; } = true;

      public bool ShowLocalAxis { get; set; } = false;

      public bool ShowParafusos { get; set; } = true;

      public bool ShowComponentSymbols { get; set; } = false;

      public bool ShowOriginSymbol { get; set; } = false;

      public double ProfundidadeAcima { get; set; } = 500;

      public double ProfundidadeAbaixo { get; set; } = 500;
      public double TamTexto { get; set; } = 50;

      /// <summary>
      /// Inside ConfigData the name Tipo3DEnum is both this property and its enum type. C# resolves
      /// Tipo3DEnum.ortogonal in the initializer to the enum member because the property's type has
      /// the same name.
      /// </summary>
      public Tipo3DEnum Tipo3DEnum { get; set; } = Tipo3DEnum.ortogonal;
    }
  }
}
