/*
 * Inserts a polybeam along a polyline the user picks. On a right button, Do opens FrmViga;
 * otherwise it prompts for points. PolylineDefined requires at least three picked vertices and
 * looks up the profile and material named by TkBarraViga.default_viga. It builds a TkBarraPoly,
 * applies ModifyByTkViga and re-applies the rotation against the current working plane. It then
 * inserts the beam, records undo and queues DoWork for the next beam.
 */
using System.Linq;
using System.Text;

using TsDraft;

using devDept.Graphics;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;

using devDept.Geometry;

namespace TkClasses
{
    public class TkCommand_InserePoliviga : TkCommand
    {
        #region Construtor

        TkCommand_InserePoliviga(TkViewPort vp)
            :
            base(vp)
        {
        }

        #endregion

        #region Static

        static public void Do(bool RightButton, TkViewPort vp)
        {
            if (RightButton)
            {
                FrmViga frm = new FrmViga(vp.Model, vp);
                frm.Show();
            }
            else
            {
                TkCommand_InserePoliviga cmd = new TkCommand_InserePoliviga(vp);
                cmd.DoWork();
            }
        }

        #endregion

        #region Member Functions

        void DoWork()
        {
            AskForPolyline(TkLanguages.cLanguage.GetString("ComContourPoints"));
        }

        #endregion

        #region Overrides

        protected override void PolylineDefined(LinearPath lp)
        {
            // Fewer than three picked vertices end the command silently; the count is taken before
            // AjustaLinearPath can change the path.
            if (lp.Vertices.Length < 3)
                return;

            TkViewPort tkVP = vp as TkViewPort;
            if (tkVP != null)
                tkVP.AjustaLinearPath(lp);

            WeldeTia.TkBitola bitola = vp.Model.Tabelas.FindBitola(TkClasses.TkBarraViga.default_viga.Bitola);
            TkMaterial material = vp.Model.Tabelas.FindMaterial(TkClasses.TkBarraViga.default_viga.NomeMaterial);

            // Both lookups must succeed. The message names only the profile, even when the
            // material is the one that is missing.
            if (bitola != null && material != null)
            {
                TkBarraPoly viga = new TkBarraPoly(TkClasses.TkBarraViga.default_viga.Nome,
                                                lp.Vertices.ToList(), bitola, material, TkClasses.TkBarraViga.default_viga.Classe);

                viga.ModifyByTkViga();
                // Read after ModifyByTkViga, so the angle reapplied to the working plane includes
                // what that call set.
                double ang = viga.Geometry.AngRotacaoGlobal;

                viga.Geometry.SetAngRotacaoTotal(ang, vp.View.PlanoTrabalho);

                viga.InsertAndDraw();

                DorviNia.UndoManager.AddUndoComm(new UndoAddTkObj(vp.Model, viga));


                // Queues DoWork again so the user can immediately draw another polybeam.
                vp.ListDoWork.Add(new TsDraft.DelegateDoWork(DoWork));
            }
            else
                DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("VPMatBitNotFound") + " " + TkClasses.TkBarraViga.default_viga.Bitola);
        }

        #endregion
    }
}
