/*
 * Returns the current process's private memory in units of one million bytes, truncated to an int.
 */
using System;

namespace DorviNia
{
    public class CheckMemoryAvailable
    {
        public static int Check()
        {
            System.Diagnostics.Process thisProc = System.Diagnostics.Process.GetCurrentProcess();
            int val = System.Convert.ToInt32(thisProc.PrivateMemorySize64 / 1000000);
            return val;
        }
    }
}
