/*
 * Provides token-parsing helpers for text command lines. Most methods delegate to StringUtil; the
 * rest add command lookup, integer-list reading and named-parameter extraction. Methods that take
 * a ref string consume tokens from the front of the caller's string, so repeated calls walk along
 * one line. Methods that take a plain string work on a copy and leave the caller's line unchanged.
 */
using System;
using System.Collections.Generic;

namespace DorviNia
{
    public class AldeVik
    {
        #region Utils
        protected string LimpaInicio(string s)
        {
            return StringUtil.LimpaInicio(s);
        }

        public string GetToken(ref string s)
        {
            return StringUtil.GetToken(ref s);
        }

        public string GetTokenAspas(ref string line)
        {
            return StringUtil.GetTokenAspas(ref line);
        }

        protected bool NextTokenIsNum(string s)
        {
            return StringUtil.NextTokenIsNum(s);
        }

        /// <summary>
        /// Consumes one token and returns its 1-based position in comandos, or 0 when it is not
        /// there. For example, with {"A","B"} and the token "B", the loop stops at i=1 and the
        /// method returns 2.
        /// </summary>
        protected int GetComando(ref string s, string[] comandos)
        {
            int iMax = comandos.Length;
            int i = 0;
            string t = GetToken(ref s);
            while (i < iMax && t != comandos[i])
                i++;
            if (i == iMax)
                i = 0;
            else
                i++;
            return i;
        }

        /// <summary>
        /// Because s is passed by value, the caller's line keeps its token, so this only peeks at
        /// the next command.
        /// </summary>
        protected int CheckComando(string s, string[] comandos)
        {
            return GetComando(ref s, comandos);
        }

        public double GetNumber(ref string s)
        {
            return StringUtil.GetNumber(ref s);
        }
        public int GetNumberInt(ref string s)
        {
            return StringUtil.GetNumberInt(ref s);
        }

        /// <summary>
        /// Counts tokens on a copy of line until GetToken returns an empty string, so the caller's
        /// string is left unchanged.
        /// </summary>
        public int GetNumTokens(string line)
        {
            int ret = 0;
            string l = line;
            while (GetToken(ref l) != "")
                ret++;
            return ret;
        }

        /// <summary>
        /// Reads numbers into Lista. After the last number, the token "A" followed by m expands a
        /// range. For example, "3 5 A 8" adds 3 and 5, then 6, 7 and 8. The range starts from the
        /// last number read. If m is not larger, an error dialog is shown and nothing more is
        /// added. A final recursion continues with any numbers that follow the range.
        /// </summary>
        protected void LeListaInt(ref List<int> Lista, ref string line)
        {
            int n = 0;
            while (NextTokenIsNum(line))
            {
                n = GetNumberInt(ref line);
                Lista.Add(n);
            }
            if (n > 0)
            {
                // Peeks on a copy so the "A" token is consumed only when it really is there.
                string l = line;
                if (GetComando(ref l, new string[] { "A" }) == 1)
                {
                    GetToken(ref line);
                    int m = GetNumberInt(ref line);
                    if (m > n)
                    {
                        n++;
                        while (n <= m)
                        {
                            Lista.Add(n);
                            n++;
                        }
                    }
                    else
                    {
                        TsShowDialog.Message("Error reading the list");
                    }
                }
            }
            if (NextTokenIsNum(line))
                LeListaInt(ref Lista, ref line);
        }

        /// <summary>
        /// Returns the text that follows the first occurrence of comando in line, so the
        /// parameter's value is read next.
        /// </summary>
        private string CutString(string comando, string line)
        {
            int i = line.IndexOf(comando) + comando.Length;
            return line.Substring(i);
        }

        protected double GetParamNumber(string param, string line)
        {
            string s = CutString(param, line);
            return GetNumber(ref s);
        }

        protected int GetParamNumberInt(string param, string line)
        {
            string s = CutString(param, line);
            return GetNumberInt(ref s);
        }

        protected string GetParamToken(string param, string line)
        {
            string s = CutString(param, line);
            return GetToken(ref s);
        }

        /// <summary>
        /// Replaces each '=' with a space so that "key=value" splits into two tokens for GetToken.
        /// </summary>
        protected void TiraSinalIgual(ref string line)
        {
            string s2 = "";
            for (int i = 0; i < line.Length; i++)
            {
                if (line[i] == '=')
                    s2 += " ";
                else
                    s2 += line[i];
            }
            line = s2;
        }

        protected bool ProxComando(string line, string comando)
        {
            return StringUtil.ProxComando(line, comando);
        }
        #endregion
    }
}
