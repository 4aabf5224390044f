/*
 * Places a bolt group through the parts that are currently selected in the viewport. On a right
 * click, Do opens FrmParafuso. Otherwise it creates the command and calls DoWork, which collects
 * the distinct TkObject owners of selected entities and prompts for an axis line. LineDefined then
 * builds a TkBoltGroup between the line's two points through those parts, copies its settings from
 * static TkParaf values, inserts and draws it, and records an undo step. itemSelecionado is filled
 * in DoWork and read in LineDefined, so DoWork must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using DorviNia;
using TsDraft;

using devDept.Graphics;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;

using devDept.Geometry;

using TkClasses;

namespace TkClasses
{
    public class TkCommand_InsereParafuso : TkCommand
    {

        #region Construtor

        /// <summary>
        /// Private constructor; instances are made only through Do.
        /// </summary>
        TkCommand_InsereParafuso(TkViewPort vp)
            :
            base(vp)
        {
        }

        #endregion

        #region Static

        static public void Do(bool RightClick, TkViewPort vp)
        {
            if (RightClick)
            {
                FrmParafuso frm = new FrmParafuso(vp);
                frm.Show();
            }
            else
            {
                TkCommand_InsereParafuso cmd = new TkCommand_InsereParafuso(vp);
                cmd.DoWork();
            }

                
        }

        #endregion

        #region Member Variables

        /// <summary>
        /// Captured when DoWork runs, so selection changes made after the prompt are not seen by
        /// LineDefined.
        /// </summary>
        List<TkObject> itemSelecionado;

        #endregion

        #region Member Functions

        void DoWork()
        {
            itemSelecionado = new List<TkObject>();

            foreach (Entity ent in vp.Entities)
            {
                if (ent.Selected)
                {
                    // Several entities can carry the same TkObject; the Contains check keeps each
                    // part once.
                    if (ent.EntityData is TkObject)
                        if (!itemSelecionado.Contains((TkObject)ent.EntityData))
                            itemSelecionado.Add((TkObject)ent.EntityData);
                }
            }

            // With nothing selected, only a message is shown and no line is requested, so
            // LineDefined is not reached from here.
            if (itemSelecionado.Count > 0)
                AskForLine(TkLanguages.cLanguage.GetString("ComBoltAxis"));
            else
                DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("ComNoSel"));

        }

        #endregion

        #region Events

        protected override void LineDefined(Point3D p1, Point3D p2, out bool ClearCommands)
        {
            // One bolt group per invocation; unlike the plate and polybeam commands, DoWork is not
            // queued again.
            ClearCommands = true;

            TkObject[] pecas = itemSelecionado.ToArray();

            TkBoltGroup paraf = new TkBoltGroup(p1, p2, pecas);

            paraf.Geometry.SetOffsets(  TkParaf.Dx1, TkParaf.Dy1, TkParaf.Dz1, 
                                        TkParaf.Dx2, TkParaf.Dy2, TkParaf.Dz2);

            paraf.Config.SoFuro = TkParaf.SoFuro;

            paraf.Config.ArruelaAnterior = TkParaf.ArruelaAnterior;
            paraf.Config.ArruelaPosterior = TkParaf.ArruelaPosterior;
            paraf.Config.SegundaPorca = TkParaf.SegundaPorca;

            paraf.Diam = TkParaf.Diam;

            // Looks up the material by the TkParaf.Qualidade name; an unknown name leaves the
            // group's material as the constructor set it.
            TkMaterial mat = vp.Model.Tabelas.FindMaterial(TkParaf.Qualidade);

            if (mat != null)
                paraf.Material.SetMaterial(mat);

            paraf.Config.Tolerancia = TkParaf.Tolerancia;

            paraf.CoordX = TkParaf.CoordX;
            paraf.CoordY = TkParaf.CoordY;

            paraf.Geometry.DeslocDepth = TkParaf.Position.DeslocDepth;
            paraf.Geometry.DeslocPlane = TkParaf.Position.DeslocPlane;

            paraf.Geometry.Rotacao = TkParaf.Position.Rotacao;
            paraf.Geometry.AngRotacao = TkParaf.Position.AngRotacao;

            //Pode ser que o plano de trabalho tenha mudado, entao deve-se atualizar o angulo de rotação.
            double ang = paraf.Geometry.AngRotacaoGlobal;

            // Runs after Rotacao and AngRotacao are copied above, so the global angle read from
            // the group already reflects those values.
            paraf.Geometry.SetAngRotacaoTotal(ang, vp.View.PlanoTrabalho);

            // Turns on bolt display in the view so the new group is visible once drawn.
            vp.View.ConfigView.showParafusos = true;

            paraf.InsertAndDraw();

            // Undo entry is added only after the group is inserted and drawn.
            UndoManager.AddUndoComm(new UndoAddTkObj(vp.Model, paraf));
            

        }

        #endregion
    }
}
