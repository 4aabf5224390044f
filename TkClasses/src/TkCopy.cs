/*
 * Describes one copy transform (a linear step, a rotation about an axis, or a mirror across a
 * plane) and applies it to points, line collections, meshes, welds and TkObjects. The constructor
 * that is used fixes the kind. SetNumeroDaCopia sets the copy number that scales the step or the
 * angle, so the caller sets it before each GetCopy call. Every GetCopy overload makes a copy of
 * its input and returns it transformed, leaving the input as it was. Mirroring does not use the
 * copy number.
 */
using System;
using devDept.Geometry;
using TkWelds;
using devDept.Eyeshot.Entities;

namespace TkClasses
{
    public class TkCopy
    {
        public enum eTipoCopia { Linear, Rotate, Mirror };
        private eTipoCopia tipo;

        /// <summary>
        /// Multiplier for linear and rotate copies: with dx = 100 and copiaAtual = 3, the copy
        /// moves 300 along X.
        /// </summary>
        private int copiaAtual = 1;
        /// <summary>
        /// Only stored and returned by QuantasCopias; no GetCopy overload reads it.
        /// </summary>
        private int quant = 1;

        private double dx = 0;
        private double dy = 0;
        private double dz = 0;

        /// <summary>
        /// Angle per copy, in degrees.
        /// </summary>
        private double angGraus = 0;

        /// <summary>
        /// Axis of rotation; only the rotate constructor sets it, together with origem.
        /// </summary>
        private Vector3D vector = null;

        private Point3D origem = null;

        /// <summary>
        /// Only the mirror constructor sets this plane.
        /// </summary>
        private Plane planoMirror = null;

        public TkCopy(int quant, double dx, double dy, double dz )
        {
            this.tipo = eTipoCopia.Linear;
            this.quant = quant;
            this.dx = dx;
            this.dy = dy;
            this.dz = dz;
        }

        public eTipoCopia TipoCopia
        {
            get { return this.tipo; }
        }

        public TkCopy(int quant, double angGraus, Vector3D vector, Point3D origem )
        {
            this.tipo = eTipoCopia.Rotate;
            this.quant = quant;
            this.angGraus = angGraus;
            this.vector = vector;
            this.origem = origem;
        }

        /// <summary>
        /// Built through the mirror constructor with null, after which every field is overwritten,
        /// so the result matches this instance whatever its kind.
        /// </summary>
        public TkCopy GetCopy()
        {
            TkCopy copy = new TkCopy(null);
            copy.tipo = this.tipo;
            copy.copiaAtual = this.copiaAtual;
            copy.quant = this.quant;
            copy.dx = this.dx;
            copy.dy = this.dy;
            copy.dz = this.dz;
            copy.angGraus = this.angGraus;
            copy.vector = this.vector;
            copy.origem = this.origem;
            copy.planoMirror = this.planoMirror;
            return copy;
        }

        public int QuantasCopias
        {
            get { return this.quant; }
        }

        /// <summary>
        /// Chooses which copy in the series the next GetCopy call produces.
        /// </summary>
        public void SetNumeroDaCopia(int copiaAtual)
        {
            this.copiaAtual = copiaAtual;
        }

        public TkCopy(Plane planoMirror )
        {
            this.tipo = eTipoCopia.Mirror;
            this.planoMirror = planoMirror;
        }

        public Point3D GetCopy(Point3D original)
        {
            if (original == null) return null;
            Point3D copy = (Point3D)original.Clone();
            switch (this.tipo)
            {
                case eTipoCopia.Linear:
                    copy.TransformBy(new Translation(this.dx * this.copiaAtual, this.dy * this.copiaAtual, this.dz * this.copiaAtual));
                    break;
                // Points, line collections, meshes, welds and TkObjects turn by angGraus times
                // copiaAtual.
                case eTipoCopia.Rotate:
                    // Degrees to radians: angGraus = 30 and copiaAtual = 2 give 60 degrees, which
                    // is π/3.
                    double angRad = this.angGraus * this.copiaAtual * Math.PI / 180;
                    copy.TransformBy(new Rotation(angRad, this.vector, this.origem));
                    break;
                case eTipoCopia.Mirror:
                    // The reflection is computed from original and replaces the clone made above.
                    copy = this.planoMirror.Reflect(original);
                    break;
            }
            return copy;
        }


        public LineCollection GetCopy(LineCollection original)
        {
            if (original == null) return null;
            LineCollection copy = original.GetCopy();
            switch (this.tipo)
            {
                case eTipoCopia.Linear:
                    copy.Move(this.dx * this.copiaAtual, this.dy * this.copiaAtual, this.dz * this.copiaAtual);
                    break;
                case eTipoCopia.Rotate:
                    double angRad = this.angGraus * this.copiaAtual * Math.PI / 180;
                    copy.Rotate(angRad, this.vector, this.origem);
                    break;
                case eTipoCopia.Mirror:
                    copy.Mirror(this.planoMirror);
                    break;
            }
            return copy;
        }

        public Mesh GetCopy(Mesh original)
        {
            if( original == null ) return null;
            Mesh copy = original.Clone() as Mesh;
            switch( this.tipo )
            {
                case eTipoCopia.Linear:
                    copy.Translate(this.dx * this.copiaAtual, this.dy * this.copiaAtual, this.dz * this.copiaAtual);
                    break;
                case eTipoCopia.Rotate:
                    double angRad = this.angGraus * this.copiaAtual * Math.PI / 180;
                    copy.Rotate(angRad, this.vector, this.origem);
                    break;
                case eTipoCopia.Mirror:
                    // Each vertex is reflected into a new array, which then replaces the mesh's
                    // vertices.
                    Point3D[] v = copy.Vertices;
                    Point3D[] v1 = new Point3D[v.Length];
                    for (int i = 0; i < v.Length; i++)
                    {
                        v1[i] = this.planoMirror.Reflect(v[i]);
                    }
                    copy.Vertices = v1;
                    break;
            }
            return copy;
        }

        public TkSolda GetCopy(TkSolda original, int mainID, int secID)
        {
            if (original == null) return null;
            // The weld copy takes the given IDs; if that copy is null, the call returns null.
            TkSolda copy = original.GetCopy(mainID, secID);
            if (copy == null) return null;
            switch (this.tipo)
            {
                case eTipoCopia.Linear:
                    copy.Move(this.dx * this.copiaAtual, this.dy * this.copiaAtual, this.dz * this.copiaAtual);
                    break;
                case eTipoCopia.Rotate:
                    // Weld and TkObject rotations receive the angle in degrees, unlike the point,
                    // line collection and mesh overloads, which convert to radians first.
                    copy.Rotate(this.angGraus * this.copiaAtual, this.vector, this.origem);
                    break;
                case eTipoCopia.Mirror:
                    copy.Mirror(this.planoMirror);
                    break;
            }
            return copy;
        }

        /// <summary>
        /// Virtual, so derived types can replace it. An unknown kind returns null, and so does a
        /// null copy of the object.
        /// </summary>
        public virtual TkObject GetCopy(TkObject originalTkObject)
        {
            TkObject copy = null;
            switch( this.tipo )
            {
                case eTipoCopia.Linear:
                    copy = originalTkObject.GetCopy();
                    if (copy != null) copy.Move(this.dx * this.copiaAtual, this.dy * this.copiaAtual, this.dz * this.copiaAtual);
                    return copy;
                case eTipoCopia.Rotate:
                    copy = originalTkObject.GetCopy();
                    if (copy != null)
                        copy.Rotate(this.angGraus * this.copiaAtual, this.vector, this.origem);
                    return copy;
                case eTipoCopia.Mirror:
                    copy = originalTkObject.GetCopy();
                    if (copy != null)
                        copy.Mirror(this.planoMirror);
                    return copy;
                default:
                    return null;
            }
        }
    }
}
