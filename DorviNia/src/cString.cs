/*
 * Wraps a single string, and builds a two-column text table. AddLinha stores each row and tracks
 * the widest first-column entry. GetTabela pads each first-column entry with spaces to that width
 * and joins it to the second column with separador.
 */
using System.Collections.Generic;

namespace DorviNia
{
    public class cString
    {

        string s;
        public cString(string s) { this.s = s; }
        public cString() { s = ""; }
        public string GetString()
        {
            return s;
        }

    }
    /// <summary>
    /// usar o método AddLinha.
    /// </summary>
    public class cStringTabelado
    {
        List<string> listCol1;
        List<string> listCol2;

        int tamCol1;

        public string separador = " : ";

        public cStringTabelado()
        {
            listCol1 = new List<string>();
            listCol2 = new List<string>();
            tamCol1 = 0;
        }

        public void AddLinha(string col1, string col2)
        {
            // tamCol1 only ever grows, so all rows, earlier ones included, are padded to the
            // widest entry added so far. A null col1 throws here.
            if (col1.Length > tamCol1)
                tamCol1 = col1.Length;

            listCol1.Add(col1);
            listCol2.Add(col2);
        }

        public List<string> GetTabela()
        {
            List<string> ret = new List<string>();

            for (int i = 0; i < listCol1.Count; i++)
            {
                string s1 = listCol1[i];

                while (s1.Length < tamCol1)
                    s1 += " ";

                ret.Add(s1 + separador + listCol2[i]);
            }

            return ret;
        }
    }
}
