/*
 * Inserts one point at typed coordinates and makes it undoable. Do builds the command and runs
 * DoWork at once. DoWork maps the coordinates from the view's work plane to world space, creates
 * the point, inserts and draws it, then registers the command with the undo manager. Undo and ReDo
 * remove or re-insert that same point.
 */
namespace TkClasses
{
    using devDept.Eyeshot;
    using devDept.Geometry;
    using DorviNia;
    using TkClasses;
    using TsDraft;
    internal class TkCommand_AddPointCoord : TkCommand, DorviNia.UndoManager.IUndoAction
    {
        double x;
        double y;
        double z;
        private TkPonto InsertedPoint = null;

        internal TkCommand_AddPointCoord(TkViewPort vp, double x, double y, double z) : base(vp)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static void Do(TkViewPort vp, double x, double y, double z)
        {
            TkCommand_AddPointCoord cmd = new TkCommand_AddPointCoord(vp, x, y, z);
            cmd.DoWork();
        }

        private void DoWork()
        {
            Point3D p = new Point3D(x, y, z);
            Point3D pFinal = vp.View.PlanoTrabalho.FromPlaneToWorld(p);
            x = pFinal.X;
            y = pFinal.Y;
            z = pFinal.Z;
            if(vp.Is3D)
            {
                InsertedPoint = new TkPonto(new Point3D(x, y, z));
            }
            else
            {
                // In a 2D viewport only the mapped X and Y are used, as coordinates on the
                // viewport's plane; the mapped Z is dropped.
                InsertedPoint = new TkPonto(vp.Plano.PointAt(new Point2D(x, y)));
            }

            InsertedPoint.InsertAndDraw();
            DorviNia.UndoManager.AddUndoComm(this);
        }


        #region IUndoAction Members

        public void Undo()
        {
            InsertedPoint.RemoveAndErase();
            vp.Invalidate();
        }

        public void ReDo()
        {
            InsertedPoint.InsertAndDraw();
            vp.Invalidate();
        }

        #endregion
    }
}
