/*
 * Lets the user pick a line and drops points that divide it into equal parts, repeating for
 * further lines. Do checks the count and starts DoWork, which asks for a line. LineDefined snaps
 * the two picks and, in 2D, projects them; CreatePtos and LinhaDePontos then compute the inner
 * points. Every point made is kept in listPtos and the command registers for undo only once, so
 * one Undo removes all points it made.
 */
namespace TkClasses
{
    using System.Collections.Generic;
    using System.Text;

    using devDept.Eyeshot;
    using devDept.Eyeshot.Entities;
    using devDept.Geometry;
    using DorviNia;
    using TkClasses;
    internal class TkCommand_AddPointDivisao : TkCommand, DorviNia.UndoManager.IUndoAction
    {
        int NumDivisoes = 1;
        List<TkPonto> listPtos = new List<TkPonto>();
        bool UndoRegistered = false;

        private TkCommand_AddPointDivisao(TkViewPort vp, int NumDivisoes) : base(vp)
        {
            this.NumDivisoes = NumDivisoes;
        }

        public static void Do(TkViewPort vp, int NumDivisoes)
        {
            // A count of 1 or less would give no inner points, so the user gets a message instead.
            if (NumDivisoes > 1)
            {
                TkCommand_AddPointDivisao cmdDiv = new TkCommand_AddPointDivisao(vp, NumDivisoes);
                cmdDiv.DoWork();
            }
            else
            {
                TsShowDialog.Message(TkLanguages.cLanguage.GetString("PointDivNum", 32), null);
            }
        }

        private void DoWork()
        {
            AskForLine(TkLanguages.cLanguage.GetString("PointDefPtos", 39));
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

            double length1 = p1.DistanceTo(p2);
            // Picks 2 units apart or closer are rejected with a message and make no points.
            if (length1 > 2)
            {
                List<TkPonto> novosPtos = CreatePtos(p1, p2);
                listPtos.AddRange(novosPtos);
                TkModel.Current.TkObjects.Add<TkPonto>(novosPtos);
                TkModel.Current.TkObjects.Draw<TkPonto>(novosPtos);
                vp.Invalidate();
                if(!UndoRegistered)
                {
                    UndoRegistered = true;
                    DorviNia.UndoManager.AddUndoComm(this);
                }
            }
            else TsShowDialog.Message(TkLanguages.cLanguage.GetString("PointMtoProx", 74), null);
            // Reached on both outcomes, so DoWork is handed back to the viewport after a rejected
            // pick as well.
            vp.ListDoWork.Add(this.DoWork);
        }

        private List<TkPonto> CreatePtos(Point3D p1, Point3D p2)
        {
            // E.g. from (0,0,0) to (90,0,0) with NumDivisoes=3 the step is (30,0,0) and points
            // land at 30 and 60; the two ends get none.
            double dx = (p2.X - p1.X) / NumDivisoes;
            double dy = (p2.Y - p1.Y) / NumDivisoes;
            double dz = (p2.Z - p1.Z) / NumDivisoes;
            return LinhaDePontos(p1, dx, dy, dz);
        }

        private List<TkPonto> LinhaDePontos(Point3D p1, double dx, double dy, double dz)
        {
            List<TkPonto> ptos = new List<TkPonto>();
            // Point3D is a reference type, so this clone keeps p1 unchanged; cloning again on each
            // add gives every point its own copy rather than the moving cursor.
            Point3D pExtreme = p1.Clone() as Point3D;
            for (int i = 0; i < NumDivisoes-1; i++)
            {
                pExtreme.X += dx;
                pExtreme.Y += dy;
                pExtreme.Z += dz;
                ptos.Add(new TkPonto(pExtreme.Clone() as Point3D));
            }
            return ptos;
        }

        #region IUndoAction Members

        public void Undo()
        {
            TkModel.Current.TkObjects.Delete<TkPonto>(this.listPtos);
            TkModel.Current.TkObjects.Erase<TkPonto>(this.listPtos);
            vp.Invalidate();
        }

        public void ReDo()
        {
            TkModel.Current.TkObjects.Add<TkPonto>(this.listPtos);
            TkModel.Current.TkObjects.Draw<TkPonto>(this.listPtos);
            vp.Invalidate();
        }

        #endregion
    }
}
