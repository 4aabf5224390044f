/*
 * Places a point on the extension of a picked line, distancia past the line's length, and repeats
 * for further lines. DoWork asks for a line. LineDefined snaps the picks, projects them onto the
 * viewport plane in 2D, builds the point and records it in ListPtos. The undo entry is registered
 * once, so Undo and ReDo act on every point this command placed.
 */
namespace TkClasses
{
    using System.Collections.Generic;
    using System.Text;

    using devDept.Eyeshot;
    using devDept.Eyeshot.Entities;
    using devDept.Geometry;
    using DorviNia;
    public class TkCommand_AddPointExtensao : TkCommand, DorviNia.UndoManager.IUndoAction
    {
        /// <summary>
        /// Replaced by the value passed to Do.
        /// </summary>
        double distancia = 1000;
        List<TkPonto> ListPtos = new List<TkPonto>();
        bool UndoRegistered = false;

        private TkCommand_AddPointExtensao(TkViewPort vp, double distancia) : base(vp)
        {
            this.distancia = distancia;
        }

        public static void Do(TkViewPort vp, double distancia)
        {
            TkCommand_AddPointExtensao cmd = new TkCommand_AddPointExtensao(vp, distancia);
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
            if(!vp.Is3D)
            {
                p1 = vp.Plano.PointAt(new Point2D(p1.X, p1.Y));
                p2 = vp.Plano.PointAt(new Point2D(p2.X, p2.Y));
            }


            double length1 = p1.DistanceTo(p2);
            // Picks 10 units apart or closer are rejected with a message.
            if (length1 > 10)
            {
                Line l1 = new Line(p1, p2);

                // A degenerate Line fails IsValid, and then only a message is shown.
                if (l1.IsValid())
                {
                    // PointAt is given length1 + distancia, past the line's own length: e.g. a
                    // 100-unit pick with distancia 1000 uses parameter 1100.
                    Point3D newP = l1.PointAt(length1 + distancia);
                    TkPonto kk = new TkPonto(newP);
                    ListPtos.Add(kk);
                    kk.InsertAndDraw();
                    vp.Invalidate();
                    if (!UndoRegistered)
                    {
                        UndoRegistered = true;
                        DorviNia.UndoManager.AddUndoComm(this);
                    }

                }
                else
                    TsShowDialog.Message(TkLanguages.cLanguage.GetString("PointInvLine", 70), null);
            }
            else TsShowDialog.Message(TkLanguages.cLanguage.GetString("PointMtoProx", 72), null);
            // Runs after every outcome, including rejected picks, handing DoWork back to the
            // viewport.
            vp.ListDoWork.Add(this.DoWork);
        }

        #region IUndoAction Members

        public void Undo()
        {
            TkModel.Current.TkObjects.Delete<TkPonto>(this.ListPtos);
            TkModel.Current.TkObjects.Erase<TkPonto>(this.ListPtos);
            vp.Invalidate();
        }

        public void ReDo()
        {
            TkModel.Current.TkObjects.Add<TkPonto>(this.ListPtos);
            TkModel.Current.TkObjects.Draw<TkPonto>(this.ListPtos);
            vp.Invalidate();
        }

        #endregion
    }
}
