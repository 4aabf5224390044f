/*
 * Adds Hide, Redraw and Inquiry entries. Hide and Redraw work from the viewport, while Inquiry
 * shows the properties of the right-clicked object only.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using devDept.Eyeshot.Entities;
using DorviNia;
using TsDraft;

namespace TkClasses
{
internal class ContextMenuHideRedrawInquiry
{
    TkObject tk   ;
    TkViewPort vp  ;
    private ContextMenuHideRedrawInquiry(TkObject tk, TkViewPort vp)
    {
        this.tk  = tk;
        this.vp  = vp;
    }

    internal static void CreateMenu(ContextMenuStrip mnu, TkObject tkObj, TkViewPort vPort) 
    {
        ContextMenuHideRedrawInquiry cl = new ContextMenuHideRedrawInquiry(tkObj, vPort);

        //Ocultar
        ToolStripMenuItem mnuHide = new ToolStripMenuItem("Hide");
        mnuHide.Click += cl.MnuHide_Click;
        mnu.Items.Add(mnuHide);

        //Redesenhar
        ToolStripMenuItem mnuRedraw = new ToolStripMenuItem("Redraw");
        mnuRedraw.Click += cl.MnuRedraw_Click;
        mnu.Items.Add(mnuRedraw);

        //Descrição
        ToolStripMenuItem mnuDesc = new ToolStripMenuItem("Inquiry");
        mnuDesc.Click += cl.MnuInquiry_Click;
        mnu.Items.Add(mnuDesc);

    }

    private void MnuHide_Click(object sender, EventArgs e)
    {
        TkComandos.HideSelected(vp);
    }

    private void MnuRedraw_Click(object sender, EventArgs e)
    {
        List<TkObject> list = vp.Selection.GetSelecionados();
        // Line mode is switched off during the redraw and switched back on afterwards only if it
        // was on before.
        bool modoLinha = TkModel.ModoLinha;
        if(modoLinha) TkModel.ModoLinha = false;
        // The progress bar starts only for more than 20 objects: 21 selected objects show it, 20
        // do not. Close is called in either case.
        if(list.Count > 20) { TkProgressBar.Start("Redrawing...", false); }
        foreach(TkObject obj in list) {
            obj.Redraw();
        }
        TkProgressBar.Close();
        if(modoLinha) TkModel.ModoLinha = true;
    }

    private void MnuInquiry_Click(object sender, EventArgs e)
    {
        TkShowProperties.ShowProperties(vp.Model, tk);
    }
}
}
