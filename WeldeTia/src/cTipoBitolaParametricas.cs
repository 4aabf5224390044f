#region Imports

using System.Collections.Generic;
using DorviNia;
using TkLanguages;

#endregion

namespace WeldeTia
{
    /// <summary>
    /// Tipo de bitola paramétrica para arruelas
    /// </summary>
    public class cTipoBitolaArruela : cTipoBitola
    {
        /// <summary>
        /// A washer can be named with "ARRUELA" or "WASHER". Both names create the same section
        /// type.
        /// </summary>
        internal cTipoBitolaArruela()
            : base(typeof(TkBitolaArruela), eTpPerfil.Laminado, new string[] { "ARRUELA", "WASHER" }) { }

        #region Métodos

        /// <summary>
        /// Retorna as medidas de uma bitola desse tipo
        /// Caso o 'bit' não seja de um tipo aceito por esse cTipoBitola, medidas zeradas são retornadas
        /// </summary>
        public override double[] Medidas(TkBitola bit)
        {
            TkBitolaArruela bArr = bit as TkBitolaArruela;
            if (bArr != null) // Caso em que a bitola é aceita por esse cTipoBitola
            {
                return new double[] { bArr.DiamExt, bArr.DiamInt, bArr.EspArr };
            }
            return new double[3];
        }

        /// <summary>
        /// Traduz o nome em tokens e gera uma bitola seguindo esse padrão se tudo der certo, senão retorna null
        /// Reimplementar esse método para que cada bitola trate do seu padrão de nomenclatura
        /// </summary>
        protected override TkBitola GeraBitolaParametrica(string nome, List<double> listPar)
        {
            // Nomenclatura específica dessa classe
            if (listPar.Count == 1)
            {
                // The name is rebuilt from the parsed number, and any comma decimal becomes a
                // point, so the saved name does not depend on the locale.
                string bitola = nome + listPar[0].ToString();
                bitola = bitola.Replace(',', '.');
                // A round washer built from one number uses that number as the inner diameter, 1.7
                // times it as the outer diameter, and a fixed 4.76 thickness. For example, 20
                // gives an outer diameter of 34.
                double DiamExt = listPar[0] * 1.7;
                TkBitola bit = new TkBitolaArruela(bitola, DiamExt, listPar[0], 4.76);
                return bit;
            }

            // Any number of parameters other than one is rejected, with null.
            return null;
        }

        /// <summary>
        /// Nomes das propriedades que se mostram numa lista de bitolas
        /// </summary>
        public override string[] NomesPropriedades { get { return new string[] { "Diam,Ext", "Diam,Int", "Thick." }; } }

        /// <summary>
        /// Unidades que dever ser mostradas para cada propridade
        /// </summary>
        public override string[] Unidades { get { return new string[] { "mm", "mm", "mm" }; } }

        /// <summary>
        /// Nome do tipo dessa bitola
        /// </summary>
        public override string Nome { get { return "Washer"; } }

        /// <summary>
        /// String de help para bitolas paramétricas
        /// </summary>
        public override string[] HelpParametrico { get { return new string[] { "ARRUELA diam", "WASHER diam" }; } }

        /// <summary>
        /// Gera esse tipo de bitola a partir de uma string com todos o devidos nomes e paramêtros
        /// De acordo com os parametros passados
        /// Retorna null caso não consiga fazê-lo
        /// </summary>
        public override TkBitola GetNewBitola(string nome, double[] parametros, double area, eTpPerfil tpLamDob)
        {
            // The parameters must be three, in the same order Medidas returns them: outer
            // diameter, inner diameter, thickness.
            if (!TestaParametros(3, parametros))
                return null;
            TkBitola bit = new TkBitolaArruela(nome, parametros[0], parametros[1], parametros[2]);
            return bit;
        }
        #endregion
    }

    /// <summary>
    /// A square washer uses "ARRQUAD" or "SQUARE-WASHER". It stores the same three values as the
    /// round washer, but its first column is shown as "Height".
    /// </summary>
    public class cTipoBitolaArruelaQuadrada : cTipoBitola
    {
        internal cTipoBitolaArruelaQuadrada()
            : base(typeof(TkBitolaArruelaQuadrada), eTpPerfil.Laminado, new string[] { "ARRQUAD", "SQUARE-WASHER" }) { }

        #region Métodos

        /// <summary>
        /// Retorna as medidas de uma bitola desse tipo
        /// Caso o 'bit' não seja de um tipo aceito por esse cTipoBitola, medidas zeradas são retornadas
        /// </summary>
        public override double[] Medidas(TkBitola bit)
        {
            TkBitolaArruelaQuadrada bArr = bit as TkBitolaArruelaQuadrada;
            if (bArr != null) // Caso em que a bitola é aceita por esse cTipoBitola
            {
                return new double[] { bArr.DiamExt, bArr.DiamInt, bArr.EspArr };
            }
            return new double[3];
        }

        /// <summary>
        /// Traduz o nome em tokens e gera uma bitola seguindo esse padrão se tudo der certo, senão retorna null
        /// Reimplementar esse método para que cada bitola trate do seu padrão de nomenclatura
        /// </summary>
        protected override TkBitola GeraBitolaParametrica(string nome, List<double> listPar)
        {
            // Nomenclatura específica dessa classe
            if (listPar.Count == 1)
            {
                string bitola = nome + listPar[0].ToString();
                bitola = bitola.Replace(',', '.');
                // Uses the same rule as the round washer: 1.7 times the inner size for the first
                // value and a fixed 4.76 thickness. For example, 16 gives 27.2.
                double DiamExt = listPar[0] * 1.7;
                TkBitola bit = new TkBitolaArruelaQuadrada(bitola, DiamExt, listPar[0], 4.76);
                return bit;
            }

            return null;
        }

        /// <summary>
        /// Nomes das propriedades que se mostram numa lista de bitolas
        /// </summary>
        public override string[] NomesPropriedades { get { return new string[] { "Height", "Diam,Int", "Thick." }; } }

        /// <summary>
        /// Unidades que dever ser mostradas para cada propridade
        /// </summary>
        public override string[] Unidades { get { return new string[] { "mm", "mm", "mm" }; } }

        /// <summary>
        /// Nome do tipo dessa bitola
        /// </summary>
        public override string Nome { get { return "Square-Washer"; } }

        /// <summary>
        /// String de help para bitolas paramétricas
        /// </summary>
        public override string[] HelpParametrico { get { return new string[] { "ARRQUAD diam", "SQUARE-WASHER diam" }; } }

        /// <summary>
        /// Gera esse tipo de bitola a partir de uma string com todos o devidos nomes e paramêtros
        /// De acordo com os parametros passados
        /// Retorna null caso não consiga fazê-lo
        /// </summary>
        public override TkBitola GetNewBitola(string nome, double[] parametros, double area, eTpPerfil tpLamDob)
        {
            if (!TestaParametros(3, parametros))
                return null;
            TkBitola bit = new TkBitolaArruelaQuadrada(nome, parametros[0], parametros[1], parametros[2]);
            return bit;
        }

        #endregion
    }

    /// <summary>
    /// A nut uses "PORCA" or "NUT" and stores the outer diameter, inner diameter and height.
    /// </summary>
    public class cTipoBitolaPorca : cTipoBitola
    {
        internal cTipoBitolaPorca()
            : base(typeof(TkBitolaPorca), eTpPerfil.Laminado, new string[] { "PORCA", "NUT"}) { }

        #region Métodos

        /// <summary>
        /// Retorna as medidas de uma bitola desse tipo
        /// Caso o 'bit' não seja de um tipo aceito por esse cTipoBitola, medidas zeradas são retornadas
        /// </summary>
        public override double[] Medidas(TkBitola bit)
        {
            TkBitolaPorca bArr = bit as TkBitolaPorca;
            if (bArr != null) // Caso em que a bitola é aceita por esse cTipoBitola
            {
                return new double[] { bArr.DiamExt, bArr.DiamInt, bArr.EspPorca };
            }
            return new double[3];
        }

        /// <summary>
        /// Traduz o nome em tokens e gera uma bitola seguindo esse padrão se tudo der certo, senão retorna null
        /// Reimplementar esse método para que cada bitola trate do seu padrão de nomenclatura
        /// </summary>
        protected override TkBitola GeraBitolaParametrica(string nome, List<double> listPar)
        {
            // Nomenclatura específica dessa classe
            if (listPar.Count == 1)
            {
                string bitola = nome + listPar[0].ToString();
                bitola = bitola.Replace(',', '.');
                // A nut built from one number uses that number as both the inner diameter and the
                // thickness, with 1.7 times it as the outer diameter. For example, 24 gives 40.8,
                // 24 and 24.
                double DiamExt = listPar[0] * 1.7;
                TkBitola bit = new TkBitolaPorca(bitola, DiamExt, listPar[0], listPar[0]);
                return bit;
            }

            return null;
        }

        /// <summary>
        /// Nomes das propriedades que se mostram numa lista de bitolas
        /// </summary>
        public override string[] NomesPropriedades { get { return new string[] { "Diam,Ext", "Diam,Int", "Thick." }; } }

        /// <summary>
        /// Unidades que dever ser mostradas para cada propridade
        /// </summary>
        public override string[] Unidades { get { return new string[] { "mm", "mm", "mm" }; } }

        /// <summary>
        /// Nome do tipo dessa bitola
        /// </summary>
        public override string Nome { get { return "Nut"; } }

        /// <summary>
        /// String de help para bitolas paramétricas
        /// </summary>
        public override string[] HelpParametrico { get { return new string[] { "PORCA diam", "NUT diam" }; } }

        /// <summary>
        /// Gera esse tipo de bitola a partir de uma string com todos o devidos nomes e paramêtros
        /// De acordo com os parametros passados
        /// Retorna null caso não consiga fazê-lo
        /// </summary>
        public override TkBitola GetNewBitola(string nome, double[] parametros, double area, eTpPerfil tpLamDob)
        {
            // The three parameters are used in the same order that Medidas returns them.
            if (!TestaParametros(3, parametros))
                return null;
            TkBitola bit = new TkBitolaPorca(nome, parametros[0], parametros[1], parametros[2]);
            return bit;
        }
        #endregion
    }

}
