/*
 * Lets the user add up to six clipping planes to the viewport, each shown as a red cone entity
 * whose EntityData holds the plane, and remove them all at once. InsertNewClipPlane arms plane
 * picking with ClipPlane as the callback.
 */
using System.Drawing;
using System.Collections.Generic;
using System.Text;
using devDept.Geometry;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using DorviNia;
using TsDraft;

namespace TkClasses
{
    // Criar plano de corte
    public partial class TkViewPort
    {
        public void InsertNewClipPlane()
        {
            // Previous command state is cleared before plane picking is armed.
            ClearAllPreviousCommandData(true);

            gettingPlane = true;
            GetPlaneFunc = new DelegateGetPlane(ClipPlane);
        }


        public void ClearClipPlanes()
        {
            // Walks backwards so removing a cone does not skip the next entity.
            for (int i = Entities.Count - 1; i > -1; i--)
            {
                Entity ent = Entities[i];
                if (ent.EntityData is ClippingPlane)
                    Entities.Remove(ent);
            }

            ClippingPlane1.Active = false;
            ClippingPlane2.Active = false;
            ClippingPlane3.Active = false;
            ClippingPlane4.Active = false;
            ClippingPlane5.Active = false;
            ClippingPlane6.Active = false;
        }

        public void ClipPlane(Vector3D NormalVector, Point3D pto)
        {
            Plane plan = new Plane(NormalVector);
            plan.Origin = pto;

            ClippingPlane clip = new ClippingPlane(plan, true);
            Entity ent = GetClipEntity(plan);
            ent.EntityData = clip;
            Entities.Add(ent);

            // The new plane takes the first inactive slot of the six. When all six are active, a
            // message is shown instead.
            if (!ClippingPlane1.Active)
                ClippingPlane1 = clip;
            else if (!ClippingPlane2.Active)
                ClippingPlane2 = clip;
            else if (!ClippingPlane3.Active)
                ClippingPlane3 = clip;
            else if (!ClippingPlane4.Active)
                ClippingPlane4 = clip;
            else if (!ClippingPlane5.Active)
                ClippingPlane5 = clip;
            else if (!ClippingPlane6.Active)
                ClippingPlane6 = clip;
            else
                TsShowDialog.Message(TkLanguages.cLanguage.GetString("VPClipPlanesMax"), null);
        }

        //
        // Cria o cone representativo do plano clip
        //
        private Entity GetClipEntity(Plane plano)
        {
            Point3D p0 = plano.Origin;
            // The cone's base, with radius 200, sits 300 units behind the origin along the plane
            // normal, and its tip is at the origin; the cone has 12 slices.
            Point3D p1 = TsGeometry.MovePoint(p0, plano.AxisZ, -300);
            Mesh cone = Mesh.CreateCone(200, 0, p1, p0, 12);
            cone.Color = Color.Red;
            cone.ColorMethod = colorMethodType.byLayer;
            return cone;
        }
    }
}
