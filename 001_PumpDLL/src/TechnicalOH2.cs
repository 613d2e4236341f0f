/*
 * Stores per-model text specifications for OH2 pumps: the seven columns of TechnicalOH1 plus
 * ImpellerWearRing and CasingWearing, all nvarchar(128). CreateTable must have built the table
 * before Add, GetDetails or DeleteAll touch it, and GetDetails matches on Model, not on a size
 * column as PumpDimensionOH2 does.
 */
using System.Data.SqlServerCe;
using UtilityDLL;

namespace PumpDLL
{
    /// <summary>
    /// Reads and writes rows of the TechnicalOH2 table, one column per field of
    /// sTechnicalOH2 in its order.
    /// </summary>
    public class TechnicalOH2
    {
        public static void CreateTable(string conString)
        {
            SqlTable table = null;

            table = new SqlTable(conString, "TechnicalOH2");
            table.AddColumn("Model", "nvarchar(128)");
            table.AddColumn("BearingBracket", "nvarchar(128)");
            table.AddColumn("BearingSizeMotorSide", "nvarchar(128)");
            table.AddColumn("BearingSizePumpSide", "nvarchar(128)");
            table.AddColumn("ShaftDiameterSealChamber", "nvarchar(128)");
            table.AddColumn("ShaftDiameterCoupling", "nvarchar(128)");
            table.AddColumn("ShaftSealingSize", "nvarchar(128)");
            table.AddColumn("ImpellerWearRing", "nvarchar(128)");
            table.AddColumn("CasingWearing", "nvarchar(128)");

            table.Create();
        }

        /// <summary>
        /// Returns the row whose Model is the given model, or an empty record when none matches.
        /// </summary>
        public static sTechnicalOH2 GetDetails(string model)
        {
            SqlCeDataReader rd = null;
            sTechnicalOH2 o = null;

            o = new sTechnicalOH2();
            // Several rows sharing a model cause no error; only the first one the reader yields is
            // copied, in no fixed order.
            rd = SqlQuery.GetCommand("SELECT * FROM TechnicalOH2 WHERE Model=@p0", model).ExecuteReader();
            if (rd.Read())
            {
                // All nine columns are text and cast to string; a NULL in any of them comes back
                // as DBNull and makes its cast throw InvalidCastException.
                o.Model = (string)rd["Model"];
                o.BearingBracket = (string)rd["BearingBracket"];
                o.BearingSizeMotorSide = (string)rd["BearingSizeMotorSide"];
                o.BearingSizePumpSide = (string)rd["BearingSizePumpSide"];
                o.ShaftDiameterSealChamber = (string)rd["ShaftDiameterSealChamber"];
                o.ShaftDiameterCoupling = (string)rd["ShaftDiameterCoupling"];
                o.ShaftSealingSize = (string)rd["ShaftSealingSize"];
                o.ImpellerWearRing = (string)rd["ImpellerWearRing"];
                o.CasingWearing = (string)rd["CasingWearing"];
            }
            rd.Close();

            SqlQuery.Close();
            return o;
        }

        public static void Add(sTechnicalOH2 o)
        {
            // Nine values by position, ending with ImpellerWearRing and CasingWearing, the two
            // columns TechnicalOH1 lacks; their order must match CreateTable.
            SqlQuery.GetCommand("INSERT INTO TechnicalOH2 VALUES(@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
                o.Model, o.BearingBracket, o.BearingSizeMotorSide, o.BearingSizePumpSide,
                o.ShaftDiameterSealChamber, o.ShaftDiameterCoupling, o.ShaftSealingSize,
                o.ImpellerWearRing, o.CasingWearing).ExecuteNonQuery();
            SqlQuery.Close();
        }

        public static void DeleteAll()
        {
            SqlQuery.ExecuteNonQuery("DELETE FROM TechnicalOH2");
        }
    }
}
