/*
 * Static helpers that run SQL text against a SQL Server Compact database named by the shared
 * dataBaseName field. Each call opens a new connection and keeps it in the shared con field. The
 * scalar and non-query helpers close it themselves, while ExecuteReader and GetCommand leave it
 * open until Close is called. A later call replaces con, so a reader or command should be finished
 * and closed first.
 */
using System.Data.SqlServerCe;

namespace UtilityDLL
{
    public class SqlQuery
    {
        private static SqlCeConnection con;
        public static string dataBaseName;

        public static string GetConString()
        {
            // With dataBaseName app.sdf, this gives Data Source='app.sdf'.
            string conString = string.Format("Data Source='{0}'", dataBaseName);
            return conString;
        }

        public static SqlCeDataReader ExecuteReader(string st)
        {
            SqlCeCommand command = null;

            con = new SqlCeConnection(GetConString());
            con.Open();
            command = new SqlCeCommand(st, con);
            SqlCeDataReader reader = command.ExecuteReader();

            return reader;
        }

        public static int ExecuteInt(string st)
        {
            SqlCeCommand command = null;
            
            con = new SqlCeConnection(GetConString());
            con.Open();
            command = new SqlCeCommand(st, con);

            int temp;
            try
            {
                // The cast needs the scalar to be a boxed int, so null or any other numeric type
                // throws; the finally block still closes the connection.
                temp = (int) command.ExecuteScalar();
            }
            finally
            {
                con.Close();
            }

            return temp;
        }

        public static float ExecuteFloat(string st)
        {
            SqlCeCommand command = null;

            con = new SqlCeConnection(GetConString());
            con.Open();
            command = new SqlCeCommand(st, con);

            // The scalar must be a boxed double, which is then narrowed to float.
            float temp = (float)(double)command.ExecuteScalar();

            con.Close();

            return temp;
        }

        public static void ExecuteNonQuery(string st)
        {
            SqlCeCommand command = null;

            con = new SqlCeConnection(GetConString());
            con.Open();
            command = new SqlCeCommand(st, con);
            command.ExecuteNonQuery();
            con.Close();
        }

        /// <summary>
        /// Opens the connection and returns a command that passes the values as parameters @p0,
        /// @p1, ... in order; the caller runs it, then closes the reader if any, then calls Close.
        /// </summary>
        public static SqlCeCommand GetCommand(string st, params object[] values)
        {
            con = new SqlCeConnection(GetConString());
            con.Open();
            SqlCeCommand command = new SqlCeCommand(st, con);
            for (int i = 0; i < values.Length; i++)
                command.Parameters.AddWithValue("@p" + i, values[i]);
            return command;
        }

        public static object ExecuteObject(string st)
        {
            object temp = null;
            SqlCeCommand command = null;

            con = new SqlCeConnection(GetConString());
            con.Open();
            command = new SqlCeCommand(st, con);
            temp = command.ExecuteScalar();
            con.Close();

            return temp;
        }

        public static void ReadSeries(SqlCeDataReader reader, float[] ar, string fieldName, int min, int max)
        {
            // Reads columns named fieldName plus the index. For example, fieldName v with min 1
            // and max 3 reads v1, v2 and v3 into ar[1] to ar[3], and each must hold a double.
            for (int i = min; i <= max; i++)
                ar[i] = (float)(double)reader[fieldName + i];
        }

        public static void Close()
        {
            // Closes only the most recently opened connection.
            con.Close();
        }
    }
}
