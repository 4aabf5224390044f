/*
 * Angle family for cTipoBitola: it reports an angle's three measures, builds angles from "L"
 * shorthand with two or three numbers, and builds them from edited measures. Two numbers give a
 * rolled equal-leg angle and three give a cold-formed one. Any other count returns null, so
 * GetBitolaParametrica moves on to the next family with that prefix, or gives up.
 */
using System;
using System.Collections.Generic;
using TkLanguages;

namespace WeldeTia
{
    /// <summary>
    /// Angle family, registered as both rolled and cold-formed.
    /// </summary>
    public class cTipoBitolaL : cTipoBitola
    {
        internal cTipoBitolaL()
            : base(typeof(TkBitolaL), eTpPerfil.Ambos, new string[] { "L" })
        {
        }

        public override double[] Medidas(TkBitola bit)
        {
            // A null profile yields three zeros, one per measure, so callers still get an array of
            // the expected length.
            if (bit == null)
                return new double[3];
            // Callers must pass a TkBitolaL; for any other type perf is null and the next line
            // throws.
            TkBitolaL perf = bit as TkBitolaL;
            // Order is height, width, thickness, the same order Unidades uses and GetNewBitola
            // reads back.
            return new double[] { perf.Alt, perf.Larg, perf.Esp };
        }

        protected override TkBitola GeraBitolaParametrica(string nome, List<double> listPar)
        {
            // Two values mean an equal-leg rolled angle: "L 50x5" gives both legs 50 and thickness
            // 5.
            if ((listPar.Count == 2))
            {
                double alt = (double)listPar[0];
                double larg = (double)listPar[1];
                // "L 50x5" gives "L50X5"; ToString follows the current culture, so 6.3 may print
                // as "6,3", which the next line turns into "6.3".
                string nomeCompl = nome + alt.ToString() + "X" + larg.ToString();
                nomeCompl = nomeCompl.Replace(',', '.');
                // The height is passed twice for the two equal legs, and the area argument is 0
                // here, while GetNewBitola passes the supplied area.
                return new TkBitolaL(nomeCompl, alt, alt, larg, 0, TkBitola.eTipoBitola.Laminado);
            }
            else if ((listPar.Count == 3))
            {
                double alt = (double)listPar[0];
                double larg = (double)listPar[1];
                double esp = (double)listPar[2];
                string nomeCompl = nome + alt.ToString() + "X" + larg.ToString() + "X" + esp.ToString();
                nomeCompl = nomeCompl.Replace(',', '.');
                // "L 60x40x3" gives legs 60 and 40 with thickness 3, marked cold-formed.
                return new TkBitolaL(nomeCompl, alt, larg, esp, 0, TkBitola.eTipoBitola.Dobrado);
            }
            return null;
        }

        public override string[] NomesPropriedades { get { return cLanguage.GetArrayString("BitLProp"); } }
        public override string[] Unidades { get { return new string[] { "mm", "mm", "mm" }; } }
        public override string Nome { get { return "Rolled angle"; } }
        public override string[] HelpParametrico { get { return new string[] { "L aba x esp", "L aba1 X aba2 x esp" }; } }

        public override TkBitola GetNewBitola(string nome,double[]parametros, double area, cTipoBitola.eTpPerfil tpLamDob)
        {
            // All three measures must be positive. Unless tpLamDob is Dobrado the angle is marked
            // rolled, so Ambos gives rolled.
            if (!TestaParametros(3, parametros, new int[]{}))
                return null;
            TkBitola.eTipoBitola tpLD = TkBitola.eTipoBitola.Laminado;
            if(tpLamDob == eTpPerfil.Dobrado)
                tpLD = TkBitola.eTipoBitola.Dobrado;
            TkBitolaL newPerf = new TkBitolaL(nome, parametros[0], parametros[1], parametros[2], 
                area, tpLD);
            return newPerf;
        }
    }
}
