/*
 * Keeps the PumpDimensionOH2 table: CreateTable declares eleven columns, Add writes one record per
 * row in that column order, GetDetails fetches the row for a pump size and DeleteAll empties the
 * table.
 */
using System.Data.SqlServerCe;
using UtilityDLL;

namespace PumpDLL
{
    /// <summary>
    /// Reads and writes rows of the PumpDimensionOH2 table, one column per field of
    /// sPumpDimensionOH2 in its order.
    /// </summary>
    public class PumpDimensionOH2
    {
        public static void CreateTable(string conString)
        {
            SqlTable table = null;

            table = new SqlTable(conString, "PumpDimensionOH2");
            table.AddColumn("PumpSize", "nvarchar(128)");
            table.AddColumn("Weight", "float");
            table.AddColumn("BearingBracket", "nvarchar(128)");
            table.AddColumn("DN1", "int");
            table.AddColumn("DN2", "int");
            table.AddColumn("a", "int");
            table.AddColumn("c", "int");
            table.AddColumn("f", "int");
            table.AddColumn("h1", "int");
            table.AddColumn("h2", "int");
            table.AddColumn("d1", "int");

            table.Create();
        }

        /// <summary>
        /// Returns the row whose PumpSize is the given model, or an empty record when none matches.
        /// </summary>
        public static sPumpDimensionOH2 GetDetails(string model)
        {
            SqlCeDataReader rd = null;
            sPumpDimensionOH2 o = null;

            o = new sPumpDimensionOH2();
            // The key column here is PumpSize, though the parameter is called model; when sizes
            // repeat, the first row read is the one used.
            rd = SqlQuery.GetCommand("SELECT * FROM PumpDimensionOH2 WHERE PumpSize=@p0", model).ExecuteReader();
            if (rd.Read())
            {
                o.PumpSize = (string)rd["PumpSize"];
                // Weight is the only float column, so it alone is unboxed as double and narrowed;
                // the eight columns from DN1 on are int and unbox directly. Any NULL column makes
                // its cast throw.
                o.Weight = (float)(double)rd["Weight"];
                o.BearingBracket = (string)rd["BearingBracket"];
                o.DN1 = (int)rd["DN1"];
                o.DN2 = (int)rd["DN2"];
                o.a = (int)rd["a"];
                o.c = (int)rd["c"];
                o.f = (int)rd["f"];
                o.h1 = (int)rd["h1"];
                o.h2 = (int)rd["h2"];
                o.d1 = (int)rd["d1"];
            }
            rd.Close();

            SqlQuery.Close();
            return o;
        }

        public static void Add(sPumpDimensionOH2 o)
        {
            // Eleven values by position, matching CreateTable: size, weight, bearing bracket, then
            // the eight int dimensions.
            SqlQuery.GetCommand("INSERT INTO PumpDimensionOH2 VALUES(@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10)",
                o.PumpSize, o.Weight, o.BearingBracket, o.DN1, o.DN2, o.a, o.c, o.f, o.h1, o.h2,
                o.d1).ExecuteNonQuery();
            SqlQuery.Close();
        }

        public static void DeleteAll()
        {
            SqlQuery.ExecuteNonQuery("DELETE FROM PumpDimensionOH2");
        }
    }
}
