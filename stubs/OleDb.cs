// Stand-in for the Access (Jet) OLE DB provider, which exists only on Windows (Mono's OleDb
// throws NotImplementedException). It holds only the members that frmMain calls and hands the
// work on to SQLite through Mono.Data.Sqlite, on the file that the connection string's Data
// Source names. Like OLE DB it binds the parameters by position and ignores their names. The
// two Access forms that frmMain's SQL uses are turned into SQLite's before the SQL is run.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; }

        internal string DataSource
        {
            get
            {
                return ConnectionString.Split(';').Select(part => part.Split(new[] { '=' }, 2))
                    .First(pair => pair[0].Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))[1].Trim();
            }
        }
    }

    public class OleDbParameterCollection
    {
        internal readonly List<object> Values = new List<object>();

        public void AddWithValue(string parameterName, object value)
        {
            Values.Add(value);
        }
    }

    public class OleDbCommand
    {
        internal OleDbCommand(string commandText, OleDbConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        internal string CommandText { get; }
        internal OleDbConnection Connection { get; }
        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();
    }

    public class OleDbDataAdapter
    {
        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            SelectCommand = new OleDbCommand(selectCommandText, selectConnection);
        }

        public OleDbCommand SelectCommand { get; }

        public int Fill(DataSet dataSet)
        {
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + SelectCommand.Connection.DataSource))
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = ToSqlite(SelectCommand.CommandText);
                foreach (object value in SelectCommand.Parameters.Values)
                {
                    command.Parameters.Add(new SqliteParameter { Value = value });
                }
                return new SqliteDataAdapter(command).Fill(dataSet);
            }
        }

        /// <summary>
        /// #MM/dd/yyyy# becomes the text in which Mono.Data.Sqlite stores a DateTime, and
        /// Format(col,'DD/MM/YYYY') becomes strftime('%d/%m/%Y',col).
        /// </summary>
        static string ToSqlite(string sql)
        {
            sql = Regex.Replace(sql, @"#(\d{2})/(\d{2})/(\d{4})#", "'$3-$1-$2 00:00:00'");
            return Regex.Replace(sql, @"Format\((\w+),'DD/MM/YYYY'\)", "strftime('%d/%m/%Y',$1)");
        }
    }
}
