using System;
using System.Collections.Generic;
using TkLanguages;

namespace WeldeTia
{
    public class cTipoBitolaIW : cTipoBitola
    {
        internal cTipoBitolaIW()
            :base(typeof(TkBitolaIW), eTpPerfil.Laminado, new string[]{"I","PS"})
        {
        }

        public override double[] Medidas(TkBitola bit)
        {
            if (bit == null)
                return new double[5];
            TkBitolaIW perf = bit as TkBitolaIW;
            return new double[] {perf.H,perf.Bf,perf.Tf,perf.Tw,perf.AngMesaRad};
        }

        /// <summary>
        /// Exactly four numbers; the flange angle and the area are set to 0. Example: "I" with 200,
        /// 100, 8 and 5 gives "I200X100X8X5", using whichever prefix matched.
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
               return new TkBitolaIW(nomeComp, altura, bf, tf, tw, 0.0, 0.0);
            }
            return null;
        }

        public override string[] NomesPropriedades { get { return new string[] { "H", "Bf", "tf", "tw", "Angle" }; } }
        public override string[] Unidades { get { return new string[] { "mm", "mm", "mm", "mm", "rad" }; } }
        public override string Nome { get { return cLanguage.GetString("BitIW"); } }
        public override string[] HelpParametrico { get { return new string[] { "I  h X bf X tf X tw", "PS h X bf X tf X tw" }; } }

        public override TkBitola GetNewBitola(string nome, double[] parametros, double area, cTipoBitola.eTpPerfil tpLamDob)
        {
            // Five values are checked and only index 4, the angle, may be zero, so a flange with
            // no slope is accepted.
            if (!TestaParametros(5, parametros, new int[] { 4 }))
                return null;
            TkBitolaIW newPerf = new TkBitolaIW(nome, parametros[0], parametros[1], parametros[2], parametros[3], parametros[4], area);
            return newPerf;
        }
    }
}
