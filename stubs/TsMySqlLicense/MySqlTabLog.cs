// Stand-in for the maker's licence server (usage-log table and server clock). Written from the
// calls in DorviNia (TsLock3.cs). It ALWAYS refuses: ServerDateTime gives no time (throws).
using System.Data;

namespace TsMySqlLicense
{
    public class MySqlTabLog : MySqlTabBase
    {
        MySqlTabLog(IDbConnection connection) : base(connection) { }

        public static MySqlTabLog Open(IDbConnection connection)
        {
            return new MySqlTabLog(connection);
        }
    }
}
