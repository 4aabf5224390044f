/*
 * Describes round tubes by outer diameter and wall thickness under the prefix TB, registered as
 * rolled.
 */
using System;
using System.Collections.Generic;
using TkLanguages;

namespace WeldeTia
{
    public class cTipoBitolaTuboRed : cTipoBitola
    {
        internal cTipoBitolaTuboRed()
            : base(typeof(TkBitolaTuboRedondo), eTpPerfil.Laminado, new string[] { "TB"})
        {
        }

        /// <summary>
        /// Returns diameter then thickness; a null profile gives two zeros.
        /// </summary>
        public override double[] Medidas(TkBitola bit)
        {
            if (bit == null)
                return new double[2];
            TkBitolaTuboRedondo tubo = bit as TkBitolaTuboRedondo;
            return new double[] { tubo.Diam, tubo.Esp};
        }

        /// <summary>
        /// Exactly two numbers, diameter then wall thickness. Example: 114.3 and 6 give "TB114.3X6"
        /// after the comma-to-dot replacement; the area is 0.
        /// </summary>
        protected override TkBitola GeraBitolaParametrica(string nome, List<double> listPar)
        {
            if ((listPar.Count == 2))
            {
                double diam = (double)listPar[0];
                double esp = (double)listPar[1];
                string nomeCompl = nome + diam.ToString() + "X" + esp.ToString();
                nomeCompl = nomeCompl.Replace(',', '.');
                return new TkBitolaTuboRedondo(nomeCompl, diam, esp, 0);
            }
            return null;
        }

        public override string[] NomesPropriedades { get { return cLanguage.GetArrayString("BitTBProp"); } }
        public override string[] Unidades { get { return new string[] { "mm", "mm" }; } }
        public override string Nome { get { return cLanguage.GetString("BitTuboRed"); } }
        public override string[] HelpParametrico { get { return new string[] { "TB diam x esp" }; } }

        public override TkBitola GetNewBitola(string nome,double[]parametros, double area, cTipoBitola.eTpPerfil tpLamDob)
        {
            // Diameter and thickness must both be strictly positive.
            if (!TestaParametros(2, parametros, new int[]{}))
                return null;
            TkBitolaTuboRedondo newPerf = new TkBitolaTuboRedondo(nome, parametros[0], parametros[1], area);
            return newPerf;
        }
    }
}
