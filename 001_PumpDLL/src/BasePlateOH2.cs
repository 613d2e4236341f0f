/*
 * Builds the BasePlateOH2 table and writes or clears its rows. Only CreateTable takes a connection
 * string; Add and DeleteAll use SqlQuery's static members, so they act on whatever database
 * SqlQuery is set to.
 */
using UtilityDLL;

namespace PumpDLL
{
    /// <summary>
    /// Reads and writes rows of the BasePlateOH2 table, one column per field of
    /// sBasePlateOH2 in its order.
    /// </summary>
    public class BasePlateOH2
    {
        public static void CreateTable(string conString)
        {
            SqlTable table = null;

            table = new SqlTable(conString, "BasePlateOH2");
            table.AddColumn("BasePlateNumber", "float");
            table.AddColumn("NumberOfHolesPerSide", "int");
            table.AddColumn("l1", "float");
            table.AddColumn("l2", "float");
            table.AddColumn("l3", "float");
            table.AddColumn("l4", "float");
            table.AddColumn("l5", "float");
            table.AddColumn("l6", "float");
            table.AddColumn("Weight", "float");

            table.Create();
        }

        public static void Add(sBasePlateOH2 o)
        {
            // Values bind to columns by position, BasePlateNumber first and Weight last, matching
            // the nine AddColumn calls in CreateTable.
            SqlQuery.GetCommand("INSERT INTO BasePlateOH2 VALUES(@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
                o.BasePlateNumber, o.NumberOfHolesPerSide, o.l1, o.l2, o.l3, o.l4, o.l5, o.l6,
                o.Weight).ExecuteNonQuery();
            SqlQuery.Close();
        }

        public static void DeleteAll()
        {
            SqlQuery.ExecuteNonQuery("DELETE FROM BasePlateOH2");
        }
    }
}
