#region Imports

using System;
using System.Collections.Generic;
using System.Linq;
using DorviNia;
using TkLanguages;

#endregion

namespace WeldeTia
{
    /// <summary>
    /// Parses section names written as a text prefix followed by dimensions separated by 'x', 'X'
    /// or '*', such as "CH" then width and height.
    /// </summary>
    public static class BitolaParametrica
    {
        /// <summary>
        /// Tenta decifrar uma bitola que tem a definição paramétrica, retornando o tipo da bitola e os parâmetros
        /// </summary>
        /// <param name="bitola"></param>
        /// <param name="prefixo"></param>
        /// <param name="parametros"></param>
        /// <returns></returns>
        public static bool TryDecifraBitola(string bitola, out string prefixo, out double[] parametros)
        {
            // Outputs are set first so every false return leaves prefixo and parametros null,
            // except a failed number parse, which leaves an empty array.
            prefixo = null;
            parametros = null;
            // Acerta bitola
            if (!CheckBitola(ref bitola)) return false;
            // A prefix is always present here because CheckBitola adds "CH" to names starting with
            // a digit, so the bool result is not needed.
            GetPrefixoParametros(bitola, out prefixo, out string s);
            // decifra paramêtros
            if (!DecifraParametros(s, out parametros)) return false;
            // Testa se algum parametro é com valor = 0
            for (int i = 0; i < parametros.Length; i++)
                if (parametros[i] == 0) return false;
            // Certifica que ao menos um parametro foi decifrado
            return parametros.Length!=0;
        }

        /// <summary>
        /// Converte a bitola paramétrica na unid. escolhida
        /// </summary>
        /// <param name="bitola"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        public static string ConverteUnidade(string bitola, UserUnits.LenghtUnitsEnum unit)
        {
            // The name is returned unchanged when it cannot be parsed or any dimension is zero, so
            // callers can pass any section name.
            if (TryDecifraBitola(bitola, out string prefixo, out double[] parametros))
            {
                // The first dimension has no leading separator; the rest are joined with "X", so
                // "CH10x200" comes back as "CH" plus the two converted lengths joined by "X".
                string res = prefixo + UserUnits.RemoveDecimaisNulas(UserUnits.LengthString(parametros[0], 2));
                for (int i = 1; i< parametros.Length; i++)
                    res += "X" + UserUnits.RemoveDecimaisNulas(UserUnits.LengthString(parametros[i], 2));
                return res;
            }
            return bitola;
        }

        /// <summary>
        /// Converte a bitola paramétrica para ser em milímetros
        /// </summary>
        /// <param name="bitola"></param>
        /// <returns></returns>
        public static string ConverteParaMilimetros(string bitola)
        {
            // This overload keeps dimensions as raw text so LengthToMillimeters can read any unit
            // marks written with them, which the numeric overload would reject.
            if (TryDecifraBitola(bitola, out string prefixo, out string[] parametros))
            {
                string res = prefixo;
                bool primeiro = true;
                foreach (string p in parametros)
                {
                    double val = UserUnits.LengthToMillimeters(p);
                    string s = UserUnits.RemoveDecimaisNulas(UserUnits.ConvertString(val, 2));
                    if (primeiro)
                    {
                        res += s;
                        primeiro = false;
                    }
                    else 
                        res += "X" + s;
                }
                return res;
            }
            return bitola;
        }

        /// <summary>
        /// Tenta decifrar uma bitola que tem a definição paramétrica, retornando o tipo da bitola e os parâmetros
        /// </summary>
        /// <param name="bitola"></param>
        /// <param name="prefixo"></param>
        /// <param name="parametros"></param>
        /// <returns></returns>
        private static bool TryDecifraBitola(string bitola, out string prefixo, out string[] parametros)
        {
            prefixo = null;
            parametros = null;
            // Acerta bitola
            if (!CheckBitola(ref bitola)) return false;
            GetPrefixoParametros(bitola, out prefixo, out string s);
            // decifra paramêtros
            parametros = DecifraParametrosString(s);
            // Certifica que ao menos um parametro foi decifrado
            return parametros.Length != 0;
        }

        /// <summary>
        /// Acrescenta o preffixo em perfis que não possuem
        /// </summary>
        /// <param name="bitola"></param>
        private static bool CheckBitola(ref string bitola)
        {
            // The leading-space cleanup must come before the digit check so " 10x200" still gets
            // the "CH" prefix.
            bitola= StringUtil.LimpaInicio(bitola);
            if (bitola.Length==0) return false;
            // Check se não começa com número
            char[] numeros = {'0','1','2','3','4','5','6', '7', '8', '9' };
            // A name that starts with a digit is treated as a plate, so "10x200" becomes
            // "CH10x200".
            if (numeros.Contains(bitola[0]))
                bitola = "CH" + bitola;
            return true;
        }

        /// <summary>
        /// Retorna os caracteres não numéricos do início da bitola
        /// </summary>
        /// <param name="bitola"></param>
        /// <returns></returns>
        private static string FindPrefixo(string bitola)
        {
            char[] numeros = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
            int i = 0;
            string prefixo = "";
            while (i < bitola.Length && !numeros.Contains(bitola[i]))
                prefixo += bitola[i++].ToString();
            return prefixo;
        }

        /// <summary>
        /// Retorna a parte com os parâmetros possiveis trocando "." por "," nos decimais
        /// </summary>
        /// <param name="bitola"></param>
        /// <param name="prefixo"></param>
        /// <param name="parametros"></param>
        /// <returns></returns>
        private static bool GetPrefixoParametros(string bitola, out string prefixo, out string parametros)
        {
            // Pesquisa os caracteres numericos
            prefixo = FindPrefixo(bitola);
            // prefixo
            if (prefixo != "")
            {
                // Decimal points become commas before the number parser reads them, so "CH6.3x100"
                // is read the same as "CH6,3x100".
                parametros = bitola.Remove(0, prefixo.Length);
                // trocando '.' por ','
                parametros = parametros.Replace('.', ',');
                return true;
            }
            parametros = "";
            return false;
        }

        /// <summary>
        /// Decifra bitola CHxLARGxALTURA ou bxLxT
        /// </summary>
        /// <param name="paramString"></param>
        /// <param name="parametros"></param>
        /// <returns></returns>
        private static bool DecifraParametros(string paramString, out double[] parametros)
        {
            // An empty array is assigned before parsing, so a rejected token leaves an empty
            // result rather than null.
            parametros = new double[0];
            // Troca 'x' por espaços
            foreach (char c in xStr)
                paramString = paramString.Replace(c, ' ');
            List<double> lParam = new List<double>();
            // decifra
            bool erro = false;
            double a;
            while (StringUtil.ExisteToken(paramString))
            {
                string s = StringUtil.GetToken(ref paramString);
                // Tokens may hold only digits, '.' and ','. A unit mark such as "mm" makes the
                // whole name fail.
                if (ApenasNumeros(s))
                {
                    a = StringUtil.GetNumber(ref s, out erro);
                    // In this flag, true marks a number that was read; any token that fails ends
                    // the whole parse with false.
                    if (erro) lParam.Add(a);
                    else return false;
                }
                else return false;
            }
            parametros = lParam.ToArray();
            return true;
        }

        /// <summary>
        /// Decifra bitola CHxLARGxALTURA ou bxLxT
        /// </summary>
        /// <param name="paramString"></param>
        /// <returns></returns>
        private static string[] DecifraParametrosString(string paramString)
        {
            // Troca separadores por espaços
            foreach (char c in xStr)
                paramString = paramString.Replace(c, ' ');
            List<string> lParam = new List<string>();
            // decifra
            while (StringUtil.ExisteToken(paramString))
            {
                string s = StringUtil.GetToken(ref paramString);
                lParam.Add(s);
            }
            return lParam.ToArray();
        }

        /// <summary>
        /// Separators between dimensions; each one is replaced by a space so the tokenizer splits
        /// on it.
        /// </summary>
        private static readonly char[] xStr = { 'x', 'X', '*' };

        private static bool ApenasNumeros(string token)
        {
            string numeros = token;
            for (int i = 0; i < numeros.Length; i++)
            {
                char c = numeros[i];
                // testa se o caaracter não está na lista de números
                if (!BitolaParametrica.numeros.Contains(c)) return false;
            }
            return true;
        }
        private const string numeros = "0123456789.,";
    }
}
