using System.Text;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using TsDraft;
using DorviNia;
using TkLanguages;

namespace TkClasses
{
    /// <summary>
    /// Insere formas para fazer operações booleanas, este comando simplesmente 
    /// seleciona uma peça e pede pra ser selecionado outra.
    /// Assim, esta peça selecionada é associada ao objeto selecionado como objeto booleano
    /// </summary>
    public class TkCommand_BooleanOper : TkCommand
    {

        private TkCommand_BooleanOper(TkViewPort vp):base(vp)
        {
            
        }

        public static void Do(TkViewPort vp)
        {
            TkCommand_BooleanOper cm = new TkCommand_BooleanOper(vp);
            cm.DoWork();
        }


        #region Variáveis locais

        //objeto a ser booleanizado
        private TkPeca ObjToBoolean = null;

        #endregion

        

        private void DoWork()
        {
            string SelObjToCut = cLanguage.GetString("ComSelPartCut");

            // The prompt changes once the part to be cut has been chosen.
            if (this.ObjToBoolean != null)
                SelObjToCut = cLanguage.GetString("ComSelCutObj");

            this.AskForEntitySelection(SelObjToCut);
        }

        #region InDefinição
        protected override void EntitySelected(Entity ent)
        {
            if (ObjToBoolean == null)
            {
                if (ent.EntityData is TkPeca)
                {
                    this.ObjToBoolean = ent.EntityData as TkPeca;
                    ent.Selected = true;
                    this.vp.ListDoWork.Add(new DelegateDoWork(DoWork));
                }
                else
                {
                    vp.HelpToUser = "";
                    TsShowDialog.Message(cLanguage.GetString("ComInvSel"));
                }

            }
            else //caso ja esteja selecionado o objeto a ser cortado, agora é processado o segundo objeto
            {

                // The second pick can be any TkObject, not just a TkPeca.
                if (ent.EntityData is TkObject)
                {
                    TkObject bol = ent.EntityData as TkObject;

                    int index = this.ObjToBoolean.AddBoolean(bol);
                    // The index returned by AddBoolean is recorded so Undo can remove that exact
                    // boolean.
                    UndoManager.AddUndoComm(new UndoAddBoleanPart(this.vp.Model, this.ObjToBoolean, index));


                    vp.HelpToUser = "";
                    this.ObjToBoolean.Redraw();
                    // Reset so the next loop of DoWork starts again by asking for a part to cut.
                    this.ObjToBoolean = null;
                    this.vp.ListDoWork.Add(new DelegateDoWork(DoWork));
                }
                else
                {
                    vp.HelpToUser = "";
                    TsShowDialog.Message(cLanguage.GetString("ComInvSel"));
                }

                

                }
        }
        #endregion
    }
}
