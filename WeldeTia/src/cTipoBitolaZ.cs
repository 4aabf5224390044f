/*
 * Describes cold-formed Z sections with separate top and bottom flanges and lips plus one
 * thickness, six measures in all.
 */
using System;
using System.Collections.Generic;
using TkLanguages;

namespace WeldeTia
{
    public class cTipoBitolaZ : cTipoBitola
    {
        internal cTipoBitolaZ()
            : base(typeof(TkBitolaZ), eTpPerfil.Dobrado, new string[] { "Z" })
        {
        }

        public override double[] Medidas(TkBitola bit)
        {
            if (bit == null)
                return new double[6];
            TkBitolaZ perf = bit as TkBitolaZ;
            return new double[] { perf.Alt, perf.MesaSup, perf.MesaInf, perf.AbaSup, perf.AbaInf,perf.Esp };
        }

        /// <summary>
        /// The short form takes four numbers and builds a symmetric section, with the width filling
        /// both flanges and the lip both lips. Example: 200, 75, 20 and 2 give
        /// TkBitolaZ("Z200X75X20X2", 200, 75, 75, 20, 20, 2, 0).
        /// </summary>
        protected override TkBitola GeraBitolaParametrica(string nome, List<double> listPar)
        {
            if (listPar.Count == 4)
            {
                double altura = (double)listPar[0];
                double lar = (double)listPar[1];
                double aba = (double)listPar[2];
                double esp = (double)listPar[3];
                string nomeComp = "Z" + altura.ToString() + "X" + lar.ToString() + "X" + aba.ToString() + "X" + esp.ToString();
                nomeComp = nomeComp.Replace(',', '.');
                return new TkBitolaZ(nomeComp, altura, lar, lar, aba, aba, esp, 0.0);
            }
            return null;
        }

        public override string[] NomesPropriedades { get { return cLanguage.GetArrayString("BitZProp"); } }
        public override string[] Unidades { get { return new string[] { "mm", "mm", "mm", "mm", "mm", "mm" }; } }
        public override string Nome { get { return cLanguage.GetString("BitZ"); } }
        public override string[] HelpParametrico { get { return new string[] { "Z h x bf x aba x esp" }; } }

        public override TkBitola GetNewBitola(string nome, double[] parametros, double area, cTipoBitola.eTpPerfil tpLamDob)
        {
            // The full form needs six strictly positive values in the same layout the short form
            // passes: height, two flange widths, two lips, then thickness.
            if (!TestaParametros(6, parametros, new int[] { }))
                return null;
            TkBitolaZ newPerf = new TkBitolaZ(nome, parametros[0], parametros[1],
                parametros[2], parametros[3],parametros[4], parametros[5], area);
            return newPerf;
        }
    }
}
