using System.Text;

using devDept.Geometry;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;

using devDept.Graphics;

using TsDraft;
using DorviNia;


namespace TkClasses
{
    public class TkCommand_CalcDistance : TkCommand
    {
        #region construtores
        private TkCommand_CalcDistance(TkViewPort vp)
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

            TkCommand_CalcDistance d = new TkCommand_CalcDistance(vp);
            d.DoWork();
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
            string dist = TkLanguages.cLanguage.GetString("ComDist", 34); //Distance:
            // After the first measurement the prompt shows the last result, so the user sees it
            // while picking the next line.
            if (distString != null) dist = distString;

            AskForLine(dist);
        }
        private string distString = null;
        /// <summary>
        /// Define o que acontece quando a linha é definida
        /// </summary>
        protected override void LineDefined(Point3D p1, Point3D p2, out bool ClearCommands)
        {
            if (vp is TkViewPort vpx)
            {
                p1 = vpx.AjustaPonto(p1);
                p2 = vpx.AjustaPonto(p2);
            }
            ClearCommands = true;
            // Both points go into work-plane coordinates before subtracting, so dx, dy and dz are
            // along the plane axes, not the world axes.
            p1 = vp.View.PlanoTrabalho.FromWorldToPlane(p1);
            p2 = vp.View.PlanoTrabalho.FromWorldToPlane(p2);

            double dist = p1.DistanceTo(p2);
            double dx = p2.X - p1.X;
            double dy = p2.Y - p1.Y;
            double dz = p2.Z - p1.Z;

            // For example, a pick from (0,0,0) to (3,4,0) on the plane gives Dist 5, dx 3, dy 4,
            // dz 0.
            distString = "Dist:";
            distString += DorviNia.UserUnits.LengthString(dist, 1);
            distString += " dx:" + DorviNia.UserUnits.LengthString(dx, 1);
            distString += " dy:" + DorviNia.UserUnits.LengthString(dy, 1);
            distString += " dz:" + DorviNia.UserUnits.LengthString(dz, 1);

            vp.HelpToUser = distString;

            // Queuing DoWork again keeps the command repeating until the user leaves it.
            vp.ListDoWork.Add(new TsDraft.DelegateDoWork(DoWork));

        }
        #endregion
    }
}
