/*
 * Inserts vertical columns at points the user picks, using the stored default_coluna settings for
 * bitola, material, class and height range. A right-button call opens FrmColuna for editing
 * instead of prompting. Each picked point gives one column, registered for undo and checked for
 * overlap, and the command then queues DoWork again so the user can keep placing columns.
 */
using System.Text;
using devDept.Geometry;
using devDept.Eyeshot.Entities;
using DorviNia;
using TsDraft;

namespace TkClasses
{
    public class TkCommand_InsereColuna : TkCommand
    {
        #region construtores
        private TkCommand_InsereColuna(TkViewPort vp)
            : base(vp)
        {
        }
        #endregion
        #region interface
        /// <summary>
        /// Executa o comando. Se RightButton== true, é para executar o comando com botão direito, e nesse caso vamos abrir o Frm para editar
        /// </summary>
        public static void Do(bool RightButton, TkViewPort vp)
        {
            if (RightButton)
            {
                FrmColuna frm = new FrmColuna(vp.Model, vp);
                frm.Show();
            }
            else
            {
                TkCommand_InsereColuna c = new TkCommand_InsereColuna(vp);
                c.DoWork();
            }
        }
        #endregion
        #region privadas
        private void DoWork()
        {
            AskForPoint(TkLanguages.cLanguage.GetString("ComDefPtoCol",40));
        }
        /// <summary>
        /// Define o que acontece quando a pota é definida
        /// </summary>
        protected override void PointDefined(Point3D pto, out bool ClearCommand)
        {
            if (vp is TkViewPort vpx) pto = vpx.AjustaPonto(pto);

            TkViewPort vpx2 = (TkViewPort)this.vp;
            // The picked point is mapped out of the view; only its X and Y are kept, and Z comes
            // from the default column and the work plane.
            Point3D pto2d = vpx2.ViewTo3D(pto);
            // Heights are taken relative to the work plane origin: Bottom 0, Top 3000 and origin Z
            // 500 give a column from Z 500 to Z 3500.
            Point3D ptoIns2d = new Point3D(pto2d.X, pto2d.Y, TkBarraViga.default_coluna.Bottom + vp.View.PlanoTrabalho.Plano.Origin.Z);
            Point3D ptoFim3d = new Point3D(pto2d.X, pto2d.Y, TkBarraViga.default_coluna.Top + vp.View.PlanoTrabalho.Plano.Origin.Z);

            WeldeTia.TkBitola bit = vp.Model.Tabelas.FindBitola(TkBarraViga.default_coluna.Bitola);
            TkMaterial mat = vp.Model.Tabelas.FindMaterial(TkBarraViga.default_coluna.NomeMaterial);
            // Both lookups must succeed; if either one fails, the message names the bitola and no
            // column is created.
            if (bit != null && mat != null)
            {
                TkBarraViga nova = new TkBarraViga(TkBarraViga.default_coluna.Nome, ptoIns2d, ptoFim3d, bit, mat, TkBarraViga.default_coluna.Classe);
                nova.ModifyByTkColuna();

                double velho = nova.Geometry.AngRotacaoGlobal;
                // The current global rotation is set again against the work plane, so columns
                // placed on a tilted plane are oriented to it.
                nova.Geometry.SetAngRotacaoTotal(velho, vp.View.PlanoTrabalho);//vai ser 0 se estamos num plano normal.


                nova.InsertAndDraw();
                DorviNia.UndoManager.AddUndoComm(new UndoAddTkObj(vp.Model, nova));

                // The overlap check runs after insertion, so an overlapping column stays in the
                // model and the user only gets a warning.
                if (vp.Model.TkObjects.CheckSobreposicao(nova) != null) DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("VPColOverlaps",67), null);

                vp.ListDoWork.Add(new TsDraft.DelegateDoWork(DoWork));
            }
            else DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("VPMatBitNotFound",71) + " " + TkBarraViga.default_coluna.Bitola, null);


            // Kept false in both branches, so the pending command state is not cleared.
            ClearCommand = false;
        }
        #endregion
    }
}
