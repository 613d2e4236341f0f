/*
 * Keeps seal-arrangement records in a five-column SealArrangement table, all nvarchar text. It can
 * create the table, read every row into an array, insert one row, delete all rows and add a
 * placeholder row. Queries run through the shared SqlQuery helper, and reads close the reader and
 * then call SqlQuery.Close. Text goes into N'...' literals after its single quotes are doubled.
 */
using System;
using System.Windows.Forms;
using UtilityDLL;
using System.Data.SqlServerCe;

namespace PumpDLL
{
    public class SealArrangement
    {
        public static void CreateTable(string conString)
        {
            SqlTable table = null;

            table = new SqlTable(conString, "SealArrangement");
            // Add inserts by position with no column list, so its five VALUES must follow this
            // column order.
            table.AddColumn("DesignationCode", "nvarchar(1024)");
            table.AddColumn("Description", "nvarchar(1024)");
            table.AddColumn("APIPlan", "nvarchar(1024)");
            table.AddColumn("Explanation", "nvarchar(1024)");
            table.AddColumn("img", "nvarchar(1024)");

            table.Create();
        }

        public static sSealArrangement[] GetAllDetails()
        {
            int counter;
            SqlCeDataReader rd = null;
            sSealArrangement[] seals = null;
            string sqlQuery = null;

            seals = null;
            rd = null;

            sqlQuery =
            "SELECT COUNT(*) FROM SealArrangement";

            // The array is sized from this count before the SELECT runs, and the loop indexes it
            // with counter, so the row count must not grow between the two queries.
            int count = SqlQuery.ExecuteInt(sqlQuery);
            seals = new sSealArrangement[count];

            counter = 0;
            sqlQuery = string.Format("SELECT * FROM SealArrangement");
            rd = SqlQuery.ExecuteReader(sqlQuery);
            while (rd.Read())
            {
                seals[counter] = new sSealArrangement();
                // These are direct casts to string, so a NULL column, read as DBNull, throws here.
                seals[counter].DesignationCode = (string)rd["DesignationCode"];
                seals[counter].Description = (string)rd["Description"];
                seals[counter].APIPlan = (string)rd["APIPlan"];
                seals[counter].Explanation = (string)rd["Explanation"];
                seals[counter].SealImage = (string)rd["img"];
                counter++;
            }
            rd.Close();

            SqlQuery.Close();
            return seals;
        }

        public static void Add(sSealArrangement seal)
        {
            string sqlQuery = null;

            sqlQuery =
                string.Format("INSERT INTO SealArrangement " +
                    "VALUES(N'{0}', N'{1}', N'{2}', N'{3}', N'{4}')",
                    Escape(seal.DesignationCode), Escape(seal.Description),
                    Escape(seal.APIPlan), Escape(seal.Explanation),
                    Escape(seal.SealImage));
            SqlQuery.ExecuteNonQuery(sqlQuery);
        }

        public static void DeleteAll()
        {
            string sqlQuery = null;

            sqlQuery =
            string.Format("DELETE FROM SealArrangement");
            SqlQuery.ExecuteNonQuery(sqlQuery);
        }

        public static void NewSealArrangement()
        {
            sSealArrangement seal = null;

            seal = new sSealArrangement();
            // Only the code is set. The other four fields stay null, Escape passes null through
            // and string.Format writes null as empty, so those columns get N''.
            seal.DesignationCode = "#DesignationCode";
            Add(seal);
        }

        private static string Escape(string value)
        {
            // Doubles single quotes, so O'Ring becomes O''Ring inside the literal. Null stays
            // null.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
