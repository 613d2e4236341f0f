/*
 * Keeps a MaterialClass table in which each row names a pump part and holds one text value per
 * material class code column, I1 through T1. Add, Update, GetDetails and GetAllDetails move whole
 * rows between the table and sMaterialClass objects. They build SQL as text, pass values through
 * Escape, wrap them in N'...' literals and run the statements through the static SqlQuery helper.
 * GetParts reads the table the other way: given one class column name, it reads that column for a
 * fixed set of part names into an sParts object. FillOptionMaterialComboBox fills a combo box with
 * the class codes for a pump type and hands the SEW type to MaterialClassSEW.
 */
using System;
using System.IO;
using System.Windows.Forms;

using System.Data.SqlServerCe;


using UtilityDLL;

namespace PumpDLL
{
    public class MaterialClass
    {
        /// <summary>
        /// Doubles single quotes for use inside N'...' literals, e.g. a'b becomes a''b. Null stays
        /// null and is formatted as an empty literal.
        /// </summary>
        static string Escape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Creates the Part column followed by sixteen class columns. Add's positional INSERT fills
        /// them in this order, and GetParts reads columns by these names.
        /// </summary>
        public static void CreateTable(string conString)
        {
            SqlTable table = null;
            table = new SqlTable(conString, "MaterialClass");

            table.AddColumn("Part",		                    "nvarchar(128)");
            table.AddColumn("I1",		                    "nvarchar(128)");
            table.AddColumn("I2",		                    "nvarchar(128)");
            table.AddColumn("S1",				            "nvarchar(128)");
            table.AddColumn("S3",				            "nvarchar(128)");
            table.AddColumn("S4",				            "nvarchar(128)");
            table.AddColumn("S5",				            "nvarchar(128)");
            table.AddColumn("S6",				            "nvarchar(128)");
            table.AddColumn("S8",				            "nvarchar(128)");
            table.AddColumn("C6",				            "nvarchar(128)");
            table.AddColumn("A7",				            "nvarchar(128)");
            table.AddColumn("A8",				            "nvarchar(128)");
            table.AddColumn("D1",				            "nvarchar(128)");
            table.AddColumn("R1",				            "nvarchar(128)");
            table.AddColumn("P1",				            "nvarchar(128)");
            table.AddColumn("P2",				            "nvarchar(128)");
            table.AddColumn("T1",				            "nvarchar(128)");

            table.Create();
        }

        /// <summary>
        /// Matches on the exact Part name. When nothing matches, a fresh object is returned; when
        /// several rows match, the last one read fills it.
        /// </summary>
        public static sMaterialClass GetDetails(string PartName)
        {
            SqlCeDataReader Records;
            sMaterialClass Material = null;

            string sqlCommand = null;

            Records = null;
            
            Material = new sMaterialClass();

            sqlCommand = String.Format("SELECT * FROM MaterialClass WHERE Part=N'{0}'",
                                        Escape(PartName));

            Records = SqlQuery.ExecuteReader(sqlCommand);
            while (Records.Read())
            {
                // Each cast needs a non-NULL value. Rows written by Add or Update hold empty
                // strings where a field was null, because the formatted literal becomes N''.
                Material.Part               = (string)Records["Part"];
                Material.I1                 = (string)Records["I1"];
                Material.I2                 = (string)Records["I2"];
                Material.S1                 = (string)Records["S1"];
                Material.S3                 = (string)Records["S3"];
                Material.S4                 = (string)Records["S4"];
                Material.S5                 = (string)Records["S5"];
                Material.S6                 = (string)Records["S6"];
                Material.S8                 = (string)Records["S8"];
                Material.C6                 = (string)Records["C6"];
                Material.A7                 = (string)Records["A7"];
                Material.A8                 = (string)Records["A8"];
                Material.D1                 = (string)Records["D1"];
                Material.R1                 = (string)Records["R1"];
                Material.P1                 = (string)Records["P1"];
                Material.P2                 = (string)Records["P2"];
                Material.T1                 = (string)Records["T1"];
            }

            Records.Close();
            SqlQuery.Close();

            return Material;
        }


        /// <summary>
        /// Sizes the array from a COUNT(*) taken first, then fills it in read order. There is no
        /// ORDER BY here, so the database decides the order, unlike the sorted lists of the other
        /// two tables.
        /// </summary>
        public static sMaterialClass[] GetAllDetails()
        {
            int i;
            SqlCeDataReader Records;
            sMaterialClass[] Materials;

            string sqlCommand = null;
            Materials                   = null;
            Records                     = null;

            sqlCommand                  = "SELECT COUNT(*) FROM MaterialClass";

            int recordCount             = SqlQuery.ExecuteInt(sqlCommand);
            Materials                   = new sMaterialClass[recordCount];
            
            i                           = 0;

            sqlCommand                  = String.Format("SELECT * FROM MaterialClass");
            Records                     = SqlQuery.ExecuteReader(sqlCommand);

            while (Records.Read())
            {
                Materials[i]           = new sMaterialClass();
                Materials[i].Part       = (string)Records["Part"];
                Materials[i].I1         = (string)Records["I1"];
                Materials[i].I2         = (string)Records["I2"];
                Materials[i].S1         = (string)Records["S1"];
                Materials[i].S3         = (string)Records["S3"];
                Materials[i].S4         = (string)Records["S4"];
                Materials[i].S5         = (string)Records["S5"];
                Materials[i].S6         = (string)Records["S6"];
                Materials[i].S8         = (string)Records["S8"];
                Materials[i].C6         = (string)Records["C6"];
                Materials[i].A7         = (string)Records["A7"];
                Materials[i].A8         = (string)Records["A8"];
                Materials[i].D1         = (string)Records["D1"];
                Materials[i].R1         = (string)Records["R1"];
                Materials[i].P1         = (string)Records["P1"];
                Materials[i].P2         = (string)Records["P2"];
                Materials[i].T1         = (string)Records["T1"];
                ++i;
            }
            Records.Close();
            SqlQuery.Close();

            return Materials;
        }

        /// <summary>
        /// True when at least one row has this exact part name.
        /// </summary>
        public static bool IsAvailable(string PartName)
        {
            bool result;

            string sqlCommand           = null;
            
            sqlCommand = String.Format("SELECT COUNT(*) FROM MaterialClass WHERE Part=N'{0}'",
                                        Escape(PartName));

            int recordCount = SqlQuery.ExecuteInt(sqlCommand);
            if (recordCount > 0) result = true;
            else result = false;

            return result;
        }

        /// <summary>
        /// Writes all seventeen values by position, Part first, so the argument order must follow
        /// the column order set in CreateTable. No duplicate check is made.
        /// </summary>
        public static void Add(sMaterialClass material)
        {
            string sqlCommand = null;
            sqlCommand = String.Format("INSERT INTO MaterialClass VALUES(N'{0}', N'{1}', N'{2}', N'{3}', N'{4}', N'{5}', N'{6}', N'{7}', N'{8}', N'{9}', N'{10}', N'{11}', N'{12}', N'{13}', N'{14}', N'{15}', N'{16}')",
                                            Escape(material.Part),
                                            Escape(material.I1),
                                            Escape(material.I2),
                                            Escape(material.S1),
                                            Escape(material.S3),
                                            Escape(material.S4),
                                            Escape(material.S5),
                                            Escape(material.S6),
                                            Escape(material.S8),
                                            Escape(material.C6),
                                            Escape(material.A7),
                                            Escape(material.A8),
                                            Escape(material.D1),
                                            Escape(material.R1),
                                            Escape(material.P1),
                                            Escape(material.P2),
                                            Escape(material.T1));
             SqlQuery.ExecuteNonQuery(sqlCommand);
        }

        /// <summary>
        /// Removes every row carrying this part name.
        /// </summary>
        public static void Delete(string PartName)
        {
            string sqlCommand = null;
            sqlCommand = String.Format("DELETE FROM MaterialClass WHERE Part=N'{0}'",
                                        Escape(PartName));
            SqlQuery.ExecuteNonQuery(sqlCommand);
        }

        /// <summary>
        /// Empties the table but keeps its columns.
        /// </summary>
        public static void DeleteAll()
        {
            string sqlCommand = null;
            sqlCommand = String.Format("DELETE FROM MaterialClass");
            SqlQuery.ExecuteNonQuery(sqlCommand);
        }

        /// <summary>
        /// Selects rows by the old part name and rewrites every column, Part included, so a part
        /// can be renamed. Placeholder {17} is the old name and comes after the sixteen class
        /// values.
        /// </summary>
        public static void Update(string PartName, sMaterialClass material)
        {
            string sqlCommand = null;
            sqlCommand = String.Format("UPDATE MaterialClass SET Part=N'{0}', I1=N'{1}', I2=N'{2}', S1=N'{3}', S3=N'{4}', S4=N'{5}', S5=N'{6}', S6=N'{7}', S8=N'{8}', C6=N'{9}', A7=N'{10}', A8=N'{11}', D1=N'{12}', R1=N'{13}', P1=N'{14}', P2=N'{15}', T1=N'{16}' WHERE Part=N'{17}'",
                                            Escape(material.Part),
                                            Escape(material.I1),
                                            Escape(material.I2),
                                            Escape(material.S1),
                                            Escape(material.S3),
                                            Escape(material.S4),
                                            Escape(material.S5),
                                            Escape(material.S6),
                                            Escape(material.S8),
                                            Escape(material.C6),
                                            Escape(material.A7),
                                            Escape(material.A8),
                                            Escape(material.D1),
                                            Escape(material.R1),
                                            Escape(material.P1),
                                            Escape(material.P2),
                                            Escape(material.T1),
                                            Escape(PartName));
            SqlQuery.ExecuteNonQuery(sqlCommand);
        }
        /// <summary>
        /// Inserts a row with a fixed placeholder part name and whatever class values a new
        /// sMaterialClass holds. Repeated calls add rows with the same name.
        /// </summary>
        public static void NewMaterialClass()
        {
            sMaterialClass material = null;

            material = new sMaterialClass();

            material.Part = "#Material Name";

            Add(material);
        }
        /// <summary>
        /// Takes a class column name such as S1 and scans every row, copying that column's text
        /// into the sParts field that matches each known part name. Material indexes the reader
        /// directly and never enters the SQL, so it must name an existing column. A part with no
        /// row keeps the value a new sParts gives it, and rows with other part names are skipped.
        /// </summary>
        public static sParts GetParts(string Material)
        {
            SqlCeDataReader Records;
            sParts Parts = null;

            string sqlCommand = null;
            string Part = null;

            Records = null;
            Part = null;
            
            Parts = new sParts();

            sqlCommand = String.Format("SELECT * FROM MaterialClass");

            Records = SqlQuery.ExecuteReader(sqlCommand);
            while (Records.Read())
            {
                // Part names are compared exactly and case-sensitively, so the stored text must
                // match these literals character for character; e.g. a row named Shaft sleeve
                // would not fill ShaftSleeve. If a part appears twice, the later row read wins.
                Part = (string)Records["Part"];
                if (Part == "Casing & Seal Chamber")
                    Parts.CaseAndSealChamber = (string)Records[Material];

                if (Part == "Impeller")
                    Parts.Impeller = (string)Records[Material];

                if (Part == "Case wear rings")
                    Parts.CaseWearRings = (string)Records[Material];

                if (Part == "Impeller wear rings")
                    Parts.ImpellerWearRings = (string)Records[Material];

                if (Part == "Shaft")
                    Parts.Shaft = (string)Records[Material];

                if (Part == "Throat Bushing")
                    Parts.ThroatBushing = (string)Records[Material];

                if (Part == "Shaft Sleeve")
                    Parts.ShaftSleeve = (string)Records[Material];

                if (Part == "Case and gland studs")
                    Parts.CaseAndGlandStuds = (string)Records[Material];

                if (Part == "Case gasket")
                    Parts.CaseGasket = (string)Records[Material];

                if (Part == "Column (Only for VS4 Pumps)")
                    Parts.OnlyForVS4Pumps = (string)Records[Material];

                if (Part == "Wetted fasteners (bolts)")
                    Parts.WettedFasteners = (string)Records[Material];

            }

            Records.Close();
            SqlQuery.Close();

            return Parts;
        }

        /// <summary>
        /// Clears the box, then adds the class codes for the given pump type; a type that matches
        /// none of the four branches leaves the box empty. OH2 and VS4 get the same twelve codes,
        /// and OH1 gets nine.
        /// </summary>
        public static void FillOptionMaterialComboBox(string type, ComboBox combo)
        {
            combo.Items.Clear();
            if (type == "SEW")
            {
                // The SEW codes come from MaterialClassSEW, after this method has already cleared
                // the box.
                MaterialClassSEW.FillOptionMaterialComboBox(combo);
            }
            else if (type == "OH1")
            {
                // OH1 omits S4, S8, C6 and A7 and, unlike the other two listed types, includes T1.
                combo.Items.Add("I1");
                combo.Items.Add("I2");
                combo.Items.Add("S1");
                combo.Items.Add("S3");
                combo.Items.Add("S5");
                combo.Items.Add("S6");
                combo.Items.Add("A8");
                combo.Items.Add("D1");
                combo.Items.Add("T1");
            }
            else if (type == "OH2")
            {
                combo.Items.Add("I1");
                combo.Items.Add("I2");
                combo.Items.Add("S1");
                combo.Items.Add("S3");
                combo.Items.Add("S4");
                combo.Items.Add("S5");
                combo.Items.Add("S6");
                combo.Items.Add("S8");
                combo.Items.Add("C6");
                combo.Items.Add("A7");
                combo.Items.Add("A8");
                combo.Items.Add("D1");
            }
            else if (type == "VS4")
            {
                combo.Items.Add("I1");
                combo.Items.Add("I2");
                combo.Items.Add("S1");
                combo.Items.Add("S3");
                combo.Items.Add("S4");
                combo.Items.Add("S5");
                combo.Items.Add("S6");
                combo.Items.Add("S8");
                combo.Items.Add("C6");
                combo.Items.Add("A7");
                combo.Items.Add("A8");
                combo.Items.Add("D1");
            }
        }
    }
}
