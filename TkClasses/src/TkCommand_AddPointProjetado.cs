/*
 * Interactive command that places points on a line. The user defines a line, then clicks. Each
 * click is projected onto the line and becomes a new TkPonto. The command then restarts from the
 * line step, and this repeats through the viewport's ListDoWork queue. Every point placed by one
 * instance goes into ListPtos, and the command registers itself for undo only once. One Undo or
 * ReDo therefore removes or restores all of those points together.
 */
using devDept.Eyeshot.Entities;
using System.Collections.Generic;

using devDept.Geometry;
using TkLanguages;
using TsDraft;
using DorviNia;

namespace TkClasses
{
    class TkCommand_AddPointProjetado : TkCommand, UndoManager.IUndoAction
    {
        Line linhaProjetada = null;
        List<TkPonto> ListPtos = new List<TkPonto>();
        bool UndoRegistered = false;

        TkCommand_AddPointProjetado(TkViewPort vp) : base(vp) { }

        public static void Do(TkViewPort vp)
        {
            TkCommand_AddPointProjetado c = new TkCommand_AddPointProjetado(vp);
            c.DoWork();
        }

        void DoWork()
        {
            AskForLine(cLanguage.GetString("PointDefLin"));
        }

        protected override void LineDefined(Point3D p1, Point3D p2, out bool ClearCommands)
        {
            ClearCommands = true;

            // The adjustment (AjustaPonto) is skipped if the viewport is not a TkViewPort.
            TkViewPort vpl = vp as TkViewPort;
            if (vpl != null)
            {
                p1 = vpl.AjustaPonto(p1);
                p2 = vpl.AjustaPonto(p2);
            }

            // In a 2D view the picked X and Y are read as coordinates on the view plane and turned
            // into 3D points.
            if (!vp.Is3D)
            {
                p1 = vp.Plano.PointAt(new Point2D(p1.X, p1.Y));
                p2 = vp.Plano.PointAt(new Point2D(p2.X, p2.Y));
            }

            linhaProjetada = new Line(p1, p2);
            // A line that fails IsValid is rejected with a message, and no point request is
            // queued.
            if (linhaProjetada.IsValid())
                vp.ListDoWork.Add(new DelegateDoWork(AskForPoint));
            else
                TsShowDialog.Message(cLanguage.GetString("PointInvLine"));
        }

        void AskForPoint()
        {
            AskForPoint(cLanguage.GetString("PointClick"));
        }

        protected override void PointDefined(Point3D pto, out bool ClearCommand)
        {
            ClearCommand = true;
            double param;
            // The click is replaced by its projection onto the line. If projection fails, a
            // message is shown, but the loop still returns to the line step.
            if (linhaProjetada.Project(pto, out param))
            {
                Point3D newpt = linhaProjetada.PointAt(param);
                TkPonto ponto = new TkPonto(newpt);
                ponto.InsertAndDraw();
                
                vp.Invalidate();
                ListPtos.Add(ponto);

                if(UndoRegistered == false)
                {
                    UndoRegistered = true;
                    UndoManager.AddUndoComm(this);
                }
            }
            else
                TsShowDialog.Message(cLanguage.GetString("PointNotFound"));

            //É preciso retomar aqui após terminar
            vp.ListDoWork.Add(new DelegateDoWork(DoWork));
        }

        public void Undo()
        {
            // The points are removed from the model's object list and also erased from the
            // display. ReDo reverses both steps for the same objects.
            TkModel.Current.TkObjects.Delete(ListPtos);
            TkModel.Current.TkObjects.Erase(ListPtos);
            vp.Invalidate();
        }

        public void ReDo()
        {
            TkModel.Current.TkObjects.Add(ListPtos);
            TkModel.Current.TkObjects.Draw(ListPtos);
            vp.Invalidate();
        }
    }
}
