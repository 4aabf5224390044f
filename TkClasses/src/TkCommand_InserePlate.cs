/*
 * Inserts a contour plate from a polyline the user picks. On a right button, Do opens FrmPlate;
 * otherwise it prompts for contour points. PolylineDefined lets the viewport adjust the path, then
 * drops points that crowd later points. It requires at least three remaining points that are
 * planar within 1e-2, builds a TkContourPlate with the default material or TkMaterial.MatDefault,
 * inserts it and records undo. It then queues DoWork again so the next plate can be drawn at once.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

using DorviNia;
using TsDraft;

using devDept.Graphics;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;

using devDept.Geometry;

using TkClasses;

namespace TkClasses
{
    public class TkCommand_InserePlate : TkCommand
    {

        #region Construtor

        TkCommand_InserePlate(TkViewPort vp)
            :
            base(vp)
        {
        }

        #endregion

        #region Static

        static public void Do(bool RightButton, TkViewPort vp)
        {
            if (RightButton)
            {
                FrmPlate frm = new FrmPlate(vp);
                frm.Show();
            }
            else
            {
                TkCommand_InserePlate cmd = new TkCommand_InserePlate(vp);
                cmd.DoWork();
            }
        }

        #endregion

        #region Member Functions

        void DoWork()
        {
            AskForPolyline(TkLanguages.cLanguage.GetString("ComContourPoints"));
        }

        #endregion

        #region Overrides

        void CheckPtosView2D(LinearPath lp)
        {
            if (vp.View.TipoView == TkView.eTipoView.Plano3D)
            {
                Plane plano = vp.View.PlanoView;
                Point3D[] pts = lp.Vertices;
                List<Point3D> listapts = new List<Point3D>();

                foreach (Point3D p3d in pts)
                    listapts.Add(plano.PointAt(plano.Project(p3d)));

                lp = new LinearPath(listapts.ToArray());
            }
        }

        protected override void PolylineDefined(LinearPath lp)
        {
            // AjustaLinearPath runs only when vp really is a TkViewPort.
            TkViewPort tkVP = vp as TkViewPort;
            if (tkVP != null)
                tkVP.AjustaLinearPath(lp);

            // PontosValidos writes the filtered vertices back into lp, so the planarity test and
            // the plate use the reduced point list.
            if (!PontosValidos(ref lp))
                return;

            Plane plano;

            // Non-planar input gets a message and ends the command, because the re-queue below is
            // skipped on this branch.
            if (lp.IsPlanar(1e-2, out plano))
            {
                // Falls back to TkMaterial.MatDefault when the plate's default material name is
                // not in the model's table.
                TkMaterial mat = vp.Model.Tabelas.FindMaterial(TkContourPlate.Default.Material);

                if (mat == null)
                    mat = TkMaterial.MatDefault();

                TkContourPlate pl = new TkContourPlate(lp, 50.0,
                                mat, "CHAPA", "99");

                pl.ModifyByTkChapa();

                pl.InsertAndDraw();

                UndoManager.AddUndoComm(new UndoAddTkObj(vp.Model, pl));

                // Queues DoWork again, so after each plate the user is immediately asked for the
                // next contour.
                vp.ListDoWork.Add(new TsDraft.DelegateDoWork(DoWork));
            }
            else
                DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("VPPtosNotPlane"));

        }

        /// <summary>
        /// Null vertices give false. Otherwise the close-point filter runs, its result is stored on
        /// lp even when rejected, and fewer than three points gives false.
        /// </summary>
        private bool PontosValidos(ref LinearPath lp)
        {
            Point3D[] pts = lp.Vertices;

            if (pts == null)
                return false;

            pts = EliminaPtosProximos(pts);

            lp.Vertices = pts;

            return pts.Length > 2;

        }

        /// <summary>
        /// Keeps a point only if no later point lies within distMin of it, so from a cluster only
        /// its last point survives. Example: (0,0,0), (1,0,0), (10,0,0). The first point is 1 from
        /// the second and is dropped, while the second is 9 from the third and kept, giving two
        /// points, which PontosValidos rejects. A closing point repeating the first point also
        /// removes the first one.
        /// </summary>
        private Point3D[] EliminaPtosProximos(Point3D[] ptos)
        {
            double distMin = 3.0;

            // Arrays of 0 or 1 points come back unchanged.
            if (ptos.Length < 2)
                return ptos;

            List<Point3D> ptosVal = new List<Point3D>();

            for (int i = 0; i < ptos.Length; i++)
            {
                Point3D p1 = ptos[i];
                bool temQueTroca = false;

                for (int j = i + 1; j < ptos.Length; j++)
                {
                    Point3D p2 = ptos[j];

                    // Compares against every later point, not only the next one; once a close
                    // point is found the flag stays true.
                    temQueTroca = temQueTroca || (p1.DistanceTo(p2) < distMin);

                }

                if (!temQueTroca)
                    ptosVal.Add(p1);

            }

            return ptosVal.ToArray();
        }

        #endregion
    }
}
