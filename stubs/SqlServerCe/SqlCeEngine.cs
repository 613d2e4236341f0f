// Stand-in for SQL Server Compact's SqlCeEngine: the database is an SQLite file.
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeEngine
    {
        private readonly string fileName;

        public SqlCeEngine(string connectionString)
        {
            fileName = SqlCeConnection.GetFileName(connectionString);
        }

        // Creates the empty database file; like SQL Compact, refuses a file that already exists.
        public void CreateDatabase()
        {
            if (File.Exists(fileName))
                throw new IOException("The database file already exists: " + fileName);
            SqliteConnection.CreateFile(fileName);
        }
    }
}
