/*
 * Offers a contour-editing entry only for contour plates and poly bars. The click opens a
 * non-modal edit form on the object's contour, which it reads from the plate geometry or directly
 * from the poly bar.
 */
using System;
using System.Windows.Forms;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;

namespace TkClasses
{
internal class ContextMenuContour
{
    TkObject tk = null;
    TkViewPort vp = null;
    private ContextMenuContour(TkObject tk, TkViewPort vp)
    {
        this.tk = tk;
        this.vp = vp;
    }

    internal static void CreateMenu(ContextMenuStrip mnu, TkObject tkObj, TkViewPort vPort)
    {
        if(tkObj is TkContourPlate || tkObj is TkBarraPoly) {
            ContextMenuContour cl = new ContextMenuContour(tkObj, vPort);

            //Editar contorno
            ToolStripMenuItem mnuDesc = new ToolStripMenuItem("Edit contour points");
            mnuDesc.Click += cl.MnuEditContour_Click;
            mnu.Items.Add(mnuDesc);
        }
    }

    private void MnuEditContour_Click(object sender, EventArgs e)
    {
        if(tk == null) return;
        TkContour contour = null;
        if(tk is TkContourPlate) {
            TkContourPlate cp = (TkContourPlate)tk;
            contour = cp.PlateGeometry.PlateContour;
        }
        else if(tk is TkBarraPoly) {
            TkBarraPoly bp = (TkBarraPoly)tk;
            contour = bp.Contour;
        }
        // If the object is neither type or its contour is null, no form opens.
        if(contour != null) {
            FrmEditContour frm = new FrmEditContour(contour, tk, vp);
            frm.Show();
        }
    }
}
}
