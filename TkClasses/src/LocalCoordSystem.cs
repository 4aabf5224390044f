/*
 * Keeps a local coordinate system as a single Eyeshot Plane, built either from world XY or from a
 * copy of a given plane. Callers can roll it about its own X axis and read back that roll angle in
 * degrees. TkBarraPoly bars start from XY and take their rotation from the bar geometry, while
 * other bars and work planes copy an existing plane.
 */
using System;
using devDept.Geometry;
using DorviNia;

namespace TkClasses
{
  public class LocalCoordSystem
  {
    private Plane planoCoord;
    public LocalCoordSystem()
    {
      this.planoCoord = Plane.XY;
    }

    public LocalCoordSystem(Plane plano)
    {
      // Cloned so that Rotaciona turns this copy and not the caller's plane.
      planoCoord = (Plane) plano.Clone();
    }

    public static LocalCoordSystem GetBarraCoordSystem(TkBarra barra)
    {
      LocalCoordSystem lc = null;
      if (barra is TkBarraPoly)
      {
        lc = new LocalCoordSystem();
        lc.Rotaciona(barra.Geometry.Rotacao, barra.Geometry.AngRotacao);
      }
      else lc = new LocalCoordSystem(barra.PlanoDaPeca());

      return lc;
    }

    public static LocalCoordSystem GetPlanoTrabalhoCoordSystem(PlanoTrabalho planoTrabalho)
    {
       LocalCoordSystem lc = new LocalCoordSystem(planoTrabalho.Plano);
      return lc;
    }    

    public void Rotaciona(TkPosition.eTkRotation rotacao, double angRotacaoGraus)
    {
      // Rotation values not listed in the switch keep a base of 0. Example: Back with 15 degrees
      // gives 105 degrees, about 1.833 radians, applied about the plane's own X axis through its
      // origin.
      double ang = 0;
      switch (rotacao)
      {
        case TkPosition.eTkRotation.Top:
          ang = 0;
          break;
        case TkPosition.eTkRotation.Back:
          ang = 90;
          break;
        case TkPosition.eTkRotation.Below:
          ang = 180;
          break;
        case TkPosition.eTkRotation.Front:
          ang = 270;
          break;
      }

      ang += angRotacaoGraus;
      double angRad = ang * Math.PI / 180.0;
      planoCoord.Rotate(angRad, planoCoord.AxisX, planoCoord.Origin);

    }

    public double AngRotacaoGraus
    {
      get
      {
        // Works on a clone moved to the world origin, so the stored plane is never changed. The
        // clone is turned about Z and then Y by its X axis angles, and the roll is read as the
        // elevation of its Y axis.
        Plane planoRef;
        planoRef = (Plane)this.planoCoord.Clone();
        planoRef.Origin = Point3D.Origin;
        double angZ = -planoRef.AxisX.AngleInXY;
        double angY = planoRef.AxisX.AngleFromXY;

        planoRef.Rotate(angZ, Vector3D.AxisZ, Point3D.Origin);
        planoRef.Rotate(angY, Vector3D.AxisY, Point3D.Origin);

        double angX = planoRef.AxisY.AngleFromXY;
        double angXGraus = angX * 180 / Math.PI;
        

        // verificar o sentido
        double y = Math.Round(planoRef.AxisY.Y,4);
        double z = Math.Round(planoRef.AxisY.Z,4);
        // Rounding to 4 decimals lets near-zero components count as zero. The branches then map
        // the elevation into 0 to 360. Example: y > 0, z < 0 and an elevation of -30 give 330,
        // while any y < 0 gives 180 minus the elevation.
        if (y == 0)
        {
          if (z == 1) angXGraus = 90;
          else angXGraus = 270;
        }
        else if (y > 0)
        {
          if (z < 0) angXGraus = 360 + angXGraus;
        }
        else angXGraus = 180 - angXGraus;
        

        return angXGraus;
      }
    }
    
  }
}
