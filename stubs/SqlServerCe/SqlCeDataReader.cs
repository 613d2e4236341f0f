// Stand-in for SQL Server Compact's SqlCeDataReader: reads SQLite rows through Mono.Data.Sqlite,
// with the value types and the case-blind column names of SQL Compact.
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeDataReader
    {
        private readonly SqliteDataReader reader;

        internal SqlCeDataReader(SqliteDataReader reader)
        {
            this.reader = reader;
        }

        // SQLite hands integers out as Int64; SQL Compact gives Int32 for an int and for COUNT.
        internal static object ToCeType(object value)
        {
            if (value is long)
                return (int)(long)value;
            return value;
        }

        public bool Read()
        {
            return reader.Read();
        }

        public void Close()
        {
            reader.Close();
        }

        public object this[string columnName]
        {
            get
            {
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    if (!string.Equals(reader.GetName(i), columnName, StringComparison.OrdinalIgnoreCase))
                        continue;
                    return ToCeType(reader.GetValue(i));
                }
                throw new IndexOutOfRangeException(columnName);
            }
        }
    }
}
