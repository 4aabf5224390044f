/*
 * Static helpers that rebuild viewport entities from the model's objects. Redraws first remove
 * entities that belong to model objects or have no data, then ask each visible object for its
 * entities and add them all in one batch. Regens first run the pending required actions and flag
 * every object and boolean for regeneration. Mesh material failures are collected in a shared
 * error list that DrawAll clears and shows once drawing ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using devDept.Eyeshot.Entities;
using DorviNia;
using devDept.Eyeshot;
using System.Windows.Forms;
using System.Drawing;
using TkLanguages;

namespace TkClasses
{
    public class TsDraw
    {
        /// <summary>
        /// Shared across all viewports and calls; DrawAll clears it, GetListEntitiesToDrawTkObject
        /// adds to it, and ShowErros puts the header lines in front.
        /// </summary>
        static List<string> listErros = new List<string>();

        public static void RedrawAllViews(TkModel model)
        {
            foreach (TkViewPort vp in model.ViewPorts)
                ReDrawAll(vp);
        }

        public static void DrawListTkObject(TkModel model, List<TkObject> listTkObjects)
        {
            foreach (TkViewPort vp in model.ViewPorts)
                DrawListTkObjectInViewPort(vp, listTkObjects);
        }

        public static void ReDrawAll(TkViewPort vp) //redesenha tudo, inclusive o mesh (não regenera uma peça que seja pedida)
        {
            //remove
            for (int i = vp.Entities.Count - 1; i > -1; i--)
            {
                Entity ent = vp.Entities[i];
                if ((ent.EntityData is TkObject || ent.EntityData is TkSolda) || ent.EntityData == null)
                {
                    vp.Entities.Remove(ent);
                }
            }

            DrawAll(vp);

            vp.Invalidate();
        }

        /// <summary>
        /// Removes the entities of the object, of its booleans when it is a TkPeca, and of any
        /// TkPlanoCorte that points to it as peca, then repaints.
        /// </summary>
        internal static void RemoveObj(TkViewPort vp, TkObject TkObj)
        {
            List<TkObject> listTkObjToDel = new List<TkObject>();
            listTkObjToDel.Add(TkObj);

            if (TkObj is TkPeca)
            {
                TkPeca peca = TkObj as TkPeca;

                if (peca.ListBooleans != null)
                {
                    foreach (TkObject tk in peca.ListBooleans)
                        listTkObjToDel.Add(tk);
                }
            }

            //faz uma lista de todos para serem deletados

            for (int i = vp.Entities.Count - 1; i > -1; i--)
            {
                Entity ent = vp.Entities[i];
                if (listTkObjToDel.Contains<object>(ent.EntityData))
                {
                    vp.Entities.Remove(ent);
                }
                else if (ent.EntityData is TkPlanoCorte)
                {
                    TkPlanoCorte plano = ent.EntityData as TkPlanoCorte;
                    if (plano.peca == TkObj) vp.Entities.Remove(ent);
                }
            }

            vp.Invalidate();
        }

        public static void RegenAllViews(TkModel model)
        {
            NeedToRegenAll(model);
            foreach (TkViewPort vp in model.ViewPorts)
                ReDrawAll(vp);
        }

        public static void RegenAll(TkViewPort vp)
        {
            NeedToRegenAll(vp.Model);
            ReDrawAll(vp);
        }

        /// <summary>
        /// Pending required actions run before the flags are set, and boolean objects of each piece
        /// are flagged along with the piece.
        /// </summary>
        private static void NeedToRegenAll(TkModel model)
        {
            ActionRequired.DoAllActionsRequired();

            List<TkObject> listTkObjToDel = model.TkObjects.GetListTkObject;

            foreach (TkObject tk in listTkObjToDel)
            {
                tk.Status.RegenNecessario = true;
                if (tk is TkPeca)
                {
                    TkPeca peca = tk as TkPeca;

                    if (peca.ListBooleans != null)
                    {
                        foreach (TkObject tkBool in peca.ListBooleans)
                            tkBool.Status.RegenNecessario = true;
                    }
                }
            }
        }

        /// <summary>
        /// Objects marked MustBeDeleted are removed from the model during this pass instead of
        /// being drawn. Iterating from the end keeps the later indices valid if that removal
        /// shrinks the list being read.
        /// </summary>
        public static void DrawAll(TkViewPort vp)
        {
            vp.View.PlanoTrabalho.Atualiza(vp);

            listErros.Clear();

            DorviNia.TkProgressBar.Start(cLanguage.GetString("VPCreatModel3D"), true); //Creating 3D model...

            List<TkObject> listTkObjToDel = vp.Model.TkObjects.GetListTkObject;
            List<Entity> ents = new List<Entity>();

            for (int i = listTkObjToDel.Count - 1; i > -1; i--)
            {
                TkObject tk = listTkObjToDel[i];

                if (tk.Status.MustBeDeleted)
                    vp.Model.TkObjects.DelTkObjectFromModel(tk, false);
                else
                {
                    if (tk.Status.Ligado && vp.View.Filtro.Show(tk))
                        ents.AddRange(GetListEntitiesToDrawTkObject(vp, tk, false));

                    // Cancelling returns before any gathered entity is added, so after ReDrawAll
                    // the view is left without model entities, and neither errors nor warnings are
                    // shown.
                    if (TkProgressBar.AskForCancel)
                    {
                        TsShowDialog.Message("3D modeling canceled by user...");
                        TkProgressBar.Close();
                        return;
                    }
                }
            }

            DorviNia.TkProgressBar.Close();

            if (listErros.Count > 0) ShowErros();

            // Entities are added in one batch only after the progress bar is closed and any error
            // window is opened.
            vp.Entities.AddRange(ents);

            if (vp.ViewIsEmpty() && vp.FiltredListObjects != null) // No parts to show
                DorviNia.TsShowDialog.Message(cLanguage.GetString("VPNoPartsShowed"));

            cWarnings.ShowWarnings(false);
        }

        /// <summary>
        /// Puts the explanation lines in front of the collected part entries and opens a non-modal
        /// window listing them.
        /// </summary>
        private static void ShowErros()
        {
            string[] strs = new string[]
            {    "The following parts couldn't be drawn due to a mesh creation error",
                "The 2D view is created applying two cut planes : above and down planes",
                "One of these cut planes have caused an error in a mesh creation",
                "To fix that, change the view depth up and/or down",
                "Close this window and click Modify"};

            listErros.InsertRange(0, strs);

            FrmProperty frm = new FrmProperty(listErros);
            frm.Text = "Parts not drawn - mesh creation error";
            frm.Show();
        }

        /// <summary>
        /// Adds entities for every listed object without checking Ligado, the view filter or
        /// MustBeDeleted, and without removing entities already in the view.
        /// </summary>
        public static void DrawListTkObjectInViewPort(TkViewPort vp, List<TkObject> listToBeDrawn)
        {
            List<Entity> ents = new List<Entity>();
            foreach (TkObject tk in listToBeDrawn)
            {
                ents.AddRange(GetListEntitiesToDrawTkObject(vp, tk, false));
            }
            vp.Entities.AddRange(ents);
        }

        internal static void DrawTkObjectEntities(TkViewPort vp, TkObject tkObj, bool showWarning)
        {
            List<Entity> ents = GetListEntitiesToDrawTkObject(vp, tkObj, showWarning);
            vp.Entities.AddRange(ents);
        }

        /// <summary>
        /// Reference drawings register their layers and line types before their entities are
        /// returned. Each mesh gets a per-class material, which is created once per viewport with
        /// alpha 50 on the class color.
        /// </summary>
        private static List<Entity> GetListEntitiesToDrawTkObject(TkViewPort vp, TkObject tkObj, bool showWarning) 
        {
            List<Entity> ents = new List<Entity>();

            Entity[] entsToDraw = tkObj.EntitiesToDraw(vp.View);

            // A null entity array means nothing is drawn; warnings are shown only when the caller
            // asks for them.
            if (entsToDraw == null)
            {
                if (showWarning) cWarnings.ShowWarnings(false);
            }
            else
            {
                if (tkObj is TkReferenceDrawing)
                {
                    TkReferenceDrawing refDrawing = tkObj as TkReferenceDrawing;
                    refDrawing.AddLayersAndLineTypes(vp);
                }

                foreach (Entity ent in entsToDraw)
                {
                    bool noErro = false;
                    if (ent is Mesh)
                    {
                        if (!vp.Materials.Contains(tkObj.Classe))
                        {
                            Color color = vp.Model.ColorByClasse(tkObj.Classe);

                            devDept.Graphics.Material material = new devDept.Graphics.Material(tkObj.Classe);

                            int TransMaterial = 50;
                            material.Diffuse = Color.FromArgb(TransMaterial, color);

                            vp.Materials.Add(material);
                        }

                        ((Mesh)ent).Visible = true;

                        // When applying the material throws, noErro is set to true and that mesh
                        // is left out. Only TkPeca objects are recorded, by Bitola and ID, for the
                        // error window.
                        try
                        {
                            ((Mesh)ent).ApplyMaterial(tkObj.Classe);
                        }
                        catch
                        {
                            if (tkObj is TkPeca)
                                listErros.Add((tkObj as TkPeca).Bitola + " ID:" + (tkObj as TkPeca).Identificador.ID.ToString());
                            noErro = true;
                        }
                    }

                    if(!noErro) ents.Add(ent);
                }
            }
            
            return ents;
        }

    }
}
