/*
 * Places single beams between two picked points, using the settings stored in
 * TkBarraViga.default_viga. With the right button Do opens the FrmViga form instead. Otherwise
 * DoWork asks for a line, and LineDefined receives its ends. LineDefined adjusts the ends,
 * converts them to 3D, refuses ends closer than the tolerance and looks up the default profile and
 * material. It then builds, rotates and inserts the beam, records undo, warns about overlap and
 * queues DoWork for the next beam.
 */
using devDept.Geometry;
using System.Text;
using WeldeTia;

namespace TkClasses
{
    public class TkCommand_InsereViga : TkCommand
    {
        private TkCommand_InsereViga(TkViewPort vp) :
            base(vp)
        {
        }
        public static void Do(bool RightButton, TkViewPort vp)
        {
            if (RightButton)
            {
                FrmViga frm = new FrmViga(vp.Model, vp);
                frm.Show();
            }
            else
            {
                TkCommand_InsereViga command = new TkCommand_InsereViga(vp);
                command.DoWork();
            }
        }
        private void DoWork()
        {
            this.AskForLine(TkLanguages.cLanguage.GetString("ComPtosViga"));
        }
        override protected void LineDefined(Point3D p1, Point3D p2, out bool ClearCommands)
        {
            if (vp is TkViewPort)
            {
                TkViewPort tkvp = vp as TkViewPort;
                p1 = tkvp.AjustaPonto(p1);
                p2 = tkvp.AjustaPonto(p2);
            }

            TkViewPort tkviewport = (TkViewPort)vp;
            Point3D point1 = tkviewport.ViewTo3D(p1);
            Point3D point2 = tkviewport.ViewTo3D(p2);
            double tolerance = 10;
            // For example, picks 9.5 apart are refused and the command ends; picks 10 apart go on.
            if (point1.DistanceTo(point2) < tolerance)
            {
                DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("VPStEndPtoMtoProx"), null);
                ClearCommands = true; return;
            }
            TkBitola bitola = vp.Model.Tabelas.FindBitola(TkBarraViga.default_viga.Bitola);
            TkMaterial mat = vp.Model.Tabelas.FindMaterial(TkBarraViga.default_viga.NomeMaterial);
            // Unlike the twin command, the profile and material objects found here are passed into
            // the beam.
            if (bitola != null && mat != null)
            {
                TkBarraViga viga = new TkBarraViga(TkBarraViga.default_viga.Nome,
                    point1, point2, bitola, mat, TkBarraViga.default_viga.Classe);
                viga.ModifyByTkViga();
                // The global rotation angle is read back and set as the total rotation against the
                // view's working plane.
                double ang = viga.Geometry.AngRotacaoGlobal;
                viga.Geometry.SetAngRotacaoTotal(ang, vp.View.PlanoTrabalho);
                viga.InsertAndDraw();

                DorviNia.UndoManager.AddUndoComm(new UndoAddTkObj(vp.Model, viga));
                // The overlap check runs after insertion and undo recording, so an overlapping
                // beam stays in the model and only a warning is shown.
                TkBarra barra = vp.Model.TkObjects.CheckSobreposicao(viga);
                if (barra != null)
                    DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("VPOverlBeam"), null);
                // Queuing DoWork asks for the next line right away.
                vp.ListDoWork.Add(new TsDraft.DelegateDoWork(DoWork));
            }
            else
                DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("VPMatBitNotFound") + " " + TkBarraViga.default_viga.Bitola, null);
            ClearCommands = false;
        }
    }

}
