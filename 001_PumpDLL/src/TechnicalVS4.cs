/*
 * Defines the TechnicalVS4 table with the same seven text columns as TechnicalOH1 and inserts or
 * clears its rows; unlike TechnicalOH1, it offers no lookup by model.
 */
using UtilityDLL;

namespace PumpDLL
{
    /// <summary>
    /// Reads and writes rows of the TechnicalVS4 table, one column per field of
    /// sTechnicalVS4 in its order.
    /// </summary>
    public class TechnicalVS4
    {
        public static void CreateTable(string conString)
        {
            SqlTable table = null;

            table = new SqlTable(conString, "TechnicalVS4");
            table.AddColumn("Model", "nvarchar(128)");
            table.AddColumn("BearingBracket", "nvarchar(128)");
            table.AddColumn("BearingSizeMotorSide", "nvarchar(128)");
            table.AddColumn("BearingSizePumpSide", "nvarchar(128)");
            table.AddColumn("ShaftDiameterSealChamber", "nvarchar(128)");
            table.AddColumn("ShaftDiameterCoupling", "nvarchar(128)");
            table.AddColumn("ShaftSealingSize", "nvarchar(128)");

            table.Create();
        }

        public static void Add(sTechnicalVS4 o)
        {
            // The INSERT lists no columns, so the seven values bind by position and must keep
            // CreateTable's order; each must also fit in nvarchar(128).
            SqlQuery.GetCommand("INSERT INTO TechnicalVS4 VALUES(@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                o.Model, o.BearingBracket, o.BearingSizeMotorSide, o.BearingSizePumpSide,
                o.ShaftDiameterSealChamber, o.ShaftDiameterCoupling,
                o.ShaftSealingSize).ExecuteNonQuery();
            SqlQuery.Close();
        }

        public static void DeleteAll()
        {
            // Removes every row at once; there is no per-model delete.
            SqlQuery.ExecuteNonQuery("DELETE FROM TechnicalVS4");
        }
    }
}
