/*
 * Stores nozzle-load rows for OH1 pumps in their own table: CreateTable declares the model plus
 * sixteen int columns, suction before discharge, and Add writes one sPumpNozzleLoadOH per row. The
 * same record type feeds PumpNozzleLoadOH2, which declares an identical column layout under
 * another table name.
 */
using UtilityDLL;

namespace PumpDLL
{
    /// <summary>
    /// Reads and writes rows of the PumpNozzleLoadOH1 table, one column per field of
    /// sPumpNozzleLoadOH in its order.
    /// </summary>
    public class PumpNozzleLoadOH1
    {
        public static void CreateTable(string conString)
        {
            SqlTable table = null;

            table = new SqlTable(conString, "PumpNozzleLoadOH1");
            table.AddColumn("Model", "nvarchar(128)");
            table.AddColumn("SuctionFx", "int");
            table.AddColumn("SuctionFy", "int");
            table.AddColumn("SuctionFz", "int");
            table.AddColumn("SuctionFr", "int");
            table.AddColumn("SuctionMx", "int");
            table.AddColumn("SuctionMy", "int");
            table.AddColumn("SuctionMz", "int");
            table.AddColumn("SuctionMr", "int");
            table.AddColumn("DischargeFx", "int");
            table.AddColumn("DischargeFy", "int");
            table.AddColumn("DischargeFz", "int");
            table.AddColumn("DischargeFr", "int");
            table.AddColumn("DischargeMx", "int");
            table.AddColumn("DischargeMy", "int");
            table.AddColumn("DischargeMz", "int");
            table.AddColumn("DischargeMr", "int");

            table.Create();
        }

        public static void Add(sPumpNozzleLoadOH o)
        {
            // The seventeen values are bound in column order because the INSERT names no columns:
            // Model, the eight Suction values, then the eight Discharge values.
            SqlQuery.GetCommand("INSERT INTO PumpNozzleLoadOH1 VALUES(@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16)",
                o.Model, o.SuctionFx, o.SuctionFy, o.SuctionFz, o.SuctionFr, o.SuctionMx,
                o.SuctionMy, o.SuctionMz, o.SuctionMr, o.DischargeFx, o.DischargeFy, o.DischargeFz,
                o.DischargeFr, o.DischargeMx, o.DischargeMy, o.DischargeMz,
                o.DischargeMr).ExecuteNonQuery();
            SqlQuery.Close();
        }

        public static void DeleteAll()
        {
            // Clears only PumpNozzleLoadOH1; the OH2 table filled from the same record type is
            // left alone.
            SqlQuery.ExecuteNonQuery("DELETE FROM PumpNozzleLoadOH1");
        }
    }
}
