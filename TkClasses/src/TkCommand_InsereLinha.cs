using System.Text;
using devDept.Geometry;
using devDept.Eyeshot.Entities;
using DorviNia;
using TsDraft;

namespace TkClasses
{
    public class TkCommand_InsereLinha : TkCommand
    {
        #region construtores
        private TkCommand_InsereLinha(TkViewPort vp)
            : base(vp)
        {
        }
        #endregion
        #region interface
        /// <summary>
        /// Executa o comando
        /// </summary>
        public static void Do(bool RightButton, TkViewPort vp)
        {
            if (RightButton)
            {
                //Criar uma linha com propriedades
                FrmLine frm = new FrmLine();
                frm.Show();
            }
            else
            {
                TkCommand_InsereLinha c = new TkCommand_InsereLinha(vp);
                c.DoWork();
            }
        }
        #endregion
        #region privadas
        /// <summary>
        /// Faz a parte principal do trabalho da classe.
        /// Acertar a vp.ListDoWork para o próximo passo do comando aqui.
        /// Aqui nos pedimos a linha
        /// </summary>
        private void DoWork()
        {
            AskForLine(TkLanguages.cLanguage.GetString("ComPtosLinha",38));
        }
        /// <summary>
        /// Define o que acontece quando a linha é definida
        /// </summary>
        protected override void LineDefined(Point3D p1, Point3D p2, out bool ClearCommands)
        {
            ClearCommands = true;

            if (vp is TkViewPort vpx)
            {
                p1 = vpx.AjustaPonto(p1);
                p2 = vpx.AjustaPonto(p2);
            }
            //Pra inserir uma linha 3d
            TkViewPort vpx2 = (TkViewPort)this.vp;
            // The view points are converted to 3D, so the line is placed in world space.
            Point3D ptoa = vpx2.ViewTo3D(p1);
            Point3D ptob = vpx2.ViewTo3D(p2);

            TkLine linha = new TkLine(ptoa, ptob);
            linha.InsertAndDraw();
            DorviNia.UndoManager.AddUndoComm(new UndoAddTkObj(vp.Model, linha));
            vp.ListDoWork.Add(new TsDraft.DelegateDoWork(DoWork));


        }
        #endregion
    }
}
