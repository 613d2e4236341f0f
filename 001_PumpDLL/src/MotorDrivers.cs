using UtilityDLL;

namespace PumpDLL
{
    /// <summary>
    /// Reads and writes rows of the MotorDrivers table, one column per field of
    /// sMotorDriver in its order.
    /// </summary>
    public class MotorDrivers
    {
        public static void CreateTable(string conString)
        {
            SqlTable table = null;

            table = new SqlTable(conString, "MotorDrivers");
            table.AddColumn("type", "nvarchar(128)");
            table.AddColumn("Name", "nvarchar(128)");
            table.AddColumn("[Option]", "nvarchar(128)");

            table.Create();
        }

        public static void Add(sMotorDriver d)
        {
            SqlQuery.GetCommand("INSERT INTO MotorDrivers VALUES(@p0, @p1, @p2)",
                d.type, d.Name, d.Option).ExecuteNonQuery();
            SqlQuery.Close();
        }

        /// <summary>
        /// Removes the drivers of one type; the other types stay.
        /// </summary>
        public static void DeleteAll(string type)
        {
            SqlQuery.GetCommand("DELETE FROM MotorDrivers WHERE type=@p0", type).ExecuteNonQuery();
            SqlQuery.Close();
        }
    }
}
