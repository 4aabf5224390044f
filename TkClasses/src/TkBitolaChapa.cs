/*
 * Parses a plate profile name such as "PL10x200" into thickness and width, and can rebuild a name
 * from them. Values are kept divided by 10; Larg and Esp scale them back and Area uses the scaled
 * values.
 */
using System;
using System.Collections.Generic;

namespace TkClasses
{
    public class TkBitolaChapa
    {
        public double larg;
        public double esp;

        private string[] chStr;
        private char[] xStr;

        /// <summary>
        /// Stays true unless a known prefix is found and the numbers parse without throwing.
        /// </summary>
        public bool Erro;
        public TkBitolaChapa(string bitola)
        {
            larg = 0;
            chStr = new string[] { "CH", "PLT", "PL", "BL" };
            xStr = new char[] { 'x', 'X', '*' };
            Erro = true;
            // "PLT" is tested before "PL", so the longer prefix is removed whole. Only a prefix at
            // position 0 counts.
            for (int i = 0; i < chStr.Length; i++)
            {
                int pos = bitola.IndexOf(chStr[i]);
                if (pos == 0)
                {
                    bitola = bitola.Remove(pos, chStr[i].Length + pos);
                    // The decimal point becomes a comma, and the separators x, X and * become
                    // spaces, before the numbers are read. Example: "PL10x200" becomes "10,200"?
                    // No: the x turns into a space, giving "10 200".
                    bitola = bitola.Replace('.', ',');
                    for (int j = 0; j < xStr.Length; j++)
                        bitola = bitola.Replace(xStr[j], ' ');
                    try
                    {
                        esp = DorviNia.StringUtil.GetNumber(ref bitola);
                        // The width is read only if text remains after the thickness, so "PL10"
                        // gives a width of 0.
                        if (bitola.Length > 0) larg = DorviNia.StringUtil.GetNumber(ref bitola);
                        esp /= 10;
                        larg /= 10;
                        Erro = false;
                        // The smaller value is always treated as thickness. Example: "PL200x10"
                        // gives esp 20 and larg 1, which are swapped to esp 1 and larg 20, so Area
                        // is 20.
                        if (larg > 0 && esp > larg)
                        {
                            double aux = esp;
                            esp = larg;
                            larg = aux;
                        }
                    }
                    catch
                    {
                        Erro = true;
                    }

                    break;
                }
            }

        }

        public double Larg { get { return larg *10; } }
        public double Esp { get { return esp*10; } }
        public double Area { get { return larg * esp; } }
        
        public string Bitola
        {
            get
            {                
                double esp = this.esp * 10;
                double larg = this.larg * 10;
                string bitola = "";
                // A plate with no width is written without an "x" part. The name always uses the
                // "CH" prefix, whatever prefix was parsed.
                if (this.larg == 0)
                    bitola = chStr[0] + esp.ToString();
                else
                    bitola = chStr[0] + esp.ToString() + "x" + larg.ToString();                 
                bitola = bitola.Replace(',', '.'); // 0 ponto decimal é ponto .
                return bitola;
            }
        }
    }
}
