/*
 * Builds the right-click menu for a clicked model object in a viewport. A TkMacro gets only its
 * own section. Every other object gets the hide/redraw/inquiry, copy, move, twin-bar and contour
 * sections in that order, plus component, assembly, bolt-group and reference sections when the
 * object qualifies. A private instance keeps the clicked object and viewport so the advanced-menu
 * click handlers can act on them later.
 */
using System;
using System.Windows.Forms;
using DorviNia;

namespace TkClasses
{
  public class ContextMenu
  {
    TkObject ObjClicado = null;
    TkViewPort Tkvp = null;

    private ContextMenu(TkObject ObjClicado, TkViewPort vp)
    {
      this.ObjClicado = ObjClicado;
      this.Tkvp = vp;
    }
    
    public static ContextMenuStrip CriaMenu(TkObject tk, TkViewPort vp)
    {
      // Only the advanced items' handlers use this instance; their event subscriptions keep it
      // reachable for as long as those menu items are.
      ContextMenu M = new ContextMenu(tk, vp);
      ContextMenuStrip cm = new ContextMenuStrip();

      // Returns early, so a macro never gets the shared sections below.
      if (tk is TkMacro)
      {
        ContextMenuMacroSymbol.CreateMenu(cm, (TkMacro)tk, vp);
        return cm;
      }

      ContextMenuHideRedrawInquiry.CreateMenu(cm, tk, vp);
      ContextMenuCopy.CreateMenu(cm, tk, vp);
      ContextMenuMove.CreateMenu(cm, tk, vp);

      if (tk.Status.Componente > 0)
      {
        ContextMenuComponente.CreateMenu(cm, tk, vp);
      }

      if (tk is TkPeca) ContextMenuAssembly.CreateMenu(cm, tk, vp);
      ContextMenuTwinBarra.CreateMenu(cm, tk, vp);
      if (tk is TkBoltGroup) ContextMenuParafusos.CreateMenu(cm, tk, vp);      
      ContextMenuContour.CreateMenu(cm, tk, vp);

      if (tk is TkPeca)
      {
        ToolStripMenuItem itmAvancado = new ToolStripMenuItem(TkLanguages.cLanguage.GetString("MenuAdvanced"));
        cm.Items.Add(itmAvancado);

        ToolStripMenuItem itmDesbasteclea = new ToolStripMenuItem(TkLanguages.cLanguage.GetString("DelAllCutFit"));
        itmDesbasteclea.Click += M.MnuDelPlanosCorte_Click;
        itmAvancado.DropDownItems.Add(itmDesbasteclea);

        ToolStripMenuItem itmRemoverBooleans = new ToolStripMenuItem(TkLanguages.cLanguage.GetString("DellAllBooleans"));
        itmRemoverBooleans.Click += M.MnuDelBooleans_Click;
        itmAvancado.DropDownItems.Add(itmRemoverBooleans);
      }

      if (tk is TkReferenceDrawing)
        ContextMenuReference.CreateMenu(cm, (TkReferenceDrawing)tk, vp);

      return cm;
    }

    private void MnuDelBooleans_Click(object sender, EventArgs e)
    {
      // The cast holds because this handler is attached only when the clicked object is a TkPeca.
      // The undo command is built and registered before the booleans are deleted.
      TkPeca peca = (TkPeca)this.ObjClicado;               
      UndoManager.AddUndoComm(new UndoDelAllBooleansPeca(this.Tkvp.Model, peca));
      peca.DeleteBoleans();
      peca.Redraw();
    }

    private void MnuDelPlanosCorte_Click(object sender, EventArgs e)
    {
      TkPeca peca = (TkPeca)this.ObjClicado;
      // With no cut lists nothing is deleted and no undo entry is recorded.
      if (peca.ListasCorte != null)
      {
        UndoManager.AddUndoComm(new UndoDelPlanosCorte(this.Tkvp.Model, peca));
        peca.DeletePlanosCorteFit();
        peca.Redraw();
      }
    }
  }
}
