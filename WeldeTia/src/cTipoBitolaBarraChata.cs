/*
 * Describes flat bars and plates by two measures, height and width, reachable through any of the
 * prefixes CH, PLT, PL or CONC.
 */
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using TkLanguages;

namespace WeldeTia
{
    public class cTipoBitolaBarraChata : cTipoBitola
    {
        internal cTipoBitolaBarraChata()
            : base(typeof(TkBitolaBarraChata), eTpPerfil.Laminado, new string[] { "CH","PLT","PL","CONC"})
        {
        }

        /// <summary>
        /// Returns height then width; a null profile gives two zeros.
        /// </summary>
        public override double[] Medidas(TkBitola bit)
        {
            if (bit == null)
                return new double[2];
            TkBitolaBarraChata barra = bit as TkBitolaBarraChata;
            return new double[] {barra.Alt, barra.Larg };
        }

        /// <summary>
        /// The matched prefix is kept in the name, so a "PL" and a "CH" designation stay distinct.
        /// Example: prefix CH with 6.3 and 100 gives "CH6.3X100", while the constructor receives
        /// the width 100 first and the thickness 6.3 second. The area is 0.
        /// </summary>
        protected override TkBitola GeraBitolaParametrica(string nome, List<double> listPar)
        {
            if ((listPar.Count == 2))
            {
                double espura = (double)listPar[0];
                double largura = (double)listPar[1];
                string nomeCompl = nome + espura.ToString() + "X" + largura.ToString();
                nomeCompl = nomeCompl.Replace(',', '.');
                return new TkBitolaBarraChata(nomeCompl, largura, espura, 0.0);
            }
            return null;
        }

        public override string[] NomesPropriedades { get { return cLanguage.GetArrayString("BitBCProp"); } }
        public override string[] Unidades { get { return new string[] { "mm", "mm" }; } }
        public override string Nome { get { return cLanguage.GetString("BitBC"); } }
        public override string[] HelpParametrico { get { return new string[] { "CH esp x larg", "CONC alt x larg" }; } }

        public override TkBitola GetNewBitola(string nome,double[]parametros, double area, cTipoBitola.eTpPerfil tpLamDob)
        {
            // Both measures must be strictly positive; parametros[0] and parametros[1] go to the
            // constructor in that order.
            if(!TestaParametros(2, parametros, new int[]{}))
                return null;
            TkBitolaBarraChata newPerf = new TkBitolaBarraChata(nome, parametros[0], parametros[1], area);
            return newPerf;
        }
    }
}
