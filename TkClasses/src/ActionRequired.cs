/*
 * Queues model edits so they run later instead of at once. Subclasses override Do. AddAction puts
 * an action in one static collection and adds a work delegate to the main viewport. When that
 * delegate runs, DoAllActionsRequired calls each queued action's Do in order and then empties the
 * queue. Actions store only an object ID and look the object up when Do runs, so an ID that no
 * longer exists is skipped.
 */
namespace TkClasses
{
    using System.Collections.Generic;

    using TsDraft;

    public abstract class ActionRequired
    {
        public virtual void Do()
        {
        }

        public static void AddAction(ActionRequired action)
        {
            ActionsRqred.AddAction(action);
        }

        internal static void DoAllActionsRequired()
        {
            ActionsRqred.DoAllActionsRequired();
        }

        protected ActionRequired()
        {
        }

        /// <summary>
        /// One queue shared by every subclass; it is reached only through AddAction and
        /// DoAllActionsRequired.
        /// </summary>
        private static readonly ActionRequiredCollection ActionsRqred = new ActionRequiredCollection();
    }

    public class ActionExplodeComponent : ActionRequired
    {
        private int componentID;

        internal ActionExplodeComponent(int componentID)
        {
            this.componentID = componentID;
        }

        public override void Do()
        {
            TkModel er = TkModel.Current;
            // Sets Componente to 0 on every object that points at this component, before the
            // component object itself is removed.
            for (int i = 0; i <  er.TkObjects.GetListTkObject.Count; i++)
            {
                if (er.TkObjects.GetListTkObject[i].Status.Componente == this.componentID)
                    er.TkObjects.GetListTkObject[i].Status.Componente = 0;
            }
            // The lookup runs after the loop, so the members are reset even when the component
            // object is not found.
            var t = er.TkObjects.FindID(this.componentID);
            if (t != null)
                t.Remove();
        }
    }

    public class ActionDeleteTkObject : ActionRequired
    {
        private int tkID;

        public ActionDeleteTkObject(int TkObjectID)
        {
            this.tkID = TkObjectID;
        }

        public override void Do()
        {
            var ob = TkModel.Current.TkObjects.FindID(this.tkID);
            if (ob != null)
                ob.RemoveAndErase();
        }
    }

    internal class ActionRequiredCollection
    {
        internal void AddAction(ActionRequired action)
        {
            this.ListActionsRequired.Add(action);
            TkViewPort vp = TkModel.Current.ViewPorts.GetMainTkViewPort();
            // Each call adds another delegate, so N queued actions schedule N runs. The first run
            // executes everything and clears the list, and later runs find it empty. With no main
            // viewport nothing is scheduled, and the action waits for a later call.
            if (vp != null)
                vp.ListDoWork.Add(new global::TsDraft.DelegateDoWork(DoAllActionsRequired));
        }

        internal void DoAllActionsRequired()
        {
            foreach (var item in this.ListActionsRequired)
            {
                item.Do();
            }
            // If any Do throws, this Clear is not reached and every action stays queued, including
            // those that already ran.
            this.ListActionsRequired.Clear();
        }

        private List<ActionRequired> ListActionsRequired = new List<ActionRequired>();
    }
}
