/*
 * Keeps the PumpWeightVS4 table, one row per model with six further columns H1000 to H6000, and
 * offers insert, lookup by model and delete-all. Every column is nvarchar(128), so GetDetails
 * reads all seven back as strings and this class does no numeric conversion.
 */
using System.Data.SqlServerCe;
using UtilityDLL;

namespace PumpDLL
{
    /// <summary>
    /// Reads and writes rows of the PumpWeightVS4 table, one column per field of
    /// sPumpWeightVS4 in its order.
    /// </summary>
    public class PumpWeightVS4
    {
        public static void CreateTable(string conString)
        {
            SqlTable table = null;

            table = new SqlTable(conString, "PumpWeightVS4");
            table.AddColumn("Model", "nvarchar(128)");
            table.AddColumn("H1000", "nvarchar(128)");
            table.AddColumn("H2000", "nvarchar(128)");
            table.AddColumn("H3000", "nvarchar(128)");
            table.AddColumn("H4000", "nvarchar(128)");
            table.AddColumn("H5000", "nvarchar(128)");
            table.AddColumn("H6000", "nvarchar(128)");

            table.Create();
        }

        /// <summary>
        /// Returns the row whose Model is the given model, or an empty record when none matches.
        /// </summary>
        public static sPumpWeightVS4 GetDetails(string model)
        {
            SqlCeDataReader rd = null;
            sPumpWeightVS4 o = null;

            o = new sPumpWeightVS4();
            // Matches Model through a parameter; when several rows share a model, only the first
            // row read is used.
            rd = SqlQuery.GetCommand("SELECT * FROM PumpWeightVS4 WHERE Model=@p0", model).ExecuteReader();
            if (rd.Read())
            {
                o.Model = (string)rd["Model"];
                // A NULL column comes back as DBNull, and the cast to string then throws
                // InvalidCastException.
                o.H1000 = (string)rd["H1000"];
                o.H2000 = (string)rd["H2000"];
                o.H3000 = (string)rd["H3000"];
                o.H4000 = (string)rd["H4000"];
                o.H5000 = (string)rd["H5000"];
                o.H6000 = (string)rd["H6000"];
            }
            rd.Close();

            SqlQuery.Close();
            return o;
        }

        public static void Add(sPumpWeightVS4 o)
        {
            // Seven values by position in CreateTable's order; each has to fit an nvarchar(128)
            // column.
            SqlQuery.GetCommand("INSERT INTO PumpWeightVS4 VALUES(@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                o.Model, o.H1000, o.H2000, o.H3000, o.H4000, o.H5000, o.H6000).ExecuteNonQuery();
            SqlQuery.Close();
        }

        public static void DeleteAll()
        {
            SqlQuery.ExecuteNonQuery("DELETE FROM PumpWeightVS4");
        }
    }
}
