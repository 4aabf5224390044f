using System.Collections.Generic;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using TsDraft;

namespace TkClasses
{
    /// <summary>
    /// Object snap of a TkViewPort: besides the points of the drawn entities, the points of the
    /// model objects behind them (member ends and middle, polybeam and plate vertices, bolt group
    /// ends), which a member drawn as a solid does not show as entity points.
    /// </summary>
    public class TkSnapPointClass : SnapPointClass
    {
        private TkViewPort tkvp;

        public TkSnapPointClass(TkViewPort vp)
            : base(vp)
        {
            tkvp = vp;
        }

        protected override void AddSnapPoints(Entity ent, System.Drawing.Point mouse, List<SnapPoint> lista, List<Point3D[]> segmentos)
        {
            base.AddSnapPoints(ent, mouse, lista, segmentos);

            // The objects' points are world points; a 2D view draws in plane coordinates.
            if (!tkvp.Is3D)
                return;

            switch (ent.EntityData)
            {
                case TkBarraPoly poly:
                    foreach (Point3D p in poly.Contour.PointCollection.Points)
                        Adiciona(lista, p, objectSnapType.End, mouse);
                    break;

                case TkBarra barra:
                    Point3D p0 = barra.Geometry.StartPoint, p1 = barra.Geometry.EndPoint;
                    Adiciona(lista, p0, objectSnapType.End, mouse);
                    Adiciona(lista, p1, objectSnapType.End, mouse);
                    Adiciona(lista, new Point3D((p0.X + p1.X) / 2, (p0.Y + p1.Y) / 2, (p0.Z + p1.Z) / 2), objectSnapType.Mid, mouse);
                    break;

                case TkContourPlate plate:
                    foreach (Point3D p in plate.PlateGeometry.Pontos)
                        Adiciona(lista, p, objectSnapType.End, mouse);
                    break;

                case TkBoltGroup bolt:
                    Adiciona(lista, bolt.Geometry.StartPoint, objectSnapType.End, mouse);
                    Adiciona(lista, bolt.Geometry.EndPoint, objectSnapType.End, mouse);
                    break;
            }
        }
    }
}
