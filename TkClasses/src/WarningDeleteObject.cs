/*
 * A warning whose offered action, labelled "Delete", removes and erases the object given at
 * construction.
 */
using System;
using DorviNia;

namespace TkClasses
{
    public class WarningDeleteObject : cWarning
    {
        TkObject tk;

        public WarningDeleteObject(string[] message, TkObject tk) : base(message)
        {
            this.tk = tk;
        }
        public override string ActionDescr()
        {
            return "Delete";
        }

        public override void Action()
        {
            tk.RemoveAndErase();
        }
    }
}
