/*
 * Stores one named grid line as an axis kind (X, Y or Z) and a coordinate along that axis. Values
 * are set only by the constructors and read through get-only properties.
 */
namespace TkClasses
{
  public class Grid
  {
    public enum eTipoGrid { X, Y, Z };
    public enum eTipoPlano { XY, XZ, YZ, XYZ, XYInclinado, VertInclinado };

    private string nome;
    private double coord;
    private eTipoGrid tipo;

    public Grid(string nome, eTipoGrid tipo, double coord)
    {
      this.nome = nome;
      this.tipo = tipo;
      this.coord = coord;
    }

    /// <summary>
    /// Placeholder grid named "?" on the X axis at coordinate 0.
    /// </summary>
    internal Grid() // sem parametros
    {
      this.nome = "?";
      this.tipo = eTipoGrid.X;
      this.coord = 0;
    }

    public eTipoGrid Tipo { get { return tipo; } }
    public double Coord { get { return coord; } }
    public string Nome { get { return nome; } }

  } // class Grid
}
