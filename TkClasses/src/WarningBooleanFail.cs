/*
 * A warning that remembers a main object and a second object; its action selects the main object
 * in the current model's viewports and then shows a localized message, and its label comes from
 * the key "SeePart".
 */
using System;
using System.Text;
using DorviNia;
using TkLanguages;

namespace TkClasses
{
    public class WarningBooleanFail : cWarning
    {
        TkObject principal = null;
        TkObject boleana = null;

        public WarningBooleanFail(TkObject principal, TkObject boleana, string[] msg) : base(msg)
        {
            this.principal = principal;
            this.boleana = boleana;
        }

        public override string ActionDescr()
        {
            return cLanguage.GetString("SeePart");
        }

        public override void Action()
        {
            // Selecionar peça principal
            TkModel.Current.ViewPorts.SelectTkObject(principal, true);
            TsShowDialog.Message(cLanguage.GetString("PartsSelected_CTRLZ"));
        }
    }
}
