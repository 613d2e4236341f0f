// Stand-in for SQL Server Compact's SqlCeConnection: hands on to SQLite through Mono.Data.Sqlite.
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeConnection
    {
        internal readonly SqliteConnection connection;

        public SqlCeConnection(string connectionString)
        {
            connection = new SqliteConnection("Data Source=" + GetFileName(connectionString));
        }

        // Reads the file from SQL Compact's "Data Source='path'", with or without the quotes.
        internal static string GetFileName(string connectionString)
        {
            Match match = Regex.Match(connectionString, @"Data Source\s*=\s*(?:'([^']*)'|([^;]*))", RegexOptions.IgnoreCase);
            return match.Groups[1].Success ? match.Groups[1].Value : match.Groups[2].Value.Trim();
        }

        public void Open()
        {
            connection.Open();
        }

        public void Close()
        {
            connection.Close();
        }
    }
}
