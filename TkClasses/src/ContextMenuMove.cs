/*
 * Adds a Move submenu with linear, rotate and mirror entries. Linear hands off to the viewport's
 * own move command, while rotate and mirror open non-modal forms in move mode.
 */
using System;
using System.Windows.Forms;

namespace TkClasses
{
internal class ContextMenuMove
{
    TkObject tk;
    TkViewPort vp;
    private ContextMenuMove(TkObject tk, TkViewPort vp)
    {
        this.tk  = tk;
        this.vp  = vp;
    }
    internal static void CreateMenu(ContextMenuStrip mnu, TkObject tkObj, TkViewPort vPort) 
    { 
        ContextMenuMove cl = new ContextMenuMove(tkObj, vPort);

        // Only this parent item goes into the menu itself. The three actions sit in its drop-down,
        // so the parent has no click handler.
        ToolStripMenuItem mnuTkMove = new ToolStripMenuItem("Move...");
        mnu.Items.Add(mnuTkMove);

        ToolStripMenuItem mnuTkMoveLinear = new ToolStripMenuItem("Linear");
        mnuTkMoveLinear.Click += cl.MnuMoveLinear_Click;
        mnuTkMove.DropDownItems.Add(mnuTkMoveLinear);

        ToolStripMenuItem mnuTkMoveRotate = new ToolStripMenuItem("Rotate");
        mnuTkMoveRotate.Click += cl.MnuMoveRotate_Click;
        mnuTkMove.DropDownItems.Add(mnuTkMoveRotate);

        ToolStripMenuItem mnuTkMoveMirror = new ToolStripMenuItem("Mirror");
        mnuTkMoveMirror.Click += cl.MnuMoveMirror_Click;
        mnuTkMove.DropDownItems.Add(mnuTkMoveMirror);

    }

    private void MnuMoveLinear_Click(object sender, EventArgs e)
    {
        vp.DoTkMove();
    }

    private void MnuMoveRotate_Click(object sender, EventArgs e)
    {
        // The same rotate form is used for copying, and ActionEnum.move selects moving.
        FrmCopyMoveRotate frm = new FrmCopyMoveRotate(vp, FrmCopyMoveRotate.ActionEnum.move);
        frm.Show();
    }

    private void MnuMoveMirror_Click(object sender, EventArgs e)
    {
        // The mirror form is likewise shared with copy and runs here in move mode.
        FrmCopyMoveMirror frm = new FrmCopyMoveMirror(vp, FrmCopyMoveMirror.ActionEnum.move);
        frm.Show();
    }
}
}
