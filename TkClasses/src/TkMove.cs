/*
 * Holds one transform, picked by the constructor: a translation, a rotation in degrees about an
 * axis through an origin, or a reflection in a plane. It applies that transform to points,
 * TkObjects and TkSolda welds. MovePoint returns a new point, while the two MoveTkObject overloads
 * change the given object in place. InvertMove flips the stored offsets or angle, so applying the
 * move again takes a translated or rotated item back; taking GetCopy first keeps the original move
 * unchanged.
 */
using devDept.Geometry;
using devDept.Eyeshot.Entities;


namespace TkClasses
{
    /// <summary>
    /// One move applied to points, objects and welds by translation, rotation or mirror.
    /// </summary>
    public class TkMove
    {
        public enum eTipoMove { Linear, Rotate, Mirror };
        /// <summary>
        /// Set only by a constructor and never changed afterwards; it decides which of the fields
        /// below are read, and the fields of the other kinds keep their defaults.
        /// </summary>
        private eTipoMove tipo;

        private double dx = 0;
        private double dy = 0;
        private double dz = 0;

        /// <summary>
        /// Angle in degrees; MovePoint turns it into radians, while both MoveTkObject overloads
        /// pass it on unchanged in degrees.
        /// </summary>
        private double angGraus = 0;

        private Vector3D vector = null;

        private Point3D origem = null;

        private Plane planoMirror = null;

        public TkMove(double dx, double dy, double dz )
        {
            this.tipo = eTipoMove.Linear;
            this.dx = dx;
            this.dy = dy;
            this.dz = dz;
        }

        public TkMove(double angGraus, Vector3D vector, Point3D origem)
        {
            this.tipo = eTipoMove.Rotate;
            this.angGraus = angGraus;
            this.vector = vector;
            this.origem = origem;
        }

        public TkMove(Plane planoMirror )
        {
            this.tipo = eTipoMove.Mirror;
            this.planoMirror = planoMirror;
        }

        /// <summary>
        /// Reverses a translation or rotation so the move can be undone; a mirror is its own
        /// inverse and is not changed.
        /// </summary>
        public void InvertMove()
        {
            switch( this.tipo )
            {
                case eTipoMove.Linear:
                    // For example, a move of (10, 0, -5) becomes (-10, 0, 5), which undoes the
                    // first move.
                    this.dx = -this.dx;
                    this.dy = -this.dy;
                    this.dz = -this.dz;
                    break;
                case eTipoMove.Rotate:
                    this.angGraus = -this.angGraus;
                    break;
            }
        }

        /// <summary>
        /// Vector, origin and plane are cloned, so changing the copy, for instance with InvertMove,
        /// leaves this instance as it was.
        /// </summary>
        public TkMove GetCopy()
        {
            switch( this.tipo )
            {
                case eTipoMove.Linear:
                    return new TkMove(this.dx, this.dy, this.dz);
                case eTipoMove.Rotate:
                    return new TkMove(this.angGraus, (Vector3D)this.vector.Clone(), (Point3D)this.origem.Clone());
                case eTipoMove.Mirror:
                    return new TkMove((Plane)this.planoMirror.Clone());
                // Cannot be reached with the three defined kinds; an unknown kind would give null.
                default:
                    return null;
            }
        }

        public eTipoMove TipoMove
        {
            get { return this.tipo; }
        }

        public Point3D MovePoint( Point3D pto )
        {
            // Working on a clone leaves the caller's point as it was for translation and rotation;
            // the mirror case instead assigns the reflected point to newPto.
            Point3D newPto = (Point3D)pto.Clone();
            switch( this.tipo )
            {
                case eTipoMove.Linear:
                    newPto.TransformBy(new Translation(this.dx, this.dy, this.dz));
                    break;
                case eTipoMove.Rotate:
                    // Rotation takes radians, as in TkCopy.
                    newPto.TransformBy(new Rotation(this.angGraus * System.Math.PI / 180, this.vector, this.origem));
                    break;
                case eTipoMove.Mirror:
                    newPto = this.planoMirror.Reflect(pto);
                    break;
            }
            return newPto;
        }

        /// <summary>
        /// The object is changed in place and nothing is returned, unlike MovePoint.
        /// </summary>
        public void MoveTkObject( TkObject tkObj )
        {
            switch( this.tipo )
            {
                case eTipoMove.Linear:
                    tkObj.Move(dx, dy, dz);
                    break;
                case eTipoMove.Rotate:
                    tkObj.Rotate(angGraus, vector, origem);
                    break;
                case eTipoMove.Mirror:
                    tkObj.Mirror(this.planoMirror);
                    break;
            }
        }

        public void MoveTkObject(TkSolda solda)
        {
            switch (this.tipo)
            {
                case eTipoMove.Linear:
                    solda.Move(dx, dy, dz);
                    break;
                case eTipoMove.Rotate:
                    // As for TkObject, the weld receives the angle in degrees, not radians.
                    solda.Rotate(angGraus, vector, origem);
                    break;
                case eTipoMove.Mirror:
                    solda.Mirror(this.planoMirror);
                    break;
            }
        }
    }
}
