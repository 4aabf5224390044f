/*
 * Converts lengths, areas, weights and densities between base units (mm, cm², kg, kg/m³) and the
 * display units held in four static properties, both to formatted strings and back from typed
 * text. Parsing reads the number at the end of the text by stripping characters backwards, and
 * feet-inch text is taken apart right to left: fraction, inches, feet, then sign. Output goes
 * through ConvertString with a dot as decimal separator. Feet-inch output is assembled from whole
 * feet, whole inches and a fraction found by FracaoString. The chosen units are global, so every
 * conversion follows whatever was last set or loaded by ReadFile.
 */
using System;
using System.Linq;
using System.IO;
// Alterar sistema de unidades
namespace DorviNia
{
    public class UserUnits
    {
        /// <summary>
        /// Kilograms-to-pounds factor; the lb and kip conversions multiply by it and the reverse
        /// parsers divide by it.
        /// </summary>
        private const double kg_lb = 2.2046226218488;

        public enum LenghtUnitsEnum
        {
            mm, cm, m, in_dec, ft_dec, ft_in
        }
        public static LenghtUnitsEnum LengthUnit { get; set; } = LenghtUnitsEnum.mm;

        public enum AreaUnitsEnum
        {
            mm2, cm2, m2, inch2, ft2
        }
        public static AreaUnitsEnum AreaUnit { get; set; } = AreaUnitsEnum.cm2;

        public enum WeightUnitsEnum
        {
            Kg, T, lb, kip
        }
        public static WeightUnitsEnum WeightUnit { get; set; } = WeightUnitsEnum.Kg;

        public enum DensityUnitsEnum
        {
            Kg_m3, lb_ft3
        }
        public static DensityUnitsEnum DensityUnit { get; set; } = DensityUnitsEnum.Kg_m3;

        /// <summary>
        /// Characters taken as part of a number when scanning backwards; both '.' and ',' count,
        /// and reading the value is left to StringUtil.GetNumber.
        /// </summary>
        static readonly string digits = "0123456789.,";
        /// <summary>
        /// Marker written first by SaveToFile and required by ReadFile before any unit is changed.
        /// </summary>
        static readonly string assinatura = "hjhe6";

        /// <summary>
        /// "12.500" becomes "12.5" and "3,00" becomes "3"; text without a separator is returned
        /// untouched, so "100" keeps its zeros.
        /// </summary>
        public static string RemoveDecimaisNulas(string lengthStr)
        {
            if (lengthStr.IndexOf('.') < 0 && lengthStr.IndexOf(',') < 0)
                return lengthStr;
            while (lengthStr.Length > 0 && LastChar(lengthStr) == '0')
                RemoveLastChar(ref lengthStr);
            char last = LastChar(lengthStr);
            if (last == ',' || last == '.')
               RemoveLastChar(ref lengthStr);
            return lengthStr;
        }

        public static string LengthString(double length_mm, int dec = 2)
        {
            return LengthString(length_mm, UserUnits.LengthUnit, dec);
        }

        /// <summary>
        /// ft_in output ignores dec, because its precision comes from the fraction search in
        /// FracaoString.
        /// </summary>
        public static string LengthString(double length_mm, LenghtUnitsEnum unit, int dec = 2)
        {
            dec = ValidateDecimal(dec);
            if (unit == LenghtUnitsEnum.ft_in)
                return ConvertStringFtIn(length_mm);

            return ConvertString(LenghtValue(length_mm, unit), dec);
        }

        /// <summary>
        /// ft_dec and ft_in both return decimal feet, so 3048 mm gives 10.
        /// </summary>
        public static double LenghtValue(double length_mm, LenghtUnitsEnum unit)
        {
            switch (unit)
            {
                case LenghtUnitsEnum.mm: return length_mm;
                case LenghtUnitsEnum.cm: return length_mm / 10;
                case LenghtUnitsEnum.m: return length_mm / 1000;
                case LenghtUnitsEnum.in_dec: return length_mm / 25.4;
                case LenghtUnitsEnum.ft_dec:
                case LenghtUnitsEnum.ft_in:
                    return length_mm / 25.4 / 12;
                default: return length_mm;
            }
        }
        /// <summary>
        /// Uses only the global AreaUnit; 6.4516 cm² gives "1.00" in inch2.
        /// </summary>
        public static string AreaString(double area_cm2, int dec = 2)
        {
            dec = ValidateDecimal(dec);
            switch (UserUnits.AreaUnit)
            {
                case AreaUnitsEnum.cm2:
                    return ConvertString(area_cm2, dec);
                case AreaUnitsEnum.inch2:
                    return ConvertString(area_cm2 / 2.54 / 2.54, dec);
                case AreaUnitsEnum.mm2:
                    return ConvertString(area_cm2 * 100, dec);
                case AreaUnitsEnum.m2:
                    return ConvertString(area_cm2 / 10000, dec);
                case AreaUnitsEnum.ft2:
                    return ConvertString(area_cm2 / 30.48 / 30.48, dec);
                default:
                    return "";
            }
        }
        public static string WeightString(double weight_kg, int dec = 2)
        {
            return WeightString(weight_kg, UserUnits.WeightUnit, dec);
        }

        public static string WeightString(double weight_kg, WeightUnitsEnum unit, int dec = 2)
        {
            dec = ValidateDecimal(dec);
            return ConvertString(WeightValue(weight_kg, unit), dec);
        }

        /// <summary>
        /// A kip is 1000 lb here, so 1000 kg gives about 2.2046 kip.
        /// </summary>
        public static double WeightValue(double weight_kg, WeightUnitsEnum unit)
        {
            switch (unit)
            {
                case WeightUnitsEnum.kip: return weight_kg * UserUnits.kg_lb / 1000;
                case WeightUnitsEnum.lb: return weight_kg * UserUnits.kg_lb;
                case WeightUnitsEnum.T: return weight_kg / 1000;
                default: return weight_kg;
            }
        }

        public static string DensityString(double density_kg_m3, int dec = 2)
        {
            dec = ValidateDecimal(dec);
            switch (UserUnits.DensityUnit)
            {
                case DensityUnitsEnum.Kg_m3:
                    return ConvertString(density_kg_m3, dec);
                case DensityUnitsEnum.lb_ft3:
                    // Factor for kg/m³ to lb/ft³; DensityToKg_m3 divides by the same value, so a
                    // round trip returns the input.
                    return ConvertString(density_kg_m3 * 0.062428, dec);
                default:
                    return "";
            }
        }
        
        /// <summary>
        /// Clamps the decimal count to 0..8, so -1 becomes 0 and 12 becomes 8.
        /// </summary>
        static int ValidateDecimal(int dec)
        {
            if (dec < 0)
                return 0;
            else if (dec > 8)
                return 8;
            else
                return dec;
        }

        /// <summary>
        /// Only the trailing number counts: in cm, "abc 25" gives 250, while "25 " with a trailing
        /// space gives 0 because the scan stops at the space.
        /// </summary>
        public static double LengthToMillimeters(string num_string)
        {
            string s = num_string;
            switch (UserUnits.LengthUnit)
            {
                case LenghtUnitsEnum.mm: return GetLastNumber(ref s);
                case LenghtUnitsEnum.cm: return GetLastNumber(ref s) * 10;
                case LenghtUnitsEnum.m: return GetLastNumber(ref s) * 1000;
                case LenghtUnitsEnum.in_dec: return GetLastNumber(ref s) * 25.4;
                case LenghtUnitsEnum.ft_dec: return GetLastNumber(ref s) * 25.4 * 12;
                case LenghtUnitsEnum.ft_in:
                    return GetMillimeterFromFtIn(s);
                default: return GetLastNumber(ref s);
            }
        }

        /// <summary>
        /// Parses like LengthToMillimeters: the trailing number is scaled to cm², so 1 in mm2 gives
        /// 0.01.
        /// </summary>
        public static double AreaToCm2(string area_string)
        {
            string s = area_string;
            switch (UserUnits.AreaUnit)
            {
                case AreaUnitsEnum.cm2: return GetLastNumber(ref s);
                case AreaUnitsEnum.inch2: return GetLastNumber(ref s) * 2.54 * 2.54;
                case AreaUnitsEnum.mm2: return GetLastNumber(ref s) / 100;
                case AreaUnitsEnum.m2: return GetLastNumber(ref s) * 10000;
                case AreaUnitsEnum.ft2: return GetLastNumber(ref s) * 30.48 * 30.48;
                default: return GetLastNumber(ref s);
            }
        }
        public static double WeightToKg(string weight_string)
        {
            string s = weight_string;
            switch (UserUnits.WeightUnit)
            {
                case WeightUnitsEnum.Kg: return GetLastNumber(ref s);
                case WeightUnitsEnum.kip: return GetLastNumber(ref s) / UserUnits.kg_lb * 1000;
                case WeightUnitsEnum.lb: return GetLastNumber(ref s) / UserUnits.kg_lb;
                case WeightUnitsEnum.T: return GetLastNumber(ref s) * 1000;
                default: return GetLastNumber(ref s);
            }
        }
        public static double DensityToKg_m3(string density_string)
        {
            string s = density_string;
            switch (UserUnits.DensityUnit)
            {
                case DensityUnitsEnum.Kg_m3: return GetLastNumber(ref s);
                case DensityUnitsEnum.lb_ft3: return GetLastNumber(ref s) / 0.062428;
                default: return GetLastNumber(ref s);
            }
        }

        /// <summary>
        /// "2'-3\"" traces as: quote removed, 3 read as 76.2 mm, the separating '-' removed, foot
        /// mark found, 2 read as 609.6 mm, total 685.8. For "-3\"", the lone '-' is left in place,
        /// reads as 0 and then negates the result to -76.2.
        /// </summary>
        static double GetMillimeterFromFtIn(string ft_inch_string)
        {
            string s = ft_inch_string;
            double f = ExtraiFracao(ref s);
            double resp = f * 25.4;
            s = ExcluiEspacos(s);
            // Pega o número das polegadas pura
            if (IsLastChar(s, '"'))
            {
                // Inches are read without a sign, so a '-' before them stays for the separator or
                // sign checks below.
                ReduzString(ref s);
                double j = GetLastNumber(ref s, false);
                resp += j * 25.4;
            }
            // Exclui - entre valor de pés e polegada
            // 2'-3"; a lone leading - is the sign, as in -3"
            if (IsLastChar(s, '-') && s.Length > 1)
                ReduzString(ref s);
            // Verificar se existem pés na string
            bool HasFt = IsLastChar(s, '\'');
            // Without a foot mark the remaining number is taken as inches, so "3 1/2" gives 0.5 +
            // 3 inches, 88.9 mm.
            if (HasFt)
                ReduzString(ref s);
            // Pega o número inteiro ou decimal dos pés ou polegadas
            double n = GetLastNumber(ref s, false);
            if (HasFt)
                resp += n * 12 * 25.4;
            else
                resp += n * 25.4;
            // Se for negativo inteiro	
            if (IsLastChar(s, '-'))
                resp *= -1;

            return resp;
        }
        // Retorna a fraçao, e exclui caracteres que formam a fraçao da string
        static double ExtraiFracao(ref string s)
        {
            // Scanning from the end, the denominator is read before the numerator: "1/4\"" gives
            // 0.25. A zero on either side gives 0, and s is left holding the text before the
            // numerator.
            if (s.IndexOf('/') > -1)
            {
                s = ExcluiEspacos(s);
                // Retira pouasgem
                if (IsLastChar(s, '"'))
                    ReduzString(ref s);
                double d = GetLastNumber(ref s);
                ReduzString(ref s);
                double n = GetLastNumber(ref s);
                if (n == 0 || d == 0)
                    return 0;
                else return n / d;
            }
            else
                return 0;
        }

        /// <summary>
        /// Strips only trailing spaces, which is the only end the backward parsers look at.
        /// </summary>
        static string ExcluiEspacos(string s)
        {
            while (IsLastChar(s, ' '))
                ReduzString(ref s);
            return s;
        }

        /// <summary>
        /// Moves trailing number characters from s into sfim, so s shrinks by what was read;
        /// returns 0 when none are found. The feet-inch parser passes false so a '-' stays behind
        /// as separator or sign.
        /// </summary>
        static double GetLastNumber(ref string s, bool IncluiSinal = true)
        {
            string sfim = "";
            while (s.Length > 0 && IsNumberChar(s[s.Length - 1], IncluiSinal))
            {
                sfim = s[s.Length - 1].ToString() + sfim;
                ReduzString(ref s);
            }
            if (sfim == "")
                return 0;
            return StringUtil.GetNumber(ref sfim);
        }

        /// <summary>
        /// Does nothing on an empty string, so the parsers can call it without a length check.
        /// </summary>
        static void ReduzString(ref string s)
        {
            if (s.Length > 0)
                s = s.Substring(0, s.Length - 1);
        }

        static bool IsLastChar(string s, char c)
        {
            if (s.Length > 0)
                return s[s.Length - 1] == c;
            else
                return false;
        }

        /// <summary>
        /// 685.8 mm splits into 2 feet with a 76.2 mm remainder, which gives 3 whole inches and
        /// output "2'-3\"". A fraction above 0.99 is carried into the next inch and one below 0.01
        /// is dropped. Zero gives "0'", and a negative value gets a leading '-'.
        /// </summary>
        static string ConvertStringFtIn(double value_mm)
        {
            bool negativo = value_mm < 0;
            value_mm = Math.Abs(value_mm);
            if (value_mm == 0)
                return "0'";
            double p = value_mm / 25.4 / 12;
            // Pés
            double ft = Math.Truncate(p);
            p = value_mm - ft * 25.4 * 12;
            // polegadas
            double inch = Math.Truncate(p / 25.4);
            // fração
            double f = p - inch * 25.4;
            f = f / 25.4;
            if (f > 0.99)
            {
                inch += 1;
                f = 0;
            }
            if (f < 0.01)
                f = 0;
            // Monta string
            string s = "";
            if (negativo)
                s = "-";
            // pés
            if (ft > 0)
                s = s + ft.ToString() + '\'';
            // Polegadas
            if (inch == 0 && f == 0)
                return s;
            else
            {
                if (ft > 0)
                    s += "-";
                if (inch > 0)
                    s = s + inch.ToString() + '\"';
                // fração
                if (f > 0)
                    return s + FracaoString(f);
                else
                    return s;
            }
        }

        /// <summary>
        /// 1/3, 1/5, 1/7 and 1/9 are matched first within 0.001. Otherwise the numerator over 128
        /// is bisected until it is within 0.001, then rounded and reduced. For 0.375 the trials are
        /// 64 (0.5), 32 (0.25), then 48 (0.375); 48/128 reduces by 16 to "3/8". Input outside (0,1)
        /// gives "".
        /// </summary>
        public static string FracaoString(double fracao)
        {
            if (fracao <= 0 || fracao >= 1)
                return "";
            fracao = Math.Abs(fracao);
            double den = 128;
            double erro = 0.001;
            double[] potenciasDez = { 3, 5, 7, 9 };
            foreach (double pd in potenciasDez)
            {
                if (Math.Abs(1 / pd - fracao) < erro)
                    return "1/" + pd.ToString();
            }
            double l_inf = 0;
            double l_sup = den;
            double d_med = (l_inf + l_sup) / 2;
            while (Math.Abs(d_med / den - fracao) > erro)
            {
                if ((d_med / den) > fracao)
                    l_sup = d_med;
                else
                    l_inf = d_med;
                d_med = (l_inf + l_sup) / 2;
            }
            // Aredonda
            double num = Math.Round(d_med, 0);
            if (num == 0)
                return "";
            // Calculo do Máximo divisor comum
            double maxd = CalcMinDenComum(num, den);
            num = Math.Round(num / maxd, 0);
            double den2 = Math.Round(den / maxd, 0);

            return num.ToString() + "/" + den2.ToString();
        }

        /// <summary>
        /// Subtraction-based greatest common divisor: (48,128) ends at 16. Both inputs must be
        /// positive, which FracaoString ensures by returning before a zero numerator.
        /// </summary>
        static double CalcMinDenComum(double a, double b)
        {
            while (a != b)
            {
                if (a < b)
                    b = b - a;
                else a = a - b;
            }
            return a;
        }

        /// <summary>
        /// The "F" format follows the current culture, so a comma separator is swapped for '.';
        /// 3.14159 with dec 2 gives "3.14".
        /// </summary>
        public static string ConvertString(double value, int dec)
        {
            string s = dec.ToString();
            string f = value.ToString("F" + s);
            f = f.Replace(',', '.');
            return f;
        }

        /// <summary>
        /// Pads '*' with spaces so "3*2500" becomes "3 * 2500" and splits into count, star and
        /// value tokens.
        /// </summary>
        static string SeparaTokensMultiplicacao(string listString)
        {
            string newListString = "";
            for (int i = 0; i < listString.Length; i++)
            {
                if (listString[i] == '*')
                    newListString += " * ";
                else
                    newListString += listString[i].ToString();
            }
            return newListString;
        }

        /// <summary>
        /// In a count*length pair, the count is copied as written and only the value after the star
        /// is converted; every number is written with two decimals and a trailing space. In mm the
        /// input is returned unchanged.
        /// </summary>
        public static string ListCurrentUnitToMillimeter(string listString)
        {
            if (UserUnits.LengthUnit == LenghtUnitsEnum.mm)
                return listString;
            string newListString = SeparaTokensMultiplicacao(listString);
            string listSaida = "";
            while (StringUtil.ExisteToken(newListString))
            {
                string tk = StringUtil.GetToken(ref newListString);
                if (StringUtil.ProxComando(newListString, "*"))
                {
                    StringUtil.GetToken(ref newListString);
                    double n1 = UserUnits.LengthToMillimeters(StringUtil.GetToken(ref newListString));
                    listSaida += tk + '*' + n1.ToString("F2") + ' ';
                }
                else
                {
                    double n = UserUnits.LengthToMillimeters(tk);
                    listSaida += n.ToString("F2") + ' ';
                }
            }
            return listSaida;
        }

        /// <summary>
        /// Reverses ListCurrentUnitToMillimeter through LengthString with the current unit and 2
        /// decimals, so in ft_in the values become feet-inch text.
        /// </summary>
        public static string ListMillimeterToCurrentUnit(string listString)
        {
            if (UserUnits.LengthUnit == LenghtUnitsEnum.mm)
                return listString;
            string newListString = SeparaTokensMultiplicacao(listString);
            string listSaida = "";
            while (StringUtil.ExisteToken(newListString))
            {
                string tk = StringUtil.GetToken(ref newListString);
                if (StringUtil.ProxComando(newListString, "*"))
                {
                    StringUtil.GetToken(ref newListString);
                    double n1 = StringUtil.GetNumber(ref newListString);
                    string n1Str = UserUnits.LengthString(n1);
                    listSaida += tk + '*' + n1Str + ' ';
                }
                else
                {
                    double n = StringUtil.GetNumber(ref tk);
                    string ns = UserUnits.LengthString(n);
                    listSaida += ns + ' ';
                }
            }
            return listSaida;
        }

        /// <summary>
        /// Layout is the marker string, a version byte 0, then one byte each for length, area,
        /// weight and density in that order, which ReadFile must mirror. Any write exception
        /// returns false.
        /// </summary>
        public static bool SaveToFile(BinaryWriter writer)
        {
            try
            {
                writer.Write(assinatura);
                writer.Write((Byte)0);
                writer.Write((Byte)UserUnits.LengthUnit);
                writer.Write((Byte)UserUnits.AreaUnit);
                writer.Write((Byte)UserUnits.WeightUnit);
                writer.Write((Byte)UserUnits.DensityUnit);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// A wrong marker returns false before any unit changes. The version byte is read but not
        /// used. A failure part way through can leave the earlier units already changed.
        /// </summary>
        public static bool ReadFile(BinaryReader reader)
        {
            try
            {
                string assRead = reader.ReadString();
                if (assRead != UserUnits.assinatura)
                    return false;
                Byte version = reader.ReadByte();
                UserUnits.LengthUnit = (LenghtUnitsEnum)reader.ReadByte();
                UserUnits.AreaUnit = (AreaUnitsEnum)reader.ReadByte();
                UserUnits.WeightUnit = (WeightUnitsEnum)reader.ReadByte();
                UserUnits.DensityUnit = (DensityUnitsEnum)reader.ReadByte();
                return true;
            }
            catch
            {
                return false;
            }
        }

        static bool IsNumberChar(char c, bool IncluiSinal)
        {
            // '-' is accepted only when IncluiSinal is set.
            if (digits.Contains(c))
                return true;
            if (IncluiSinal && c == '-')
                return true;
            return false;
        }

        /// <summary>
        /// Throws on an empty string. RemoveDecimaisNulas only calls it on text that holds a
        /// separator, so the text is never empty at the call.
        /// </summary>
        static char LastChar(string s)
        {
            return s[s.Length - 1];
        }

        static void RemoveLastChar(ref string s)
        {
            s = s.Substring(0, s.Length - 1);
        }
    }
}
