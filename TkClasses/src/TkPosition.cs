/*
 * Describes where a member sits relative to its reference: a plane offset, a depth offset and a
 * rotation, each held in a helper object that the properties forward to. Beam-style settings
 * (Plano, Depth) and column-style settings (Vertical, Horizontal) share the same helpers, so the
 * two views alias each other. Angle setters pass the plane and depth helpers to the rotation
 * helper, so all three helpers must exist before any angle is set, as every constructor ensures.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Graphics;
using devDept.Geometry;
using DorviNia;
using PlaneGeom = devDept.Geometry.Plane;

namespace TkClasses
{
  public class TkPosition
  {
    internal TkPositionPlane PositionPlane = null;
    internal TkPositionDepth PositionDepth = null;
    internal TkPositionRotacao PositionRotacao = null;

    public enum eTkVigaPlane
    {
      Middle = 0,//Gera um desloc
      Right = 1,
      Left = 2
    }
    public enum eTkColunaVertical
    {
      Middle = 0,//Gera um desloc
      Down = 1,//o mais abaixo da linha de BARRA.    
      Up = 2//o mais encima da linha de BARRA.    
    }

    public enum eTkRotation
    {
      Top = 0,
      Front = 1,
      Back = 2,
      Below = 3,
    }

    public enum eTkVigaDepth //Define o ponto de referência da posição.
    {
      Middle = 0,//Gera um desloc
      Front = 1,//na direção do normal do plano de corte
      Behind = 2//oposto do normal do plano de corte

    }

    public enum eTkColunaHorizontal
    {
      Middle = 0,//Gera um desloc
      Left = 1,//mais perto da origem do plano de corte
      Right = 2//mais perto da extremidade final do plano de corte (eixo X)
    }

    #region Construtores
    public TkPosition()
    {
      PositionPlane = new TkPositionPlane();
      PositionDepth = new TkPositionDepth();
      PositionRotacao = new TkPositionRotacao();
    }

    /// <summary>
    /// Beam-style constructor: the enums go straight into the plane and depth helpers.
    /// </summary>
    public TkPosition(eTkVigaPlane plano, eTkVigaDepth depth, eTkRotation rotacao)
    {
      PositionPlane = new TkPositionPlane();
      PositionDepth = new TkPositionDepth();
      PositionRotacao = new TkPositionRotacao();

      Plano = plano;
      Depth = depth;
      Rotacao = rotacao;
    }

    /// <summary>
    /// Column-style constructor: Horizontal is stored in the depth helper and Vertical in the plane
    /// helper.
    /// </summary>
    public TkPosition(eTkColunaHorizontal horizontal, eTkColunaVertical vertical, eTkRotation rotacao)
    {
      PositionPlane = new TkPositionPlane();
      PositionDepth = new TkPositionDepth();
      PositionRotacao = new TkPositionRotacao();

      Horizontal = horizontal;
      Vertical = vertical;
      Rotacao = rotacao;

    }
    #endregion

    /// <summary>
    /// Returns null for a null or invalid plane. Otherwise it returns a default position whose only
    /// change is the global rotation angle that the global work plane reports for this plane.
    /// </summary>
    public static TkPosition PositionFromPlane(PlaneGeom plane)
    {
      if (plane == null || plane.IsValid() == false) return null;

      TkPosition position = new TkPosition();

      PlanoTrabalho plTrab = PlanoTrabalho.PlanoTrabalhoGlobal();
      
      position.AngRotacaoGlobal = plTrab.GetAnguloRotacao(plane);

      return position;
    }

    #region Métodos
    public void SetRotacao(eTkRotation tipoRot, double angRot = 0)
    {
      PositionRotacao.SetRotacao(tipoRot, angRot);
    }

    public void SetPlano(eTkVigaPlane tipoPlano, double desloc)
    {
      PositionPlane.SetPlano(tipoPlano, desloc);
    }

    public void SetPlanoOposto(eTkVigaPlane tipoPlano, double desloc)
    {
      PositionPlane.SetPlanoOposto(tipoPlano, desloc);
    }

    public void SetDepth(eTkVigaDepth tipoDepth, double desloc)
    {
      PositionDepth.SetDepth(tipoDepth, desloc);
    }
    public void SetDepthOposto(eTkVigaDepth tipoDepth, double desloc)
    {
      PositionDepth.SetDepthOposto(tipoDepth, desloc);
    }


    /// <summary>
    /// Copies each helper through its own GetCopy, so the new position does not share helpers with
    /// this one.
    /// </summary>
    public TkPosition GetCopy()
    {
      TkPosition pos = new TkPosition();

      pos.PositionPlane = this.PositionPlane.GetCopy();
      pos.PositionDepth = this.PositionDepth.GetCopy();
      pos.PositionRotacao = this.PositionRotacao.GetCopy();

      return pos;
    }
    #endregion

    #region Properties
    /// <summary>
    /// Defaults to XY. The setter stores a clone, so later changes to the caller's plane do not
    /// reach this position.
    /// </summary>
    PlaneGeom planoRef = PlaneGeom.XY;

    public PlaneGeom PlanoRef
    {
      get
      {
        return planoRef;
      }
      set
      {
        planoRef = (PlaneGeom)value.Clone();
      }
    }

    public TkPosition.eTkVigaPlane Plano
    {
      get { return PositionPlane.Plano; }
      set { PositionPlane.Plano = value; }
    }

    public TkPosition.eTkRotation Rotacao
    {
      get { return PositionRotacao.rotacao; }
      set { PositionRotacao.Rotacao = value; }
    }

    public TkPosition.eTkVigaDepth Depth
    {
      get { return PositionDepth.Depth; }
      set { PositionDepth.Depth = value; }
    }

    public TkPosition.eTkColunaHorizontal Horizontal
    {
      get { return PositionDepth.Horizontal; }
      set { PositionDepth.Horizontal = value; }
    }

    public TkPosition.eTkColunaVertical Vertical
    {
      get { return PositionPlane.Vertical; }
      set { PositionPlane.Vertical = value; }
    }

    public double DeslocPlane
    {
      get { return PositionPlane.DeslocPlane; }
      set { PositionPlane.DeslocPlane = value; }
    }

    public double DeslocDepth
    {
      get { return PositionDepth.DeslocDepth; }
      set { PositionDepth.DeslocDepth = value; }
    }

    /// <summary>
    /// Aliases DeslocPlane, so setting DeslocVertical overwrites the beam plane offset; likewise
    /// DeslocHorizontal aliases DeslocDepth.
    /// </summary>
    public double DeslocVertical
    {
      get { return PositionPlane.DeslocPlane; }
      set { PositionPlane.DeslocPlane = value; }
    }

    public double DeslocHorizontal
    {
      get { return PositionDepth.DeslocDepth; }
      set { PositionDepth.DeslocDepth = value; }
    }

    public double AngRotacao
    {
      get { return PositionRotacao.AngRotacao; }
      set { PositionRotacao.SetAngRotacao(value, PositionPlane, PositionDepth); }
    }

    /// <summary>
    /// Goes through SetAngRotacaoTotal; PositionFromPlane sets the rotation through this property.
    /// </summary>
    public double AngRotacaoGlobal
    {
      get { return PositionRotacao.AngRotacaoGlobal; }
      set { PositionRotacao.SetAngRotacaoTotal(value, PositionPlane, PositionDepth); }
    }

    #endregion

    /// <summary>
    /// Forwards angGraus to the rotation helper together with the plane and depth helpers.
    /// </summary>
    public void Rotate(double angGraus)
    {
      PositionRotacao.Rotate(angGraus, PositionPlane, this.PositionDepth);
    }
  }
}
