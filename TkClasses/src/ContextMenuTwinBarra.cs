/*
 * Offers to explode twin bars, but only when the right-clicked object is a beam that has a twin.
 * The click then deletes every distinct twin behind the selected beams in a single call.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
internal class ContextMenuTwinBarra
{
    TkObject tk;
    TkViewPort vp;
    private ContextMenuTwinBarra(TkObject tk, TkViewPort vp)
    {
        this.tk = tk;
        this.vp = vp;
    }
    internal static void CreateMenu(ContextMenuStrip mnu, TkObject tkObj, TkViewPort vPort) 
    { 
        TkBarraViga barraViga;
        if((barraViga = tkObj as TkBarraViga) != null) {
            TkBarraTwin barra = barraViga.TwinBarra;
            if(barra != null) {
                // The helper is created only when the item is actually added.
                ContextMenuTwinBarra cl = new ContextMenuTwinBarra(tkObj, vPort);
                ToolStripMenuItem mnuBarraTw = new ToolStripMenuItem(cLanguage.GetString("TwinExplode"));
                mnuBarraTw.Click += cl.MnuExplodeTwinBarra_Click;
                mnu.Items.Add(mnuBarraTw);
            }
        }
    }

    private void MnuExplodeTwinBarra_Click(object sender, EventArgs e)
    {
        List<TkObject> list = vp.Selection.GetSelecionados();
        List<TkBarraTwin> listTwins = new List<TkBarraTwin>();
        foreach(TkObject obj in list) {
            if(obj is TkBarraViga) {
                TkBarraViga barraViga = obj as TkBarraViga;
                TkBarraTwin barraTwin = barraViga.TwinBarra;
                // Two selected beams sharing one twin add it once, so Delete receives each twin a
                // single time.
                if(barraTwin != null && !listTwins.Contains(barraTwin)) listTwins.Add(barraTwin);
            }
        }
        vp.Model.TkObjects.Delete<TkBarraTwin>(listTwins);
    }

}

}
