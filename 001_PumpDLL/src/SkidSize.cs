/*
 * Defines the SkidSize table and inserts or clears its rows through SqlQuery. Its first column is
 * an int named SkidSize, the same name and type as the last column of PumpDimensionVS4.
 */
using UtilityDLL;

namespace PumpDLL
{
    /// <summary>
    /// Reads and writes rows of the SkidSize table, one column per field of
    /// sSkidSize in its order.
    /// </summary>
    public class SkidSize
    {
        public static void CreateTable(string conString)
        {
            SqlTable table = null;

            table = new SqlTable(conString, "SkidSize");
            table.AddColumn("SkidSize", "int");
            table.AddColumn("Size150", "nvarchar(128)");
            table.AddColumn("D", "int");
            table.AddColumn("D1", "int");
            table.AddColumn("NoHoles", "int");
            table.AddColumn("w", "int");
            table.AddColumn("w1", "int");
            table.AddColumn("l", "int");
            table.AddColumn("l1", "int");
            table.AddColumn("Thk", "int");

            table.Create();
        }

        public static void Add(sSkidSize o)
        {
            // Ten values matched to columns by position: SkidSize, the Size150 text, then eight
            // ints ending with Thk.
            SqlQuery.GetCommand("INSERT INTO SkidSize VALUES(@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9)",
                o.SkidSize, o.Size150, o.D, o.D1, o.NoHoles, o.w, o.w1, o.l, o.l1,
                o.Thk).ExecuteNonQuery();
            SqlQuery.Close();
        }

        public static void DeleteAll()
        {
            SqlQuery.ExecuteNonQuery("DELETE FROM SkidSize");
        }
    }
}
