/*
 * A coloured model point, red by default, drawn as one point entity of weight 5 when the view's
 * showLinhasPontos option is on and the point lies inside the view's depth band. Move, Rotate and
 * Mirror change or replace the stored position. IsPontoInView and ArePointsInView are static depth
 * tests that any caller can use. Saving writes ID 27, a version byte, the position, the colour and
 * then the base data, and reading expects that same order.
 */
using System;
using System.IO;
using System.Drawing;
using devDept.Graphics;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using DorviNia;
using PlaneGeom = devDept.Geometry.Plane;

namespace TkClasses
{
  public class TkPonto : TkObject
  {
    protected Point3D position;

    protected Color cor;

    public TkPonto(Point3D position)
      : base("Ponto", "")
    {
      // Stores a copy, so later moves of this point do not change the caller's Point3D.
      this.position =(Point3D) (position as Point2D).Clone();

      cor = Color.Red;
    }

    /// <summary>
    /// Leaves position null and cor as the default Color until ReadFromFile fills them in.
    /// </summary>
    public TkPonto()
      : base("Ponto", "")
    {
    }

    public override Entity[] EntitiesToDraw(TkView view)
    {
      if (view.ConfigView.showLinhasPontos)
      {
        // IsTkCrossingView always returns false for a point, so only the depth test decides
        // whether it is drawn.
        if (IsInTkView(view) == false && IsTkCrossingView(view) == false) return new Entity[0];

        devDept.Eyeshot.Entities.Point Point = new devDept.Eyeshot.Entities.Point(Position);
        Point.Color = Cor;
        Point.ColorMethod = colorMethodType.byEntity;
        Point.LineWeight = 5;
        Point.LineWeightMethod = colorMethodType.byEntity;
        // Lets picking code get from the drawn entity back to this TkPonto.
        Point.EntityData = this;

       return ( new Entity[] { Point });
      }
      else
        return new Entity[0];
    }



    public Point3D Position
    {
      get { return position; }
    }

    public Color Cor
    {
      get { return cor; }
    }

    public override TkObject GetCopy()
    {
      TkPonto ponto = new TkPonto(position);
      ponto.cor = cor;

      CopyDados(ponto);

      return ponto;
    }

    /// <summary>
    /// Changes the stored object in place, so anyone holding the Position reference sees the move.
    /// </summary>
    public override void Move(double dx, double dy, double dz)
    {
      (position as Point2D).X += dx;
      (position as Point2D).Y += dy;
      position.Z += dz;
    }

    public override void Rotate(double angGraus, Vector3D vector, Point3D origem)
    {
      double ang = (angGraus * Math.PI) / 180;

      position = TsGeometry.RotatePoint(position, ang, vector, origem);
    }

    public override void Mirror(PlaneGeom planoMirror)
    {
      position = planoMirror.Reflect(position);
    }
    #region Chamada na hora do Desenho

    public override bool IsInTkView(TkView view)
    {
      return IsPontoInView(view, position);
    }

    /// <summary>
    /// An AllModel3D view accepts every point, checked before the null test. Otherwise the point's
    /// distance to the view plane must lie within [DepthDown, DepthUp]. With DepthDown 0 and
    /// DepthUp 100, a distance of 50 is inside and 150 is outside.
    /// </summary>
    public static bool IsPontoInView(TkView view, Point3D pto)
    {
      if (view == null) return false;
      else if (view.TipoView == TkView.eTipoView.AllModel3D) return true;

      if (pto == null) return false;

      double dist = pto.DistanceTo(view.PlanoView);

      return (dist <= view.DepthUp && dist >= view.DepthDown);
    }

    /// <summary>
    /// Every point must pass the same depth test, and a null element fails the whole array. The
    /// loop stops at the first failure, and an empty array returns true.
    /// </summary>
    public static bool ArePointsInView(TkView view, Point3D[] points)
    {
      if (view.TipoView == TkView.eTipoView.AllModel3D) return true;

      if (points == null) return false;

      bool inView = true;
      int i = 0;
      while (inView && i < points.Length)
      {
        if (points[i] != null)
        {
          double dist = points[i].DistanceTo(view.PlanoView);
          inView = (dist <= view.DepthUp && dist >= view.DepthDown);
        }
        else
          inView = false;

        ++i;
      }

      return inView;
    }

    public override bool IsTkCrossingView(TkView view)
    {
      return false;
    }

    #endregion

    public override int GetLoadSaveID()
    {
      // Must match the ID that ReadFromFile checks.
      return 27;
    }

    public override bool SaveToFile(System.IO.BinaryWriter writer)
    {
      try
      {
        writer.Write((int)GetLoadSaveID());
        writer.Write((byte)0);//Versão

        if (LoadSave.SavePoint3D(writer, position) == false) return false;

        if (LoadSave.SaveCor(writer, cor) == false) return false;
        
        return base.SaveToFile(writer);
      }
      catch
      {
        return false;
      }
    }

    public override bool ReadFromFile(System.IO.BinaryReader reader)
    {
      try
      {
        if (reader.ReadInt32() != 27) return false;

        int versao = reader.ReadByte();

        if (LoadSave.ReadPoint3D(reader, out position) == false) return false;

        if (LoadSave.ReadCor(reader, out cor) == false) return false;
        
        return base.ReadFromFile(reader);

      }
      catch
      {
        return false;
      }
    }

  }
}
