/*
 * Builds a number from the current local date: CalcToken passes today's year, month and day to
 * GetToken, which multiplies year, month, a day term and (year − 2·month). The day term adds 1, 0
 * or 2 to the day, depending on the tipoToken member.
 */
using System;

namespace DorviNia
{
    class Token
    {
        public enum tipoToken
        {
            token30dias,
            token60dias,
            tokenilimitado
        };

        internal static double CalcToken(tipoToken tipo)
        {
            DateTime date = DateTime.Now;
            return GetToken(date.Year, date.Month, date.Day, tipo);
        }

        private static double GetToken(double year, double month, double day, tipoToken tipo)
        {
            double token = 0;
            // A value outside the three listed members falls through the switch and gives 0.
            switch (tipo)
            {
                case tipoToken.token30dias:
                    token = year * month * (day + 1) * (year - 2 * month);
                    break;
                case tipoToken.token60dias:
                    token = year * month * day * (year - 2 * month);
                    break;
                case tipoToken.tokenilimitado:
                    token = year * month * (day + 2) * (year - 2 * month);
                    break;
            }
            return token;
        }

    }
}
