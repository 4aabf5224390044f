/*
 * A warning that holds one model object and, when its action runs, selects that object; its action
 * label is the fixed text "Select".
 */
using System;
using System.Linq;
using DorviNia;

namespace TkClasses
{
    public class WarningTkObject : cWarning
    {
        TkObject tk;

        public WarningTkObject(string[] message, TkObject tk) : base(message)
        {
            this.tk = tk;
        }

        public override string ActionDescr()
        {
            return "Select";
        }

        public override void Action()
        {
            tk.Select();
        }
    }
}
