using System;
using System.IO;
using System.Management;
using System.Security.Cryptography;
using System.Text;

namespace DorviNia
{
    /// <summary>
    /// Fingerprint of this computer for the licence files (LockFileInfo) and the token form.
    /// </summary>
    public static class HardwareInfo
    {
        /// <summary>
        /// Hash of the machine's identifiers with the salt: the same computer and salt always give
        /// the same ID, another computer or salt another one. Format XXXXX-XXXXX-XXXXX-XXXXX.
        /// </summary>
        public static string GenerateUID(string salt)
        {
            string data = MachineData() + "|" + salt;
            byte[] hash;
            using (SHA256 sha = SHA256.Create())
                hash = sha.ComputeHash(Encoding.UTF8.GetBytes(data));

            const string digits = "0123456789ABCDEFGHJKLMNPQRSTUVWXYZ";
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < 20; i++)
            {
                if (i > 0 && i % 5 == 0) sb.Append('-');
                sb.Append(digits[hash[i] % digits.Length]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// The identifiers that exist on this system: the OS machine id (Linux), the processor,
        /// BIOS and board serials (Windows, through WMI), the machine name and processor count.
        /// </summary>
        static string MachineData()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Environment.MachineName).Append('|').Append(Environment.ProcessorCount);
            foreach (string f in new[] { "/etc/machine-id", "/var/lib/dbus/machine-id" })
            {
                try
                {
                    if (File.Exists(f))
                    {
                        sb.Append('|').Append(File.ReadAllText(f).Trim());
                        break;
                    }
                }
                catch { }
            }
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                sb.Append('|').Append(Wmi("Win32_Processor", "ProcessorId"));
                sb.Append('|').Append(Wmi("Win32_BIOS", "SerialNumber"));
                sb.Append('|').Append(Wmi("Win32_BaseBoard", "SerialNumber"));
            }
            return sb.ToString();
        }

        static string Wmi(string wmiClass, string property)
        {
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT " + property + " FROM " + wmiClass))
                {
                    foreach (ManagementObject mo in searcher.Get())
                    {
                        object v = mo[property];
                        if (v != null) return v.ToString().Trim();
                    }
                }
            }
            catch { }
            return "";
        }
    }
}
