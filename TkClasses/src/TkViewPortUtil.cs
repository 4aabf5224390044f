/*
 * Holds two static viewport helpers. ConfigViewport3D sets mouse rotation and pan, zoom, display
 * style and projection for a 3D viewport. IsInSpecialView returns a plane for the current view. In
 * a whole-model 3D view it returns one only when the camera rotation matches one of six fixed
 * orientations; in any other view it returns a clone of the view's own plane.
 */
using System;
using System.Collections.Generic;
using devDept.Geometry;

namespace TkClasses
{
    public class TkViewPortUtil
    {
        public static void ConfigViewport3D( TkViewPort vp )
        {
            // Ctrl with the middle button rotates and the middle button alone pans. The trackball
            // mode set here is replaced by turntable further down, since the later assignment
            // wins.
            devDept.Eyeshot.RotateSettings rotate = new devDept.Eyeshot.RotateSettings(new devDept.Eyeshot.MouseButton(
                    devDept.Eyeshot.mouseButtonsZPR.Middle, devDept.Eyeshot.modifierKeys.Ctrl), 10, true, 1, devDept.Eyeshot.rotationType.Trackball, devDept.Eyeshot.rotationCenterType.MouseDown, new Point3D(0, 0, 0), false);
            devDept.Eyeshot.PanSettings pan = new devDept.Eyeshot.PanSettings(new devDept.Eyeshot.MouseButton(
                    devDept.Eyeshot.mouseButtonsZPR.Middle, devDept.Eyeshot.modifierKeys.None), 25, true);
            vp.Rotate = rotate;
            vp.Pan = pan;
            vp.IsInFrustumMode = devDept.Eyeshot.Camera.perspectiveFitType.BoundingSphereWithViewportRatio;
            vp.Rotate.RotationCenter = devDept.Eyeshot.rotationCenterType.MouseDown;
            vp.Zoom.ZoomStyle = devDept.Eyeshot.zoomStyleType.MouseCentered;
            vp.Rotate.RotationMode = devDept.Eyeshot.rotationType.Turntable;
            vp.Rotate.ShowCenter = true;
            vp.DisplayMode = devDept.Eyeshot.displayType.Flat;
            // The ortogonal setting gives orthographic projection; any other value gives
            // perspective.
            if (ConfigView.Tipo3D == ConfigView.Tipo3DEnum.ortogonal)
                vp.Camera.ProjectionMode = devDept.Graphics.projectionType.Orthographic;
            else
                vp.Camera.ProjectionMode = devDept.Graphics.projectionType.Perspective;
            vp.Flat.EdgeThickness = 0.1f;
            vp.Flat.SilhouettesDrawingMode = devDept.Eyeshot.silhouettesDrawingType.Black;
        }

        public static Plane IsInSpecialView(TkViewPort vp)
        {
            if (vp.View.TipoView == TkView.eTipoView.AllModel3D)
            {
                Quaternion qAtual = vp.Camera.Rotation;
                // √2/2, about 0.7071, is the quaternion component of a 90 degree turn.
                double sqrt = Math.Sqrt(2) / 2;

                // Each reference rotation pairs with the plane at the same index in planos.
                List<Quaternion> qArray = new List<Quaternion>();
                qArray.Add(new Quaternion(0, 0, sqrt, sqrt));
                qArray.Add(new Quaternion(0, 0, 0, 1));
                qArray.Add(new Quaternion(0, 0, -sqrt, sqrt));
                qArray.Add(new Quaternion(0, 0, 1, 0));
                qArray.Add(new Quaternion(+0.5, +0.5, +0.5, +0.5));
                qArray.Add(new Quaternion(-0.5, -0.5, +0.5, +0.5));

                Point3D ptoOrigem = vp.View.PlanoTrabalho.Plano.Origin;
                Vector3D negatedX = Vector3D.AxisX;
                Vector3D negatedY = Vector3D.AxisY;

                negatedX.Negate();
                negatedY.Negate();
                List<Plane> planos = new List<Plane>();
                planos.Add(new Plane(ptoOrigem, Vector3D.AxisX, Vector3D.AxisZ));
                planos.Add(new Plane(ptoOrigem, Vector3D.AxisY, Vector3D.AxisZ));
                planos.Add(new Plane(ptoOrigem, negatedX, Vector3D.AxisZ));
                planos.Add(new Plane(ptoOrigem, negatedY, Vector3D.AxisZ));
                planos.Add(new Plane(ptoOrigem, Vector3D.AxisX, Vector3D.AxisY));
                planos.Add(new Plane(ptoOrigem, Vector3D.AxisX, negatedY));

                for (int i = 0; i < qArray.Count; i++)
                {
                    Quaternion qCompare = qArray[i];
                    // Components are compared after rounding to four places, so 0.70710678 matches
                    // 0.7071.
                    if (Math.Round(qAtual.X, 4) == Math.Round(qCompare.X, 4) &&
                        Math.Round(qAtual.Y, 4) == Math.Round(qCompare.Y, 4) &&
                        Math.Round(qAtual.Z, 4) == Math.Round(qCompare.Z, 4) &&
                        Math.Round(qAtual.W, 4) == Math.Round(qCompare.W, 4))
                    {
                        return planos[i];
                    }
                }

                // A camera rotation matching none of the six gives null.
                return null;
            }
            else if (vp.View.TipoView == TkView.eTipoView.Plano3D )
            {
                // The camera is turned to look along the view plane's Z axis before the plane is
                // returned.
                vp.SetView(vp.View.PlanoView.AxisZ, false);
                // A clone is returned so that callers cannot change the view's plane.
                return (Plane)vp.View.PlanoView.Clone();
            }
            else
                return (Plane)vp.View.PlanoView.Clone();
        }
    }
}
