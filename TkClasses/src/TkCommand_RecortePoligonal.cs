/*
 * Cuts a polygonal hole or notch into a bar or a contour plate. The user picks the part, and
 * EntitySelected queues the bar or plate path. That path checks that the view is a special view
 * parallel to one of the part's planes, sets the cutting plane and the depth, and switches the
 * viewport into polyline drawing. When the polyline is finished, CreateRecorte flattens it onto
 * the cutting plane, builds a plate of that depth from it and adds that plate to the part as a
 * boolean. An undo step is recorded and DoWork is queued for the next part. The fields carry the
 * chosen part, plane and depth between these steps.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System.Text;
using WeldeTia;
using TsDraft;
using DorviNia;

namespace TkClasses
{
    public class TkCommand_RecortePoligonal : TkCommand
    {
        private TkBarra perfilSelecionado = null;
        private TkContourPlate chapaSelecionada = null;
        /// <summary>
        /// The part that receives the boolean, set to either the selected bar or the selected
        /// plate.
        /// </summary>
        private TkPeca pecaRecorte = null;
        private Plane planoRecorte = null;
        /// <summary>
        /// The cutting body's thickness: the part's size across the cutting plane plus a margin.
        /// </summary>
        private double espRecorte = 0;

        /// <summary>
        /// Static, so the margin is shared by every run of this command; it is used only for bars.
        /// </summary>
        public static double EspAdicional { get; set; } = 30;

        private TkCommand_RecortePoligonal(TkViewPort vp) :
            base(vp)
        {
        }

        public static void Do(TkViewPort vp)
        {
            TkCommand_RecortePoligonal command = new TkCommand_RecortePoligonal(vp);
            command.DoWork();
        }
        private void DoWork()
        {
            this.AskForEntitySelection(TkLanguages.cLanguage.GetString("ComSelPartCut"));
        }
        /// <summary>
        /// Any other entity shows a message and does not queue DoWork again.
        /// </summary>
        override protected void EntitySelected(Entity ent)
        {
            if (ent.EntityData is TkBarra)
            {
                perfilSelecionado = ent.EntityData as TkBarra;
                vp.ListDoWork.Add(new TsDraft.DelegateDoWork(SolicitaPoligonalCorte));
            }
            else if (ent.EntityData is TkContourPlate)
            {
                chapaSelecionada = ent.EntityData as TkContourPlate;
                vp.ListDoWork.Add(new TsDraft.DelegateDoWork(SolicitaPoligonalCorteChapa));
            }
            else
                DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("ComInvSel"), null);
        }

        private void SolicitaPoligonalCorte()
        {
            TkViewPort tkvp = (TkViewPort)vp;
            Plane plano = TkViewPortUtil.IsInSpecialView(tkvp);
            // A null plane means the viewport is not in a special view, so no cut can be drawn.
            if (plano != default(Plane))
            {
                perfilSelecionado.TkBitola.GetAltLarg(out double altura, out double largura);


                Plane planoDoPerfil = perfilSelecionado.PlanoDaPeca();
                Plane planoNormalDoPerfil = perfilSelecionado.PlanoNormalDaPeca();
                // A view parallel to the bar's own plane cuts through its height; a view parallel
                // to the normal plane cuts through its width. Other views are refused within a
                // tolerance of 0.01.
                if (TsGeometry.IsPlanosParalelos(plano, planoDoPerfil, 0.01))
                {
                    planoRecorte = planoDoPerfil;
                    espRecorte = altura;
                }
                else if (TsGeometry.IsPlanosParalelos(plano, planoNormalDoPerfil, 0.01))
                {
                    planoRecorte = planoNormalDoPerfil;
                    espRecorte = largura;
                }
                else
                {
                    DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("ComInvPlanCut"), null);
                    return;
                }

                // The margin is raised to at least 10, and the raised value is stored back into
                // the shared property.
                if (EspAdicional < 10)
                    EspAdicional = 10;
                // For example, a profile height of 200 with the margin of 30 gives a cutting body
                // 230 thick.
                espRecorte += EspAdicional;
                // Earlier command data is cleared before polyline drawing starts; the viewport
                // then calls CreateRecorte with the finished polyline.
                vp.ClearAllPreviousCommandData(true);
                vp.drawingPolyLine = true;
                vp.GetPolylineFunc = new DelegateGetPolyline(CreateRecorte);
                vp.HelpToUser = TkLanguages.cLanguage.GetString("ComDefPolig");
                pecaRecorte = perfilSelecionado;
            }
            else
                DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("ComPlanPoligCut"), null);
        }

        private void SolicitaPoligonalCorteChapa()
        {
            TkViewPort tkvp = (TkViewPort)vp;
            Plane plano = TkViewPortUtil.IsInSpecialView(tkvp);
            if (plano != default(Plane))
            {
                espRecorte = chapaSelecionada.Espessura;
                Plane planoDaChapa = chapaSelecionada.PlanoDaPeca();
                // Plates accept only a view parallel to their own plane.
                if (TsGeometry.IsPlanosParalelos(plano, planoDaChapa, 0.01))
                    planoRecorte = planoDaChapa;
                else
                {
                    DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("ComInvPlanCut"), null);
                    return;
                }

                // Plates get a fixed margin of 10 instead of EspAdicional; for example, a 12 thick
                // plate gives a 22 thick cutting body.
                espRecorte += 10;
                vp.ClearAllPreviousCommandData(true);
                vp.drawingPolyLine = true;
                vp.GetPolylineFunc = new DelegateGetPolyline(CreateRecorte);
                vp.HelpToUser = TkLanguages.cLanguage.GetString("ComDefPolig");
                pecaRecorte = chapaSelecionada;
            }
            else
                DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("ComPlanPoligCut"), null);
        }

        private void CreateRecorte(LinearPath lp)
        {
            // Fewer than three vertices cannot enclose an area, so only a message is shown and the
            // command is not queued again.
            if (lp.Vertices.Length < 3)
            {
                DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("ComContour3Ptos"), null);
            }
            else
            {
                Point3D[] pts = lp.Vertices;
                for (int i = 0; i < pts.Length; i++)
                {
                    // Each vertex is flattened onto the cutting plane, so the contour is planar
                    // even if picks carried depth.
                    pts[i] = planoRecorte.PointAt(planoRecorte.Project(pts[i]));
                }

                lp = new LinearPath(pts);
                // The cutting body is a plate built with the default material.
                TkContourPlate provRecorte = new TkContourPlate(lp, espRecorte, TkMaterial.MatDefault(), TkLanguages.cLanguage.GetString("Chapa"), "99");
                // The returned position of the boolean is kept in the undo step so this exact
                // boolean can be removed later.
                int pos = pecaRecorte.AddBoolean(provRecorte);
                pecaRecorte.Redraw();
                DorviNia.UndoManager.AddUndoComm(new UndoAddBoleanPart(vp.Model, pecaRecorte, pos));
                // Queuing DoWork lets the user pick the next part to cut.
                vp.ListDoWork.Add(new TsDraft.DelegateDoWork(DoWork));
            }
        }

    }
}
