/*
 * Represents a straight line through two defining points that is drawn extended past both ends by
 * a set length. Every change to the points or the extension calls RecalcRealStartEndPoints, which
 * keeps the extended ends RealStartPoint and RealEndPoint in step. Drawing and the view test use
 * those extended ends, while copying, moving, rotating, mirroring and saving work on the defining
 * points. Lines built from two points take their colour and extension from the static defaults.
 */
using System;
using devDept.Graphics;
using devDept.Eyeshot.Entities;


using System.Drawing;

using devDept.Geometry;
using System.IO;

using DorviNia;


namespace TkClasses
{
    public class TkLine : TkObject
    {
        /// <summary>
        /// These defaults are read only by the two-point constructor, so changing them affects only
        /// lines created afterwards.
        /// </summary>
        public static double default_Extension { get; set; } = 1000;
        public static Color default_cor { get; set; } = Color.Red;

        protected Point3D startPoint;
        protected Point3D endPoint;
        /// <summary>
        /// These ends are derived from startPoint, endPoint and extension; they are not saved and
        /// are rebuilt on load.
        /// </summary>
        protected Point3D realStartPoint;
        protected Point3D realEndPoint;
        protected double extension;
        protected Color cor;

        public TkLine(Point3D startPoint, Point3D endPoint) : base("LINE", "")
        {
            this.startPoint = startPoint;
            this.endPoint = endPoint;

            cor = default_cor;
            extension = default_Extension;

            RecalcRealStartEndPoints();

        }

        /// <summary>
        /// This constructor leaves the points, colour and extension unset; ReadFromFile fills them
        /// and then rebuilds the extended ends.
        /// </summary>
        public TkLine() : base("LINE", "")
        {
        }

        public override TkObject GetCopy()
        {
            // The points are cloned so that the copy and the original move independently; setting
            // Extension on the copy recalculates its extended ends.
            TkLine nova = new TkLine((Point3D)this.startPoint.Clone(), (Point3D)this.endPoint.Clone());

            nova.Extension = this.extension;
            nova.Cor = this.cor;

            this.CopyDados(nova);

            return nova;
        }

        public override void Move(double dx, double dy, double dz)
        {

            // Coordinates are changed in place on the point objects, and the extended ends are
            // rebuilt afterwards.
            this.startPoint.X += dx;
            this.startPoint.Y += dy;
            this.startPoint.Z += dz;

            this.endPoint.X += dx;
            this.endPoint.Y += dy;
            this.endPoint.Z += dz;

            RecalcRealStartEndPoints();
        }

        public override Entity[] EntitiesToDraw(TkView view)
        {

            // Nothing is drawn when the view's configuration hides lines and points.
            if (view.ConfigView.showLinhasPontos)
            {
                // In this class IsTkCrossingView returns false, so visibility rests on IsInTkView
                // alone.
                if (!IsInTkView(view) && !IsTkCrossingView(view))
                    return new Entity[] { };

                Line ln = new Line(RealStartPoint, RealEndPoint);
                ln.Color = this.Cor;
                ln.ColorMethod = colorMethodType.byEntity;
                ln.EntityData = this;
                return new Entity[] { ln };
            }
            else return new Entity[]{};

        }

        public override void Rotate(double angGraus, Vector3D vector, Point3D origem)
        {
            // Degrees are converted to radians, so 90 becomes π/2.
            double angRad = angGraus * Math.PI / 180;

            this.startPoint = TsGeometry.RotatePoint(this.startPoint, angRad, vector, origem);
            this.endPoint = TsGeometry.RotatePoint(this.endPoint, angRad, vector, origem);
            RecalcRealStartEndPoints();    
        }


        public override void Mirror(Plane planoMirror)
        {
            startPoint = planoMirror.Reflect(startPoint);
            endPoint = planoMirror.Reflect(endPoint);
            RecalcRealStartEndPoints();    
        }

        private void RecalcRealStartEndPoints()
        {
            // With the Line parameter measured in length, as the use of Length() implies,
            // -extension and Length()+extension extend the segment by extension at each end; for
            // example, (0,0,0)-(10,0,0) with extension 1000 gives (-1000,0,0) and (1010,0,0).
            Line line = new Line(startPoint, endPoint);

            realStartPoint = line.PointAt(-extension);
            realEndPoint = line.PointAt(line.Length() + extension);
        }

        public Point3D StartPoint
        {
            set {
                startPoint = value;
                RecalcRealStartEndPoints();
            }
            get { return startPoint;  }
        }

        public Point3D EndPoint
        {
            set {
                endPoint = value;
                RecalcRealStartEndPoints();
            }
            get { return endPoint; }
        }

        public Point3D RealStartPoint
        {
            get {return realStartPoint; }
        }
        public Point3D RealEndPoint
        {
            get { return realEndPoint; }
        }

        public Point3D MidPoint
        {
            get
            {
                // This is the midpoint of the defining points, not of the extended ends.
                Point3D midPoint = new Point3D((startPoint.X + endPoint.X)/ 2.0, (startPoint.Y + endPoint.Y)/ 2.0, (startPoint.Z + endPoint.Z)/ 2.0);
                return midPoint;
            }
        }

  


        public Color Cor
        {
            // Colour does not affect the extended ends, so no recalculation is done.
            set { cor = value; }
            get { return cor; }
        }

        public double Extension
        {
            set {
                extension = value;
                RecalcRealStartEndPoints();
            }
            get { return extension; }
        }

        /// <summary>
        /// Only the start moves; the end stays fixed and the extended ends follow.
        /// </summary>
        public void MoveStartPoint(double dx, double dy, double dz)
        {
            this.startPoint.X += dx;
            this.startPoint.Y += dy;
            this.startPoint.Z += dz;
            RecalcRealStartEndPoints();
        }

        /// <summary>
        /// The new start comes from TkMove.MovePoint, and the extended ends are rebuilt.
        /// </summary>
        public void MoveStartPoint(TkMove tipoMove)
        {
            this.startPoint = tipoMove.MovePoint(this.startPoint);
            RecalcRealStartEndPoints();
        }

        public void MoveEndPoint(double dx, double dy, double dz)
        {
            this.endPoint.X += dx;
            this.endPoint.Y += dy;
            this.endPoint.Z += dz;
            RecalcRealStartEndPoints();
        }

        public void MoveEndPoint(TkMove tipoMove)
        {
            this.endPoint = tipoMove.MovePoint(this.endPoint);
            RecalcRealStartEndPoints();
        }

        public override bool IsInTkView(TkView view)
        {
            // The test uses the extended segment, so a line whose defining points lie out of view
            // can still count as visible.
            Line line = new Line(RealStartPoint, RealEndPoint);
            return IsLineInView(view, line);
        }

        public static bool IsLineInView(TkView view, Line l)
        {
            // The full 3D view shows every line.
            if (view.TipoView == TkView.eTipoView.AllModel3D)
                return true;

            // A line lying in the view plane within tolerance 1 is visible regardless of the depth
            // limits.
            if (l.IsInPlane(view.PlanoView, 1))
                return true;

            double distIni = l.StartPoint.DistanceTo(view.PlanoView);
            double distFim = l.EndPoint.DistanceTo(view.PlanoView);

            // Otherwise both ends must have plane distances between DepthDown and DepthUp
            // inclusive; one end outside that band hides the whole line.
            return (distIni >= view.DepthDown && distIni <= view.DepthUp && distFim >= view.DepthDown && distFim <= view.DepthUp);
        }

        public override bool IsTkCrossingView(TkView view)
        {
            return false;
        }

     
        #region ITkLoadSave

        public override int GetLoadSaveID()
        {
            return 25;
        }
        public override bool SaveToFile(BinaryWriter writer)
        {
            try
            {
                // The layout is ID 25, a version byte, the start, the end, the extension, the
                // colour, then the base data.
                writer.Write(25);
                writer.Write((byte)0); // version
                if (!DorviNia.LoadSave.SavePoint3D(writer, this.startPoint))
                    return false;
                if (!DorviNia.LoadSave.SavePoint3D(writer, this.endPoint))
                    return false;
                writer.Write(this.extension);
                if (!DorviNia.LoadSave.SaveCor(writer, this.cor))
                    return false;
                return base.SaveToFile(writer);
            }
            catch
            {
                return false;
            }
        }

        public override bool ReadFromFile(BinaryReader reader)
        {
            try
            {
                if (reader.ReadInt32() != 25)
                    return false;
                int ver = reader.ReadByte();
                // Fields are read in the order SaveToFile writes them, and any failed step returns
                // false without reading further.
                if (!DorviNia.LoadSave.ReadPoint3D(reader, out startPoint))
                    return false;
                if (!DorviNia.LoadSave.ReadPoint3D(reader, out endPoint))
                    return false;
                this.extension = reader.ReadDouble();
                if (!DorviNia.LoadSave.ReadCor(reader, out this.cor))
                    return false;

                // The extended ends are not stored, so they are rebuilt here before the base data
                // is read.
                RecalcRealStartEndPoints();
                return base.ReadFromFile(reader);
            }
            catch
            {
                return false;
            }
        }

        #endregion

    }
}
