/*
 * Holds the axis of a bar as a start point, an end point and the plane of the piece, and keeps all
 * three consistent under geometric changes. Rotate, Translate and TransformBy apply the same
 * transformation to the points and to the plane. The Ajusta methods move one end along the axis to
 * the point's projection, which changes Comprimento, since that is measured again on each read.
 * SaveToFile and ReadFromFile write and read the three values in the same fixed order.
 */
using System.IO;
using devDept.Geometry;
using DorviNia;
using devDept.Graphics;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Translators;
using devDept.Serialization;

namespace TkClasses
{
    public class EixosBarra
    {
        #region privadas
        Point3D startPoint;
        Point3D endPoint;
        Plane planoDaPeca;
        #endregion
        #region construtores
        /// <summary>
        /// Places the bar on the X axis from the origin, so comprimento 5 gives ends (0,0,0) and
        /// (5,0,0) in the XY plane.
        /// </summary>
        public EixosBarra(double comprimento)
        {
            this.startPoint = new Point3D(0, 0, 0);
            this.endPoint = new Point3D(comprimento, 0, 0);
            this.planoDaPeca = Plane.XY;
        }
        public EixosBarra(Point3D startPoint, Point3D endPoint, Plane plano)
        {
            this.startPoint = startPoint;
            this.endPoint = endPoint;
            this.planoDaPeca = plano;
        }
        #endregion
        #region interface publica
        internal EixosBarra GetCopy()
        {
            // The StartPoint and EndPoint getters already return clones and the plane is cloned
            // here, so the copy can be transformed without touching this object.
            EixosBarra copia = new EixosBarra(this.StartPoint, this.EndPoint, (Plane)this.planoDaPeca.Clone());
            return copia;
        }
        public Point3D StartPoint { get { return (Point3D)startPoint.Clone(); } }
        public Point3D EndPoint { get { return (Point3D)endPoint.Clone(); } }
        public Point3D EndPointY
        {
            get
            {
                // Gives the point 1000 units from the start along the piece plane's Y axis, by way
                // of TsGeometry.MovePoint.
                Point3D yPt = TsGeometry.MovePoint(startPoint, planoDaPeca.AxisY, 1000);
                return yPt;
            }
        }
        public double Comprimento { get { return startPoint.DistanceTo(endPoint); } }
        /// <summary>
        /// Unlike the point getters, this returns the stored plane itself, not a clone.
        /// </summary>
        public Plane PlanoDaPeca { get { return this.planoDaPeca; } }
        #region métodos de ajuste e criação
        private Point3D ProjetaPtoNoEixoX(Point3D pto)
        {
            // This plane passes through pto and is spanned by the piece's Y and Z axes, so the bar
            // axis crosses it at pto's position along the piece X axis.
            Plane plnPerpendicular = new Plane(pto, this.planoDaPeca.AxisY, this.planoDaPeca.AxisZ);
            Segment3D s = new Segment3D(startPoint, endPoint);
            if (!s.IsPoint)//vai entrar aqui se os eixos da barra não forem verticais ao plano de trabalho, do contrario não vai achar ponto de interseção
            {
                if (s.IntersectWith(plnPerpendicular, true, out Point3D ptoAux)) return ptoAux;
            }
            // Null means the bar has zero length or no intersection was found; the callers then
            // leave the end unchanged.
            return null;

        }
        /// <summary>
        /// Example: ends (0,0,0) and (10,0,0) in plane XY with ptoFit (4,7,3) give the cutting
        /// plane x=4, so the start becomes (4,0,0) and Comprimento becomes 6.
        /// </summary>
        public void AjustaStartPoint(Point3D ptoFit)
        {
            Point3D ptRef = this.ProjetaPtoNoEixoX(ptoFit);
            if (ptRef != null) this.startPoint = ptRef;
        }
        public void AjustaEndPoint(Point3D ptoFit)
        {
            Point3D ptRef = this.ProjetaPtoNoEixoX(ptoFit);
            if (ptRef != null) this.endPoint = ptRef;
        }

        #endregion
        #region rotações, translações e transformações
        public void Rotate(double angRad, Vector3D v, Point3D ptoBase)
        {
            startPoint.TransformBy(new Rotation(angRad, v, ptoBase));
            endPoint.TransformBy(new Rotation(angRad, v, ptoBase));
            // The plane has to move with the points, or EndPointY and the projections would use
            // stale axes.
            planoDaPeca.TransformBy(new Rotation(angRad, v, ptoBase));
        }
        public void Translate(Vector3D v)
        {
            this.Translate(v.X, v.Y, v.Z);
        }
        public void Translate(double dx, double dy, double dz)
        {
            startPoint.TransformBy(new Translation(dx, dy, dz));
            endPoint.TransformBy(new Translation(dx, dy, dz));
            planoDaPeca.TransformBy(new Translation(dx, dy, dz));
        }
        public void TransformBy(Transformation transf)
        {
            startPoint.TransformBy(transf);
            endPoint.TransformBy(transf);
            planoDaPeca.TransformBy(transf);
        }
        #endregion
        #endregion


        #region load save
        internal bool SaveToFile(BinaryWriter writer)
        {
            try
            {
                // The order start, end, plane must match ReadFromFile exactly, and a false from
                // any step stops the write.
                if (!LoadSave.SavePoint3D(writer, startPoint)) return false;
                if (!LoadSave.SavePoint3D(writer, endPoint)) return false;
                if (!LoadSave.SavePlane(writer, planoDaPeca)) return false;
                return true;

            }
            catch
            {
                return false;
            }
        }
        internal bool ReadFromFile(BinaryReader reader)
        {
            try
            {
                // The fields are overwritten as they are read, so a failure partway leaves the
                // earlier fields already replaced.
                if (!LoadSave.ReadPoint3D(reader, out startPoint)) return false;
                if (!LoadSave.ReadPoint3D(reader, out endPoint)) return false;
                if (!LoadSave.ReadPlane(reader, out planoDaPeca)) return false;
                return true;

            }
            catch
            {
                return false;
            }
        }
        #endregion

    }
}
