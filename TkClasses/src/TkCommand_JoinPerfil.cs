/*
 * Joins two bars into one by stretching the first bar over the second and removing the second. The
 * user picks one bar, then a second one. perfilSelecionado keeps the first pick between the two
 * EntitySelected calls, and DoWork chooses its prompt from it. Once both are known, the two bars
 * must be different, and non-collinear bars or different profiles need the user's confirmation.
 * The first bar then spans the two farthest-apart end points, the second bar is erased, both part
 * numbers are marked for checking and an undo step is recorded.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System.Text;
using System.Windows.Forms;
using TsDraft;
using DorviNia;

namespace TkClasses
{
    public class TkCommand_JoinPerfil : TkCommand
    {
        /// <summary>
        /// Null while waiting for the first bar, set while waiting for the second bar.
        /// </summary>
        private TkBarra perfilSelecionado = null;

        private TkCommand_JoinPerfil(TkViewPort vp) :
            base(vp)
        {
        }
        public static void Do(TkViewPort vp)
        {
            TkCommand_JoinPerfil command = new TkCommand_JoinPerfil(vp);
            command.DoWork();
        }
        private void DoWork()
        {
            // The prompt changes once a first bar is held, so each DoWork call asks for the right
            // pick.
            string msg = TkLanguages.cLanguage.GetString("ComSel1Part");
            if (perfilSelecionado != null)
                msg = TkLanguages.cLanguage.GetString("ComSel2Join");

            this.AskForEntitySelection(msg);
        }
        /// <summary>
        /// Returns true when the bars are collinear and share a profile; otherwise the user answers
        /// Yes or No to go on anyway.
        /// </summary>
        private bool AlinhamentoEPerfilAreOK(TkBarra firstBarra, TkBarra secBarra)
        {
            string msg = "";
            Segment3D seg1 = new Segment3D(firstBarra.Geometry.StartPoint, firstBarra.Geometry.EndPoint);
            Segment3D seg2 = new Segment3D(secBarra.Geometry.StartPoint, secBarra.Geometry.EndPoint);
            if (!Segment3D.AreCollinear(seg1, seg2))
                msg = "The beams are no collinear. ";
            if (firstBarra.Bitola != secBarra.Bitola)
                msg += " The beams do not have the same profile.";

            // A non-empty message means at least one check failed, and both failures can appear in
            // the same message.
            if (msg != "")
                return TsShowDialog.Message(msg, "Continue?", MessageBoxButtons.YesNo) == DialogResult.Yes;
            else
                return true;
        }

        override protected void EntitySelected(devDept.Eyeshot.Entities.Entity ent)
        {
            vp.HelpToUser = "";
            if (ent.EntityData is TkBarra)
            {
                // The first valid pick is only stored; nothing changes in the model yet.
                if (perfilSelecionado == null)
                {
                    perfilSelecionado = ent.EntityData as TkBarra;
                    vp.ListDoWork.Add(new TsDraft.DelegateDoWork(DoWork));
                    return;
                }

                TkBarra secPerfilSelecionado = ent.EntityData as TkBarra;
                // The next pick is asked for whether this one is refused or joined.
                vp.ListDoWork.Add(new TsDraft.DelegateDoWork(DoWork));

                // Picking the same bar twice is refused, but the first bar stays held, so the next
                // pick is again taken as the second bar.
                if (perfilSelecionado == secPerfilSelecionado)
                {
                    DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("ComJoin2Dif"), null);
                    return;
                }

                // When the user declines, the first bar also stays held for another second pick.
                if (!AlinhamentoEPerfilAreOK(perfilSelecionado, secPerfilSelecionado))
                    return;

                Point3D ptoStartInicial = perfilSelecionado.Geometry.StartPoint;
                Point3D ptoEndInicial = perfilSelecionado.Geometry.EndPoint;

                Point3D pt1 = secPerfilSelecionado.Geometry.StartPoint;
                Point3D pt2 = secPerfilSelecionado.Geometry.EndPoint;

                // Only the four start and end pairs across the two bars are compared, and the
                // farthest pair wins; ties keep the earlier candidate. For example, a first bar
                // from 0 to 100 and a second from 150 to 300 along X give 300, 150, 50 and 200, so
                // the joined bar runs from 0 to 300.
                Point3D ptStart = ptoStartInicial;
                Point3D ptEnd = pt2;
                double MaxDist = ptStart.DistanceTo(ptEnd);
                double dd = ptStart.DistanceTo(pt1);

                if (dd > MaxDist)
                {
                    MaxDist = dd;
                    ptEnd = pt1;
                }

                dd = ptoEndInicial.DistanceTo(pt1);

                if (dd > MaxDist)
                {
                    MaxDist = dd;
                    ptStart = ptoEndInicial;
                    ptEnd = pt1;
                }

                dd = ptoEndInicial.DistanceTo(pt2);
                if (dd > MaxDist)
                {
                    MaxDist = dd;
                    ptStart = ptoEndInicial;
                    ptEnd = pt2;
                }

                // The first bar takes the chosen ends while the second bar is removed from the
                // model.
                perfilSelecionado.Geometry.StartPoint = ptStart;
                perfilSelecionado.Geometry.EndPoint = ptEnd;
                perfilSelecionado.Redraw();
                secPerfilSelecionado.RemoveAndErase();
                perfilSelecionado.PartNumber.NeedToBeChecked = true;
                secPerfilSelecionado.PartNumber.NeedToBeChecked = true;

                // The undo step stores the first bar's original ends so its old extent can be
                // restored along with the removed bar.
                DorviNia.UndoManager.AddUndoComm(new UndoJoinBarra(vp.Model, perfilSelecionado, secPerfilSelecionado, ptoStartInicial, ptoEndInicial));
                // Clearing the field makes the next DoWork ask for a new first bar.
                perfilSelecionado = null;

            }
            else
                DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("ComInvSel"), null);
        }

    }

}
