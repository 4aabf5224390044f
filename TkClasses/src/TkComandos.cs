/*
 * Static handlers for viewport commands. The copy and move buttons open non-modal forms in copy or
 * move mode, and the boolean copy is passed to its own command. The visibility commands change
 * Visible on the viewport's entities and then repaint, while grid lines, grid text and clipping
 * planes always stay visible. The other two commands set Status.Ligado on model objects and redraw
 * every view of the model.
 */
using DorviNia;
using TsDraft;
using devDept.Geometry;
using devDept.Graphics;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot;
using WireMesh = devDept.Eyeshot.Entities.Mesh;
using devDept.Eyeshot.Translators;
using devDept.Eyeshot.Labels;

namespace TkClasses
{
    public static class TkComandos
    {
        public static void ButtonCopyRotate(TkViewPort vp)
        {
            var frm = new FrmCopyMoveRotate(vp, FrmCopyMoveRotate.ActionEnum.copy);
            // Show is non-modal, so this returns at once and the form carries out the command
            // later.
            frm.Show();
        }

        public static void ButtonCopyMirror(TkViewPort vp)
        {
            var frm = new FrmCopyMoveMirror(vp, FrmCopyMoveMirror.ActionEnum.copy);
            frm.Show();
        }
        public static void ButtonCopyBoolean(TkViewPort vp)
        {
            TkCommand_CopyBooleanAndFitCutPlanes.Do(vp);
        }

        public static void ButtonMoveRotate(TkViewPort vp)
        {
            var frm = new FrmCopyMoveRotate(vp, FrmCopyMoveRotate.ActionEnum.move);
            frm.Show();
        }

        public static void ButtonMoveMirror(TkViewPort vp)
        {
            var frm = new FrmCopyMoveMirror(vp, FrmCopyMoveMirror.ActionEnum.move);
            frm.Show();
        }


        static public void ShowSelectedOnly(TkViewPort vp)
        {
            foreach (Entity entity in vp.Entities)
            {
                // Grid and clipping-plane entities are forced visible so that reference geometry
                // survives isolating a selection.
                if (entity is LineGrid || entity is TextGrid  || entity.EntityData is ClippingPlane)
                    entity.Visible = true;
                else if (entity.Selected)
               entity.Visible = true;
                else 
                    entity.Visible = false;
            }

            vp.Invalidate();
        }



        static public void HideSelected(TkViewPort vp)
        {
            
            foreach (Entity entity in vp.Entities)
            {
            // Entities that are not selected keep their current visibility, so repeated calls add
            // up the hidden set until ShowAll.
            if (entity is LineGrid || entity is TextGrid || entity.EntityData is ClippingPlane)
                    entity.Visible = true;
            else if (entity.Selected)
                    entity.Visible = false;
            }

            vp.LimpaSpecialPoints(null);
            vp.Invalidate();
        }

        static public void ShowAll(TkViewPort vp)
        {
            foreach (Entity entity in vp.Entities)
                 entity.Visible = true;
            

            vp.Invalidate();
        }

        static public void DesligaNaoSelecionadas(TkViewPort vp)
        {
            // Every object is switched off first, and then each object that owns a selected entity
            // is switched back on.
            var objects = vp.Model.TkObjects.GetListTkObject;
            foreach (var it in objects) it.Status.Ligado = false;

            foreach (Entity entity in vp.Entities)
            {
                if (entity.EntityData is TkObject)
                {
                    TkObject obj = (TkObject)entity.EntityData;
                    if (entity.Selected) obj.Status.Ligado = true;
                }
            }

            // All views of the model are redrawn, not just vp.
            TsDraw.RedrawAllViews(vp.Model);
        }

        static public void LigaTodaEstrutura(TkViewPort vp)
        {
            var objects = vp.Model.TkObjects.GetListTkObject;
            foreach (var it in objects) it.Status.Ligado = true;

            TsDraw.RedrawAllViews(vp.Model);
        }

        static public void ButtonPonto(TkViewPort vp)
        { 
            var frm = new FrmTkPonto(vp); 
            frm.Show();
        }


    }
}
