/*
 * Maps each steel profile class to a descriptor that knows its measures, labels, units and
 * parametric prefixes, and builds profiles from entered values. The static TiposBitola array is
 * the registry. GetTipoBitola finds a descriptor by the exact runtime type of a profile.
 * GetBitolaParametrica turns a typed designation into a profile by asking, in registry order, each
 * descriptor that claims the parsed prefix until one returns a profile. Subclasses override the
 * virtual members; the base versions return null or an empty value, so a type that does not
 * override them yields no profile.
 */
using System;
using System.Linq;

using DorviNia;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WeldeTia
{
    public abstract class cTipoBitola
    {
        private Type tipoBitola;
        private cTipoBitola.eTpPerfil tipoLamDob;
        static private char[] xStr = { 'x', 'X', '*' };

        /// <summary>
        /// Prefixes this type answers to in parametric designations; every registered descriptor
        /// passes a non-null array, and two descriptors may share a prefix.
        /// </summary>
        protected string[] nomesParametricos;//Nomes das bitolas que apareceram como parâmetro

        /// <summary>
        /// Order matters: GetTipoBitola reports positions in this array as index, and descriptors
        /// that share a prefix are tried in this order, so cTipoBitolaIW is asked before
        /// cTipoBitolaIW2 for "I".
        /// </summary>
        public static readonly cTipoBitola[] TiposBitola = new cTipoBitola[]{
            new cTipoBitolaIW(),
            new cTipoBitolaIW2(),
            new cTipoBitolaL(),
            new cTipoBitolaTuboRed(),
            new cTipoBitolaTubRet(),
            new cTipoBitolaU(),
            new cTipoBitolaUE(),
            new cTipoBitolaZ(),
            new cTipoBitolaBR(),
            new cTipoBitolaBarraChata(),
            new cTipoBitolaT(),
            new cTipoBitolaPorca(),
            new cTipoBitolaArruela(),
            new cTipoBitolaArruelaQuadrada()
        };
        
        public enum eTpPerfil {Ambos, Laminado, Dobrado};

        internal cTipoBitola(Type tipoPerfil,eTpPerfil tipoLamDob, string[] nomesParametricos){
            tipoBitola = tipoPerfil;
            this.tipoLamDob = tipoLamDob;
            this.nomesParametricos = nomesParametricos;
        }

        /// <summary>
        /// Compares Type objects with ==, so a subclass of a registered profile type does not
        /// match. With no match it returns null and index ends equal to the array length, 14.
        /// </summary>
        public static cTipoBitola GetTipoBitola(TkBitola bit, out int index)
        {
            index = 0;
            foreach (cTipoBitola tipo in TiposBitola)
            {
                if (bit.GetType() == tipo.tipoBitola)
                    return tipo;
                index++;
            }
            return null;
        }

        /// <summary>
        /// Overrides return null when the parameter count does not fit the shape, which lets
        /// GetBitolaParametrica move on to the next candidate.
        /// </summary>
        protected virtual TkBitola GeraBitolaParametrica(string nome, List<double> listPar)
        {return null;}
        
        static private cTipoBitola[] TiposUsamPrefixo(string prefixo)
        {
            List<cTipoBitola> novaList = new List<cTipoBitola>();
            foreach (cTipoBitola tipo in TiposBitola)
            {
                if (tipo.UsesPrefixo(prefixo))
                    novaList.Add(tipo);
            }
            return novaList.ToArray();
        }

        /// <summary>
        /// Ordinal, case-sensitive equality, so "i" does not match "I".
        /// </summary>
        private bool UsesPrefixo(string prefixo)
        {
            foreach(string nomePar in NomesParametricos)
            {
                if (nomePar == prefixo)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Example: for prefix "I" both I-section descriptors are asked, and a designation with
        /// four numbers is built by cTipoBitolaIW while one with six is built by cTipoBitolaIW2.
        /// Returns null if parsing fails or no candidate accepts the count.
        /// </summary>
        public static TkBitola GetBitolaParametrica(string bitola)
        {
            string prefixo;
            double[] parametros;
            if(BitolaParametrica.TryDecifraBitola(bitola, out prefixo, out parametros))
            {
                cTipoBitola[] tipos = TiposUsamPrefixo(prefixo);
                foreach (cTipoBitola tip in tipos)
                {
                    TkBitola bit = tip.GeraBitolaParametrica(prefixo, parametros.ToList<double>());
                    if (bit != null)
                        return bit;
                }
                return null;
            }
            else 
                return null;
        }

        /// <summary>
        /// Overrides return values in the same order as NomesPropriedades and Unidades, and a zero
        /// array of that length for a null profile.
        /// </summary>
        public virtual double[] Medidas(TkBitola bit) { return null; }

        public virtual string[] NomesPropriedades { get { return null; } }
        public virtual string[] Unidades { get { return null; } }
        public virtual string Nome { get { return ""; } }
        public cTipoBitola.eTpPerfil TipoLamDob { get { return tipoLamDob; } }

        /// <summary>
        /// Retorna os exemplos de bitola paramétrica.
        /// </summary>
        public virtual string[] HelpParametrico { get { return new string[] { }; } }

        public Type TipoBitola
        {
            get { return tipoBitola; }
        }

        public string[] NomesParametricos { get { return nomesParametricos; } }
        
        public virtual TkBitola GetNewBitola(string nome, double[] parametros, double area, eTpPerfil tpLamDob)
        {
            return null;
        }

        /// <summary>
        /// Only the first numParametros entries are checked, so parametros must hold at least that
        /// many. A negative value always fails, and a zero fails unless its index is listed in
        /// podeSerZero. On failure a message box is shown before false is returned.
        /// </summary>
        protected bool TestaParametros(int numParametros, double[] parametros, params int[] podeSerZero)
        {
            for (int i = 0; i < numParametros; i++)
            {
                if (parametros[i] < 0.0)
                {
                    MessageBox.Show("Parameters must be a positive value.");
                    return false;
                }
                if (parametros[i] == 0.0 && !podeSerZero.Contains(i))
                {
                    MessageBox.Show("There is a zero value that is not allowed.");
                    return false;
                }
            }
            return true;
        }
    }
}
