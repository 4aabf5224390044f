using System;

namespace DorviNia
{
    internal static class SerialKey
    {
        private const string chars = "1A2S3F4G5H6K7P8Y9TARBWCZDXEVFBGNHMIJKLMNOPQRSTUVWXZ";       
               
        public static string CreateSerialKey(string firstPart)
        {
            if (String.IsNullOrEmpty(firstPart))
                firstPart = "";
            if (firstPart.Length > 5)
                firstPart = firstPart.Substring(0, 5);
            firstPart = firstPart.ToUpper();

            String[] s = new String[4];
            Random rand = new Random();
            string check = "";
            string all = "";
            for (int i = 0; i < s.Length; i++)
            {
                string str = "";
                for (int j = 0; j < 5; j++)
                {
                    if ((i == 0) && (j < firstPart.Length))
                        str += firstPart[j].ToString();
                    else
                        str += chars[rand.Next(0, chars.Length-1)].ToString();
                }
                check += CheckSum(str).ToString();
                all += str;
                s[i] = str;
            }
            check += CheckSum(all).ToString();
            return s[0] + "-" + s[1] + "-" + s[2] + "-" + s[3] + "-" + check;
        }
        internal static char CheckSum(String s)
        {
            int tot = 0;

            for (int j = 0; j < s.Length; j++)
            {
                tot += j + s[j];
            }
            while (tot > (chars.Length-1))
                tot -= chars.Length;
            return chars[tot];
        }
        public static bool IsValid(string serial)
        {
            if (serial.Length != 29)
                return false;
            string[] s = serial.Split(new char[] { '-' });
            if (s.Length != 5)
                return false;
            string check = "";
            string all = "";
            for (int j = 0; j < 4; j++)
            {
                check += CheckSum(s[j]).ToString();
                all += s[j];
            }
            check += CheckSum(all).ToString();

            return (check == s[4]);
        }

    }
}
