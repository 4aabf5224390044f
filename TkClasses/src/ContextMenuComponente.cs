/*
 * Adds an explode entry to a part's context menu. The click explodes the owning component, if one
 * is found, and then explodes any selected macros.
 */
using System;
using System.Windows.Forms;
using devDept.Eyeshot;
using TkLanguages;

namespace TkClasses
{
internal class ContextMenuComponente
{
    TkObject tk        ;
    TkViewPort vp           ;
    private ContextMenuComponente(TkObject tk, TkViewPort vp)
    {
        this.tk  = tk;
        this.vp  = vp;
    }

    internal static void CreateMenu(ContextMenuStrip mnu, TkObject tkObj, TkViewPort vPort)
    {
        ContextMenuComponente cl = new ContextMenuComponente(tkObj, vPort);       

        ToolStripMenuItem mnuSymbol = new ToolStripMenuItem(cLanguage.GetString("ConnExplode"));
        mnuSymbol.Click += cl.MnuExplodeLigacao_Click;
        mnu.Items.Add(mnuSymbol);   

    }

    private void MnuExplodeLigacao_Click(object sender, EventArgs e)
    {
        // A part made by a plug-in component points at its TkComponent, which explodes itself.
        if(vp.Model.TkObjects.FindID(tk.Status.Componente) is TkComponent comp) comp.Explode();
        // Runs even when no component was found, so selected macros are exploded either way.
        ContextMenuMacroSymbol.ExplodeMacros(vp);
    }
    }

}
