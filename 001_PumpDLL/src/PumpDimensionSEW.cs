/*
 * Defines the PumpDimensionSEW table and fills or clears it through SqlQuery; this class only
 * writes and deletes, with no lookup. The connection string is used only by CreateTable, whereas
 * Add and DeleteAll run against whatever database SqlQuery is set to.
 */
using UtilityDLL;

namespace PumpDLL
{
    /// <summary>
    /// Reads and writes rows of the PumpDimensionSEW table, one column per field of
    /// sPumpDimensionSEW in its order.
    /// </summary>
    public class PumpDimensionSEW
    {
        public static void CreateTable(string conString)
        {
            SqlTable table = null;

            table = new SqlTable(conString, "PumpDimensionSEW");
            table.AddColumn("Model", "nvarchar(128)");
            table.AddColumn("KW", "float");
            table.AddColumn("rpm", "int");
            table.AddColumn("Frame", "nvarchar(128)");
            table.AddColumn("MotorSize", "int");
            table.AddColumn("DN1", "int");
            table.AddColumn("DN2", "int");
            table.AddColumn("DN3", "int");
            table.AddColumn("A", "int");
            table.AddColumn("B", "int");
            table.AddColumn("C", "int");
            table.AddColumn("E", "int");
            table.AddColumn("F", "int");
            table.AddColumn("WeightP", "float");
            table.AddColumn("WeightS", "float");

            table.Create();
        }

        public static void Add(sPumpDimensionSEW o)
        {
            // Fifteen values filled by position, so they keep CreateTable's order from Model to
            // WeightS; KW, WeightP and WeightS go to float columns, Frame to text and the rest to
            // int.
            SqlQuery.GetCommand("INSERT INTO PumpDimensionSEW VALUES(@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14)",
                o.Model, o.KW, o.rpm, o.Frame, o.MotorSize, o.DN1, o.DN2, o.DN3, o.A, o.B, o.C,
                o.E, o.F, o.WeightP, o.WeightS).ExecuteNonQuery();
            SqlQuery.Close();
        }

        public static void DeleteAll()
        {
            SqlQuery.ExecuteNonQuery("DELETE FROM PumpDimensionSEW");
        }
    }
}
