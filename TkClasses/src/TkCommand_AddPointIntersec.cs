/*
 * Places a point where two picked lines meet, then starts over for the next pair. LineDefined is
 * called once per picked line. While linhaIntersec1 is null, the picks become the first line and a
 * second line is asked for; otherwise GetIntersec intersects the two segments and FindThePoint
 * inserts the result. Points accumulate in ListPtos under a single undo entry.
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
    using TsDraft;

    internal class TkCommand_AddPointIntersec : TkCommand, DorviNia.UndoManager.IUndoAction
    {
        /// <summary>
        /// Null means the next line picked is the first of a pair.
        /// </summary>
        Line linhaIntersec1 = null;
        List<TkPonto> ListPtos = new List<TkPonto>();
        bool UndoRegistered = false;

        private TkCommand_AddPointIntersec(TkViewPort vp) : base(vp)
        {
        }

        public static void Do(TkViewPort vp)
        {
            TkCommand_AddPointIntersec cmd = new TkCommand_AddPointIntersec(vp);
            cmd.DoWork();
        }

        private void DoWork()
        {
            AskForLine(TkLanguages.cLanguage.GetString("PointDefLin", 32));
            // Restarting clears any first line left from the previous intersection.
            linhaIntersec1 = null;
        }

        protected override void LineDefined(Point3D p1, Point3D p2, out bool ClearCommands)
        {
            //Limpa se for a segunda linha..ñ se for a primeira.
            if (linhaIntersec1 == null)
                ClearCommands = false;
            else ClearCommands = true;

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


            if (linhaIntersec1 == null)
                RegisterFirstLine(p1, p2);
            else FindThePoint(p1, p2);
        }

        private void RegisterFirstLine(Point3D p1, Point3D p2)
        {
            linhaIntersec1 = new Line(p1, p2);
            // An invalid first line is dropped with a message; no second line is asked for, and
            // DoWork is not handed back here.
            if (linhaIntersec1.IsValid())
            {
                AskForLine(TkLanguages.cLanguage.GetString("PointDef2Line", 63));
            }
            else
            {
                TsShowDialog.Message(TkLanguages.cLanguage.GetString("PointInvLine", 67), null);
                linhaIntersec1 = null;
            }
        }

        private void FindThePoint(Point3D p1, Point3D p2)
        {
            Point3D IntersecPoint;
            if (GetIntersec(p1, p2, out IntersecPoint))
            {
                TkPonto kk = new TkPonto(IntersecPoint);
                kk.InsertAndDraw();
                vp.Invalidate();
                ListPtos.Add(kk);
                if (!UndoRegistered)
                {
                    UndoRegistered = true;
                    DorviNia.UndoManager.AddUndoComm(this);
                }
                // DoWork is handed back only after a point is placed; when no intersection is
                // found, only the message appears.
                vp.ListDoWork.Add(this.DoWork);
            }
        }

        private bool GetIntersec(Point3D p1, Point3D p2, out Point3D IntersecPoint)
        {
            Line linhaIntersec2 = new Line(p1, p2);
            // Stays null on every failure path, where false is returned after a message.
            IntersecPoint = null;
            if (linhaIntersec2.IsValid())
            {
                Segment3D seg1 = new Segment3D(linhaIntersec1.StartPoint, linhaIntersec1.EndPoint);
                Segment3D seg2 = new Segment3D(linhaIntersec2.StartPoint, linhaIntersec2.EndPoint);

                // The two out values are written into p1 and p2, which are no longer needed; only
                // p1 becomes the new point.
                if (Segment3D.Intersection(seg1, seg2, true, out p1, out p2))
                {
                    IntersecPoint = p1;
                    return true;
                }
                else
                    TsShowDialog.Message(TkLanguages.cLanguage.GetString("PointNoIntersec", 106), null);
            }
            else TsShowDialog.Message(TkLanguages.cLanguage.GetString("PointInvLine", 108), null);
            return false;
        }

        #region IUndoAction Members

        /// <summary>
        /// Deletes and erases every point placed since the command started, because they share one
        /// undo entry.
        /// </summary>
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
