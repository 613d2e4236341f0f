// Stand-in for SQL Server Compact's SqlCeCommand: runs the statement on SQLite through
// Mono.Data.Sqlite, after dropping SQL Server's N prefix of string literals and casting a name
// compared with a number by <, >, <= or >= to REAL, so that nvarchar columns compare as numbers.
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeCommand
    {
        private readonly SqliteCommand command;

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            command = new SqliteCommand(ToSqlite(commandText), connection.connection);
            Parameters = new SqlCeParameterCollection(command);
        }

        public SqlCeParameterCollection Parameters { get; private set; }

        // N'text' becomes 'text'; an N inside a literal, or ending a name, stays. Outside literals,
        // a name compared with a number by <, >, <= or >= is cast to REAL, since SQL Server Compact
        // compares an nvarchar column with a number as numbers, and SQLite as text.
        internal static string ToSqlite(string sql)
        {
            // The even parts lie outside string literals; a quote follows every part but the last.
            string[] parts = sql.Split('\'');
            for (int i = 0; i < parts.Length; i += 2)
            {
                if (i + 1 < parts.Length)
                    parts[i] = NPrefix.Replace(parts[i], "");
                parts[i] = NumericComparison.Replace(parts[i], "CAST($1 AS REAL)$2");
            }
            return string.Join("'", parts);
        }

        private static readonly Regex NPrefix = new Regex(@"(?<!\w)[Nn]$");

        private static readonly Regex NumericComparison = new Regex(
            @"\b([A-Za-z_][\w.]*)(\s*(?:<=|>=|<(?!>)|>)\s*-?\d+(?:\.\d*)?(?:[Ee][-+]?\d+)?)");

        public SqlCeDataReader ExecuteReader()
        {
            return new SqlCeDataReader(command.ExecuteReader());
        }

        public object ExecuteScalar()
        {
            return SqlCeDataReader.ToCeType(command.ExecuteScalar());
        }

        public int ExecuteNonQuery()
        {
            return command.ExecuteNonQuery();
        }
    }

    public class SqlCeParameterCollection
    {
        private readonly SqliteCommand command;

        internal SqlCeParameterCollection(SqliteCommand command)
        {
            this.command = command;
        }

        public void AddWithValue(string parameterName, object value)
        {
            command.Parameters.AddWithValue(parameterName, value ?? DBNull.Value);
        }
    }
}
