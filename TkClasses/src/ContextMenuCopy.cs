/*
 * Adds a Copy submenu with linear, rotate and mirror entries. Linear hands off to the viewport's
 * own copy command, while rotate and mirror open non-modal forms in copy mode.
 */
using System;
using System.Windows.Forms;

namespace TkClasses
{
internal class ContextMenuCopy
{
    TkObject tk;
    TkViewPort vp;
    private ContextMenuCopy(TkObject tk, TkViewPort vp)
    {
        this.tk = tk;
        this.vp = vp;
    }
    internal static void CreateMenu(ContextMenuStrip mnu, TkObject tkObj, TkViewPort vPort) 
    {
        ContextMenuCopy cl = new ContextMenuCopy(tkObj, vPort);
        // Only this parent item goes into the menu itself. The three actions sit in its drop-down,
        // so the parent has no click handler.
        ToolStripMenuItem mnuTkCopy = new ToolStripMenuItem("Copy...");
        mnu.Items.Add(mnuTkCopy);
        
        ToolStripMenuItem mnuTkCopyLinear = new ToolStripMenuItem("Linear");
        mnuTkCopyLinear.Click += cl.MnuCopyLinear_Click;
        mnuTkCopy.DropDownItems.Add(mnuTkCopyLinear);

        ToolStripMenuItem mnuTkCopyRotate = new ToolStripMenuItem("Rotate");
        mnuTkCopyRotate.Click += cl.MnuCopyRotate_Click;
        mnuTkCopy.DropDownItems.Add(mnuTkCopyRotate);

        ToolStripMenuItem mnuTkCopyMirror = new ToolStripMenuItem("Mirror");
        mnuTkCopyMirror.Click += cl.MnuCopyMirror_Click;
        mnuTkCopy.DropDownItems.Add(mnuTkCopyMirror);

    }

    private void MnuCopyLinear_Click(object sender, EventArgs e)
    {
        vp.DoTkCopy();
    }

    private void MnuCopyRotate_Click(object sender, EventArgs e)
    {
        // The rotate form is shared with move, and ActionEnum.copy selects copying.
        FrmCopyMoveRotate frm = new FrmCopyMoveRotate(vp, FrmCopyMoveRotate.ActionEnum.copy);
        frm.Show();
    }

    private void MnuCopyMirror_Click(object sender, EventArgs e)
    {
        // The mirror form is likewise shared with move and runs here in copy mode.
        FrmCopyMoveMirror frm = new FrmCopyMoveMirror(vp, FrmCopyMoveMirror.ActionEnum.copy);
        frm.Show();
    }
}
}
