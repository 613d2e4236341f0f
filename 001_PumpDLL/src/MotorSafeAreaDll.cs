/*
 * Stores and reads three catalogue tables in a SQL Server Compact database: motor ratings, motor
 * frame dimensions and couplings. Each table has its own static class with create, read, check,
 * add, update and delete methods. Each query method builds a SQL string with string.Format and
 * hands it to the shared SqlQuery helper, and text placed inside N'...' literals goes through
 * SqlText.Escape first. CreateTable fixes the column order that the positional INSERT in each Add
 * depends on. Readers unbox each column to its stored type, narrow doubles to float, then close
 * the reader and call SqlQuery.Close. SelectMotor and SelectCoupling pick the smallest motor or
 * the tightest coupling that meets a requested minimum.
 */
using System;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using System.Drawing;
using UtilityDLL;
using System.Globalization;

namespace PumpDLL
{
    /// <summary>
    /// Makes text fit to sit between single quotes in the SQL built below by doubling each quote,
    /// so a'b becomes a''b and the literal ends where intended.
    /// </summary>
    internal static class SqlText
    {
        internal static string Escape(string value)
        {
            if (value == null)
            {
                // A null value stays null, and string.Format renders a null argument as empty, so
                // the query gets N'' rather than throwing.
                return null;
            }
            return value.Replace("'", "''");
        }
    }

    #region MotorSafeArea table
    /// <summary>
    /// Motor rating rows, looked up either by the Frame, Speed and KW triple or by the rpm column,
    /// which SelectMotor and DeleteAll(int) use.
    /// </summary>
    public class MotorSafeArea
    {
        /// <summary>
        /// The order of these AddColumn calls is the order Add's positional VALUES list must
        /// follow. Adding or moving a column means changing Add as well.
        /// </summary>
        public static void CreateTable(string conString)
        {
            SqlTable sqlTable = null;


            sqlTable = new SqlTable(conString, "MotorSafeArea");
            sqlTable.AddColumn("Frame", "nvarchar(128)");
            sqlTable.AddColumn("rpm", "int");
            sqlTable.AddColumn("KW", "float");
            sqlTable.AddColumn("hp", "float");
            sqlTable.AddColumn("Speed", "int");
            sqlTable.AddColumn("Ett", "float");
            sqlTable.AddColumn("Etta", "float");
            sqlTable.AddColumn("CosPhi", "float");
            sqlTable.AddColumn("_IN", "float");
            sqlTable.AddColumn("IS_IN", "float");
            sqlTable.AddColumn("Mass", "float");
            sqlTable.AddColumn("NoiseData", "float");

            sqlTable.Create();

        }
        /// <summary>
        /// Always returns an object, never null. When no row matches, its fields keep the values of
        /// a new sMotorSafeArea, so use IsAvailable to learn whether the row exists. When several
        /// rows match, each overwrites the last and the final row read wins.
        /// </summary>
        public static sMotorSafeArea GetDetails(string Frame, int Speed, float KW)
        {
            SqlCeDataReader rs = null;
            sMotorSafeArea MotorSafeArea = null;
            string SQL;

            MotorSafeArea = new sMotorSafeArea();
            // InvariantCulture keeps the decimal point in KW a dot. Under a comma culture, 5.5
            // would be written 5,5 and break the SQL. KW is compared for exact equality, so pass a
            // value read back from this table to hit the row.
            SQL = string.Format(CultureInfo.InvariantCulture, "SELECT * FROM MotorSafeArea WHERE speed={0} AND Frame=N'{1}' AND KW={2}", Speed, SqlText.Escape(Frame), KW);
            rs = SqlQuery.ExecuteReader(SQL);
            while (rs.Read() == true)
            {
                MotorSafeArea.rpm = (int)rs["rpm"];
                // Float columns come back boxed as double, and unboxing must name the exact boxed
                // type, so each value is unboxed to double first and then narrowed to float.
                MotorSafeArea.CosPhi = (float)(double)rs["CosPhi"];
                MotorSafeArea.Ett = (float)(double)rs["Ett"];
                MotorSafeArea.Etta = (float)(double)rs["Etta"];
                MotorSafeArea.Frame = (string)rs["Frame"];
                MotorSafeArea.hp = (float)(double)rs["hp"];
                MotorSafeArea.IN = (float)(double)rs["_IN"];
                MotorSafeArea.IS_IN = (float)(double)rs["IS_IN"];
                MotorSafeArea.KW = (float)(double)rs["KW"];
                MotorSafeArea.Mass = (float)(double)rs["Mass"];
                MotorSafeArea.Speed = (int)rs["Speed"];
                MotorSafeArea.NoiseData = (float)(double)rs["NoiseData"];
            }
            rs.Close();
            SqlQuery.Close();

            return MotorSafeArea;
        }






        /// <summary>
        /// Counts rows first to size the array, then fills it in ascending KW order. An empty table
        /// gives a zero-length array, not null.
        /// </summary>
        public static sMotorSafeArea[] GetAllDetails()
        {
            int i;
            sMotorSafeArea[] MotorSafeArea = null;
            SqlCeDataReader rs = null;
            string SQL = null;

            SQL = "SELECT COUNT(*) FROM MotorSafeArea";
            int nRecords = SqlQuery.ExecuteInt(SQL);
            MotorSafeArea = new sMotorSafeArea[nRecords];
            i = 0;
            SQL = string.Format("SELECT * FROM MotorSafeArea ORDER BY KW");
            rs = SqlQuery.ExecuteReader(SQL);
            // i advances once per row read, so element i holds the i-th row by KW.
            while (rs.Read() == true)
            {
                MotorSafeArea[i] = new sMotorSafeArea();
                MotorSafeArea[i].rpm = (int)rs["rpm"];
                MotorSafeArea[i].CosPhi = (float)(double)rs["CosPhi"];
                MotorSafeArea[i].Etta = (float)(double)rs["Etta"];
                MotorSafeArea[i].Ett = (float)(double)rs["Ett"];
                MotorSafeArea[i].Frame = (string)rs["Frame"];
                MotorSafeArea[i].hp = (float)(double)rs["hp"];
                MotorSafeArea[i].IN = (float)(double)rs["_IN"];
                MotorSafeArea[i].IS_IN = (float)(double)rs["IS_IN"];
                MotorSafeArea[i].KW = (float)(double)rs["KW"];
                MotorSafeArea[i].Mass = (float)(double)rs["Mass"];
                MotorSafeArea[i].NoiseData = (float)(double)rs["NoiseData"];
                MotorSafeArea[i].Speed = (int)rs["Speed"];
                i++;
            }
            rs.Close();
            SqlQuery.Close();

            return MotorSafeArea;
        }



        /// <summary>
        /// Uses the same Speed, Frame and KW filter as GetDetails and Delete, so true means
        /// GetDetails will return stored data rather than an empty object.
        /// </summary>
        public static bool IsAvailable(string Frame, int Speed, float KW)
        {
            bool available;
            string SQL = null;

            SQL = string.Format(CultureInfo.InvariantCulture, "SELECT COUNT(*) FROM MotorSafeArea WHERE Speed={0} AND Frame=N'{1}' AND KW={2}", Speed, SqlText.Escape(Frame), KW);
            int count = SqlQuery.ExecuteInt(SQL);
            if (count > 0)
            {
                available = true;
            }
            else
            {
                available = false;
            }
            return available;
        }

        /// <summary>
        /// Writes all twelve columns positionally in CreateTable's order, with floats formatted
        /// under InvariantCulture. No check is made for an existing row with the same Frame, Speed
        /// and KW, so call IsAvailable first to avoid duplicates.
        /// </summary>
        public static void Add(sMotorSafeArea safeArea)
        {
            string SQL = null;

            SQL = string.Format(CultureInfo.InvariantCulture, "INSERT INTO MotorSafeArea VALUES(N'{0}', {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}, {11})",
               SqlText.Escape(safeArea.Frame),
                safeArea.rpm,
                safeArea.KW,
                safeArea.hp,
                safeArea.Speed,
                safeArea.Ett,
                safeArea.Etta,
                safeArea.CosPhi,
                safeArea.IN,
                safeArea.IS_IN,
                safeArea.Mass,
                safeArea.NoiseData);
            SqlQuery.ExecuteNonQuery(SQL);
        }

        /// <summary>
        /// Removes every row whose rpm equals the argument, whatever its Frame, Speed or KW.
        /// </summary>
        public static void DeleteAll(int rpm)
        {
            string SQL = null;

            SQL = string.Format("DELETE FROM MotorSafeArea WHERE rpm={0}", rpm);
            SqlQuery.ExecuteNonQuery(SQL);
        }
        /// <summary>
        /// With no argument, every row of the table is removed.
        /// </summary>
        public static void DeleteAll()
        {
            string SQL = null;

            SQL = string.Format("DELETE FROM MotorSafeArea");
            SqlQuery.ExecuteNonQuery(SQL);
        }

        /// <summary>
        /// All rows matching the triple are removed together, duplicates included.
        /// </summary>
        public static void Delete(string Frame, int Speed, float KW)
        {
            string SQL = null;

            SQL = string.Format(CultureInfo.InvariantCulture, "DELETE FROM MotorSafeArea WHERE Speed={0} AND Frame=N'{1}' AND KW={2}", Speed, SqlText.Escape(Frame), KW);
            SqlQuery.ExecuteNonQuery(SQL);
        }

        /// <summary>
        /// The Frame, Speed and KW arguments select the existing rows, and safeArea supplies the
        /// new values, so the triple itself can be changed. The SET list leaves the rpm column as
        /// it was.
        /// </summary>
        public static void Update(string Frame, int Speed, float KW, sMotorSafeArea safeArea)
        {
            string SQL = null;

            SQL = string.Format(CultureInfo.InvariantCulture, "UPDATE MotorSafeArea SET Frame=N'{0}', KW={1}, hp={2}, Speed={3}, Ett={4}, Etta={5}, CosPhi={6}, _IN={7}, IS_IN={8}, Mass={9}, NoiseData={10} WHERE Speed={11} AND Frame=N'{12}' AND KW={13}",
                SqlText.Escape(safeArea.Frame),
                safeArea.KW,
                safeArea.hp,
                safeArea.Speed,
                safeArea.Ett,
                safeArea.Etta,
                safeArea.CosPhi,
                safeArea.IN,
                safeArea.IS_IN,
                safeArea.Mass,
                safeArea.NoiseData,
                Speed,
                SqlText.Escape(Frame),
                KW);
            SqlQuery.ExecuteNonQuery(SQL);
        }

        /// <summary>
        /// Inserts a placeholder row with Frame "#Frame" and the given rpm. Other columns take
        /// whatever a new sMotorSafeArea holds, and repeated calls add identical placeholders.
        /// </summary>
        public static void NewMotorSafeArea(int rpm)
        {
            sMotorSafeArea safeArea = null;


            safeArea = new sMotorSafeArea();

            safeArea.Frame = "#Frame";
            safeArea.rpm = rpm;

            Add(safeArea);
        }

        /// <summary>
        /// Picks the lowest-rated motor at the given rpm whose KW is at least PNmin divided by
        /// 1000, or null when none qualifies. Unlike GetDetails, it filters on the rpm column, not
        /// on Speed.
        /// </summary>
        public static sMotorSafeArea SelectMotor(int speed, float PNmin)
        {
            sMotorSafeArea data;
            SqlCeDataReader rs = null;
            object value = null;
            string SQL = null;

            data = null;
            rs = null;

            // Example: speed 1450 and PNmin 5500 ask for rows with rpm=1450 and KW>=5.5. If that
            // rpm holds ratings 4, 7.5 and 11, MIN gives 7.5.
            SQL = String.Format(CultureInfo.InvariantCulture, "SELECT Min(KW) FROM MotorSafeArea WHERE rpm={0} AND KW>={1}", speed, (float)(PNmin / 1000d));
            value = SqlQuery.ExecuteObject(SQL);
            // MIN over no rows yields NULL, which arrives as DBNull.Value. This is the only path
            // that returns null.
            if (value == System.DBNull.Value)
            {
                return null;
            }
            else
            {
                float KW = (float)(double)value;
                data = new sMotorSafeArea();
                // The second query reloads the full row for that rating. If several rows share it,
                // the last one read is returned.
                SQL = String.Format(CultureInfo.InvariantCulture, "SELECT * FROM MotorSafeArea WHERE rpm={0} AND KW={1}", speed, KW);
                rs = SqlQuery.ExecuteReader(SQL);
                while (rs.Read() == true)
                {
                    data.rpm = (int)rs["rpm"];
                    data.CosPhi = (float)(double)rs["CosPhi"];
                    data.Etta = (float)(double)rs["Etta"];
                    data.Ett = (float)(double)rs["Ett"];
                    data.Frame = (string)rs["Frame"];
                    data.hp = (float)(double)rs["hp"];
                    data.IN = (float)(double)rs["_IN"];
                    data.IS_IN = (float)(double)rs["IS_IN"];
                    data.KW = (float)(double)rs["KW"];
                    data.Mass = (float)(double)rs["Mass"];
                    data.NoiseData = (float)(double)rs["NoiseData"];
                    data.Speed = (int)rs["Speed"];
                }
                rs.Close();
                SqlQuery.Close();

                return data;
            }
        }

    }
    #endregion


    #region MotorSafeAreaDimensions table
    /// <summary>
    /// Frame dimension rows, identified by Frame plus four pole flags stored as int columns holding
    /// 1 for true and 0 for false.
    /// </summary>
    public class MotorSafeAreaDimensions
    {
        /// <summary>
        /// Column order here must match the positional VALUES list in Add.
        /// </summary>
        public static void CreateTable(string conString)
        {
            SqlTable sqlTable = null;


            sqlTable = new SqlTable(conString, "MotorSafeAreaDimensions");
            sqlTable.AddColumn("Frame", "nvarchar(128)");
            sqlTable.AddColumn("Pole2", "int");
            sqlTable.AddColumn("Pole4", "int");
            sqlTable.AddColumn("Pole6", "int");
            sqlTable.AddColumn("Pole8", "int");
            sqlTable.AddColumn("FlangeSize", "nvarchar(128)");
            sqlTable.AddColumn("a", "float");
            sqlTable.AddColumn("b", "float");
            sqlTable.AddColumn("f", "float");
            sqlTable.AddColumn("k", "float");
            sqlTable.AddColumn("p", "float");
            sqlTable.AddColumn("PhiD", "float");


            sqlTable.Create();
        }

        /// <summary>
        /// Matches Frame and the exact combination of all four flags, so a row marked for both 4
        /// and 6 poles is not found when only Pole4 is true. Returns a new empty object when
        /// nothing matches.
        /// </summary>
        public static sMotorSafeAreaDimensions GetDetails(string Frame, bool Pole2, bool Pole4, bool Pole6, bool Pole8)
        {
            sMotorSafeAreaDimensions MotorSafeAreaDim = null;
            SqlCeDataReader rs = null;
            string SQL = null;
            int _Pole2;
            int _Pole4;
            int _Pole6;
            int _Pole8;

            // The bool arguments become 1 or 0 so they compare with the int flag columns.
            _Pole2 = 0;
            _Pole4 = 0;
            _Pole6 = 0;
            _Pole8 = 0;
            if (Pole2 == true)
            {
                _Pole2 = 1;
            }
            if (Pole4 == true)
            {
                _Pole4 = 1;
            }
            if (Pole6 == true)
            {
                _Pole6 = 1;
            }
            if (Pole8 == true)
            {
                _Pole8 = 1;
            }



            rs = null;
            MotorSafeAreaDim = new sMotorSafeAreaDimensions();
            SQL = string.Format("SELECT * FROM MotorSafeAreaDimensions WHERE Frame=N'{0}' AND Pole2={1} AND Pole4={2} AND Pole6={3} AND Pole8={4}",SqlText.Escape(Frame),_Pole2,_Pole4,_Pole6,_Pole8);
            rs = SqlQuery.ExecuteReader(SQL);
            while (rs.Read() == true)
            {
                MotorSafeAreaDim.Frame = (string)rs["Frame"];
                MotorSafeAreaDim.FlangeSize = (string)rs["FlangeSize"];
                MotorSafeAreaDim.a = (float)(double)rs["a"];
                MotorSafeAreaDim.b = (float)(double)rs["b"];
                MotorSafeAreaDim.f = (float)(double)rs["f"];
                MotorSafeAreaDim.k = (float)(double)rs["k"];
                MotorSafeAreaDim.p = (float)(double)rs["p"];
                MotorSafeAreaDim.PhiD = (float)(double)rs["PhiD"];
                // Flags are cleared before being set from the row, so a later row never keeps a
                // true flag left by an earlier one.
                MotorSafeAreaDim.Pole8 = false;
                MotorSafeAreaDim.Pole6 = false;
                MotorSafeAreaDim.Pole4 = false;
                MotorSafeAreaDim.Pole2 = false;
                // Only a stored value of exactly 1 reads as true; any other value leaves the flag
                // false.
                if ((int)rs["Pole2"] == 1)
                {
                    MotorSafeAreaDim.Pole2 = true;
                }
                if ((int)rs["Pole4"] == 1)
                {
                    MotorSafeAreaDim.Pole4 = true;
                }
                if ((int)rs["Pole6"] == 1)
                {
                    MotorSafeAreaDim.Pole6 = true;
                }
                if ((int)rs["Pole8"] == 1)
                {
                    MotorSafeAreaDim.Pole8 = true;
                }
            }
            rs.Close();
            SqlQuery.Close();

            return MotorSafeAreaDim;
        }

        /// <summary>
        /// Maps rpm to the flag a row must carry: 750 needs Pole8, 960 Pole6, 1450 Pole4 and 2900
        /// Pole2. Any other rpm applies no pole filter, so every row of the Frame is accepted.
        /// </summary>
        public static sMotorSafeAreaDimensions GetDetails(string Frame, int rpm)
        {
            SqlCeDataReader rs = null;
            sMotorSafeAreaDimensions MotorSafeAreaDim = null;
            string SQL;


            rs = null;
            MotorSafeAreaDim = new sMotorSafeAreaDimensions();
            SQL = string.Format("SELECT * FROM MotorSafeAreaDimensions WHERE Frame=N'{0}'", SqlText.Escape(Frame));
            rs = SqlQuery.ExecuteReader(SQL);
            while (rs.Read() == true)
            {
                // Example: rpm 960 with two rows for the Frame, one with Pole6=0 and one with
                // Pole6=1. The first is skipped by continue and the second is copied.
                if (rpm == 750)
                {
                    if ((int)rs["Pole8"] != 1)
                    {
                        continue;
                    }
                }
                if (rpm == 960)
                {
                    if ((int)rs["Pole6"] != 1)
                    {
                        continue;
                    }
                }
                if (rpm == 1450)
                {
                    if ((int)rs["Pole4"] != 1)
                    {
                        continue;
                    }
                }
                if (rpm == 2900)
                {
                    if ((int)rs["Pole2"] != 1)
                    {
                        continue;
                    }
                }
                // Each accepted row overwrites the previous one, so with several matches the last
                // one read is returned. With none, the new empty object is returned.
                MotorSafeAreaDim.Frame = (string)rs["Frame"];
                MotorSafeAreaDim.FlangeSize = (string)rs["FlangeSize"];
                MotorSafeAreaDim.a = (float)(double)rs["a"];
                MotorSafeAreaDim.b = (float)(double)rs["b"];
                MotorSafeAreaDim.f = (float)(double)rs["f"];
                MotorSafeAreaDim.k = (float)(double)rs["k"];
                MotorSafeAreaDim.p = (float)(double)rs["p"];
                MotorSafeAreaDim.PhiD = (float)(double)rs["PhiD"];
                MotorSafeAreaDim.Pole8 = false;
                MotorSafeAreaDim.Pole6 = false;
                MotorSafeAreaDim.Pole4 = false;
                MotorSafeAreaDim.Pole2 = false;
                if ((int)rs["Pole2"] == 1)
                {
                    MotorSafeAreaDim.Pole2 = true;
                }
                if ((int)rs["Pole4"] == 1)
                {
                    MotorSafeAreaDim.Pole4 = true;
                }
                if ((int)rs["Pole6"] == 1)
                {
                    MotorSafeAreaDim.Pole6 = true;
                }
                if ((int)rs["Pole8"] == 1)
                {
                    MotorSafeAreaDim.Pole8 = true;
                }
        }
            rs.Close();
            SqlQuery.Close();

            return MotorSafeAreaDim;
        }




        /// <summary>
        /// Sizes the array from COUNT, then fills it. No ORDER BY is given, so element order
        /// follows whatever the database returns.
        /// </summary>
        public static sMotorSafeAreaDimensions[] GetAllDetails()
        {
            int i;
            sMotorSafeAreaDimensions[] MotorSafeAreaDim = null;
            SqlCeDataReader rs = null;
            string SQL = null;

            SQL = "SELECT COUNT(*) FROM MotorSafeAreaDimensions";
            int nRecords = SqlQuery.ExecuteInt(SQL);
            MotorSafeAreaDim = new sMotorSafeAreaDimensions[nRecords];
            i = 0;
            SQL = string.Format("SELECT * FROM MotorSafeAreaDimensions");
            rs = SqlQuery.ExecuteReader(SQL);
            while (rs.Read() == true)
            {
                MotorSafeAreaDim[i] = new sMotorSafeAreaDimensions();
                MotorSafeAreaDim[i].Frame = (string)rs["Frame"];
                MotorSafeAreaDim[i].FlangeSize = (string)rs["FlangeSize"];
                MotorSafeAreaDim[i].a = (float)(double)rs["a"];
                MotorSafeAreaDim[i].b = (float)(double)rs["b"];
                MotorSafeAreaDim[i].f = (float)(double)rs["f"];
                MotorSafeAreaDim[i].k = (float)(double)rs["k"];
                MotorSafeAreaDim[i].p = (float)(double)rs["p"];
                MotorSafeAreaDim[i].PhiD = (float)(double)rs["PhiD"];
                MotorSafeAreaDim[i].Pole8 = false;
                MotorSafeAreaDim[i].Pole6 = false;
                MotorSafeAreaDim[i].Pole4 = false;
                MotorSafeAreaDim[i].Pole2 = false;
                if ((int)rs["Pole2"] == 1)
                {
                    MotorSafeAreaDim[i].Pole2 = true;
                }
                if ((int)rs["Pole4"] == 1)
                {
                    MotorSafeAreaDim[i].Pole4 = true;
                }
                if ((int)rs["Pole6"] == 1)
                {
                    MotorSafeAreaDim[i].Pole6 = true;
                }
                if ((int)rs["Pole8"] == 1)
                {
                    MotorSafeAreaDim[i].Pole8 = true;
                }

                i++;
            }
            rs.Close();
            SqlQuery.Close();

            return MotorSafeAreaDim;
        }

        /// <summary>
        /// Uses the same exact four-flag match as GetDetails(Frame, bool, bool, bool, bool), so
        /// true means that overload finds the row.
        /// </summary>
        public static bool IsAvailable(string Frame, bool Pole2, bool Pole4, bool Pole6, bool Pole8)
        {
            bool available;
            int _Pole2;
            int _Pole4;
            int _Pole6;
            int _Pole8;
            string SQL = null;



            _Pole2 = 0;
            _Pole4 = 0;
            _Pole6 = 0;
            _Pole8 = 0;
            if (Pole2 == true)
            {
                _Pole2 = 1;
            }
            if (Pole4 == true)
            {
                _Pole4 = 1;
            }
            if (Pole6 == true)
            {
                _Pole6 = 1;
            }
            if (Pole8 == true)
            {
                _Pole8 = 1;
            }
            SQL = string.Format("SELECT COUNT(*) FROM MotorSafeAreaDimensions WHERE Frame=N'{0}' AND Pole2={1} AND Pole4={2} AND Pole6={3} AND Pole8={4}", SqlText.Escape(Frame), _Pole2, _Pole4, _Pole6, _Pole8);
            int count = SqlQuery.ExecuteInt(SQL);
            if (count > 0)
            {
                available = true;
            }
            else
            {
                available = false;
            }
            return available;
        }

        /// <summary>
        /// Turns the flags into 1 or 0 and places both text columns, escaped, inside N'...'. Floats
        /// are formatted under InvariantCulture, all in CreateTable's column order.
        /// </summary>
        public static void Add(sMotorSafeAreaDimensions safeAreaDim)
        {
            int _Pole2;
            int _Pole4;
            int _Pole6;
            int _Pole8;
            string SQL = null;



            _Pole2 = 0;
            _Pole4 = 0;
            _Pole6 = 0;
            _Pole8 = 0;
            if (safeAreaDim.Pole2 == true)
            {
                _Pole2 = 1;
            }
            if (safeAreaDim.Pole4 == true)
            {
                _Pole4 = 1;
            }
            if (safeAreaDim.Pole6 == true)
            {
                _Pole6 = 1;
            }
            if (safeAreaDim.Pole8 == true)
            {
                _Pole8 = 1;
            }
            SQL = string.Format(CultureInfo.InvariantCulture, "INSERT INTO MotorSafeAreaDimensions VALUES(N'{0}', {1}, {2}, {3}, {4}, N'{5}', {6}, {7}, {8}, {9}, {10}, {11})",
               SqlText.Escape(safeAreaDim.Frame),
                _Pole2,
                _Pole4,
                _Pole6,
                _Pole8,
                SqlText.Escape(safeAreaDim.FlangeSize),
                safeAreaDim.a,
                safeAreaDim.b,
                safeAreaDim.f,
                safeAreaDim.k,
                safeAreaDim.p,
                safeAreaDim.PhiD
                );
            SqlQuery.ExecuteNonQuery(SQL);
        }

        public static void DeleteAll()
        {
            string SQL = null;

            SQL = string.Format("DELETE FROM MotorSafeAreaDimensions");
            SqlQuery.ExecuteNonQuery(SQL);
        }

        /// <summary>
        /// Only rows with this exact flag combination are removed; rows for the same Frame with
        /// other flag sets stay.
        /// </summary>
        public static void Delete(string Frame, bool Pole2, bool Pole4, bool Pole6, bool Pole8)
        {
            int _Pole2;
            int _Pole4;
            int _Pole6;
            int _Pole8;
            string SQL = null;



            _Pole2 = 0;
            _Pole4 = 0;
            _Pole6 = 0;
            _Pole8 = 0;
            if (Pole2 == true)
            {
                _Pole2 = 1;
            }
            if (Pole4 == true)
            {
                _Pole4 = 1;
            }
            if (Pole6 == true)
            {
                _Pole6 = 1;
            }
            if (Pole8 == true)
            {
                _Pole8 = 1;
            }
            SQL = string.Format("DELETE FROM MotorSafeAreaDimensions WHERE Frame=N'{0}' AND Pole2={1} AND Pole4={2} AND Pole6={3} AND Pole8={4}", SqlText.Escape(Frame), _Pole2, _Pole4, _Pole6, _Pole8);
            SqlQuery.ExecuteNonQuery(SQL);
        }

        /// <summary>
        /// The Frame and flag arguments select the existing rows, and safeAreaDim supplies every
        /// new value. The two flag sets are converted separately: _PoleN holds the old key and
        /// _PoleN_ the new values. Swapping them would target the wrong rows.
        /// </summary>
        public static void Update(string Frame, bool Pole2, bool Pole4, bool Pole6, bool Pole8, sMotorSafeAreaDimensions safeAreaDim)
        {
            int _Pole2;
            int _Pole4;
            int _Pole6;
            int _Pole8;
            int _Pole2_;
            int _Pole4_;
            int _Pole6_;
            int _Pole8_;

            string SQL = null;



            _Pole2 = 0;
            _Pole4 = 0;
            _Pole6 = 0;
            _Pole8 = 0;
            _Pole2_ = 0;
            _Pole4_ = 0;
            _Pole6_ = 0;
            _Pole8_ = 0;

            if (Pole2 == true)
            {
                _Pole2 = 1;
            }
            if (Pole4 == true)
            {
                _Pole4 = 1;
            }
            if (Pole6 == true)
            {
                _Pole6 = 1;
            }
            if (Pole8 == true)
            {
                _Pole8 = 1;
            }
            if (safeAreaDim.Pole2 == true)
            {
                _Pole2_ = 1;
            }
            if (safeAreaDim.Pole4 == true)
            {
                _Pole4_ = 1;
            }
            if (safeAreaDim.Pole6 == true)
            {
                _Pole6_ = 1;
            }
            if (safeAreaDim.Pole8 == true)
            {
                _Pole8_ = 1;
            }

            // Placeholders 0 to 11 carry the new values and 12 to 16 the old key, in that order.
            SQL = string.Format(CultureInfo.InvariantCulture, "UPDATE MotorSafeAreaDimensions SET Frame=N'{0}', Pole2={1}, Pole4={2}, Pole6={3}, Pole8={4}, FlangeSize=N'{5}', a={6}, b={7}, f={8}, k={9}, p={10}, PhiD={11} WHERE Frame=N'{12}' AND Pole2={13} AND Pole4={14} AND Pole6={15} AND Pole8={16}",
                SqlText.Escape(safeAreaDim.Frame),
                _Pole2_,
                _Pole4_,
                _Pole6_,
                _Pole8_,
                SqlText.Escape(safeAreaDim.FlangeSize),
                safeAreaDim.a,
                safeAreaDim.b,
                safeAreaDim.f,
                safeAreaDim.k,
                safeAreaDim.p,
                safeAreaDim.PhiD,
                SqlText.Escape(Frame),
                _Pole2,
                _Pole4,
                _Pole6,
                _Pole8);
            SqlQuery.ExecuteNonQuery(SQL);
        }

        /// <summary>
        /// Inserts a placeholder row with Frame "#Frame" and the flags of a new
        /// sMotorSafeAreaDimensions. A null FlangeSize is stored as an empty string through Escape
        /// and string.Format.
        /// </summary>
        public static void NewMotorSafeAreaDimensions()
        {
            sMotorSafeAreaDimensions safeAreaDim = null;

            safeAreaDim = new sMotorSafeAreaDimensions();

            safeAreaDim.Frame = "#Frame";

            Add(safeAreaDim);
        }


    }
    #endregion





    #region Couplings table
    /// <summary>
    /// Coupling rows identified by the integer Size, holding the bore diameters that SelectCoupling
    /// compares.
    /// </summary>
    public class Couplings
    {
        /// <summary>
        /// Column order here must match the positional VALUES list in Add.
        /// </summary>
        public static void CreateTable(string conString)
        {
            SqlTable sqlTable = null;


            sqlTable = new SqlTable(conString, "Couplings");
            sqlTable.AddColumn("Size", "int");
            sqlTable.AddColumn("TkN", "int");
            sqlTable.AddColumn("MotorSideBoreDia", "int");
            sqlTable.AddColumn("PumpSideBoreDia", "int");
            sqlTable.AddColumn("SpacerLZ", "int");
            sqlTable.AddColumn("SpacerBetweenShaft", "int");
            sqlTable.AddColumn("Weight", "float");

            sqlTable.Create();
        }

        /// <summary>
        /// Returns a new sCoupling, never null. When the Size is absent, its fields keep their
        /// defaults, and IsAvailable tells the two cases apart.
        /// </summary>
        public static sCoupling GetDetails(int size)
        {
            SqlCeDataReader rs = null;
            sCoupling coupling = null;
            string SQL = null;

            coupling = new sCoupling();
            // Size is an int, so no culture or escaping is involved in this query.
            SQL = string.Format("SELECT * FROM Couplings WHERE size={0}", size);
            rs = SqlQuery.ExecuteReader(SQL);
            while (rs.Read() == true)
            {
                coupling.size = (int)rs["size"];
                coupling.TkN = (int)rs["TkN"];
                coupling.MotorSideBoreDia = (int)rs["MotorSideBoreDia"];
                coupling.PumpSideBoreDia = (int)rs["PumpSideBoreDia"];
                coupling.SpacerLZ = (int)rs["SpacerLZ"];
                coupling.SpacerBetweenShaft = (int)rs["SpacerBetweenShaft"];
                coupling.Weight = (float)(double)rs["Weight"];
            }
            rs.Close();
            SqlQuery.Close();

            return coupling;
        }


        /// <summary>
        /// Rows come back ordered by Size, and SelectCoupling's tie rule depends on that order.
        /// </summary>
        public static sCoupling[] GetAllDetails()
        {
            int i;
            sCoupling[] coupling = null;
            SqlCeDataReader rs = null;
            string SQL = null;

            SQL = "SELECT COUNT(*) FROM Couplings";
            int nRecords = SqlQuery.ExecuteInt(SQL);
            coupling = new sCoupling[nRecords];
            i = 0;
            SQL = string.Format("SELECT * FROM Couplings ORDER BY Size");
            rs = SqlQuery.ExecuteReader(SQL);
            while (rs.Read() == true)
            {
                coupling[i] = new sCoupling();
                coupling[i].size = (int)rs["Size"];
                coupling[i].TkN = (int)rs["TkN"];
                coupling[i].MotorSideBoreDia = (int)rs["MotorSideBoreDia"];
                coupling[i].PumpSideBoreDia = (int)rs["PumpSideBoreDia"];
                coupling[i].SpacerLZ = (int)rs["SpacerLZ"];
                coupling[i].SpacerBetweenShaft = (int)rs["SpacerBetweenShaft"];
                coupling[i].Weight = (float)(double)rs["Weight"];

                i++;
            }
            rs.Close();
            SqlQuery.Close();

            return coupling;
        }

        /// <summary>
        /// True when at least one row has the given Size.
        /// </summary>
        public static bool IsAvailable(int size)
        {
            bool available;
            string SQL = null;

            SQL = string.Format("SELECT COUNT(*) FROM Couplings WHERE Size={0}",size);
            int count = SqlQuery.ExecuteInt(SQL);
            if (count > 0)
            {
                available = true;
            }
            else
            {
                available = false;
            }
            return available;
        }

        /// <summary>
        /// Writes all seven columns positionally in CreateTable's order. Weight is formatted under
        /// InvariantCulture.
        /// </summary>
        public static void Add(sCoupling coupling)
        {
            string SQL = null;

            SQL = string.Format(CultureInfo.InvariantCulture, "INSERT INTO Couplings VALUES({0}, {1}, {2}, {3}, {4}, {5}, {6})",
                coupling.size,
                coupling.TkN,
                coupling.MotorSideBoreDia,
                coupling.PumpSideBoreDia,
                coupling.SpacerLZ,
                coupling.SpacerBetweenShaft,
                coupling.Weight);
            SqlQuery.ExecuteNonQuery(SQL);
        }



        /// <summary>
        /// Removes every row with that Size.
        /// </summary>
        public static void Delete(int size)
        {
            string SQL = null;

            SQL = string.Format("DELETE FROM Couplings WHERE Size={0}",size);
            SqlQuery.ExecuteNonQuery(SQL);
        }

        public static void DeleteAll()
        {
            string SQL = null;

            SQL = string.Format("DELETE FROM Couplings");
            SqlQuery.ExecuteNonQuery(SQL);
        }




        /// <summary>
        /// The size argument selects the existing row, and coupling.size may differ, which
        /// renumbers the row.
        /// </summary>
        public static void Update(int size, sCoupling coupling)
        {
            string SQL = null;

            SQL = string.Format(CultureInfo.InvariantCulture, "UPDATE Couplings SET Size={0}, TkN={1}, MotorSideBoreDia={2}, PumpSideBoreDia={3}, SpacerLZ={4}, SpacerBetweenShaft={5}, Weight={6} WHERE Size={7}",
                coupling.size,
                coupling.TkN,
                coupling.MotorSideBoreDia,
                coupling.PumpSideBoreDia,
                coupling.SpacerLZ,
                coupling.SpacerBetweenShaft,
                coupling.Weight,
                size);
            SqlQuery.ExecuteNonQuery(SQL);
        }





        /// <summary>
        /// Appends a blank coupling numbered one above the current highest Size, so sizes up to 7
        /// give 8. On an empty table MAX returns NULL, maxNum stays -1, and the new row gets Size
        /// 0.
        /// </summary>
        public static void NewCoupling()
        {
            sCoupling coupling;
            object num;
            int maxNum;
            string SQL = null;

            num = null;
            coupling = null;

            SQL = "SELECT MAX(Size) FROM Couplings";
            maxNum = -1;
            num = SqlQuery.ExecuteObject(SQL);
            if (num != System.DBNull.Value)
            {
                maxNum = (int)num;
            }

            coupling = new sCoupling();
            coupling.size = maxNum+1;
            Add(coupling);
        }






        /// <summary>
        /// Chooses the coupling whose bores are both at least the requested diameters and whose
        /// total oversize is smallest. For a request of 40 motor side and 30 pump side, a 45/30
        /// coupling scores 5 + 0 = 5 and beats a 42/35 one scoring 7. Returns null when none fits.
        /// </summary>
        public static sCoupling SelectCoupling(int motorSide, int pumpSide)
        {
            int i;
            sCoupling[] Couplings = null;
            int diffSum;
            int bestDiffSum;
            int bestIndex = -1;

            // Any fitting coupling whose sum is below this starting value replaces it, and
            // bestIndex stays -1 until one does.
            bestDiffSum = 10000000;
            Couplings = GetAllDetails();
            // Couplings with a bore smaller than requested on either side are skipped by the two
            // continue checks.
            for (i = 0; i < Couplings.Length; i++)
            {
                if (Couplings[i].MotorSideBoreDia < motorSide)
                {
                    continue;
                }
                if (Couplings[i].PumpSideBoreDia < pumpSide)
                {
                    continue;
                }
                diffSum = Couplings[i].MotorSideBoreDia - motorSide + Couplings[i].PumpSideBoreDia - pumpSide;
                // Strict less-than keeps the first of equal scores. Because GetAllDetails orders
                // by Size, the smaller Size wins a tie.
                if (diffSum<bestDiffSum)
                {
                    bestDiffSum = diffSum;
                    bestIndex = i;
                }
            }


            // When no coupling fits, bestIndex is still -1.
            if (bestIndex == -1)
            {
                return null;
            }
            return Couplings[bestIndex];
        }
        

    }
    #endregion





}
