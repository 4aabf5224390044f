/*
 * Shows the properties of each entity the user picks: every pick is passed with the model to
 * TkShowProperties, and DoWork is queued again so the command keeps asking for the next entity.
 */
using devDept.Eyeshot.Entities;
using System.Windows.Forms;

namespace TkClasses
{
    public class TkCommand_ShowProperties : TkCommand
    {
        private TkCommand_ShowProperties(TkViewPort vp) :
            base(vp)
        {
        }
        public static void Do(TkViewPort vp)
        {
            TkCommand_ShowProperties command = new TkCommand_ShowProperties(vp);
            command.DoWork();
        }
        private void DoWork()
        {
            this.AskForEntitySelection(TkLanguages.cLanguage.GetString("ComSelPart"));
        }
        override protected void EntitySelected(Entity ent)
        {
            TkShowProperties.ShowProperties(vp.Model, ent);
            // Queuing DoWork keeps the command looping, one properties display per pick.
            vp.ListDoWork.Add(new TsDraft.DelegateDoWork(DoWork));
        }
    }
}
