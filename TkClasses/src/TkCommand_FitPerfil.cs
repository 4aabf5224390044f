using System.Text;
using devDept.Geometry;
using devDept.Eyeshot.Entities;

namespace TkClasses
{
    public class TkCommand_FitPerfil : TkCommand
    {
        #region privadas
        private TkBarra perfilSelecionado = null;
        #endregion
        #region construtores
        private TkCommand_FitPerfil(TkViewPort vp)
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

            TkCommand_FitPerfil c = new TkCommand_FitPerfil(vp);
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
            // The bar is reset on each round, so a plane picked before a new bar counts as an
            // invalid selection.
            perfilSelecionado = null;
            AskForEntitySelection(TkLanguages.cLanguage.GetString("ComSelFitPart",35));
        }

        protected override void EntitySelected(Entity ent)
        {
            //Entrou esse método quer dizer que a entity foi selecionada.
            //Se for um plano maracado pra cortar, vamos pegar ele.
            //Se for uma peça, vamos pegar ela.
            //Se não for nada disso, Mensagem de Inválido.!!!
            if (ent.EntityData is TkPlanoCorte planoSelecionado && perfilSelecionado != null)
            {
                ApplyFitPlane((Plane)planoSelecionado.Plano.Clone());
                vp.HelpToUser = "";
                vp.ListDoWork.Add(new TsDraft.DelegateDoWork(DoWork));
            }
            else if (ent.EntityData is TkBarra)
            {
                perfilSelecionado = ent.EntityData as TkBarra;
                vp.ListDoWork.Add(new TsDraft.DelegateDoWork(SolicitaLinhaFit));
            }
            else DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("ComInvSel", 51), null);

        }
        private void SolicitaLinhaFit()
        {
            TkViewPort tkvp = (TkViewPort)this.vp;
            Plane pnl = TkViewPortUtil.IsInSpecialView(tkvp);
            if (pnl != null)
            {
                // Unlike the cut command, this clears previous command data with true.
                vp.ClearAllPreviousCommandData(true);
                vp.SelectTkObject((TkClasses.TkObject)this.perfilSelecionado, true);
                vp.HelpToUser = TkLanguages.cLanguage.GetString("ComDefFitLine", 62);
                vp.gettingLine = true;
                vp.GetLineFunc = FitPerfil;
            }
            else vp.ListDoWork.Add(new TsDraft.DelegateDoWork(AskForExistingPlane));
        }
        private void AskForExistingPlane()
        {
            AskForEntitySelection("Select an exisiting plan.");
        }
        private void FitPerfil(Point3D p1, Point3D p2, out bool ClearCommands)
        {
            ClearCommands = true;
            TkViewPort tkvp = (TkViewPort)this.vp;
            Plane pnl = TkViewPortUtil.IsInSpecialView(tkvp);
            if (pnl != null)
            {
                // The line is projected onto the view plane with Z set to 0, so the fit plane is
                // perpendicular to the view through the drawn line.
                Point2D pt1 = pnl.Project(p1);//usuário pensa em 2D, usemos na versão 2d
                Point2D pt2 = pnl.Project(p2);
                p1 = new Point3D(pt1.X, pt1.Y, 0);//volta pro 3D
                p2 = new Point3D(pt2.X, pt2.Y, 0);
                vp.HelpToUser = "";
                Plane planoCorte = TkClasses.TsGeometry.GetPlanoPerpendicular(pnl, p1, p2);
                if (perfilSelecionado != null) ApplyFitPlane(planoCorte);
            }
            else
            {
                DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("ComPlanViewFit", 92), null);
            }
            return;

        }


        private void ApplyFitPlane(Plane planoCorte)
        {
            // FitByPlane returns the index of the fit, and the undo entry records it so undo can
            // remove this fit.
            int fitIndex = perfilSelecionado.CutFitPlanes.FitByPlane(new TkPlanoCorte(planoCorte, TkPlanoCorte.eTkTipoPlanoCorte.fitting, (TkPeca)this.perfilSelecionado));
            DorviNia.UndoManager.AddUndoComm(new TkClasses.UndoCut(vp.Model, perfilSelecionado, fitIndex));
            perfilSelecionado.Redraw();
            vp.ListDoWork.Add(new TsDraft.DelegateDoWork(DoWork));
        }
        #endregion
    }
}
