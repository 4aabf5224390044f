// Stand-in for the maker's licence server (trial table). Written from the calls in DorviNia
// (TsLock3.cs). It ALWAYS refuses: no trial is found, added or updated.
using System.Data;

namespace TsMySqlLicense
{
    public class MySqlTabTrial : MySqlTabBase
    {
        MySqlTabTrial(IDbConnection connection) : base(connection) { }

        public static MySqlTabTrial Open(IDbConnection connection)
        {
            return new MySqlTabTrial(connection);
        }

        public Trial FindTrial(string computerID)
        {
            return null;
        }

        public bool AddTrial(Trial trial)
        {
            return false;
        }

        public bool UpdateTrial(Trial trial)
        {
            return false;
        }
    }
}
