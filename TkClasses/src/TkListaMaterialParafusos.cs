/*
 * Builds a bill of materials for bolts, nuts and washers from a list of model objects. The
 * constructor keeps only the bolt groups, and CalculaLista turns each group into three entries.
 * Entries with the same name and material are merged by adding their quantities. The finished list
 * is sorted by item name.
 */
using System.Collections.Generic;
using TkLanguages;
using TkWelds;
using DorviNia;

namespace TkClasses
{
    public class TkListaMaterialParafusos
    {
        List<TkBoltGroup> list = null;
        public List<ItemList> listItems = null;

        public TkListaMaterialParafusos(List<TkObject> listAll)
        {
            list = new List<TkBoltGroup>();
            foreach (TkObject item in listAll)
            {
                TkBoltGroup boltGroup;
                if ((boltGroup = item as TkBoltGroup) != null)
                    list.Add(boltGroup);
            }

            CalculaLista();
            listItems.Sort((ItemList x, ItemList y) => x.ItemName.CompareTo(y.ItemName));
        }

        void CalculaLista()
        {
            listItems = new List<ItemList>();
            foreach (TkBoltGroup boltGroup in list)
            {
                string materialName = boltGroup.Material.MaterialName;
                // Each osnap point counts as one bolt, so the bolt quantity comes from
                // OsnapPoints.Length.
                int quant = boltGroup.OsnapPoints.Length;
                CalcBoltLength c = new CalcBoltLength(boltGroup);
                // When the length calculation fails, the entry still appears, with "??" in place
                // of the length.
                bool ok = c.Calcula(out string boltLenghtStr, out int arrAdicionalFinal);
                if (ok == false)
                    boltLenghtStr = c.DiamName + "X ??";

                string nutMaterial = c.NutMaterial;
                string washerMaterial = c.WasherMaterial;

                boltLenghtStr = c.BoltPrefix + " " + boltLenghtStr;
                string nutName = c.NutPrefix + " " + c.DiamName;
                string washerName = c.WasherPrefix + " " + c.DiamName;

                ItemList itemList;
                if (FindItemList(boltLenghtStr, materialName, out itemList))
                    itemList.Quant += quant;
                else
                    listItems.Add(new ItemList() { ItemName = boltLenghtStr, Quant = quant, ItemMaterial = materialName });
                // With SegundaPorca each bolt needs two nuts. For example, 8 bolts give 16 nuts.
                int qPorca = quant;
                if (boltGroup.Config.SegundaPorca == true)
                    qPorca *= 2;
                if (FindItemList(nutName, nutMaterial, out itemList))
                    itemList.Quant += qPorca;
                else
                    listItems.Add(new ItemList() { ItemName = nutName, Quant = qPorca, ItemMaterial = nutMaterial });

                // The washer count is one per bolt when ArruelaAnterior is set, plus
                // arrAdicionalFinal per bolt. For example, 8 bolts with ArruelaAnterior and
                // arrAdicionalFinal 1 give 8 + 8 = 16. A result of zero still creates a washer
                // entry.
                int qArr = 0;
                if (boltGroup.Config.ArruelaAnterior == true)
                    qArr = quant;
                qArr += quant * arrAdicionalFinal;
                if (FindItemList(washerName, washerMaterial, out itemList))
                    itemList.Quant += qArr;
                else
                    listItems.Add(new ItemList() { ItemName = washerName, Quant = qArr, ItemMaterial = washerMaterial });
            }
        }
        /// <summary>
        /// Linear search that matches on both name and material. The same name with a different
        /// material stays a separate entry.
        /// </summary>
        bool FindItemList(string nome, string material, out ItemList itemFound)
        {
            foreach (var item in listItems)
            {
                if (item.ItemName == nome && item.ItemMaterial == material)
                {
                    itemFound = item;
                    return true;
                }
            }
            itemFound = null;
            return false;
        }

        public class ItemList
        {
            public string ItemName;
            public string ItemMaterial;
            public int Quant;
        }
    }
}
