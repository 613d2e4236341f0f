/*
 * Creates the PumpDimensionOH1 table, inserts one row per record, looks a row up by its Model text
 * and empties the table. CreateTable fixes the column order that Add relies on, and GetDetails
 * reads columns back by name with casts that must agree with the SQL types declared there.
 */
using System.Data.SqlServerCe;
using UtilityDLL;

namespace PumpDLL
{
    /// <summary>
    /// Reads and writes rows of the PumpDimensionOH1 table, one column per field of
    /// sPumpDimensionOH1 in its order.
    /// </summary>
    public class PumpDimensionOH1
    {
        public static void CreateTable(string conString)
        {
            SqlTable table = null;

            table = new SqlTable(conString, "PumpDimensionOH1");
            table.AddColumn("Model", "nvarchar(128)");
            table.AddColumn("Weight", "float");
            table.AddColumn("PhiInlet", "int");
            table.AddColumn("PhiOutlet", "int");
            table.AddColumn("a", "float");
            table.AddColumn("f", "float");
            table.AddColumn("h1", "float");
            table.AddColumn("h2", "float");
            table.AddColumn("b", "float");
            table.AddColumn("m1", "float");
            table.AddColumn("m2", "float");
            table.AddColumn("n1", "float");
            table.AddColumn("n2", "float");
            table.AddColumn("n3", "float");
            table.AddColumn("w", "float");
            table.AddColumn("s1", "float");
            table.AddColumn("s2", "float");
            table.AddColumn("d", "float");
            table.AddColumn("l", "float");
            table.AddColumn("x", "float");

            table.Create();
        }

        /// <summary>
        /// Returns the row whose Model is the given model, or an empty record when none matches.
        /// </summary>
        public static sPumpDimensionOH1 GetDetails(string model)
        {
            SqlCeDataReader rd = null;
            sPumpDimensionOH1 o = null;

            o = new sPumpDimensionOH1();
            // The model is passed as a parameter rather than written into the SQL text. If several
            // rows share one Model, only the first row the reader yields is copied, and with no
            // ORDER BY that row is not fixed.
            rd = SqlQuery.GetCommand("SELECT * FROM PumpDimensionOH1 WHERE Model=@p0", model).ExecuteReader();
            if (rd.Read())
            {
                o.Model = (string)rd["Model"];
                // A SQL float column comes back boxed as a double, so it is unboxed as double and
                // only then narrowed to float; unboxing straight to float would throw
                // InvalidCastException. A NULL in any column comes back as DBNull and makes its
                // cast throw.
                o.Weight = (float)(double)rd["Weight"];
                // PhiInlet and PhiOutlet are the only int columns in this table, so they alone
                // unbox directly to int.
                o.PhiInlet = (int)rd["PhiInlet"];
                o.PhiOutlet = (int)rd["PhiOutlet"];
                o.a = (float)(double)rd["a"];
                o.f = (float)(double)rd["f"];
                o.h1 = (float)(double)rd["h1"];
                o.h2 = (float)(double)rd["h2"];
                o.b = (float)(double)rd["b"];
                o.m1 = (float)(double)rd["m1"];
                o.m2 = (float)(double)rd["m2"];
                o.n1 = (float)(double)rd["n1"];
                o.n2 = (float)(double)rd["n2"];
                o.n3 = (float)(double)rd["n3"];
                o.w = (float)(double)rd["w"];
                o.s1 = (float)(double)rd["s1"];
                o.s2 = (float)(double)rd["s2"];
                o.d = (float)(double)rd["d"];
                o.l = (float)(double)rd["l"];
                o.x = (float)(double)rd["x"];
            }
            rd.Close();

            SqlQuery.Close();
            return o;
        }

        public static void Add(sPumpDimensionOH1 o)
        {
            // Columns are filled by position: the twenty values follow CreateTable's order, Model
            // first and x last.
            SqlQuery.GetCommand("INSERT INTO PumpDimensionOH1 VALUES(@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17, @p18, @p19)",
                o.Model, o.Weight, o.PhiInlet, o.PhiOutlet, o.a, o.f, o.h1, o.h2, o.b, o.m1, o.m2,
                o.n1, o.n2, o.n3, o.w, o.s1, o.s2, o.d, o.l, o.x).ExecuteNonQuery();
            SqlQuery.Close();
        }

        public static void DeleteAll()
        {
            SqlQuery.ExecuteNonQuery("DELETE FROM PumpDimensionOH1");
        }
    }
}
