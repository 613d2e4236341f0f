/*
 * Keeps a SQL Server CE table, MaterialClassSEW, that holds one row per pump part and one nvarchar
 * column per material code (G, D, B, N, NAB, S), where each cell is the value for that part in
 * that material. CreateTable defines the table, and the column order it sets is the order that
 * Add's INSERT relies on. Every query is built as text: each value has its single quotes doubled
 * and is placed inside an N'' literal, then the text is run through UtilityDLL.SqlQuery. Methods
 * that use a reader close it and then call SqlQuery.Close. GetParts reads the table by column: it
 * takes one material column and copies each known part row into a field of sPartsSEW.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlServerCe;

namespace PumpDLL
{
    public class MaterialClassSEW
    {
        // 创建MaterialClass表
        public static void CreateTable(String conString)
        {
            UtilityDLL.SqlTable table = null;

            table = new UtilityDLL.SqlTable(conString, "MaterialClassSEW");

            // The columns are added in this order: Part, G, D, B, N, NAB, S. Add inserts without a
            // column list, so adding or reordering columns here also means changing Add.
            table.AddColumn("Part", "nvarchar(128)");
            table.AddColumn("G", "nvarchar(128)");
            table.AddColumn("D", "nvarchar(128)");
            table.AddColumn("B", "nvarchar(128)");
            table.AddColumn("N", "nvarchar(128)");
            table.AddColumn("NAB", "nvarchar(128)");
            table.AddColumn("S", "nvarchar(128)");
           
            table.Create();
        }

        // 转义SQL字符串中的单引号
        private static String EscapeSql(String szValue)
        {
            // A null value stays null, and String.Format writes a null argument as nothing, so a
            // null field becomes the empty literal N''. A value such as O'Ring becomes O''Ring,
            // which keeps the quote inside the SQL literal.
            if (szValue == null)
            {
                return null;
            }

            return szValue.Replace("'", "''");
        }

        // 获得某物料的详细信息
        public static sMaterialClassSEW GetDetails(String PartName)
        {
            SqlCeDataReader dataReader;
            sMaterialClassSEW sReturn = null;

            String szCmdText = null;

            dataReader = null;
            // The result is created before the query runs. If no row matches, the caller gets an
            // object with default field values, not null.
            sReturn = new sMaterialClassSEW();

            szCmdText = String.Format("SELECT * FROM MaterialClassSEW WHERE Part=N'{0}'", EscapeSql(PartName));

            dataReader = UtilityDLL.SqlQuery.ExecuteReader(szCmdText);
            // If several rows share the part name, each row overwrites the fields and the last row
            // read wins.
            while (dataReader.Read())
            {
                // The cast throws if a cell is database NULL. Rows written by Add and Update hold
                // empty strings instead of NULL.
                sReturn.Part = (String)dataReader["Part"];
                sReturn.G = (String)dataReader["G"];
                sReturn.D = (String)dataReader["D"];
                sReturn.B = (String)dataReader["B"];
                sReturn.N = (String)dataReader["N"];
                sReturn.NAB = (String)dataReader["NAB"];
                sReturn.S = (String)dataReader["S"];
            }
            dataReader.Close();
            UtilityDLL.SqlQuery.Close();

            return sReturn;
        }

        // 获得全部信息
        public static sMaterialClassSEW[] GetAllDetails()
        {
            int index;
            SqlCeDataReader dataReader;
            sMaterialClassSEW[] sReturn;
            String szCmdText = null;
            sReturn = null;
            dataReader = null;

            szCmdText = "SELECT COUNT(*) FROM MaterialClassSEW";
            // The array length comes from a separate COUNT query. The table must not change before
            // the SELECT below runs: extra rows would overflow the array, and missing rows would
            // leave null entries at the end.
            int row = UtilityDLL.SqlQuery.ExecuteInt(szCmdText);
            sReturn = new sMaterialClassSEW[row];

            index = 0;
            szCmdText = String.Format("SELECT * FROM MaterialClassSEW");
            dataReader = UtilityDLL.SqlQuery.ExecuteReader(szCmdText);
            while (dataReader.Read())
            {
                sReturn[index] = new sMaterialClassSEW();

                sReturn[index].Part = (String)dataReader["Part"];
                sReturn[index].G = (String)dataReader["G"];
                sReturn[index].D = (String)dataReader["D"];
                sReturn[index].B = (String)dataReader["B"];
                sReturn[index].N = (String)dataReader["N"];
                sReturn[index].NAB = (String)dataReader["NAB"];
                sReturn[index].S = (String)dataReader["S"];
                
                // index counts the rows filled so far. After the loop it equals the row count when
                // the table was unchanged.
                ++index;
            }
            dataReader.Close();
            UtilityDLL.SqlQuery.Close();

            return sReturn;
        }

        // 物料存在
        public static bool IsAvailable(String PartName)
        {
            bool bReturn;

            String szCmdText = null;

            szCmdText = String.Format("SELECT COUNT(*) FROM MaterialClassSEW WHERE Part=N'{0}'", EscapeSql(PartName));
            int nRow = UtilityDLL.SqlQuery.ExecuteInt(szCmdText);
            // Any number of matching rows, duplicates included, counts as available.
            if (nRow > 0)
            {
                bReturn = true;
            }
            else
            {
                bReturn = false;
            }

            return bReturn;
        }

        // 增加
        public static void Add(sMaterialClassSEW material)
        {
            String szCmdText = null;

            // All seven values are written in CreateTable's column order. For example, a material
            // with only Part set inserts that name followed by six empty strings.
            szCmdText = String.Format("INSERT INTO MaterialClassSEW VALUES(N'{0}', N'{1}', N'{2}', N'{3}', N'{4}', N'{5}', N'{6}')",
                                        EscapeSql(material.Part),
                                        EscapeSql(material.G),
                                        EscapeSql(material.D),
                                        EscapeSql(material.B),
                                        EscapeSql(material.N),
                                        EscapeSql(material.NAB),
                                        EscapeSql(material.S));

            UtilityDLL.SqlQuery.ExecuteNonQuery(szCmdText);
        }

        // 删除
        public static void Delete(String PartName)
        {
            String szCmdText = null;

            // This removes every row with this part name, so duplicates are removed together.
            szCmdText = String.Format("DELETE FROM MaterialClassSEW WHERE Part=N'{0}'", EscapeSql(PartName));
            UtilityDLL.SqlQuery.ExecuteNonQuery(szCmdText);
        }

        // 删除所有
        public static void DeleteAll()
        {
            String szCmdText = null;

            szCmdText = String.Format("DELETE FROM MaterialClassSEW");
            UtilityDLL.SqlQuery.ExecuteNonQuery(szCmdText);
        }

        // 更新
        public static void Update(String PartName, sMaterialClassSEW material)
        {
            String szCmdText = null;

            // The SET clause also writes Part, so passing a new material.Part renames the row. The
            // WHERE clause matches the old PartName, and every row with that name gets the same
            // values.
            szCmdText = String.Format("UPDATE MaterialClassSEW SET Part=N'{0}', G=N'{1}', D=N'{2}', B=N'{3}', N=N'{4}', NAB=N'{5}', S=N'{6}' WHERE Part=N'{7}'",
                                        EscapeSql(material.Part),
                                        EscapeSql(material.G),
                                        EscapeSql(material.D),
                                        EscapeSql(material.B),
                                        EscapeSql(material.N),
                                        EscapeSql(material.NAB),
                                        EscapeSql(material.S),
                                        EscapeSql(PartName));
            UtilityDLL.SqlQuery.ExecuteNonQuery(szCmdText);
        }

        // 插入一条
        public static void NewMaterialClass()
        {
            sMaterialClassSEW sParts = null;

            sParts = new sMaterialClassSEW();

            // Only Part is set, so the other six columns are stored as empty strings. No existence
            // check is made, so each call adds another row with this same name.
            sParts.Part = "#Material Name";

            Add(sParts);
        }

        // 通过料型查找部件
        public static sPartsSEW GetParts(String Material)
        {
            SqlCeDataReader dataReader;
            sPartsSEW sReturn = null;

            String szCmdText = null;
            String NowPart;

            dataReader = null;
            NowPart = null;

            sReturn = new sPartsSEW();

            // The whole table is scanned, and each row is matched by exact, case-sensitive
            // comparison of its part name to one of the fixed labels below.
            szCmdText = String.Format("SELECT * FROM MaterialClassSEW");
            dataReader = UtilityDLL.SqlQuery.ExecuteReader(szCmdText);
            while (dataReader.Read())
            {
                NowPart = (String)dataReader["Part"];

                if (NowPart == "Casing / seal chamber")
                {
                    // Material is used as a column name, so it must be Part or one of the six
                    // material codes, such as "NAB". An unknown column name makes the reader
                    // throw. For example, "D" on the Impeller row puts that row's D cell into
                    // Impeller.
                    sReturn.CasingAndSealChamber = (String)dataReader[Material];
                }
                if (NowPart == "Impeller")
                {
                    sReturn.Impeller = (String)dataReader[Material];
                }
                if (NowPart == "Suction bush")
                {
                    sReturn.SuctionBush = (String)dataReader[Material];
                }
                if (NowPart == "Shaft")
                {
                    sReturn.Shaft = (String)dataReader[Material];
                }
                if (NowPart == "Motor frame")
                {
                    sReturn.MotorFrame = (String)dataReader[Material];
                }
                if (NowPart == "Mechanical seal")
                {
                    sReturn.MechanicalSeal = (String)dataReader[Material];
                }
                if (NowPart == "Motor Terminal box")
                {
                    sReturn.MotorTerminalBox = (String)dataReader[Material];
                }
                if (NowPart == "Cable gland")
                {
                    sReturn.CableGland = (String)dataReader[Material];
                }
                if (NowPart == "Cable")
                {
                    sReturn.Cable = (String)dataReader[Material];
                }
                if (NowPart == "Dock foot")
                {
                    sReturn.DockFoot = (String)dataReader[Material];
                }
                if (NowPart == "Cooling jacket")
                {
                    sReturn.CoolingJacket = (String)dataReader[Material];
                }
                if (NowPart == "Chain")
                {
                    sReturn.Chain = (String)dataReader[Material];
                }
                if (NowPart == "Guide rail")
                {
                    sReturn.GuideRail = (String)dataReader[Material];
                }
                // Rows whose name matches none of these labels are ignored. A field whose part row
                // is absent keeps the value it had when sPartsSEW was created.
                if (NowPart == "Case and gland std / Wetted fasteners")
                {
                    sReturn.CaseAndGlandStudAndWettedFasteners = (String)dataReader[Material];
                }
            }
            dataReader.Close();
            UtilityDLL.SqlQuery.Close();

            return sReturn;
        }

        /// <summary>
        /// The list is cleared first, so repeated calls don't add duplicates. Each of the six
        /// entries starts with the code of a material column, followed by a readable name in
        /// parentheses.
        /// </summary>
        public static void FillOptionMaterialComboBox(ComboBox combo)
        {
            combo.Items.Clear();

            combo.Items.Add("G (Grey Cast Iron)");
            combo.Items.Add("D (Ductile Iron)");
            combo.Items.Add("B (Bronze)");
            combo.Items.Add("N (Ni-Resist)");
            combo.Items.Add("NAB (Ni-Al-Bronze)");
            combo.Items.Add("S (Stainless Steel)");
        }
    }
}
