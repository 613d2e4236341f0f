/*
 * Defines the PumpDimensionVS4 table, whose eight columns are the model text followed by seven int
 * values, and inserts or deletes its rows through SqlQuery.
 */
using UtilityDLL;

namespace PumpDLL
{
    /// <summary>
    /// Reads and writes rows of the PumpDimensionVS4 table, one column per field of
    /// sPumpDimensionVS4 in its order.
    /// </summary>
    public class PumpDimensionVS4
    {
        public static void CreateTable(string conString)
        {
            SqlTable table = null;

            table = new SqlTable(conString, "PumpDimensionVS4");
            table.AddColumn("Model", "nvarchar(128)");
            table.AddColumn("DN2", "int");
            table.AddColumn("DN3", "int");
            table.AddColumn("HMax", "int");
            table.AddColumn("HMin", "int");
            table.AddColumn("LLL", "int");
            table.AddColumn("xMin", "int");
            table.AddColumn("SkidSize", "int");

            table.Create();
        }

        public static void Add(sPumpDimensionVS4 o)
        {
            // With no column list, the INSERT maps values by position, so any change to
            // CreateTable's column order has to be made here as well.
            SqlQuery.GetCommand("INSERT INTO PumpDimensionVS4 VALUES(@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)",
                o.Model, o.DN2, o.DN3, o.HMax, o.HMin, o.LLL, o.xMin, o.SkidSize).ExecuteNonQuery();
            SqlQuery.Close();
        }

        public static void DeleteAll()
        {
            // Removes every row; the table itself stays.
            SqlQuery.ExecuteNonQuery("DELETE FROM PumpDimensionVS4");
        }
    }
}
