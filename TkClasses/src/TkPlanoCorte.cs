/*
 * Represents a plane tied to a piece (peca), of type fitting or cutPlane, and draws it as a square
 * with one diagonal centred where the plane meets that piece. The plane lives in a single field
 * that Move, Rotate and Mirror change in place or replace, and GetCopy clones it so a copy never
 * shares it. SaveToFile and ReadFromFile use the same layout (ID 2, a version byte, the plane, the
 * type as an int, then the base TkObject data), and both return false instead of throwing when
 * something fails.
 */
using System;
using System.IO;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Graphics;
using devDept.Geometry;
using DorviNia;
using PlaneGeom = devDept.Geometry.Plane;

namespace TkClasses
{
  public class TkPlanoCorte : TkObject
  {
    PlaneGeom plano;
    /// <summary>
    /// SaveToFile stores these values as an int and ReadFromFile casts them back, so the numbers
    /// must stay fixed for saved files to load correctly.
    /// </summary>
    public enum eTkTipoPlanoCorte
    {
      fitting=0,
      cutPlane=1
    }
    private eTkTipoPlanoCorte tipo;
    
    /// <summary>
    /// Piece this plane belongs to; GetLinearPath uses it to choose where on the plane the marker
    /// is drawn. The parameterless constructor leaves it null.
    /// </summary>
    internal TkPeca peca=null;

    public TkPlanoCorte(Point3D p1, Point3D p2, Point3D p3, eTkTipoPlanoCorte tipo, TkPeca peca)
      : base("Plano Corte", "0")
    {
      plano = new PlaneGeom(p1, p2, p3);

      this.tipo = tipo;

      this.peca = peca;
    }

    /// <summary>
    /// Used by GetCopy, which overwrites the XY plane and cutPlane type right after construction.
    /// </summary>
    internal TkPlanoCorte()
      : base("Plano Corte", "0")
    {
      plano = PlaneGeom.XY;
      tipo = eTkTipoPlanoCorte.cutPlane;
    }

    public TkPlanoCorte(PlaneGeom plano, eTkTipoPlanoCorte tipo, TkPeca peca)
      : base("Plano Corte", "0")
    {
      this.plano = plano;

      this.tipo = tipo;

      this.peca = peca;
    }

    /// <summary>
    /// Finds an anchor point in the plane's own 2D frame, builds a tam x tam square around it and
    /// maps the corners back to 3D. For example, with anchor (100,0) and tam 500 the corners are
    /// (-150,250), (350,250), (350,-150) and (-150,-150).
    /// </summary>
    public LinearPath GetLinearPath()
    {
      double tam = 500;
      if (plano == null) return null;

      //A partir do plano, encontra um ponto no plano que faça bisecção
      Point2D pt = null;
      // For a bar, the anchor is where the bar axis meets the plane; for a contour plate, it is
      // the plate's midpoint projected onto the plane.
      if (peca is TkBarra)
      {
        var barra = peca as TkBarra;
        Segment3D seg = new Segment3D(barra.Geometry.RealStartPoint, barra.Geometry.RealEndPoint);
        Point3D pt3 = FindAPointToDrawPlane(seg, plano);
        pt = plano.Project(pt3);
      }
      else if (peca is TkContourPlate)
        pt = plano.Project(((TkContourPlate)peca).MidPoint);

      //Agora vou fazer a cruz
      Point3D p1, p2, p3, p4;
      p1 = plano.PointAt(new Point3D(pt.X - (tam/2), pt.Y + (tam/2), 0));
      p2 = plano.PointAt(new Point3D(pt.X + (tam/2), pt.Y + (tam/2), 0));
      p3 = plano.PointAt(new Point3D(pt.X + (tam/2), pt.Y - (tam/2), 0));
      p4 = plano.PointAt(new Point3D(pt.X - (tam/2), pt.Y - (tam/2), 0));
      // p1 is repeated to close the square and then joined to p3, which draws one diagonal.
      Point3D[] pts = { p1, p2, p3, p4, p1, p3 };
      LinearPath lp = new LinearPath(pts);
      // Lets picking code get from the drawn entity back to this plane object.
      lp.EntityData = this;
      return lp;
    }


    /// <summary>
    /// Tries IntersectWith with false first. If that fails, the call with true may return a point
    /// beyond the segment's ends, which is kept unless it lies more than one bar length from both
    /// ends. For a 1000-long bar, a point 1500 from P0 and 500 from P1 is kept, while one 2500 from
    /// P0 and 1500 from P1 is dropped.
    /// </summary>
    private Point3D FindAPointToDrawPlane(Segment3D eixoBarra, PlaneGeom plano)
    {
      Point3D ptRet = null;
      if (eixoBarra.IntersectWith(plano, false, out ptRet)) return ptRet;
      if (eixoBarra.IntersectWith(plano, true, out ptRet))
      {
          //Verifica se o ponto de intersecção projetado é fora da barra
          double dist0 = eixoBarra.P0.DistanceTo(ptRet);
          double dist1 = eixoBarra.P1.DistanceTo(ptRet);
          if (dist0 > eixoBarra.Length && dist1 > eixoBarra.Length) ptRet = null;
      }

      // Used when neither intersection gives a usable point, so a marker is still drawn at the
      // bar's midpoint.
      if (ptRet == null)
        ptRet = eixoBarra.MidPoint;

      return ptRet;
    }

    public PlaneGeom Plano
    {
      get { return plano; }
      set { plano = value; }
    }

    public eTkTipoPlanoCorte Tipo
    {
      get { return tipo; }
      set { tipo = value; }
    }

    public double DistanceTo(Point3D pto)
    {
      return plano.DistanceTo(pto);
    }

    public Point3D PointAt(Point2D pto)
    {
      return plano.PointAt(pto);
    }

    public override void Rotate(double angGraus, Vector3D vector, Point3D origem)
    {
      // Converts degrees to radians; for example 90 becomes π/2.
      double ang = (angGraus * Math.PI) / 180;
      plano.Rotate(ang,vector,origem);
    }
    //Especifico para TkPlanoCorte por causa da cópia de plano
    public override TkObject GetCopy()
    {
      TkPlanoCorte pc = new TkPlanoCorte();

      // Clones the plane so that moving or rotating the copy leaves this plane unchanged.
      pc.Plano = plano.Clone() as PlaneGeom;
      pc.Tipo = tipo;

      CopyDados(pc);

      return pc;
    }

    /// <summary>
    /// Reflects the origin and two points 1000 units along the plane's X and Y axes, then rebuilds
    /// the plane from the reflected points. The final half-turn about the new X axis reverses the
    /// new plane's Y axis and normal.
    /// </summary>
    public override void Mirror(PlaneGeom planoMirror)
    {
      Point3D pOrigin = (plano.Origin as Point2D).Clone() as Point3D;
      Point3D pXplus1 = plano.PointAt(new Point2D(1000, 0));
      Point3D pYplus1 = plano.PointAt(new Point2D(0, 1000));

      Point3D nOrigin = planoMirror.Reflect(pOrigin);
      Point3D nXplus1 = planoMirror.Reflect(pXplus1);
      Point3D nYplus1 = planoMirror.Reflect(pYplus1);

      plano = new PlaneGeom(nOrigin, nXplus1, nYplus1);

      plano.Rotate(Math.PI, plano.AxisX, nOrigin);
    }

    public override void Move(double dx, double dy, double dz)
    {
      plano.Translate(dx, dy, dz);
    }

    public override int GetLoadSaveID()
    {
      // Must match the ID that ReadFromFile checks.
      return 2;
    }

    public override bool SaveToFile(System.IO.BinaryWriter writer)
    {
      try
      {
        writer.Write((int)GetLoadSaveID());
        writer.Write((byte)0);//Versão

        if(LoadSave.SavePlane(writer, plano)==false) return false;

        writer.Write((int)tipo);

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
        // A different ID stops reading at once, before any plane data is consumed.
        if (reader.ReadInt32() != 2) return false;

        int versao = reader.ReadByte();

        if (LoadSave.ReadPlane(reader, out plano) == false) return false;
        // Fields are read in the same order that SaveToFile writes them.
        tipo = (eTkTipoPlanoCorte)reader.ReadInt32();

        return base.ReadFromFile(reader);

      }
      catch
      {
        return false;
      }
    }

  }
}
