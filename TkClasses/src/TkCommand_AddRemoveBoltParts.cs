/*
 * Interactive command that edits the parts joined by a bolt group. If no group is passed in, the
 * user first picks one. The command then keeps asking for parts and re-highlights the group's
 * current parts each time. Picking a part that is already bolted removes it, unless it is the last
 * one. Picking any other part adds it only when the bolt passes through it. After each valid part
 * pick the request is queued again, so the loop goes on.
 */
using devDept.Eyeshot.Entities;
using System.Linq;

using devDept.Geometry;
using TsDraft;
using DorviNia;

namespace TkClasses
{

    public class TkCommand_AddRemoveBoltParts : TkCommand
    {
        TkBoltGroup bolt = null;
        TkCommand_AddRemoveBoltParts(TkViewPort vp) : base(vp) { }

        public static void Do(TkViewPort vp, TkBoltGroup tkBolt = null)
        {
            TkCommand_AddRemoveBoltParts c = new TkCommand_AddRemoveBoltParts(vp);
            c.bolt = tkBolt;
            c.DoWork();
        }

        void DoWork()
        {
            if(bolt == null)
                AskForEntitySelection("Select a bolt group...");
            else
                AskForPart();
        }

        void AskForPart()
        {
            AskForEntitySelection("Select a part to be added or removed...");
            // The prompt is set first, then the selection is cleared and the bolt's current parts
            // are highlighted so the user sees which ones will be removed on click.
            SelectBoltParts();
        }

        void SelectBoltParts()
        {
            TkModel.Current.ViewPorts.ClearSelecao();

            foreach (var item in bolt.Parts)
            {
                item.Select();
            }
        }

        protected override void EntitySelected(Entity ent)
        {
            if (bolt == null)
            {
                if(ent.EntityData is TkBoltGroup)
                {
                    bolt = ent.EntityData as TkBoltGroup;
                    vp.ListDoWork.Add(new DelegateDoWork(AskForPart));
                }
                else
                {
                    vp.HelpToUser = "Invalid selection";
                }
            }
            else
            {
                if(ent.EntityData is TkPeca)
                {
                    TkPeca peca = ent.EntityData as TkPeca;
                    TkObject[] pecasMarcadas = bolt.Parts;
                    if(pecasMarcadas.Contains(peca))
                    {
                        // A bolt group must keep at least one part, so removing the only remaining
                        // part is refused.
                        if(pecasMarcadas.Length > 1)
                        {
                            bolt.RemovePart(peca);
                            bolt.Redraw();
                        }
                        else
                            TsShowDialog.Message("You can't remove the last bolted part", "Warning");
                    }
                    else
                    {
                        // A part is added only when ParafusoFuraPeca reports that this bolt goes
                        // through it.
                        if(bolt.ParafusoFuraPeca(peca))
                        {
                            bolt.AddPart(peca);
                            bolt.Redraw();
                        }
                        else
                        {
                            TsShowDialog.Message("This part can't be bolted", "Warning");
                        }
                    }
                    vp.ListDoWork.Add(new DelegateDoWork(AskForPart));
                }
                else
                {
                    vp.HelpToUser = "Invalid part selected...";
                }

            }
        }
    }
}
