using System;
using System.Collections.Generic;
using TkLanguages;

namespace WeldeTia
{
    class cTipoBitolaIW2 : cTipoBitola
    {
        internal cTipoBitolaIW2()
            :base(typeof(TkBitolaIW2), eTpPerfil.Laminado, new string[]{"I","PS"})
        {
        }

        public override double[] Medidas(TkBitola bit)
        {
            if (bit == null)
                return new double[6];
            TkBitolaIW2 perf = bit as TkBitolaIW2;
            return new double[] { perf.H, perf.Bfs, perf.Tfs, perf.Bfi, perf.Tfi, perf.Tw };
        }

        /// <summary>
        /// Six numbers are needed, which separates this type from cTipoBitolaIW under the same
        /// prefixes. They are read as height, top width, top thickness, bottom width, bottom
        /// thickness and web thickness. Example: "PS" with 400, 200, 12, 150, 10 and 6 gives
        /// "PS400X200X12X150X10X6"; the area is 0.
        /// </summary>
        protected override TkBitola GeraBitolaParametrica(string nome, List<double> listPar)
        {
            if ((listPar.Count == 6))
            {
                double altura = (double)listPar[0];
                double bfs = (double)listPar[1];
                double tfs = (double)listPar[2];
                double bfi = (double)listPar[3];
                double tfi = (double)listPar[4];
                double tw = (double)listPar[5];
                string nomeComp = nome + altura.ToString() + "X" + bfs.ToString() + "X" + tfs.ToString() + "X" + bfi.ToString() + "X" + tfi.ToString() + "X" + tw.ToString();
                nomeComp = nomeComp.Replace(',', '.');
               return new TkBitolaIW2(nomeComp, altura, bfs, tfs, bfi, tfi, tw, 0.0);
            }
            return null;
        }

        public override string[] NomesPropriedades { get { return new string[] { "H", "Bfs", "tfs", "Bfi", "tfi", "tw" }; } }
        public override string[] Unidades { get { return new string[] { "mm", "mm", "mm", "mm", "mm", "mm" }; } }
        public override string Nome { get { return "I diff. flanges"; } }
        public override string[] HelpParametrico { get { return new string[] { "I  h X bfs X tfs X bfi X tfi X tw", "PS  h X bfs X tfs X bfi X tfi X tw" }; } }

        public override TkBitola GetNewBitola(string nome,double[]parametros, double area, cTipoBitola.eTpPerfil tpLamDob)
        {
            // All six values must be strictly positive; this shape has no angle entry, so no zero
            // is allowed.
            if(!TestaParametros(6, parametros, new int[]{}))
                return null;
           TkBitolaIW2 newPerf = new TkBitolaIW2(nome,parametros[0],parametros[1],parametros[2],
               parametros[3], parametros[4],parametros[5],area);
            return newPerf;
        }
    }
}
