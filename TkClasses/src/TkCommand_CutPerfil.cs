using System.Text;
using devDept.Geometry;
using devDept.Eyeshot.Entities;

using TsDraft;

namespace TkClasses
{
    public class TkCommand_CutPerfil : TkCommand
    {
        #region privadas
        private TkPeca pecaSelecionada = null;
        #endregion
        #region construtores
        private TkCommand_CutPerfil(TkViewPort vp)
            : base(vp)
        {
        }
        #endregion
        #region interface
        /// <summary>
        /// Executa o comando
        /// </summary>
        public static void Do(TkViewPort vp)
        {

            TkCommand_CutPerfil c = new TkCommand_CutPerfil(vp);
            c.DoWork();

        }
        #endregion
        #region privadas
        /// <summary>
        /// Faz a parte principal do trabalho da classe.
        /// Acertar a vp.ListDoWork para o próximo passo do comando aqui.
        /// Aqui nos pedimos a seleção de uma entity
        /// </summary>
        private void DoWork()
        {
            AskForEntitySelection(TkLanguages.cLanguage.GetString("ComSelCutPart", 39));
        }

        protected override void EntitySelected(Entity ent)
        {
            //Entrou esse método quer dizer que a entity foi selecionada.
            //Se for um plano maracado pra cortar, vamos pegar ele.
            //Se for uma peça, vamos pegar ela.
            //Se não for nada disso, Mensagem de Inválido.!!!
            if (ent.EntityData is TkPlanoCorte planoSelecionado && pecaSelecionada!=null)
            {
                // The plane is cloned so the cut owns its own copy and later changes to the marked
                // plane do not move it.
                ApplyCutPlane((Plane)planoSelecionado.Plano.Clone());
                vp.ListDoWork.Add(new TsDraft.DelegateDoWork(DoWork));
            }
            else if (ent.EntityData is TkPeca)
            {
                pecaSelecionada = ent.EntityData as TkPeca;
                // After a part is picked, the next step chooses between drawing a cut line and
                // picking an existing plane.
                vp.ListDoWork.Add(new TsDraft.DelegateDoWork(SolicitaLinhaCorte));
            }
            else
            {
                DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("ComInvSel", 56), null);
            }
        }
        private void SolicitaLinhaCorte()
        {
            TkViewPort tkvp = (TkViewPort)this.vp;
            Plane pnl = TkViewPortUtil.IsInSpecialView(tkvp);
            // A cut line can only be drawn in a special view that has a plane; otherwise the user
            // must pick an existing cut plane.
            if (pnl != null)
            {
                // Earlier command data is cleared first, then the part is reselected so it stays
                // highlighted while the line is drawn.
                vp.ClearAllPreviousCommandData(false);
                vp.SelectTkObject((TkClasses.TkObject)this.pecaSelecionada, true);
                vp.HelpToUser = TkLanguages.cLanguage.GetString("ComDefCutLine", 68);
                vp.gettingCutLine = true;
                vp.GetLineFunc = CortaPerfil;
            }
            else vp.ListDoWork.Add(new DelegateDoWork(AskForExistingPlane));


        }
        private void AskForExistingPlane()
        {
            AskForEntitySelection("Select an exisiting plan.");
        }

        private void CortaPerfil(Point3D p1, Point3D p2, out bool ClearCommands)
        {
            ClearCommands = true;
            TkViewPort tkvp = (TkViewPort)this.vp;
            Plane pnl = TkViewPortUtil.IsInSpecialView(tkvp);
            if (pnl != null)
            {
                // Both points are flattened onto the view plane with Z set to 0, so the cutting
                // plane is built from the 2D line the user sees.
                Point2D pt1 = pnl.Project(p1);//usuário pensa em 2D, usemos na versão 2d
                Point2D pt2 = pnl.Project(p2);
                p1 = new Point3D(pt1.X, pt1.Y, 0);//volta pro 3D
                p2 = new Point3D(pt2.X, pt2.Y, 0);
                vp.HelpToUser = "";
                Plane planoCorte = TkClasses.TsGeometry.GetPlanoPerpendicular(pnl, p1, p2);
                if (pecaSelecionada != null) ApplyCutPlane(planoCorte);
            }
            else
            {
                DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("ComNeedPlaViewCut", 96), null);
            }
            return;

        }


        /// <summary>
        /// Needs pecaSelecionada to be set. The undo entry keeps the cut's identifier so undo can
        /// remove this exact cut.
        /// </summary>
        private void ApplyCutPlane(Plane planoCorte)
        {
            TkPlanoCorte cut = new TkPlanoCorte(planoCorte, TkPlanoCorte.eTkTipoPlanoCorte.cutPlane, pecaSelecionada);
            pecaSelecionada.CutByPlane(cut);
            DorviNia.UndoManager.AddUndoComm(new TkClasses.UndoCut(vp.Model, pecaSelecionada, cut.Identificador.ID));
            pecaSelecionada.Redraw();
            vp.ListDoWork.Add(new TsDraft.DelegateDoWork(DoWork));
        }
        #endregion
    }
}
