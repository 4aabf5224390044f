/*
 * Provides the macro context menu (explode, redraw, undo) and the shared ExplodeMacros routine,
 * which the component menu also calls. Every action works on the macros behind the current
 * viewport selection, not on the macro stored when the menu was built. A selected entity counts if
 * its data is a macro, or a part whose component ID names a macro in the current model. Exploding
 * removes the macros, resets the component IDs that pointed at them, and records one undo command
 * for the whole batch.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using DorviNia;

namespace TkClasses
{
internal class ContextMenuMacroSymbol
{
    TkMacro macro = null;
    TkViewPort vp = null;
    private ContextMenuMacroSymbol(TkMacro macro, TkViewPort vp)
    {
        this.macro = macro;
        this.vp    = vp;
    }

    internal static void CreateMenu(ContextMenuStrip mnu, TkMacro tkMacro, TkViewPort vPort)
    {
        ContextMenuMacroSymbol cl = new ContextMenuMacroSymbol(tkMacro, vPort);

        //Explode
        ToolStripMenuItem mnuSymbol = new ToolStripMenuItem("Explode macro");
        mnuSymbol.Click += cl.MnuExplodeLigacao_Click;
        mnu.Items.Add(mnuSymbol);

        //Atualiza símbolos de ligação
        ToolStripMenuItem mnuLigacaoRecalc = new ToolStripMenuItem("Redraw macro");
        mnuLigacaoRecalc.Click += cl.MnuRecalcLigacao_Click;
        mnu.Items.Add(mnuLigacaoRecalc);

        //Desfaz ligação
        ToolStripMenuItem mnuLigacaoUndo = new ToolStripMenuItem("Undo macro");
        mnuLigacaoUndo.Click += cl.MnuUndoLigacao_Click;
        mnu.Items.Add(mnuLigacaoUndo);
    }    

    /// <summary>
    /// Each macro appears only once, so two selected parts of the same macro yield a one-item list.
    /// </summary>
    private static List<TkMacro> GetSelectedMacros(TkViewPort vp)
    {
        List<TkMacro> list = new List<TkMacro>();
        foreach(Entity ent in vp.Entities) {
            TkMacro macro;
            if(ent.Selected && IsMacro(ent, out macro)) {
                if(!list.Contains(macro)) list.Add(macro);
            }
        }
        return(list);
    }

    private static bool IsMacro(Entity ent, out TkMacro macro)
    {
        if(ent.EntityData is TkMacro) {
            macro = ent.EntityData as TkMacro;
            return(true);
        } else if(ent.EntityData is TkObject) {
            var tkPeca   = ent.EntityData as TkObject;
            // Resolves through TkModel.Current rather than the viewport's model. The result is
            // false when the ID finds nothing or finds a non-macro object.
            var tkMacro  = TkModel.Current.TkObjects.FindID(tkPeca.Status.Componente);
            if(tkMacro != null && tkMacro is TkMacro) {
                macro = tkMacro as TkMacro;
                return true;
            }
        }

        macro = null;
        return(false);
    }

    internal static void ExplodeMacros(TkViewPort vp)
    {
        List<TkMacro> list = GetSelectedMacros(vp);
        foreach(TkMacro ligacao in list) ligacao.RemoveAndErase();
        // Clears the links from parts to the removed macros, so no object keeps pointing at a
        // macro that is gone.
        LimpaReferenciasMacro(list);
        vp.ClearAllPreviousCommandData(true);
        // The undo command is recorded after the macros have already been removed.
        UndoManager.AddUndoComm(new UndoDeleteTkMacro(list));
    }

    private static void LimpaReferenciasMacro(List<TkMacro> listMacros)
    {
        //Gerando lista de IDs
        List<int> listIDs = new List<int>();
        foreach(TkMacro macro in listMacros) listIDs.Add(macro.Identificador.ID);

        //Removendo referencias dos objetos e do modelo
        List<TkObject> lisTkObj = TkModel.Current.TkObjects.GetListTkObject;
        foreach(TkObject tk in lisTkObj) {
            // With removed macros of IDs 10 and 12, an object whose component is 12 is reset to 0,
            // while one with 7 is left untouched.
            if(listIDs.Contains(tk.Status.Componente)) tk.Status.Componente = 0;
        }
    }

    private void MnuExplodeLigacao_Click(object sender, EventArgs e)
    {
        ExplodeMacros(vp);
    }

    private void MnuRecalcLigacao_Click(object sender, EventArgs e)
    {
        List<TkMacro> list = GetSelectedMacros(vp);
        // Redraw asks each selected macro to update itself, without recording undo.
        foreach(TkMacro ligacao in list) ligacao.Atualiza();
        vp.ClearAllPreviousCommandData(true);
    }
    private void MnuUndoLigacao_Click(object sender, EventArgs e)
    {
        List<TkMacro> list = GetSelectedMacros(vp);
        foreach(TkMacro ligacao in list) {
            // Each macro is reverted with UndoMacro before it is removed. Unlike explode,
            // component references are not reset here.
            ligacao.UndoMacro();
            ligacao.RemoveAndErase();
        }
        vp.ClearAllPreviousCommandData(true);
        UndoManager.AddUndoComm(new UndoUndoTkMacro(list));
    }
    }
}
