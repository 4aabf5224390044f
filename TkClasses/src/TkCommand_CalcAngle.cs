/*
 * Measures the angle between two lines the user picks in the viewport and shows it as the help
 * text. DoWork asks for a line with a prompt chosen from the current state. The first LineDefined
 * call stores a temporary Line, keeps the command active and seeds the start of the next pick. The
 * second call measures from that line's start to the new end point, shows the result in degrees
 * and queues DoWork again, so the command repeats.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TsDraft;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using TkLanguages;
using DorviNia;

namespace TkClasses
{
    /// <summary>
    /// Comando para cáluclo do angulo entre duas seleções de linhas
    /// </summary>
    public class TkCommand_CalcAngle:TkCommand
    {
        private TkCommand_CalcAngle(TkViewPort vp)
            : base(vp)
        {
        }

        public static void Do(TkViewPort vp)
        {
            TkCommand_CalcAngle c = new TkCommand_CalcAngle(vp);
            c.DoWork();
        }

        #region Variáveis locais

        //linha selecionada
        private Line firstLine = null;

        /// <summary>
        /// Once set, it replaces the line prompts in DoWork, so the last result stays visible while
        /// the next first line is picked.
        /// </summary>
        private string angleString = null;

        #endregion

        private void DoWork()
        {
            string mess = cLanguage.GetString("ComSel1Linha");

            if (firstLine != null)
                mess = cLanguage.GetString("ComSel2Line");

            if (angleString != null)
                mess = angleString;

            AskForLine(mess);

        }

        protected override void LineDefined(Point3D p1, Point3D p2, out bool ClearCommands)
        {
            //Sempre que possível o ponto recebido é ajustados, 
            //e se existir um entity, é ajustada a ele
            TkViewPort tfs = vp as TkViewPort;
            // Points are snapped only when the viewport is a TkViewPort; otherwise the raw picks
            // are used.
            if (tfs != null)
            {
                p1 = tfs.AjustaPonto(p1);
                p2 = tfs.AjustaPonto(p2);
            }

            if (firstLine == null)
            {
                // False keeps the command active so the same request takes the second line.
                ClearCommands = false;
                firstLine = new Line(p1, p2);
                vp.Entities.Add(firstLine);
                vp.Invalidate();
                
                vp.SetFirstPoint(p1);
                
            }
            else
            {

                #region Aqui são realizado calculos de angulos
                vp.Entities.Remove(firstLine);
                vp.Invalidate();
                ClearCommands = true;

                Vector3D v1 = new Vector3D(firstLine.StartPoint, firstLine.EndPoint);
                // The second direction runs from the first line's start, not from the second
                // pick's start. For example, with a first line from (0,0) to (10,0) and a second
                // end at (5,5), the directions are (1,0) and about (0.707,0.707), giving 45.
                Vector3D v2 = new Vector3D(firstLine.StartPoint, p2);

                v1.Normalize();
                v2.Normalize();

                if (!v1.IsZero && !v2.IsZero)
                {

                    double ah = 0.0;
                    // Parallel and antiparallel directions are set to exactly 0 and π instead of
                    // being passed to AngleBetween.
                    if (Vector3D.AreCoincident(v1, v2))
                        ah = 0;
                    else if (Vector3D.AreOpposite(v1, v2))
                        ah = Math.PI;
                    else
                        ah = Vector3D.AngleBetween(v1, v2);

                    double u = TsGeometry.AngGraus(ah);

                    // Clearing the first line makes the next round start again from the first
                    // pick.
                    this.firstLine = null;
                    // N4 gives four decimal places with the current culture's separators.
                    angleString = "Ang.: " +  u.ToString("N4");
                    vp.HelpToUser = angleString;

                    this.vp.ListDoWork.Add(new DelegateDoWork(DoWork));
                }
                else
                    angleString = "Could not calculate the angle requested";

                #endregion
            }
        }

    }
}
