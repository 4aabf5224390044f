// Stand-in for the maker's licence server (licence and trial records, usage-log row). Written from
// the calls in DorviNia (TsLock3.cs, LockFileInfo.cs). The records are plain data; nothing is ever
// written to a server: Update and Save always fail.
using System;

namespace TsMySqlLicense
{
    public class Trial
    {
        public string ComputerID { get; set; }
        public string IPAdress { get; set; }
        public string[] StringList { get; set; }
        public DateTime Validade { get; set; }
        public string ClientName { get; set; }
        public DateTime LastUpdate { get; set; }
        public DateTime CreationDate { get; set; }
        public string UpdateSignature { get; set; }
        public string CheckSum { get; set; }
    }

    public class License : Trial
    {
        public string LicenseNumber { get; set; }
        public bool[] Options { get; set; }

        /// <summary>Writes the record back to the server: there is none, so it always fails.</summary>
        public bool Update()
        {
            return false;
        }
    }

    public class LogUser
    {
        public string ComputerID { get; set; }
        public DateTime Data { get; set; }
        public string License { get; set; }
        public string Versao { get; set; }

        /// <summary>Stores the row on the server: there is none, so it always fails.</summary>
        public bool Save()
        {
            return false;
        }
    }
}
