using System.Collections.Generic;
using System.Drawing;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace TkClasses.TkModelDraw
{
    /// <summary>
    /// Draws and removes helper entities (planes, debug geometry) in the model's 3D viewports,
    /// the ones that draw in world coordinates.
    /// </summary>
    public class TkModelDrawEntities
    {
        // metade do lado do quadrado que representa um plano
        private const double meioLadoPlano = 500;

        private TkModel model;

        public TkModelDrawEntities(TkModel model)
        {
            this.model = model;
        }

        public void Draw3D(Entity ent)
        {
            foreach (TkViewPort vp in model.ViewPorts)
            {
                if (vp.Is3D && !vp.Entities.Contains(ent))
                {
                    vp.Entities.Add(ent);
                    vp.Invalidate();
                }
            }
        }

        public void RemoveFrom3D(Entity ent)
        {
            foreach (TkViewPort vp in model.ViewPorts)
            {
                if (vp.Entities.Remove(ent))
                    vp.Invalidate();
            }
        }

        /// <summary>
        /// A plane as a square outline of the given colour centred on its origin, plus its X axis
        /// (red) and Y axis (green) from the origin. The entities carry entityData, so they are
        /// erased with the object they belong to.
        /// </summary>
        public List<Entity> DrawPlaneEntities(Plane plano, Color cor, object entityData)
        {
            List<Entity> list = new List<Entity>();
            if (plano == null) return list;

            Point3D[] cantos = new Point3D[]
            {
                plano.PointAt(new Point2D(-meioLadoPlano, -meioLadoPlano)),
                plano.PointAt(new Point2D(meioLadoPlano, -meioLadoPlano)),
                plano.PointAt(new Point2D(meioLadoPlano, meioLadoPlano)),
                plano.PointAt(new Point2D(-meioLadoPlano, meioLadoPlano)),
                plano.PointAt(new Point2D(-meioLadoPlano, -meioLadoPlano))
            };
            LinearPath contorno = new LinearPath(cantos);
            contorno.Color = cor;
            contorno.ColorMethod = colorMethodType.byEntity;
            list.Add(contorno);

            Line eixoX = new Line(plano.Origin, plano.PointAt(new Point2D(meioLadoPlano, 0)));
            eixoX.Color = Color.Red;
            eixoX.ColorMethod = colorMethodType.byEntity;
            list.Add(eixoX);

            Line eixoY = new Line(plano.Origin, plano.PointAt(new Point2D(0, meioLadoPlano)));
            eixoY.Color = Color.Green;
            eixoY.ColorMethod = colorMethodType.byEntity;
            list.Add(eixoY);

            foreach (Entity ent in list)
                ent.EntityData = entityData;
            return list;
        }

        public void DrawPlaneIn3D(Plane plano)
        {
            DrawPlaneIn3D(plano, Color.Yellow, null);
        }

        public void DrawPlaneIn3D(Plane plano, Color cor, TkBarra barra)
        {
            foreach (Entity ent in DrawPlaneEntities(plano, cor, barra))
                Draw3D(ent);
        }
    }
}
