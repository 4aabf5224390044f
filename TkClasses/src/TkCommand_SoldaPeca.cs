/*
 * Welds a second part to a main part, picked one after the other; with the right button Do opens
 * the FrmWeld form instead. mainPart holds the first pick between EntitySelected calls, and DoWork
 * picks its prompt from it. On the second pick the second part's assembly is welded to the main
 * part; any welds created are redrawn and shown in a form. The main part is then released for the
 * next pair.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System.Text;
using System.Windows.Forms;
using DorviNia;

namespace TkClasses
{
    public class TkCommand_SoldaPeca : TkCommand
    {
        /// <summary>
        /// Null while waiting for the main part, set while waiting for the part to weld to it.
        /// </summary>
        private TkObject mainPart = null;

        private TkCommand_SoldaPeca(TkViewPort vp) :
            base(vp)
        {
        }
        public static void Do(bool RightButton, TkViewPort vp)
        {
            if (RightButton)
            {
                FrmWeld frm = new FrmWeld(vp, null);
                frm.Show();
            }
            else
            {
                TkCommand_SoldaPeca command = new TkCommand_SoldaPeca(vp);
                command.DoWork();
            }
        }
        private void DoWork()
        {
            string msg = TkLanguages.cLanguage.GetString("ComSelMainPart");
            if (mainPart != null)
                msg = TkLanguages.cLanguage.GetString("ComSel2Part");

            this.AskForEntitySelection(msg);
        }

        override protected void EntitySelected(Entity ent)
        {
            if (mainPart == null)
            {
                // A pick that is not a TkPeca is ignored here, and the same prompt is asked again.
                if (ent.EntityData is TkPeca)
                {
                    mainPart = ent.EntityData as TkPeca;
                    // The main part is selected in the viewport so it stays marked while the
                    // second part is picked.
                    vp.SelectTkObject(mainPart,true);
                }
                vp.ListDoWork.Add(new TsDraft.DelegateDoWork(DoWork));
            }
            else
            {
                vp.HelpToUser = "";
                // The marking of the main part is cleared before the weld is made.
                vp.Entities.ClearSelection();
                if (ent.EntityData is TkPeca)
                {
                    TkPeca weldPart = ent.EntityData as TkPeca;
                    // The weld goes through the second part's assembly, with the main part as the
                    // target.
                    var listWelds = weldPart.Assembly.WeldTo(mainPart, true, true);
                    // The form only appears when at least one weld was created; an empty result
                    // shows nothing.
                    if (listWelds.Count > 0)
                    {
                        var weldSymbolLines = Welding.Redraw(vp, listWelds);
                        Forms.FrmWeldJustCreated frm = new Forms.FrmWeldJustCreated((devDept.Eyeshot.Model)vp, weldSymbolLines);
                        DorviNia.TsShowDialog.ShowDialog(frm);
                    }
                    // The main part is released even when no weld was created, but not when the
                    // second pick was not a TkPeca.
                    mainPart = null;
                }
                vp.ListDoWork.Add(new TsDraft.DelegateDoWork(DoWork));
            }
        }
    }
}
