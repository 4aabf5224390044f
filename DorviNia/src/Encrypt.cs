/*
 * Substitutes characters one for one between two alphabets of equal length. DoEncrypt maps each
 * character found in chave to the character at the same position in reals, and decrypt maps it
 * back. Any other character passes through unchanged.
 */
using System;

namespace DorviNia
{
    internal class Encrypt
    {
        internal static string DoEncrypt(string s)
        {
            if (String.IsNullOrEmpty(s))
                return s;

            string o = "";

            for (int i = 0; i < s.Length; i++)
            {
                // IndexOf finds the position in chave. A character not in chave is copied as is,
                // so the output is always as long as the input.
                int pos = chave.IndexOf(s[i]);

                if (pos > -1)
                    o += reals[pos];
                else
                    o += s[i];
            }

            return o;
        }

        internal static string decrypt(string s)
        {
            // Null or empty input is returned unchanged rather than as a new empty string.
            if (String.IsNullOrEmpty(s))
                return s;

            string o = "";

            for (int i = 0; i < s.Length; i++)
            {
                int pos = reals.IndexOf(s[i]);

                if (pos > -1)
                    o += chave[pos];
                else
                    o += s[i];
            }

            return o;
        }

        static readonly string chave = "0123456789abcdefghijklmnopqrstuwvxzABCDEFGHIJKLMNOPQRSTUVWXZ!@#$%&*()-_=+.,<>";
        static readonly string reals = "2no3019a7vbe48fghixD*(Qzjp_=qrstuwBC56AREI.F%&JOklmPSTUcdVZ!@#KL$)-WX+GH,<MN>";

    }
}
