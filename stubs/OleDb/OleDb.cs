// Stand-in for the Jet OLE DB provider (Provider=Microsoft.Jet.OLEDB.4.0), which this machine
// lacks. It holds only the System.Data.OleDb members that Text generator calls and hands them on
// to SQLite through Mono.Data.Sqlite: the file named by Data Source (txtgen.mdb) is an SQLite
// database made from src/txtgen.sql. It compiles into textgenerator.exe in place of System.Data's
// own OleDb types.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public enum OleDbType
    {
        Integer = 3,
        Date = 7,
        Boolean = 11,
        WChar = 130
    }

    public sealed class OleDbConnection
    {
        internal SqliteConnection sqlite;

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }

        public ConnectionState State
        {
            get { return sqlite == null ? ConnectionState.Closed : sqlite.State; }
        }

        /// <summary>
        /// Opens the Data Source of the connection string. As with Jet, the file must exist.
        /// </summary>
        public void Open()
        {
            string file = DataSource();
            if (!File.Exists(file)) throw new FileNotFoundException("Could not find file '" + file + "'.", file);
            sqlite = new SqliteConnection("Data Source=" + file);
            sqlite.Open();
        }

        public void Close()
        {
            if (sqlite == null) return;
            sqlite.Dispose();
            sqlite = null;
        }

        /// <summary>
        /// The Data Source with |DataDirectory| expanded as OLE DB does (the AppDomain's
        /// DataDirectory, else the program's folder) and backslashes read as path separators.
        /// </summary>
        private string DataSource()
        {
            foreach (string part in ConnectionString.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq < 0 || !part.Substring(0, eq).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase)) continue;
                string file = part.Substring(eq + 1).Trim();
                if (file.StartsWith("|DataDirectory|", StringComparison.OrdinalIgnoreCase))
                {
                    string dir = AppDomain.CurrentDomain.GetData("DataDirectory") as string;
                    if (string.IsNullOrEmpty(dir)) dir = AppDomain.CurrentDomain.BaseDirectory;
                    file = dir + file.Substring("|DataDirectory|".Length);
                }
                return file.Replace('\\', Path.DirectorySeparatorChar);
            }
            throw new ArgumentException("No Data Source in the connection string.");
        }
    }

    public sealed class OleDbParameter
    {
        public string ParameterName { get; set; }
        public OleDbType OleDbType { get; set; }
        public object Value { get; set; }

        internal DbType DbType
        {
            get
            {
                switch (OleDbType)
                {
                    case OleDbType.Integer: return DbType.Int32;
                    case OleDbType.Date: return DbType.DateTime;
                    case OleDbType.Boolean: return DbType.Boolean;
                    default: return DbType.String;
                }
            }
        }
    }

    public sealed class OleDbParameterCollection : IEnumerable
    {
        private List<OleDbParameter> items = new List<OleDbParameter>();

        public OleDbParameter this[int index]
        {
            get { return items[index]; }
        }

        public OleDbParameter Add(string parameterName, OleDbType oleDbType)
        {
            OleDbParameter p = new OleDbParameter();
            p.ParameterName = parameterName;
            p.OleDbType = oleDbType;
            items.Add(p);
            return p;
        }

        public void RemoveAt(int index)
        {
            items.RemoveAt(index);
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public sealed class OleDbCommand
    {
        public OleDbCommand(string cmdText)
        {
            CommandText = cmdText;
            CommandType = CommandType.Text;
            Parameters = new OleDbParameterCollection();
        }

        public OleDbCommand(string cmdText, OleDbConnection connection) : this(cmdText)
        {
            Connection = connection;
        }

        public string CommandText { get; set; }
        public CommandType CommandType { get; set; }
        public OleDbConnection Connection { get; set; }
        public OleDbParameterCollection Parameters { get; private set; }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand c = ToSqlite()) return c.ExecuteNonQuery();
        }

        /// <summary>
        /// The first column of the first row, or null when there is no row.
        /// </summary>
        public object ExecuteScalar()
        {
            using (SqliteCommand c = ToSqlite()) return c.ExecuteScalar();
        }

        /// <summary>
        /// The same text for SQLite, with the parameters unnamed so that each ? binds by position,
        /// as in OLE DB.
        /// </summary>
        internal SqliteCommand ToSqlite()
        {
            if (Connection == null || Connection.sqlite == null) throw new InvalidOperationException("The connection is not open.");
            SqliteCommand c = new SqliteCommand(CommandText, Connection.sqlite);
            foreach (OleDbParameter p in Parameters)
            {
                c.Parameters.Add(new SqliteParameter(p.DbType, p.Value));
            }
            return c;
        }
    }

    public sealed class OleDbDataAdapter
    {
        private OleDbCommand selectCommand;

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            this.selectCommand = selectCommand;
        }

        public int Fill(DataSet dataSet)
        {
            using (SqliteCommand c = selectCommand.ToSqlite())
            using (SqliteDataAdapter a = new SqliteDataAdapter(c))
            {
                return a.Fill(dataSet);
            }
        }
    }
}
