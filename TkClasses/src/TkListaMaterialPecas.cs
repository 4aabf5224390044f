/*
 * Builds the bill at part level: every TkPeca in the input is merged by mark with a count, other
 * object types are ignored, unmarked parts are counted and skipped, and the rows are sorted by
 * mark.
 */
using System;
using System.Collections.Generic;
using DorviNia;

namespace TkClasses
{
    public class TkListaMaterialPecas : TkListaMaterialBase
    {
        public TkListaMaterialPecas(List<TkObject> list, bool AvisaPecaSemMarca = true) :base(list, AvisaPecaSemMarca) { }

        //calcula a lista de cada material,qual o tipo de perfil e quantidade
        protected override void CalculaLista(List<TkObject> list)
        {
            int cqtSemMarca = 0;

            // Clearing comes first, so null input yields an empty list.
            listMat.Clear();
            if (list == null)
                return;

            foreach (TkObject tkObj in list)
            {
                if (tkObj is TkPeca )
                {
                    if(tkObj.Mark=="")
                    {
                        cqtSemMarca++;
                        continue;
                    }

                    ItemLista findItem = FindItem(tkObj.Mark);
                    if (findItem == null)
                        listMat.Add(new ItemLista(tkObj));
                    else
                        findItem.AddQuant();
                    
                }
            }//foreach

            // The warning appears only when parts were skipped and the caller left
            // AvisaPecaSemMarca true; passing false silences it.
            if (cqtSemMarca > 0  && AvisaPecaSemMarca)
                DorviNia.TsShowDialog.Message(cqtSemMarca + " without Mark and not included at the list", "Warning");

            //ordena baseado no Mark
            listMat.Sort(delegate(ItemLista item1, ItemLista item2)
            {
                return item1.Mark.CompareTo(item2.Mark);
            });

        }

    }



}
