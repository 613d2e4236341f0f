// Stand-in for SQL Server Compact's SqlCeCommand: runs the statement on SQLite through
// Mono.Data.Sqlite, after dropping SQL Server's N prefix of string literals and casting a name
// compared with a number by <, >, <= or >= to REAL, so that nvarchar columns compare as numbers.
using System.Text;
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
            StringBuilder result = new StringBuilder(sql.Length);
            StringBuilder code = new StringBuilder();
            bool inLiteral = false;
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'')
                {
                    if (!inLiteral)
                    {
                        result.Append(CastCompared(code.ToString()));
                        code.Clear();
                    }
                    inLiteral = !inLiteral;
                }
                else if (!inLiteral && (c == 'N' || c == 'n') && i + 1 < sql.Length && sql[i + 1] == '\''
                    && (i == 0 || !(char.IsLetterOrDigit(sql[i - 1]) || sql[i - 1] == '_')))
                    continue;
                (inLiteral || c == '\'' ? result : code).Append(c);
            }
            return result.Append(CastCompared(code.ToString())).ToString();
        }

        private static readonly Regex NumericComparison = new Regex(
            @"\b([A-Za-z_][\w.]*)(\s*(?:<=|>=|<(?!>)|>)\s*-?\d+(?:\.\d*)?(?:[Ee][-+]?\d+)?)");

        private static string CastCompared(string code)
        {
            return NumericComparison.Replace(code, "CAST($1 AS REAL)$2");
        }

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
