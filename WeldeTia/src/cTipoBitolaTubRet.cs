/*
 * Rectangular and square tube family for cTipoBitola: it reports four measures, parses shorthand
 * with two, three or four numbers, and builds tubes from edited measures. GeraBitolaParametrica
 * never looks at the prefix, so TR and TQ accept exactly the same forms. Any other count returns
 * null, so the next family with that prefix is tried. GetNewBitola must receive measures in the
 * order Medidas gives them.
 */
using System;
using System.Collections.Generic;
using TkLanguages;

namespace WeldeTia
{
    /// <summary>
    /// Rectangular/square tube family with prefixes TR and TQ; every parametric form is marked
    /// cold-formed.
    /// </summary>
    public class cTipoBitolaTubRet : cTipoBitola
    {
        internal cTipoBitolaTubRet()
            : base(typeof(TkBitolaTuboRetangular), eTpPerfil.Ambos,
            new string[] { "TR","TQ"})
        {
        }

        public override double[] Medidas(TkBitola bit)
        {
            // A null profile yields four zeros, one per measure.
            if (bit == null)
                return new double[4];
            // Callers must pass a TkBitolaTuboRetangular; for any other type perf is null and the
            // next line throws.
            TkBitolaTuboRetangular perf = bit as TkBitolaTuboRetangular;
            // Index 2 is the flange wall and index 3 the web wall, which is the order GetNewBitola
            // expects.
            return new double[] {perf.Alt,perf.Larg, perf.EspMesa,perf.EspAlma};
        }

        protected override TkBitola GeraBitolaParametrica(string nome, List<double> listPar)
        {
            // Two values mean a square tube: "TQ 100x4" gives 100x100 with both walls 4.
            if ((listPar.Count == 2))
            {
                double alt = (double)listPar[0];
                double larg = (double)listPar[1];
                // "TQ 100x4" gives the name "TQ100X4"; decimal commas from culture-dependent
                // ToString become dots.
                string nomeCompl = nome + alt.ToString() + "X" + larg.ToString();
                nomeCompl = nomeCompl.Replace(',', '.');
                return new TkBitolaTuboRetangular(nomeCompl, alt, alt, larg, larg, 0.0, TkBitola.eTipoBitola.Dobrado);
            }
            else if ((listPar.Count == 3))
            {
                double alt = (double)listPar[0];
                double larg = (double)listPar[1];
                double esp = (double)listPar[2];
                string nomeCompl = nome + alt.ToString() + "X" + larg.ToString() + "X" + esp.ToString();
                nomeCompl = nomeCompl.Replace(',', '.');
                // "TR 100x50x3" gives a 100 by 50 tube with both walls 3.
                return new TkBitolaTuboRetangular(nomeCompl, alt, larg, esp, esp, 0.0, TkBitola.eTipoBitola.Dobrado);
            }
            else if ((listPar.Count == 4))
            {
                double alt = (double)listPar[0];
                double larg = (double)listPar[1];
                double espAlma = (double)listPar[2];
                // Shorthand lists the web before the flange, the reverse of Medidas: "TR
                // 200x100x6x8" gives a web of 6 and a flange of 8.
                double espAba = (double)listPar[3];
                string nomeCompl = nome + alt.ToString() + "X" + larg.ToString() + "X" + espAlma.ToString()
                    + "X" + espAba.ToString();
                nomeCompl = nomeCompl.Replace(',', '.');
                // The constructor takes the web before the flange, so the parsed values pass
                // straight through in the order they were read.
                return new TkBitolaTuboRetangular(nomeCompl, alt, larg, espAlma, espAba, 0.0, TkBitola.eTipoBitola.Dobrado);
            }
            // Returning null lets the lookup try the next family registered for the same prefix.
            return null;
        }

        public override string[] NomesPropriedades { get { return cLanguage.GetArrayString("BitTRProp"); } }
        public override string[] Unidades { get { return new string[] { "mm", "mm", "mm", "mm" }; } }
        public override string Nome { get { return cLanguage.GetString("BitTuboRet"); } }
        /// <summary>
        /// These examples only document the accepted forms; parsing does not read them.
        /// </summary>
        public override string[] HelpParametrico { get { return new string[] { "(TQ ou TR) width x thick.", "TR height x width x thick. / height x width x web x flange" }; } }

        public override TkBitola GetNewBitola(string nome,double[]parametros, double area, cTipoBitola.eTpPerfil tpLamDob)
        {
            // Measures arrive in the Medidas order (height, width, flange, web) and the flange/web
            // pair is swapped for the constructor. Equal walls mark the tube cold-formed, unequal
            // walls rolled, whatever tpLamDob says.
            if (!TestaParametros(4, parametros, new int[]{ }))
                return null;
            TkBitola.eTipoBitola tpLD;
            // The comparison is exact, so walls of 3 and 3.0001 count as unequal and the tube is
            // marked rolled.
            if (parametros[2] == parametros[3])
                tpLD = TkBitola.eTipoBitola.Dobrado;
            else
                tpLD = TkBitola.eTipoBitola.Laminado;
            TkBitolaTuboRetangular newPerf=new TkBitolaTuboRetangular(nome, parametros[0],
                parametros[1], parametros[3], parametros[2], area, tpLD);
            return newPerf;
        }

    }
}
