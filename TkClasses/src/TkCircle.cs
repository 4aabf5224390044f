/*
 * Models a circle as a plane, whose origin is the center, plus a radius and a color.
 * EntitiesToDraw turns it into one Eyeshot Circle, but only when the view shows lines and points
 * and the circle lies in or crosses that view. IsInTkView also queues a deletion when the radius
 * is zero, so drawing a zero-radius circle removes it. Move, Rotate and Mirror change the plane
 * and leave the radius alone. SaveToFile writes id 19, a reserved byte, the plane, the radius, the
 * color and then the base data, and ReadFromFile must read them back in that same order.
 */
using System;
using DorviNia;
using TsDraft;
using System.IO;
using TkLanguages;
using devDept.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Permissions;
using devDept.Geometry;
using System.Drawing;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Translators;
using devDept.Eyeshot.Center;
using devDept.Eyeshot.Labels;
using devDept.Graphics;
using devDept.Eyeshot;
using devDept.Eyeshot.Collections;

namespace TkClasses
{   
    public class TkCircle : TkObject
    {
        private double raio;
        private Plane planoCircle;



        protected System.Drawing.Color cor;

        // dados de contorno guardados para gravacao; limpos a cada leitura
        internal object BRepSaveNoRun { get; set; } = null;


        public TkCircle(Plane planoCircle, double raio) : base("CIRCLE", "")
        {
            this.planoCircle = planoCircle;
            this.raio = raio;
            this.cor = TkCircle.Cor_default;
        }

        /// <summary>
        /// This constructor leaves the plane null and the color at default(Color), so an object
        /// built this way needs ReadFromFile before it is drawn or moved.
        /// </summary>
        public TkCircle() : base("CIRCLE", "")
        {
        }

        static public System.Drawing.Color Cor_default { get; set; } = System.Drawing.Color.Red;


        public override Entity[] EntitiesToDraw(TkView view)
        {

            // When lines and points are switched off, nothing is drawn, wherever the circle lies.
            if (view.ConfigView.showLinhasPontos)
            {
                // IsInTkView has a side effect: for a zero radius it queues a delete action.
                if (!IsInTkView(view) && !IsTkCrossingView(view))
                    return new Entity[0];

                var c = new Circle(Plano, Raio);
                c.Color = this.Cor;
                c.ColorMethod = colorMethodType.byEntity;
                // EntityData points back to this object, which lets viewport commands map a picked
                // entity to its TkObject.
                c.EntityData = this;
                return new Entity[] { c };
            }
            else
                return new Entity[0];
        }

        public override void Move(double dx, double dy, double dz)
        {
            this.planoCircle.Translate(dx, dy, dz);
        }

        public override TkObject GetCopy()
        {
            // The plane is cloned so that moving or rotating the copy leaves the original's plane
            // unchanged.
            var newPlaneCirlce = (Plane)this.planoCircle.Clone();
            var newCircle = new TkCircle(newPlaneCirlce, this.raio);
            newCircle.Cor = this.Cor;
            return newCircle;
        }
        public override void Mirror(Plane planoMirror)
        {
            planoCircle = TsGeometry.PlaneMirror(planoCircle, planoMirror);
        }

        public override void Rotate(double angGraus, Vector3D vector, Point3D origem)
        {

            // Plane.Rotate takes radians while the base class gets degrees; for example, 90
            // degrees becomes PI/2, about 1.5708.
            var angRad = Math.PI * angGraus / 180.0;
            planoCircle.Rotate(angRad, vector, origem);
            base.Rotate(angGraus, vector, origem);
        }




        public double Raio
        {
            get { return this.raio; }
        }

        public Point3D Centro
        {
            get { return this.planoCircle.Origin; }
        }

        public Plane Plano
        {
            get { return planoCircle; }
        }

        public System.Drawing.Color Cor
        {
            get { return cor; }
            set { cor = value; }
        }

        public override bool IsInTkView(TkView view)
        {
            // Only an exact zero radius triggers deletion, so a tiny nonzero radius is kept.
            if (this.Raio == 0)
            {
                ActionRequired.AddAction(new ActionDeleteTkObject(this.Identificador.ID));
                return false;
            }

            var circle = new Circle(Plano, Raio);
            return IsCircleInView(view, circle);
        }

        public static bool IsCircleInView(TkView view, Circle circle)
        {
            // A whole-model 3D view shows every circle without any plane test.
            if (view.TipoView == TkView.eTipoView.AllModel3D)
                return true;

            // The circle's plane must be parallel to the view plane within 0.01, and its center's
            // distance must fall within the inclusive range from DepthDown to DepthUp; for
            // example, with DepthDown 0 and DepthUp 50, a distance of 20 is shown and 60 is not.
            if (TsGeometry.IsPlanosParalelos(circle.Plane, view.PlanoView, 0.01))
            {
                double dist = circle.Center.DistanceTo(view.PlanoView);
                return dist >= view.DepthDown && dist <= view.DepthUp;
            }
            else
                return false;
        }



        public override int GetLoadSaveID()
        {
            // Readers use this value to confirm that the next record is a circle.
            return 19;
        }


        public override bool SaveToFile(BinaryWriter writer)
        {
            try
            {
                writer.Write(GetLoadSaveID());
                // The reserved byte is always written as 0, and ReadFromFile reads it and ignores
                // it.
                writer.Write((byte)0);

                if (!LoadSave.SavePlane(writer, this.planoCircle))
                    return false;

                writer.Write(this.raio);

                if (!LoadSave.SaveCor(writer, cor))
                    return false;

                return base.SaveToFile(writer);
            }
            catch
            {
                // Any exception returns false, and bytes already written stay in the stream.
                return false;
            }
        }


        public override bool ReadFromFile(BinaryReader reader)
        {
            try
            {
                int id;
                byte reserva;

                id = reader.ReadInt32();
                // A mismatched id returns false after the four id bytes have already been
                // consumed.
                if (id != GetLoadSaveID())
                    return false;

                reserva = reader.ReadByte();

                if (!LoadSave.ReadPlane(reader, out planoCircle))
                    return false;

                this.raio = reader.ReadDouble();

                if (!LoadSave.ReadCor(reader, out cor))
                    return false;

                // Boundary data kept from an earlier save is dropped on every successful circle
                // read.
                this.BRepSaveNoRun = null;
                return base.ReadFromFile(reader);
            }
            catch
            {
                return false;
            }
        }


    }

}
