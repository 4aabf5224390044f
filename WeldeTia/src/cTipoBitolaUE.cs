/*
 * Describes lipped channels, registered as cold-formed only, by height, flange width, lip and
 * thickness.
 */
using System;
using System.Collections.Generic;
using TkLanguages;

namespace WeldeTia
{
    public class cTipoBitolaUE : cTipoBitola
    {
        internal cTipoBitolaUE()
            : base(typeof(TkBitolaUE), eTpPerfil.Dobrado, new string[]{"UE"})
        {
        }

        /// <summary>
        /// A null profile gives four zeros, one for each of the four measures.
        /// </summary>
        public override double[] Medidas(TkBitola bit)
        {
            if (bit == null)
                return new double[4];
            TkBitolaUE perf = bit as TkBitolaUE;
            return new double[] { perf.H, perf.Bf, perf.Aba,perf.Esp };
        }

        /// <summary>
        /// Exactly four numbers, read as height, flange width, lip and thickness. Example: 200, 75,
        /// 25 and 2.65 give "UE200X75X25X2.65". The name always starts with "UE", and the area is
        /// 0.
        /// </summary>
        protected override TkBitola GeraBitolaParametrica(string nome, List<double> listPar)
        {
            if (listPar.Count == 4)
            {
                double altura = (double)listPar[0];
                double bf = (double)listPar[1];
                double aba = (double)listPar[2];
                double esp = (double)listPar[3];
                string nomeComp = "UE" + altura.ToString() + "X" + bf.ToString() + "X" + aba.ToString() + "X" + esp.ToString();
                nomeComp = nomeComp.Replace(',', '.');
                return new TkBitolaUE(nomeComp, altura, bf, aba, esp, 0.0);
            }
            return null;
        }

        public override string[] NomesPropriedades { get { return cLanguage.GetArrayString("BitUEProp"); } }
        public override string[] Unidades { get { return new string[] { "mm", "mm", "mm", "mm" }; } }
        public override string Nome { get { return cLanguage.GetString("BitUE"); } }
        public override string[] HelpParametrico { get { return new string[] { "UE height x bf x flange x thick." }; } }

        public override TkBitola GetNewBitola(string nome, double[] parametros, double area, cTipoBitola.eTpPerfil tpLamDob)
        {
            // All four measures must be strictly positive.
            if (!TestaParametros(4, parametros, new int[] { }))
                return null;
            TkBitolaUE newPerf = new TkBitolaUE(nome, parametros[0], parametros[1],
                parametros[2], parametros[3],area);
            return newPerf;
        }
    }
}
