// Stand-in for the maker's licence server (licence table). Written from the calls in DorviNia
// (TsLock3.cs, LockFileInfo.cs). It ALWAYS refuses: no licence is found, added or updated.
using System.Data;

namespace TsMySqlLicense
{
    public class MySqlTabLicense : MySqlTabBase
    {
        MySqlTabLicense(IDbConnection connection) : base(connection) { }

        public static MySqlTabLicense Open(IDbConnection connection)
        {
            return new MySqlTabLicense(connection);
        }

        public License FindLicense(string serialKey)
        {
            return null;
        }

        public bool AddLicense(License license)
        {
            return false;
        }

        public bool UpdateLicense(License license)
        {
            return false;
        }
    }
}
