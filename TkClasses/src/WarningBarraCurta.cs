/*
 * Warning for short bars that pools every flagged TkBarra in one static list shared by all
 * instances. Each new warning adds its bar, ActionDescr reports the pooled count, and Action
 * deletes and erases every pooled bar from TkModel.Current, then empties the list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DorviNia;

namespace TkClasses
{
	public class WarningBarraCurta : cWarning
    {
		static List<TkBarra> list { get; set; } = null; 
		public WarningBarraCurta(TkBarra barra, string[] msg) : base(msg)
		{
            if(list ==null)
                list = new List<TkBarra>();

            list.Add(barra);
		}

		public override string ActionDescr() { return TkLanguages.cLanguage.GetString("Excluir", 26, "C:\\Users\\nordavio\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\WarningBarraCurta.cs") + " " + list.Count + "x"; }

		public override void Action()
		{
            TkModel.Current.TkObjects.Delete(list);
            TkModel.Current.TkObjects.Erase(list);
            list.Clear();
		}

	}
}
