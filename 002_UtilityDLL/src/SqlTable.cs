/*
 * Builds and runs a CREATE TABLE statement from columns collected in memory. AddColumn and
 * AddSeries append a name and its type as adjacent entries, so columns holds pairs that Create
 * reads two at a time.
 */
using System;
using System.Collections;
using System.Data.SqlServerCe;

namespace UtilityDLL
{
    public class SqlTable
    {
        private string conString;
        private string tableName;
        private ArrayList columns;

        public SqlTable(string conString, string tableName)
        {
            this.conString = conString;
            this.tableName = tableName;
            columns = new ArrayList();
        }

        public void AddColumn(string name, string type)
        {
            columns.Add(name);
            columns.Add(type);
        }

        public void AddSeries(string name, int min, int max, string type)
        {
            // For name p with min 0 and max 2, this adds p0, p1 and p2, all with the same type; a
            // min greater than max adds nothing.
            for (int i = min; i <= max; i++)
            {
                columns.Add(name + i);
                columns.Add(type);
            }
        }

        public void Create()
        {
            string temp = null;
            temp = string.Format("Create Table {0}(", tableName);

            for (int i = 0; i < columns.Count; i += 2)
            {
                temp +=  (string) columns[i] + " ";
                temp += (string)columns[i + 1];
                // A separator goes only between pairs, giving for example Create Table T(a int, b
                // float).
                if (i + 2 < columns.Count)
                    temp += ", ";                    
            }

            temp += ")";

            SqlCeConnection con = new SqlCeConnection(conString);
            con.Open();

            SqlCeCommand command = null;
            command = new SqlCeCommand(temp, con);
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                // The connection closes even when the statement fails, and the exception still
                // reaches the caller.
                con.Close();
            }
        }
    }
}
