/*
 * Adds the bolt-group entries: add or remove bolted parts, show bolted parts, and bolt length. All
 * three handlers read the right-clicked object. The length and bolted-parts forms open only when
 * that object is a TkBoltGroup; otherwise those clicks do nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
internal class ContextMenuParafusos
{
    TkObject tk; 
    TkViewPort vp    ;
    /// <summary>
    /// Part list declared alongside the clicked object and viewport.
    /// </summary>
    List<TkObject> list = null;
    private ContextMenuParafusos(TkObject tk, TkViewPort vp)
    {
        this.tk  = tk;
        this.vp  = vp;
    }
    internal static void CreateMenu(ContextMenuStrip mnu, TkObject tkObj, TkViewPort vPort)
    {
        ContextMenuParafusos cl = new ContextMenuParafusos(tkObj, vPort);

        //Incluir/Remover peças do parafuso
        ToolStripMenuItem mnuAddRemoveParafuso = new ToolStripMenuItem("Add/Remove boletd parts (CTRL+B)");
        mnuAddRemoveParafuso.Click += cl.MnuAddRemoveParaf_Click;
        mnu.Items.Add(mnuAddRemoveParafuso);

        //Pecas parafusadas
        ToolStripMenuItem mnuPecasParafusadas = new ToolStripMenuItem(cLanguage.GetString("BoltShowParts"));
        mnuPecasParafusadas.Click += cl.MnuPecasParafusadas_Click;
        mnu.Items.Add(mnuPecasParafusadas);

        //Definir comprimento do parafuso
        ToolStripMenuItem mnuComprimentoParafuso = new ToolStripMenuItem("Bolt Length");
        mnuComprimentoParafuso.Click += cl.MnuBoltLength_Click;
        mnu.Items.Add(mnuComprimentoParafuso);

    }

    private void MnuBoltLength_Click(object sender, EventArgs e)
    {
        TkBoltGroup bg;
        if((bg = tk as TkBoltGroup) != null) {
            FrmParafusoLength frm = new FrmParafusoLength(bg);
            frm.Show();
        }
    }

    private void MnuAddRemoveParaf_Click(object sender, EventArgs e)
    {
        TkBoltGroup bg;
        // The add/remove command starts in every case, and an object that is not a bolt group is
        // passed as null.
        if((bg = tk as TkBoltGroup) != null) TkCommand_AddRemoveBoltParts.Do(vp, bg);
        else TkCommand_AddRemoveBoltParts.Do(vp, null);
    }

    private void MnuPecasParafusadas_Click(object sender, EventArgs e)
    {
        if(tk is TkBoltGroup) {
            TkBoltGroup pGrupo = tk as TkBoltGroup;
            FrmPecasParafusadas frm = new FrmPecasParafusadas(pGrupo);
            frm.Show();
        }
    }
}
}
