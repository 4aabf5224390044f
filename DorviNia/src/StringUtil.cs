/*
 * Parses and formats plain-text command lines. A caller-owned string is passed by ref, and each
 * Get method strips leading blanks, takes one token or number from the front and leaves the rest
 * for the next call; the Next, Prox and Existe checks work on a copy, so nothing is taken. Numbers
 * may use a dot or a comma as the decimal mark and are normalised before conversion with one
 * shared comma-decimal format. CutString finds a named parameter in a line, optionally ignoring
 * text inside double quotes, and the GetParam methods read the value after it. Coordinate lists,
 * colors and planes are built on these steps and written back as space-separated text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using devDept.Geometry;

namespace DorviNia
{
    public static class StringUtil
    {

        /// <summary>
        /// Static counter shared by every caller. CutString adds one each time a parameter is
        /// missing from a line, and only an assignment to the property resets it.
        /// </summary>
        private static int parametrosNaoEncontrados=0;
        public static int ParametrosNaoEncontrados
        {
            get { return parametrosNaoEncontrados; }
            set { parametrosNaoEncontrados = value; }
        }

        #region Gets and validations
        /// <summary>
        /// Removes every leading character at or below the space code, such as blanks, tabs and
        /// line breaks. Null gives an empty string, so callers can always test Length on the
        /// result. Example: a tab and two spaces before L=5 give L=5.
        /// </summary>
        public static string LimpaInicio(string s)
        {
            if (s == null)
                return "";
            string r = s;
            while ((r.Length > 0) && (r[0] <= ' '))
                r = r.Substring(1);
            return r;
        }

        /// <summary>
        /// Accepts every ASCII character from '!' through 'z', which includes digits, punctuation,
        /// the double quote and '*'. It also accepts the listed accented letters and the braces,
        /// which lie above 'z'. Space, control characters, '|' and '~' end a token.
        /// </summary>
        static bool validKey (char key)
        {
            if ((key > ' ') && (key <= 'z'))
                return true;
            char[] validChars = new char[] { 'ç', 'Ç', 'â', 'ã', 'á', 'à', 'é', 'ó', 'ú', '{', '}' };
            if (validChars.Contains(key))
                return true;
            return false;
        }

        /// <summary>
        /// Skips leading blanks, then moves characters from the front of s into the token until one
        /// fails validKey, so s is left starting at that character. Example: "  abc def" gives abc
        /// and leaves " def". An empty or blank s gives an empty token.
        /// </summary>
        public static string GetToken(ref string s)
        {
            string token = "";
            s = LimpaInicio(s);
            while ((s.Length > 0) && validKey(s[0]))
            {
                token += s[0];
                s = s.Substring(1);
            }
            return token;
        }

        /// <summary>
        /// Works on a copy, so the caller's line keeps its token. Returns true when the first
        /// non-blank character is a token character.
        /// </summary>
        public static bool ExisteToken (string line)
        {
            string line2 = line;
            return GetToken(ref line2) != "";
        }

        /// <summary>
        /// Returns the text between the first two double quotes and leaves line after the closing
        /// quote: x "ab c" y gives ab c and leaves " y". With no closing quote, Substring throws
        /// and an empty string is returned, but line has already been cut to just after the opening
        /// quote.
        /// </summary>
        public static string GetTokenAspas(ref string line)
        {
            try
            {
                int ind = line.IndexOf('"') + 1;
                line = line.Substring(ind);
                ind = line.IndexOf('"');
                string token = line.Substring(0, ind);
                line = line.Substring(ind + 1);
                return token;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Reads numbers from the front until the next token is not numeric, so "1 2,5 3.75 mm"
        /// gives 1, 2.5 and 3.75. The string is a local copy, so the caller's value does not
        /// change.
        /// </summary>
        public static double[] GetListNum(string s)
        {
            List<double> lista = new List<double>();
            while (NextTokenIsNum(s))
                lista.Add(GetNumber(ref s));
            return lista.ToArray();
        }

        /// <summary>
        /// Same loop as GetListNum, with each value rounded by GetNumberInt.
        /// </summary>
        public static int[] GetListInt(string s)
        {
            List<int> lista = new List<int>();
            while (NextTokenIsNum(s))
                lista.Add(GetNumberInt(ref s));
            return lista.ToArray();
        }

        /// <summary>
        /// Peeks without taking anything. A non-empty numeric token means GetNumber will take
        /// something, though conversion can still fail, as with a lone '-'.
        /// </summary>
        public static bool NextTokenIsNum(string s)
        {
            string line = s;
            string token = GetTokenNumber(ref line);
            return token != "";
        }

        /// <summary>
        /// Collects a run of sign, digit, comma, dot and 'E' characters after the leading blanks. A
        /// run may not start with 'E', so words that begin with that letter are not read as
        /// numbers. Example: "12.5E3 mm" gives 12.5E3 and leaves " mm". Only an uppercase E counts
        /// as an exponent mark.
        /// </summary>
        static string GetTokenNumber(ref string s)
        {
            char[] validChars = new char[] { '+', '-', '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', ',', '.', 'E' };
            string number;
            s = LimpaInicio(s);
            number = "";
            if (s.Length > 0)
                if (s[0] != 'E')
                    while ((s.Length > 0) && validChars.Contains(s[0]))
                    {
                        number += s[0];
                        s = s.Substring(1);
                    }
            return number;
        }

        /// <summary>
        /// GetNumber creates this on first use and reuses it for every later call. Comma is the
        /// decimal separator and dot the group separator, which is the form CheckDecimalSeparator
        /// produces.
        /// </summary>
        static System.Globalization.NumberFormatInfo formatProvider=null;

        /// <summary>
        /// Drops the success flag, so a missing or unreadable number simply reads as 0.
        /// </summary>
        public static double GetNumber(ref string s)
        {
            bool resultOk;
            return GetNumber(ref s, out resultOk);
        }

        public static double GetNumber(ref string s, out bool numberOk)
        {
            if (formatProvider == null)
            {
                formatProvider = new System.Globalization.NumberFormatInfo();
                formatProvider.NumberDecimalSeparator = ",";
                formatProvider.NumberGroupSeparator = ".";
            }

            double result;

            // The token is taken from s even when conversion later fails, so a bad number never
            // stops the rest of the line from being read.
            string originalNumString = GetTokenNumber(ref s);
            numberOk = false;

            // No numeric token: the result is 0, numberOk stays false, and s has only lost its
            // leading blanks.
            if (originalNumString == "")
            {
                result = 0;
            }
            else 
            try
            {
                    originalNumString = CheckDecimalSeparator(originalNumString);

                    // With this provider, a group separator and an exponent are accepted, so
                    // "1.234,5" gives 1234.5 and "1,5E3" gives 1500. Tokens such as "1,2,3" or "-"
                    // throw, and the catch turns them into 0.
                    result = System.Convert.ToDouble(originalNumString, formatProvider);
                    numberOk = true;
            }
            catch
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Rewrites the token so that its decimal mark is a comma. When both marks are present, the
        /// later one is the decimal mark: "1.234,5" is kept, and "1,234.5" has its marks swapped
        /// through a '#' placeholder to "1.234,5". Dots alone all become commas, so "12.5" becomes
        /// "12,5" and "1.234" reads as 1.234, not 1234. Commas alone, or no mark at all, are left
        /// unchanged.
        /// </summary>
        private static string CheckDecimalSeparator(string originalNumString)
        {
            int ultimoPonto = originalNumString.LastIndexOf('.');
            int ultimaVirgula = originalNumString.LastIndexOf(',');
            if (ultimoPonto > -1 && ultimaVirgula > -1)
            {
                if (ultimaVirgula > ultimoPonto)
                {
                    return originalNumString;
                }
                else
                {
                    string s = originalNumString.Replace(',', '#');
                    s = s.Replace('.', ',');
                    s = s.Replace('#', '.');
                    return s;
                }
            }
            else if (ultimoPonto > -1)
                return originalNumString.Replace('.', ',');
            else
                return originalNumString;

        }

        /// <summary>
        /// Convert.ToInt32 rounds to the nearest integer, with halves going to the even neighbour
        /// (2.5 gives 2, 3.5 gives 4), and throws OverflowException outside the int range.
        /// </summary>
        public static int GetNumberInt(ref string s)
        {
            double result = StringUtil.GetNumber(ref s);
            int num = Convert.ToInt32(result);
            return num;
        }

        /// <summary>
        /// Pads with spaces on the right up to tam characters, which left-aligns the text. A longer
        /// string comes back unchanged, never cut.
        /// </summary>
        public static string AjustaComprEsq(string s, int tam)
        {
            while (s.Length < tam)
                s = s + " ";
            return s;
        }

        /// <summary>
        /// Mirror of AjustaComprEsq: the spaces go on the left, which right-aligns the text.
        /// </summary>
        public static string AjustaComprDir(string s, int tam)
        {
            while (s.Length < tam)
                s = " " + s;
            return s;
        }

        /// <summary>
        /// Peeks at the next token on a copy of the line and compares it exactly with comando, case
        /// included.
        /// </summary>
        public static bool ProxComando(string line, string comando)
        {
            string line2 = line;
            return GetToken(ref line2) == comando;
        }

        /// <summary>
        /// Returns what follows the first occurrence of comando: "L=" in "A=1 L=2.5" gives "2.5".
        /// With desconsideraEntreAspas, the search runs on the masked copy, which has the same
        /// length as line, so its index cuts the original and any match inside quotes is passed
        /// over. The presence test runs on the raw line.
        /// </summary>
        public static string CutString(string comando, string line, bool desconsideraEntreAspas = false)
        {
            if (line.Contains(comando))
            {
                string s = DesconsideraEntreAspas(line);
                int posic = line.IndexOf(comando) + comando.Length;
                if (desconsideraEntreAspas)
                        posic = s.IndexOf(comando) + comando.Length;
                return line.Substring(posic);
            }
            else
            {
                // Missing parameter: it is counted in ParametrosNaoEncontrados and the whole line
                // is handed back, so the caller goes on parsing from its start.
                parametrosNaoEncontrados++;
                return line;
            }
        }

        /* gera uma string com os caracteres entre aspas vazios. Exemplo:
         *  linha de entrada : abc"bc nn ab" as
         *  retorno: abc"        " as
         */
        private static string DesconsideraEntreAspas(string linha)
        {
            if (linha == null || linha.Length == 0)
                return linha;
            // The flag toggles at each double quote, and the quote itself is kept, so an unmatched
            // quote blanks everything to the end of the line. The output always has the same
            // length as the input, which CutString relies on.
            bool ignorar = false;
            string r = "";
            for (int i = 0; i < linha.Length; i++)
            {
                if (linha[i] == '"')
                {
                    r += linha[i];
                    ignorar = !ignorar;
                }
                else
                {
                    if (ignorar)
                        r += " ";
                    else
                        r += linha[i];
                }
            }
            return r;
        }

        /// <summary>
        /// Reads the number after param and skips matches inside quotes: "L=" in N="L=9" L=2,5
        /// gives 2.5. When param is absent, the number is read from the start of the whole line.
        /// </summary>
        public static double GetParamNumber(string param, string line)
        {
            string s = StringUtil.CutString(param, line, true);
            return StringUtil.GetNumber(ref s);
        }

        /// <summary>
        /// Integer form, rounded as in GetNumberInt.
        /// </summary>
        public static int GetParamNumberInt(string param, string line)
        {
            string s = StringUtil.CutString(param, line, true);
            return StringUtil.GetNumberInt(ref s);
        }

        /// <summary>
        /// A value that opens with a double quote directly after param comes back without its
        /// quotes and may contain spaces. Any other value goes through GetToken; if blanks sit
        /// between param and a quote, that path is taken and the quotes stay in the token.
        /// </summary>
        public static string GetParamToken(string param, string line)
        {
            string s = StringUtil.CutString(param, line, true);
            if (s.Length > 0)
                if (s[0] == '\"')
                    return StringUtil.GetTokenAspas(ref s);
            return StringUtil.GetToken(ref s);
        }

        /// <summary>
        /// Expands a coordinate list in which n*v stands for n copies of v, stopping at the first
        /// non-numeric token. With acumulado, each value is added to a running total, so "100 2*50"
        /// gives 100, 150, 200. Without it, the values are copied as written: 100, 50, 50.
        /// </summary>
        public static double[] LeStringCoord(string coordString, bool acumulado)
        {
            // Primeiro tratar a string para que '50*5' vire '50 * 5'
            string s = "";
            // The spaces are needed because '*' and digits are both token characters: without them
            // GetToken would read "*50" as one token, and the ProxComando test for a lone '*'
            // would fail.
            for (int i = 0; i < coordString.Length; i++)
            {
                if (coordString[i] != '*')
                    s += coordString[i];
                else
                    s += " * ";
            }
            double coordAnt = 0;
            List<double> lista = new List<double>();
            while (StringUtil.NextTokenIsNum(s))
            {
                double firstNum = StringUtil.GetNumber(ref s);
                if (StringUtil.ProxComando(s, "*"))
                {
                    StringUtil.GetToken(ref s);
                    double newCoord = StringUtil.GetNumber(ref s);
                    // The loop compares n with the raw double, so a count of 2.5 runs three times.
                    // A missing value after '*' reads as 0.
                    for (int n = 0; n < firstNum; n++)
                    {
                        if (acumulado)
                            coordAnt += newCoord;
                        else
                            coordAnt = newCoord;
                        lista.Add(coordAnt);
                    }
                }
                else
                {
                    if (acumulado)
                        coordAnt += firstNum;
                    else
                        coordAnt = firstNum;
                    lista.Add(coordAnt);
                }
            }
            return lista.ToArray();
        }

        static bool NextIsValidLength(string linha, out double num)
        {
            num = 0;
            string s = linha;
            string token = StringUtil.GetToken(ref s);
            if (token != "")
            {
                num = UserUnits.LengthToMillimeters(token);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Joins the items with a space after each one, trailing space included. Numbers use their
        /// default ToString and so the current culture's decimal mark, which GetNumber reads back
        /// in either form.
        /// </summary>
        public static string GeraListaParam(object[] list)
        {
            string s = "";

            for (int i = 0; i < list.Length; i++)
                s = s + list[i] + " ";

            return s;
        }

        /// <summary>
        /// Writes the name followed by alpha, red, green and blue, so StringToColor can rebuild a
        /// color that has no known name from the four numbers.
        /// </summary>
        public static string ColorToString(Color cor)
        {
            return cor.Name + " " + cor.A + " " + cor.R +
                                " " + cor.G + " " + cor.B;
        }

        /// <summary>
        /// Tries the first token as a color name. For anything that is not a known named color, it
        /// reads the next four integers as alpha, red, green and blue. Color.FromArgb throws if a
        /// component is outside 0 to 255.
        /// </summary>
        public static Color StringToColor(string linha)
        {
            Color corRet = Color.FromName(StringUtil.GetToken(ref linha));
            if (!corRet.IsKnownColor || !corRet.IsNamedColor)
            {
                int a = StringUtil.GetNumberInt(ref linha);
                int r = StringUtil.GetNumberInt(ref linha);
                int g = StringUtil.GetNumberInt(ref linha);
                int b = StringUtil.GetNumberInt(ref linha);
                corRet = Color.FromArgb(a, r, g, b);
            }
            return corRet;
        }


        /// <summary>
        /// Writes the origin, then the X axis, then the Y axis as nine numbers, the layout that
        /// StringToPlane reads back. An invalid plane gives null.
        /// </summary>
        public static string PlaneToString(devDept.Geometry.Plane plano)
        {
            if (plano.IsValid())
            {
                Point3D o = plano.Origin;
                Vector3D vx = plano.AxisX;
                Vector3D vy = plano.AxisY;
                return StringUtil.GeraListaParam(new object[] { o.X, o.Y, o.Z, vx.X, vx.Y, vx.Z, vy.X, vy.Y, vy.Z });
            }
            else
                return null;
        }

        /// <summary>
        /// First counts the numbers, on a copy, to pick the layout. Nine numbers are origin, X axis
        /// and Y axis; seven are origin followed by the plane equation coefficients a, b, c and d.
        /// Any other count gives null.
        /// </summary>
        public static devDept.Geometry.Plane StringToPlane(string linha)
        {
            double[] r = StringUtil.LeStringCoord(linha, false);
            if (9 == r.Length)
            {
                double ox = StringUtil.GetNumber(ref linha);
                double oy = StringUtil.GetNumber(ref linha);
                double oz = StringUtil.GetNumber(ref linha);
                double vxx = StringUtil.GetNumber(ref linha);
                double vxy = StringUtil.GetNumber(ref linha);
                double vxz = StringUtil.GetNumber(ref linha);
                double vyx = StringUtil.GetNumber(ref linha);
                double vyy = StringUtil.GetNumber(ref linha);
                double vyz = StringUtil.GetNumber(ref linha);
                devDept.Geometry.Plane rplano = new Plane(new Point3D(ox, oy, oz), new Vector3D(vxx, vxy, vxz), new Vector3D(vyx, vyy, vyz));
                return rplano;
            }
            else if (7 == r.Length)
            {
                double ox = StringUtil.GetNumber(ref linha);
                double oy = StringUtil.GetNumber(ref linha);
                double oz = StringUtil.GetNumber(ref linha);
                double pa = StringUtil.GetNumber(ref linha);
                double pb = StringUtil.GetNumber(ref linha);
                double pc = StringUtil.GetNumber(ref linha);
                double pd = StringUtil.GetNumber(ref linha);
                double[] equacao = new double[] { pa, pb, pc, pd };
                Plane rplano = new Plane(equacao);
                // The origin is set only when the equation gives a valid plane; an invalid plane
                // is returned as built.
                if (rplano.IsValid())
                    rplano.Origin = new Point3D(ox, oy, oz);
                return rplano;
            }
            else
                return null;
        }
        #endregion
    }
}
