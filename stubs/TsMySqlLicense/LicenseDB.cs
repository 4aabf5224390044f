// Stand-in for the maker's licence server (the MySQL licence database layer), which cannot be had.
// Written from the calls in DorviNia (TsLock3.cs, LockFileInfo.cs). It ALWAYS refuses: there is no
// server, so no connection is opened, no licence or trial is ever found, nothing is stored, and no
// server time is given.
using System;
using System.Data;

namespace TsMySqlLicense
{
    /// <summary>Opens the licence database. There is no licence server: no connection is given.</summary>
    public static class LicenseDB
    {
        public static IDbConnection Open()
        {
            return null;
        }
    }

    /// <summary>Base of the table stand-ins: a table reached through no connection.</summary>
    public abstract class MySqlTabBase
    {
        protected readonly IDbConnection connection;

        protected MySqlTabBase(IDbConnection connection)
        {
            this.connection = connection;
        }

        /// <summary>With no licence server the table never exists.</summary>
        public bool ExisteTabela()
        {
            return false;
        }

        /// <summary>There is no server clock to read.</summary>
        public DateTime ServerDateTime()
        {
            throw new InvalidOperationException("Licence server not available.");
        }
    }
}
