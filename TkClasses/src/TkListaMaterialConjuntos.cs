/*
 * Builds the bill at assembly level. Each TkPeca in the input that belongs to an assembly
 * contributes that assembly once, even when several of its parts are in the input. Parts with no
 * assembly are listed as themselves. Both groups are then merged by mark with counts, objects
 * without a mark are counted and skipped, and the rows are sorted by mark. Distinct assemblies
 * that share a mark end up in one row with a count above 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorviNia;

namespace TkClasses
{
    public class TkListaMaterialConjuntos : TkListaMaterialBase
    {
        /// <summary>
        /// AvisaPecaSemMarca takes its default here, and this override shows the unmarked-object
        /// warning regardless of it.
        /// </summary>
        public TkListaMaterialConjuntos(List<TkObject> listObjects) :base(listObjects) { }

        //calcula a lista de cada material,qual o tipo de perfil e quantidade
        protected override void CalculaLista(List<TkObject> list)
        {
            // The list is cleared before the null check, so null input leaves an empty list.
            listMat.Clear();
            if (list == null)
                return;
            //irá armazenar os tonjuntos
            List<TkObject> lstAssembly = new List<TkObject>();
            List<TkAssembly> auxLstAssembly = new List<TkAssembly>();
            int cqtSemMarca = 0;

            //adicionar peças iniciais sem conjunto sem listma
            foreach (TkObject tkObj in list)
            {
                if (tkObj is TkPeca)
                {                    
                    TkAssembly tkAssembly = tkObj.Assembly.GetAssembly();
                    if (tkAssembly != null)
                    {
                        // Contains compares assembly objects, so selecting three parts of one
                        // assembly still adds it only once.
                        if (!auxLstAssembly.Contains(tkAssembly))
                            auxLstAssembly.Add(tkAssembly);
                    }
                    else
                        lstAssembly.Add(tkObj);
                }
            }

            //adiciona os assemblys
            foreach (TkAssembly ass in auxLstAssembly)
            {
                // Empty marks are skipped because FindItem would otherwise merge every unmarked
                // object into one row.
                if (ass.Mark == "")
                {
                    cqtSemMarca++;
                    continue;
                }

                ItemLista findItem = FindItem(ass.Mark);
                if (findItem == null)
                    listMat.Add(new ItemLista(ass));
                else
                    findItem.AddQuant();
            }
           
            //adicionar peças finais
            foreach (TkObject tkObj in lstAssembly)
            {
                if (tkObj.Mark == "")
                {
                    cqtSemMarca++;
                    continue;
                }

                ItemLista myItem = FindItem(tkObj.Mark);
                if (myItem == null)
                    listMat.Add(new ItemLista(tkObj));
                else
                    myItem.AddQuant();
            }

            if (cqtSemMarca > 0)
                DorviNia.TsShowDialog.Message(cqtSemMarca + " without Mark and not included at the list", "Warning");

            //ordena baseado no Mark
            listMat.Sort(delegate (ItemLista item1, ItemLista item2)
            {
                return item1.Mark.CompareTo(item2.Mark);
            });

        }

    }

    
}
