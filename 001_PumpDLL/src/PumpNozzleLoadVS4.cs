/*
 * Defines the PumpNozzleLoadVS4 table, with a single set of eight int load columns per model where
 * the OH tables carry a Suction and a Discharge set, and writes or clears its rows.
 */
using UtilityDLL;

namespace PumpDLL
{
    /// <summary>
    /// Reads and writes rows of the PumpNozzleLoadVS4 table, one column per field of
    /// sPumpNozzleLoadVS4 in its order.
    /// </summary>
    public class PumpNozzleLoadVS4
    {
        public static void CreateTable(string conString)
        {
            SqlTable table = null;

            table = new SqlTable(conString, "PumpNozzleLoadVS4");
            table.AddColumn("Model", "nvarchar(128)");
            table.AddColumn("Fx", "int");
            table.AddColumn("Fy", "int");
            table.AddColumn("Fz", "int");
            table.AddColumn("Fr", "int");
            table.AddColumn("Mx", "int");
            table.AddColumn("My", "int");
            table.AddColumn("Mz", "int");
            table.AddColumn("Mr", "int");

            table.Create();
        }

        public static void Add(sPumpNozzleLoadVS4 o)
        {
            // Nine values by position, Model and then Fx to Mr, in the order CreateTable adds
            // them.
            SqlQuery.GetCommand("INSERT INTO PumpNozzleLoadVS4 VALUES(@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
                o.Model, o.Fx, o.Fy, o.Fz, o.Fr, o.Mx, o.My, o.Mz, o.Mr).ExecuteNonQuery();
            SqlQuery.Close();
        }

        public static void DeleteAll()
        {
            SqlQuery.ExecuteNonQuery("DELETE FROM PumpNozzleLoadVS4");
        }
    }
}
