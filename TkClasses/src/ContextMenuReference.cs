/*
 * Adds an undoable "remove entity" command to a viewport context menu for a reference drawing.
 * CreateMenu collects the viewport entities that are selected and whose EntityData is that
 * drawing, and adds the menu item only if there are any. The item is bound to a command object
 * holding that list. Clicking it erases the entities from the drawing, redraws and registers the
 * command for undo; Undo adds the same entities back and ReDo erases them again.
 */
using devDept.Eyeshot.Entities;
using System;
using System.Collections.Generic;
using DorviNia;


namespace TkClasses
{
    using System.Windows.Forms;

    class ContextMenuReference : cCommand
    {
        TkReferenceDrawing tkRef;
        TkViewPort vp;
        /// <summary>
        /// Captured once when the menu is created, so undo and redo act on the same entities even
        /// if the viewport selection changes later.
        /// </summary>
        List<Entity> listEntities = null;

        ContextMenuReference(TkReferenceDrawing tkRef, TkViewPort vp, List<Entity> listEntities)
        {
            this.tkRef = tkRef;
            this.vp = vp;
            this.listEntities = listEntities;
        }

        internal static void CreateMenu(ContextMenuStrip mnu, TkReferenceDrawing tkRef, TkViewPort vPort)
        {
            List<Entity> listEntities = GetSelectedEntities(vPort, tkRef);

            if (listEntities.Count > 0)
            {
                ContextMenuReference newContextMenuVertex = new ContextMenuReference(tkRef, vPort, listEntities);

                ToolStripMenuItem mnuItem = new ToolStripMenuItem("Remove entity from DWG/IFC");
                mnuItem.Click += new System.EventHandler(newContextMenuVertex.MnuRemoveEntity_Click);
                mnu.Items.Add(mnuItem);
            }
        }

        private static List<Entity> GetSelectedEntities(TkViewPort vp, TkReferenceDrawing tkRef)
        {
            List<Entity> temp = new List<Entity>();

            foreach (Entity ent in vp.Entities)
            {
                if (ent.Selected && ent.EntityData == tkRef)
                {
                    temp.Add(ent);
                }
            }

            return temp;
        }

        private void MnuRemoveEntity_Click(object sender, EventArgs e)
        {
            ApagaEntities();

            UndoManager.AddUndoComm(this);
        }

        private void ApagaEntities()
        {
            tkRef.EraseEntities(listEntities);
            tkRef.Redraw();
            vp.Invalidate();
        }

        public void Undo()
        {
            tkRef.AddEntities(listEntities);
            tkRef.Redraw();
            vp.Invalidate();
        }

        public void ReDo()
        {
            ApagaEntities();
        }
    }
}
