/*
 * Describes solid round bars by a single diameter under the prefix "BR", registered as rolled.
 */
using System;
using System.Collections.Generic;
using TkLanguages;

namespace WeldeTia
{
    public class cTipoBitolaBR : cTipoBitola
    {
        internal cTipoBitolaBR()
            : base(typeof(TkBitolaBarraRedonda), eTpPerfil.Laminado, new string[] { "BR" })
        {
        }

        /// <summary>
        /// A null profile yields a one-element zero array, matching the single Diam property.
        /// </summary>
        public override double[] Medidas(TkBitola bit)
        {
            if (bit == null)
                return new double[1];
            TkBitolaBarraRedonda barra = bit as TkBitolaBarraRedonda;

            return new double[] {barra.Diam };
        }

        /// <summary>
        /// Accepts exactly one number. Example: 12.5 gives the name "BR12.5"; where the current
        /// culture prints "12,5", the comma is turned into a dot. The area argument is passed as 0.
        /// </summary>
        protected override TkBitola GeraBitolaParametrica(string nome, List<double> listPar)
        {
            if ((listPar.Count == 1))
            {
                string nomeCompl = "BR" + listPar[0].ToString();
                nomeCompl = nomeCompl.Replace(',', '.');
                return new TkBitolaBarraRedonda(nomeCompl, listPar[0], 0);
            }
            return null;
        }

        public override string[] NomesPropriedades { get { return new string[] { "Diam" }; } }
        public override string[] Unidades { get { return new string[] { "mm" }; } }
        /// <summary>
        /// Display name comes from the language resources.
        /// </summary>
        public override string Nome { get { return cLanguage.GetString("BitBR"); } }
        public override string[] HelpParametrico { get { return new string[] { "BR diam" }; } }

        public override TkBitola GetNewBitola(string nome,double[]parametros, double area, cTipoBitola.eTpPerfil tpLamDob)
        {
            // The diameter must be strictly positive; no index is allowed to be zero.
            if (!TestaParametros(1, parametros, new int[]{}))
                return null;
            TkBitolaBarraRedonda newPerf = new TkBitolaBarraRedonda(nome, parametros[0], area);
            return newPerf;
        }
    }
}
