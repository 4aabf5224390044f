using System.Collections.Generic;
using System.Windows.Forms;
using devDept.Eyeshot.Entities;
using TsDraft;

namespace TkClasses
{
    /// <summary>
    /// Event handlers of TkViewPort: edit on double click, the keyboard shortcuts shown in the
    /// context menus, and pick selection.
    /// </summary>
    public static class TkViewPort_Events
    {
        /// <summary>
        /// Opens the edit form of the object under the cursor: beam or column, plate, bolt group,
        /// weld, or the contour point of a plate or polybeam.
        /// </summary>
        public static void DoubleClick(TkViewPort vp, MouseEventArgs e)
        {
            int index = vp.GetEntityUnderMouseCursor(e.Location, true);
            if (index < 0 || index >= vp.Entities.Count)
                return;

            Entity ent = vp.Entities[index];
            if (ent is cSpecialPoint)
            {
                FrmContourPoint frmPt = new FrmContourPoint((cSpecialPoint)ent);
                frmPt.Show();
                return;
            }

            switch (ent.EntityData)
            {
                case TkBarraViga barra:
                    barra.Select();
                    if (barra.IsColuna())
                    {
                        FrmColuna frm = new FrmColuna(vp.Model, vp);
                        frm.BuscaSelecionadas(barra);
                        frm.Show();
                    }
                    else
                    {
                        FrmViga frm = new FrmViga(barra);
                        frm.Show();
                    }
                    break;

                case TkContourPlate plate:
                    plate.Select();
                    FrmPlate frm1 = new FrmPlate(vp);
                    frm1.Plate = plate;
                    frm1.Show();
                    break;

                case TkBoltGroup parafuso:
                    parafuso.Select();
                    FrmParafuso frm2 = new FrmParafuso(vp);
                    frm2.Parafuso = parafuso;
                    frm2.Show();
                    break;

                case TkSolda solda:
                    FrmWeld frm3 = new FrmWeld(vp, solda);
                    frm3.Show();
                    break;
            }
        }

        /// <summary>
        /// W: weld form of the selected part; Ctrl+W: check welds; Shift+W: missing welds;
        /// Ctrl+B: add/remove bolted parts. Delete and Escape are handled by the drafting base.
        /// </summary>
        public static void OnKeyDown(TkViewPort vp, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.W:
                    if (e.Control)
                        CheckWeld.CheckWeldsOfAllSelectedParts(vp);
                    else if (e.Shift)
                        FrmMissingWelds.FromSelectedParts(vp);
                    else
                    {
                        List<TkObject> pecas = vp.Selection.GetSelecionados(new System.Type[] { typeof(TkPeca) });
                        if (pecas.Count > 0)
                        {
                            FrmWeldsPart frm = new FrmWeldsPart(vp, (TkPeca)pecas[0]);
                            frm.Show();
                        }
                    }
                    break;

                case Keys.B:
                    if (e.Control)
                    {
                        List<TkObject> bolts = vp.Selection.GetSelecionados(new System.Type[] { typeof(TkBoltGroup) });
                        TkCommand_AddRemoveBoltParts.Do(vp, bolts.Count > 0 ? (TkBoltGroup)bolts[0] : null);
                    }
                    break;
            }
        }

        /// <summary>
        /// A picked entity that belongs to a TkObject selects the whole object (or its assembly or
        /// component, as SelectTkObject decides) and shows its pick aids; any other entity, such
        /// as a special point, toggles alone.
        /// </summary>
        public static void SelectByPick(TkViewPort vp, Entity ent, bool selecionar, TipoSelecaoEnum tipo)
        {
            if (ent == null || !FiltroSelecao.FiltroOk(ent))
                return;

            if (ent.EntityData is TkObject)
            {
                TkObject tk = (TkObject)ent.EntityData;
                vp.SelectTkObject(tk, selecionar);
                if (selecionar)
                    TkCommand_ShowInfoComplementar.Do(vp, tk);
            }
            else
                ent.Selected = selecionar;

            vp.Invalidate();
        }
    }
}
