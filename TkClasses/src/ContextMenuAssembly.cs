/*
 * Builds the assembly and weld part of a part's right-click menu and carries out the chosen
 * actions. CreateMenu makes one helper instance holding the clicked object and viewport, so every
 * handler acts on that pair. Including parts takes two steps: the click stores the selected parts
 * and gives the viewport a pick callback. The next entity the user picks then decides whether
 * those parts join its assembly or found a new one. Edits record an undo command, and several end
 * by clearing the viewport's pending command data.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TkLanguages;
using TsDraft;
using DorviNia;

namespace TkClasses
{
internal class ContextMenuAssembly
{
    TkObject   tk;
    TkViewPort vp;
    /// <summary>
    /// Parts waiting to be added. The include click sets it and the pick callback reads it, so it
    /// only holds meaningful data between those two steps.
    /// </summary>
    List<TkObject> list = null;

    private ContextMenuAssembly(TkObject tk, TkViewPort vp)
    {
        this.tk = tk;
        this.vp = vp;
    }

    /// <summary>
    /// The include and weld-edit items are always added. The show, leave, explode, main-part and
    /// weld items appear only when the object already belongs to an assembly.
    /// </summary>
    internal static void CreateMenu(ContextMenuStrip mnu, TkObject tkObj, TkViewPort vPort)
    {

        ContextMenuAssembly cl = new ContextMenuAssembly(tkObj, vPort);

        ToolStripMenuItem mnuBarraTw = new ToolStripMenuItem(cLanguage.GetString("IncludeAssembly"));
        mnuBarraTw.Click += cl.MnuIncluirAssembly_Click;
        mnu.Items.Add(mnuBarraTw);

        ToolStripMenuItem mnuEditSolda = new ToolStripMenuItem("Welds edit form (W)");
        mnuEditSolda.Click += cl.MnuEditSoldas_Click;
        mnu.Items.Add(mnuEditSolda);

        TkAssembly assembly = tkObj.Assembly.GetAssembly();
        if(assembly != null) {
            ToolStripMenuItem mnuVerAssembly = new ToolStripMenuItem(cLanguage.GetString("ShowAssembly"));
            mnuVerAssembly.Click += cl.MnuVerAssembly_Click;
            mnu.Items.Add(mnuVerAssembly);

            ToolStripMenuItem mnuRemoveFromAssembly = new ToolStripMenuItem(cLanguage.GetString("ExcluirDoAssembly"));
            mnuRemoveFromAssembly.Click += cl.MnuSaiDoAssembly_Click;
            mnu.Items.Add(mnuRemoveFromAssembly);

            ToolStripMenuItem mnuExplodeAssembly = new ToolStripMenuItem(cLanguage.GetString("ExplodeAssembly"));
            mnuExplodeAssembly.Click += cl.MnuExplodeAssembly_Click;
            mnu.Items.Add(mnuExplodeAssembly);

            // Changing the main part is offered only when the clicked object is not already the
            // assembly's main part.
            if(tkObj.Identificador.ID != assembly.MainPartID) {
                ToolStripMenuItem mnuChanceMainPart = new ToolStripMenuItem(cLanguage.GetString("MainPartAssembly"));
                mnuChanceMainPart.Click += cl.MnuChangeMainPartAssembly_Click;
                mnu.Items.Add(mnuChanceMainPart);
            }

            var welds = tkObj.Model.Welds.WeldsFromPart((TkPeca)tkObj);
            // The three weld items appear only if the part has at least one weld.
            if(welds.Length > 0) {
                ToolStripMenuItem mnuShowWelds = new ToolStripMenuItem("Draw and select welds");
                mnuShowWelds.Click += cl.MnuSoldas_Click;
                mnu.Items.Add(mnuShowWelds);

                ToolStripMenuItem mnuCheckWelds = new ToolStripMenuItem("Check welds (CTRL+W)");
                mnuCheckWelds.Click += cl.MnuCheckSoldas_Click;
                mnu.Items.Add(mnuCheckWelds);

                ToolStripMenuItem mnuMissingWelds = new ToolStripMenuItem("Missing Welds (SHIFT+W)");
                mnuMissingWelds.Click += cl.MnuMissingWelds_Click;
                mnu.Items.Add(mnuMissingWelds);
            }
        }
    }

    private void MnuEditSoldas_Click(object sender, EventArgs e)
    {
        FrmWeldsPart frm = new FrmWeldsPart(vp, (TkPeca)tk);
        frm.Show();
    }

    private void MnuIncluirAssembly_Click(object sender, EventArgs e)
    { 
        // Only beams, contour plates and poly bars qualify. For example, selecting only a bolt
        // group gives an empty list and shows the error message.
        list = vp.Selection.GetSelecionados(new Type[] { typeof(TkBarraViga), typeof(TkContourPlate), typeof(TkBarraPoly) }); 
        if(list.Count > 0) {
            // The viewport will call SelecPecaAssembly with the next entity the user picks, and
            // the hint tells the user to pick it.
            vp.SelectSingleEntity = SelecPecaAssembly;
            vp.HelpToUser = cLanguage.GetString("AssemblyAddParts");
        } else TsShowDialog.Message(cLanguage.GetString("AssemblyPartNotValid"));
    }

    /// <summary>
    /// Pick callback for the include action. If the picked entity's data is not a TkObject, nothing
    /// is joined, but the pending command is still cleared at the end.
    /// </summary>
    public void SelecPecaAssembly(Entity ent)
    {
        vp.HelpToUser = "";
        if(ent.EntityData is TkObject) {
            //Removendo assembly antigo da lista de peças
            foreach(TkObject peca in list) peca.Assembly.ClearAssembly();

            //Incluindo ou criando assembly
            TkObject   tkObj    = ent.EntityData as TkObject;
            TkAssembly assembly = tkObj.Assembly.GetAssembly();
            if(assembly != null) {
                //Incluindo em Assembly existente
                for(int x = list.Count - 1; x > -1; x--) {
                    TkObject obj = list[x];
                    if(assembly.PartsCollection.ContemId(obj.Identificador.ID)) list.Remove(obj);
                }
                if(list.Count > 0) {
                    // The undo command is created before the parts are added, and only when at
                    // least one part remains to add.
                    UndoManager.AddUndoComm(new UndoAddPecasAssembly(vp.Model, assembly, list));
                    assembly.PartsCollection.AddPecas(list.ToArray());
                }
            } else {
                //Criando um novo assembly
                list.Remove(tkObj);
                assembly = new TkAssembly("", tkObj, list.ToArray());
                assembly.Insert();
                // In the new-assembly case, undo is recorded after Insert.
                UndoManager.AddUndoComm(new UndoCreateAssembly(vp.Model, assembly));
            }
        }
        vp.ClearAllPreviousCommandData(true);
    }

    private void MnuVerAssembly_Click(object sender, EventArgs e)
    {
        TkAssembly assembly = tk.Assembly.GetAssembly();
        if(assembly != null) {
            FrmPecasAssembly frm = new FrmPecasAssembly(assembly);
            frm.Show();
        }
    }
    /// <summary>
    /// Main parts are left in place and only counted. Each other part is detached, and its assembly
    /// is stored at the same index in removeAssembly so the undo command receives matching pairs.
    /// </summary>
    private void MnuSaiDoAssembly_Click(object sender, EventArgs e)
    {
        list = vp.Selection.GetSelecionados();
        if(list != null && list.Count > 0) {
            var removeParts    = new List<TkObject>();
            var removeAssembly = new List<TkAssembly>();
            int mainParts = 0;
            foreach(TkObject peca in list) {
                var assembly = peca.Assembly.GetAssembly();
                if(assembly != null) {
                    if(peca == assembly.GetMainPart()) ++mainParts;
                    else {
                        removeParts.Add(peca);
                        removeAssembly.Add(assembly);
                        peca.Assembly.ClearAssembly();
                    }
                }
            }
            if(removeParts.Count > 0) UndoManager.AddUndoComm(new UndoRemovePecasAssembly(vp.Model, removeParts, removeAssembly));
            // If any selected part was a main part, a message points the user to exploding the
            // assembly instead.
            if(mainParts > 0) TsShowDialog.Message(cLanguage.GetString("AssemblyUseExplode"));
        }
        vp.ClearAllPreviousCommandData(true);
    }
    private void MnuExplodeAssembly_Click(object sender, EventArgs e)
    {
        // Looks up the assembly by the stored ID in the viewport's model. If the ID does not
        // resolve to a TkAssembly nothing is exploded, but command data is still cleared.
        TkObject tkAssembly = vp.Model.TkObjects.FindID(tk.Assembly.AssemblyID);
        if(tkAssembly != null && tkAssembly is TkAssembly) {
            TkAssembly ass = tkAssembly as TkAssembly;
            UndoManager.AddUndoComm(new UndoExplodeAssembly(vp.Model, ass));
            ass.Explode();
        }
        vp.ClearAllPreviousCommandData(true);
    }
    private void MnuChangeMainPartAssembly_Click(object sender, EventArgs e)
    {
        TkAssembly assembly = tk.Assembly.GetAssembly();
        if(assembly != null) {
            // The undo state is captured before the main part is changed.
            UndoManager.AddUndoComm(new UndoAssemblyChangeMainPart(vp.Model, assembly));
            assembly.PartsCollection.ChangeMainPart(tk);
        }
    }
    /// <summary>
    /// The weld handlers pass the viewport, working from the current selection rather than the
    /// stored part.
    /// </summary>
    private void MnuSoldas_Click(object sender, EventArgs e)
    {
        Welding.SelectWeldsOfSelectedParts(vp);
    }
    private void MnuCheckSoldas_Click(object sender, EventArgs e)
    {
        CheckWeld.CheckWeldsOfAllSelectedParts(vp);
    }
    private void MnuMissingWelds_Click(object sender, EventArgs e)
    {
        FrmMissingWelds.FromSelectedParts(vp);
    }

}
}
