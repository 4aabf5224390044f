/*
 * Describes T sections by height, flange width, flange thickness, web thickness and flange angle
 * in radians; the property labels and display name come from the language resources.
 */
using System;
using System.Collections.Generic;
using TkLanguages;

namespace WeldeTia
{
    public class cTipoBitolaT : cTipoBitola
    {
        internal cTipoBitolaT():
            base(typeof(TkBitolaT), eTpPerfil.Laminado, new string[]{"T" })
        {
        }

        /// <summary>
        /// Returns height, flange width, flange thickness, web thickness and angle; a null profile
        /// gives five zeros.
        /// </summary>
        public override double[] Medidas(TkBitola bit)
        {
            if (bit == null)
                return new double[5];
            TkBitolaT perf = bit as TkBitolaT;
            return new double[] { perf.Alt, perf.Bf, perf.EspMesa, perf.EspAlma, perf.AngMesaRad };
        }

        /// <summary>
        /// Exactly four numbers, passed as height, flange width, flange thickness and web
        /// thickness; the angle and area are 0. Example: "T" with 100, 80, 8 and 6 gives
        /// "T100X80X8X6".
        /// </summary>
        protected override TkBitola GeraBitolaParametrica(string nome, List<double> listPar)
        {
            if ((listPar.Count == 4))
            {
                double altura = (double)listPar[0];
                double bf = (double)listPar[1];
                double tf = (double)listPar[2];
                double tw = (double)listPar[3];
                string nomeComp = nome + altura.ToString() + "X" + bf.ToString() + "X" + tf.ToString() + "X" + tw.ToString();
                nomeComp = nomeComp.Replace(',', '.');
               return new TkBitolaT(nomeComp, altura, bf, tf, tw, 0.0, 0.0);
            }
            return null;
        }

        public override string[] NomesPropriedades { get { return cLanguage.GetArrayString("BitTProp"); } }
        public override string[] Unidades { get { return new string[] { "mm", "mm", "mm", "mm", "rad" }; } }
        public override string Nome { get { return cLanguage.GetString("BitT"); } }
        public override string[] HelpParametrico { get { return new string[] {"T height x width x tf x tw" }; } }

        public override TkBitola GetNewBitola(string nome, double[] parametros, double area,
            cTipoBitola.eTpPerfil tpLamDob)
        {
            // Five values are checked and only the angle at index 4 may be zero.
            if (!TestaParametros(5, parametros, new int[] { 4 }))
                return null;
            TkBitolaT newPerf = new TkBitolaT(nome, parametros[0], parametros[1], parametros[2], parametros[3],
                parametros[4], area);
            return newPerf;
        }
    }
}
