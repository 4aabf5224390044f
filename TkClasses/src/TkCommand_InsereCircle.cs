using System.Text;
using devDept.Geometry;
using devDept.Eyeshot.Entities;
using DorviNia;
using TsDraft;

namespace TkClasses
{
    public class TkCommand_InsereCircle : TkCommand
    {
        #region construtores
        private TkCommand_InsereCircle(TkViewPort vp)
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

            TkCommand_InsereCircle c = new TkCommand_InsereCircle(vp);
            c.DoWork();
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
            AskForLine(TkLanguages.cLanguage.GetString("ComDefPtosCirc",29));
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

            // The work-plane orientation is cloned before its origin is moved to the centre, so
            // the work plane itself stays unchanged.
            Plane pl = (Plane)vp.View.PlanoTrabalho.Plano.Clone();
            pl.Origin = p1;


            double raio = p1.DistanceTo(p2);
            // The radius is the distance between the two points; at 1 or less nothing is inserted,
            // but the command still repeats.
            if (raio > 1)//só se for bem grande
            {
                TkCircle c = new TkCircle(pl, p1.DistanceTo(p2));
                c.InsertAndDraw();
                DorviNia.UndoManager.AddUndoComm(new UndoAddTkObj(vp.Model, c));
            }
            vp.ListDoWork.Add(new TsDraft.DelegateDoWork(DoWork));


        }
        #endregion
    }
}
