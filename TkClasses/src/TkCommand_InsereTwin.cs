/*
 * Places twin beams between two picked points, using the settings stored in
 * TkBarraViga.default_twin. With the right button Do opens the FrmVigaTwin form instead. Otherwise
 * DoWork asks for a line, and the base class calls LineDefined with its two ends. LineDefined
 * adjusts the ends, turns them into 3D points, rejects ends that are too close and checks that the
 * default profile and material exist. It then builds the twin, inserts and draws it, records undo
 * and queues DoWork again so the user can place the next twin.
 */
using devDept.Geometry;
using System.Text;
using WeldeTia;

namespace TkClasses
{
    public class TkCommand_InsereTwin : TkCommand
    {
        private TkCommand_InsereTwin(TkViewPort vp) :
            base(vp)
        {
        }
        public static void Do(bool RightButton, TkViewPort vp)
        {
            if (RightButton)
            {
                FrmVigaTwin frm = new FrmVigaTwin(vp.Model, vp);
                frm.Show();
            }
            else
            {
                TkCommand_InsereTwin command = new TkCommand_InsereTwin(vp);
                command.DoWork();
            }
        }
        private void DoWork()
        {
            // The base class calls LineDefined once both points have been picked.
            this.AskForLine(TkLanguages.cLanguage.GetString("ComPtosViga"));
        }
        override protected void LineDefined(Point3D p1, Point3D p2, out bool ClearCommands)
        {
            if (vp is TkViewPort)
            {
                TkViewPort tkvp = vp as TkViewPort;
                // The ends are adjusted by the viewport before being converted to 3D by ViewTo3D.
                p1 = tkvp.AjustaPonto(p1);
                p2 = tkvp.AjustaPonto(p2);
            }

            TkViewPort tkviewport = (TkViewPort)vp;
            Point3D point1 = tkviewport.ViewTo3D(p1);
            Point3D point2 = tkviewport.ViewTo3D(p2);
            double tolerance = 10;
            // For example, ends 8 apart are refused and the command ends, while ends 10 apart are
            // accepted.
            if (point1.DistanceTo(point2) < tolerance)
            {
                DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("VPStEndPtoMtoProx"), null);
                ClearCommands = true; return;
            }
            // Both lookups must succeed; the objects found are only tested for null here, since
            // the twin constructor takes the profile name from the defaults.
            TkBitola bitola = vp.Model.Tabelas.FindBitola(TkBarraViga.default_twin.Bitola);
            TkMaterial mat = vp.Model.Tabelas.FindMaterial(TkBarraViga.default_twin.NomeMaterial);
            if (bitola != null && mat != null)
            {
                TkBarraTwin viga = new TkBarraTwin(TkBarraViga.default_twin.TipoTwin, TkBarraViga.default_twin.Bitola,
                    point1, point2, TkBarraViga.default_twin.DistanciaTwin, TkBarraViga.default_twin.Position);
                // Each twin gets new numbering series objects built from the default prefix and
                // start number.
                viga.PartNumber = new TkNumberingSeries(TkBarraViga.default_twin.PartNumber.Prefix, TkBarraViga.default_twin.PartNumber.StartNumber);
                viga.AssemblyNumber = new TkNumberingSeries(TkBarraViga.default_twin.AssemblyNumber.Prefix, TkBarraViga.default_twin.AssemblyNumber.StartNumber);
                viga.Nome = TkBarraViga.default_twin.Nome;
                viga.Classe = TkBarraViga.default_twin.Classe;
                viga.Finishing = TkBarraViga.default_twin.finishing;

                viga.InsertAndDraw();

                DorviNia.UndoManager.AddUndoComm(new UndoAddTwinViga(vp.Model, viga));
                // Queuing DoWork asks for another line, so twins can be placed one after another.
                vp.ListDoWork.Add(new TsDraft.DelegateDoWork(DoWork));
            }
            else
                DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("VPMatBitNotFound") + " " + TkBarraViga.default_twin.Bitola, null);
            // This is also reached after the missing profile or material message, but DoWork is
            // not queued in that case.
            ClearCommands = false;
        }
    }

}
