/*
 * Describes U channels, registered as Ambos. Whether a given channel counts as rolled or
 * cold-formed is decided from its thicknesses when it is built.
 */
using System;
using System.Collections.Generic;
using TkLanguages;

namespace WeldeTia
{
    public class cTipoBitolaU : cTipoBitola
    {
        internal cTipoBitolaU()
            : base(typeof(TkBitolaU), eTpPerfil.Ambos, new string[] { "U" })
        {
        }

        /// <summary>
        /// Order is height, flange width, web thickness, flange thickness, angle, matching the five
        /// units listed below.
        /// </summary>
        public override double[] Medidas(TkBitola bit)
        {
            if (bit == null)
                return new double[5];
            TkBitolaU perf = bit as TkBitolaU;
            return new double[] { perf.H, perf.Bf, perf.EspAlma,perf.EspMesa, perf.AngMesaRad };
        }

        /// <summary>
        /// Three numbers; the single thickness fills both web and flange, and the profile is marked
        /// Dobrado. Example: 150, 50 and 3 give "U150X50X3" with web and flange both 3. The name
        /// always starts with "U" and the angle and area are 0.
        /// </summary>
        protected override TkBitola GeraBitolaParametrica(string nome, List<double> listPar)
        {
            if (listPar.Count == 3)
            {
                double altura = (double)listPar[0];
                double bf = (double)listPar[1];
                double esp = (double)listPar[2];
                string nomeComp = "U" + altura.ToString() + "X" + bf.ToString() + "X" + esp.ToString();
                nomeComp = nomeComp.Replace(',', '.');
                return new TkBitolaU(nomeComp, altura, bf, esp, esp, 0.0, 0.0, TkBitola.eTipoBitola.Dobrado);
            }
            return null;
        }

        public override string[] NomesPropriedades { get { return cLanguage.GetArrayString("BitUProp"); } }
        public override string[] Unidades { get { return new string[] { "mm", "mm", "mm", "mm", "rad" }; } }
        public override string Nome { get { return cLanguage.GetString("BitU"); } }
        public override string[] HelpParametrico { get { return new string[] { "U h x bf x esp" }; } }

        public override TkBitola GetNewBitola(string nome, double[] parametros, double area, cTipoBitola.eTpPerfil tpLamDob)
        {
            // Only the angle at index 4 may be zero.
            if (!TestaParametros(5, parametros, new int[] { 4 }))
                return null;
            TkBitola.eTipoBitola tpLD;
            // Equal web and flange thickness marks a cold-formed channel and anything else a
            // rolled one. For instance, 3 and 3 give Dobrado, while 5 and 8 give Laminado. The
            // tpLamDob argument plays no part in this choice.
            if (parametros[2] == parametros[3])
                tpLD = TkBitola.eTipoBitola.Dobrado;
            else
                tpLD = TkBitola.eTipoBitola.Laminado;
            TkBitolaU newPerf = new TkBitolaU(nome, parametros[0], parametros[1], parametros[2], 
                parametros[3], parametros[4], area, tpLD);
            return newPerf;
        }
    }
}
