/*
 * Creates two points from a picked line, one offset from each end by distancia, and repeats for
 * further lines. LineDefined snaps and projects the picks, and DefineThePlane finds a plane
 * holding the line. CreatePoint then moves each end along that plane's AxisY and inserts the
 * result. All points go into listPontos under one undo entry that RegisterUndo adds only once.
 */
namespace TkClasses
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    using devDept.Eyeshot;
    using devDept.Eyeshot.Entities;
    using devDept.Geometry;
    using DorviNia;
    using TkClasses;
    using TsDraft;

    internal class TkCommand_AddPointParalelo : TkCommand, DorviNia.UndoManager.IUndoAction
    {
        List<TkPonto> listPontos = new List<TkPonto>();
        double distancia = 100;
        bool UndoRegistered = false;

        internal TkCommand_AddPointParalelo(TkViewPort vp, double distancia) : base(vp)
        {
            this.distancia = distancia;
        }

        internal static void Do(TkViewPort vp, double distancia)
        {
            TkCommand_AddPointParalelo cmd = new TkCommand_AddPointParalelo(vp, distancia);
            cmd.DoWork();
        }

        private void DoWork()
        {
            AskForLine(TkLanguages.cLanguage.GetString("PointDefLin", 32));
        }

        protected override void LineDefined(Point3D p1, Point3D p2, out bool ClearCommands)
        {
            ClearCommands = true;

            TkViewPort TkViewPort = vp as TkViewPort;
            //Magnetismo
            if (TkViewPort != null)
            {
                p1 = TkViewPort.AjustaPonto(p1);
                p2 = TkViewPort.AjustaPonto(p2);
            }

            if (!vp.Is3D)
            {
                p1 = vp.Plano.PointAt(new Point2D(p1.X, p1.Y));
                p2 = vp.Plano.PointAt(new Point2D(p2.X, p2.Y));
            }


            Plane plano;
            if (DefineThePlane(p1, p2,out plano))
            {
                CreatePoint(p1, plano);
                CreatePoint(p2, plano);
                vp.Invalidate();
                RegisterUndo();
            }
            else TsShowDialog.Message(TkLanguages.cLanguage.GetString("PointPtosEscInv", 60), null);
            // Added on every outcome, so DoWork is handed back even after a rejected line.
            vp.ListDoWork.Add(this.DoWork);
        }

        private void RegisterUndo()
        {
            if (!UndoRegistered)
            {
                UndoRegistered = true;
                DorviNia.UndoManager.AddUndoComm(this);
            }

        }

        private void CreatePoint(Point3D ptoBase, Plane plano)
        {
            // Each end is moved with the same AxisY and distancia, giving one new point per end.
            TkPonto kk = new TkPonto(TsGeometry.MovePoint(ptoBase, plano.AxisY, distancia));
            listPontos.Add(kk);
            kk.InsertAndDraw();
        }

        private bool DefineThePlane(Point3D p1, Point3D p2, out Plane plano)
        {
            plano = null;
            // The first coordinate in which the two points differ by less than 1 picks the
            // rotation axis, tested in the order Z, X, Y. E.g. (0,0,0) and (0,100,0) match in both
            // Z and X, and Z wins. Points differing by 1 or more in all three coordinates give no
            // plane.
            if (Math.Abs(p1.Z - p2.Z) < 1)
                plano = CalcPlane(p1, p2, Vector3D.AxisZ);
            else if (Math.Abs(p1.X - p2.X) < 1)
                plano = CalcPlane(p1, p2, Vector3D.AxisX);
            else if (Math.Abs(p1.Y - p2.Y) < 1)
                plano = CalcPlane(p1, p2, Vector3D.AxisY);
            return plano != null;
        }

        private Plane CalcPlane(Point3D p1, Point3D p2, Vector3D normal)
        {
            // Clones are passed so that rotating the line cannot move p1 or p2.
            Line line1 = new Line(p1.Clone() as Point3D, p2.Clone() as Point3D);
            Plane plano = null;
            if (line1.IsValid())
            {
                line1.Rotate(Math.PI / 2, normal, p1);
                plano = new Plane(p1, p2, line1.EndPoint);
                // An invalid plane becomes null, so DefineThePlane reports failure.
                if (!plano.IsValid())
                    plano = null;
            }
            return plano;
        }

        #region IUndoAction Members

        public void Undo()
        {
            TkModel.Current.TkObjects.Delete<TkPonto>(this.listPontos);
            TkModel.Current.TkObjects.Erase<TkPonto>(this.listPontos);
            vp.Invalidate();
        }

        public void ReDo()
        {
            TkModel.Current.TkObjects.Add<TkPonto>(this.listPontos);
            TkModel.Current.TkObjects.Draw<TkPonto>(this.listPontos);
            vp.Invalidate();
        }

        #endregion
    }
}
