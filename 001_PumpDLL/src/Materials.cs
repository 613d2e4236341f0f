/*
 * Keeps a Materials table of material properties, all stored as text and keyed by the MateralName
 * column. Rows are copied to and from sMaterial objects. SQL is built as text, with values passed
 * through Escape and wrapped in N'...' literals, and run through the static SqlQuery helper. Each
 * read closes its reader and then calls SqlQuery.Close. GetDetails finds a material by exact name,
 * while GetDetails_Freer scans every row and takes one whose name occurs inside the given text.
 * The reads map column MolibdenPercentage to the sMaterial field MolbidenPercentage, so renaming
 * either side must keep that pairing.
 */
using System;
using System.IO;
using System.Windows.Forms;

using System.Data.SqlServerCe;


using UtilityDLL;

namespace PumpDLL
{
    public class Materials
    {
        /// <summary>
        /// Doubles single quotes so the value fits inside an N'...' literal, e.g. x'y becomes x''y.
        /// Null stays null and is formatted as an empty literal.
        /// </summary>
        static string Escape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Defines thirteen nvarchar columns, so property values such as ranges and percentages are
        /// kept as text and the database does not check them. Add's positional INSERT follows this
        /// column order.
        /// </summary>
        public static void CreateTable(string conString)
        {
            SqlTable table = null;
            table = new SqlTable(conString, "Materials");

            table.AddColumn("MateralName",		            "nvarchar(128)");
            table.AddColumn("MaterialNo",		            "nvarchar(128)");
            table.AddColumn("Category",				        "nvarchar(128)");
            table.AddColumn("Usage",				        "nvarchar(128)");
            table.AddColumn("NACE_MR_0175",				    "nvarchar(128)");
            table.AddColumn("TempRange",				    "nvarchar(128)");
            table.AddColumn("YieldStress",				    "nvarchar(128)");
            table.AddColumn("Hardness",				        "nvarchar(128)");
            table.AddColumn("CarbonPercentage",				"nvarchar(128)");
            table.AddColumn("ChromePercentage",				"nvarchar(128)");
            table.AddColumn("NikelPercentage",				"nvarchar(128)");
            table.AddColumn("MolibdenPercentage",				"nvarchar(128)");
            table.AddColumn("MangiumPercentage",				"nvarchar(128)");

            table.Create();
        }

        /// <summary>
        /// Looks up the exact MateralName. No match returns a new, unfilled sMaterial, and
        /// duplicate names leave the last row read in it.
        /// </summary>
        public static sMaterial GetDetails(string Name)
        {
            SqlCeDataReader Records;
            sMaterial Material = null;

            string sqlCommand = null;

            Records = null;
            
            Material = new sMaterial();

            sqlCommand = String.Format("SELECT * FROM Materials WHERE MateralName=N'{0}'",
                                        Escape(Name));

            Records = SqlQuery.ExecuteReader(sqlCommand);
            while (Records.Read())
            {
                Material.MaterialName       = (string)Records["MateralName"];
                Material.MaterialNo         = (string)Records["MaterialNo"];
                Material.Category           = (string)Records["Category"];
                Material.Usage              = (string)Records["Usage"];
                Material.NACE_MR_0175       = (string)Records["NACE_MR_0175"];
                Material.TempRange          = (string)Records["TempRange"];
                Material.YieldStress        = (string)Records["YieldStress"];
                Material.Hardness           = (string)Records["Hardness"];
                Material.CarbonPercentage   = (string)Records["CarbonPercentage"];
                Material.ChromePercentage   = (string)Records["ChromePercentage"];
                Material.NikelPercentage    = (string)Records["NikelPercentage"];
                Material.MolbidenPercentage = (string)Records["MolibdenPercentage"];
                Material.MangiumPercentage  = (string)Records["MangiumPercentage"];
            }

            Records.Close();
            SqlQuery.Close();

            return Material;
        }

        /// <summary>
        /// Reads the whole table and keeps each row whose stored name occurs anywhere inside Name.
        /// For example, Name "X 123 cast" matches a row named "123". Every matching row overwrites
        /// the object, so when several stored names occur in Name the last one read wins. With no
        /// ORDER BY, that read order comes from the database.
        /// </summary>
        public static sMaterial GetDetails_Freer(string Name)
        {
            SqlCeDataReader Records;
            sMaterial Material = null;

            string sqlCommand = null;
            string MaterialName = null;

            Records = null;
            MaterialName = null;
            
            Material = new sMaterial();

            sqlCommand = String.Format("SELECT * FROM Materials");

            Records = SqlQuery.ExecuteReader(sqlCommand);
            while (Records.Read())
            {
                MaterialName = (string)Records["MateralName"];
                // The search runs the other way from a usual filter: the stored name is sought
                // inside the argument. A stored empty name makes IndexOf return 0, so that row
                // matches any Name.
                if (Name.IndexOf(MaterialName) == -1)
                continue;

                Material.MaterialName       = (string)Records["MateralName"];
                Material.MaterialNo         = (string)Records["MaterialNo"];
                Material.Category           = (string)Records["Category"];
                Material.Usage              = (string)Records["Usage"];
                Material.NACE_MR_0175       = (string)Records["NACE_MR_0175"];
                Material.TempRange          = (string)Records["TempRange"];
                Material.YieldStress        = (string)Records["YieldStress"];
                Material.Hardness           = (string)Records["Hardness"];
                Material.CarbonPercentage   = (string)Records["CarbonPercentage"];
                Material.ChromePercentage   = (string)Records["ChromePercentage"];
                Material.NikelPercentage    = (string)Records["NikelPercentage"];
                Material.MolbidenPercentage = (string)Records["MolibdenPercentage"];
                Material.MangiumPercentage  = (string)Records["MangiumPercentage"];
            }

            Records.Close();
            SqlQuery.Close();

            return Material;
        }


        /// <summary>
        /// Counts rows to size the array, then fills it sorted by MateralName. An empty table gives
        /// a zero-length array.
        /// </summary>
        public static sMaterial[] GetAllDetails()
        {
            int i;
            SqlCeDataReader Records;
            sMaterial[] Materials;

            string sqlCommand = null;
            Materials                   = null;
            Records                     = null;

            sqlCommand                  = "SELECT COUNT(*) FROM Materials";

            int recordCount             = SqlQuery.ExecuteInt(sqlCommand);
            Materials                   = new sMaterial[recordCount];
            
            i                           = 0;

            sqlCommand                  = String.Format("SELECT * FROM Materials ORDER BY MateralName");
            Records                     = SqlQuery.ExecuteReader(sqlCommand);

            while (Records.Read())
            {
                Materials[i]                        = new sMaterial();
                // The column is spelled MateralName and the field MaterialName; the SQL text must
                // use the column spelling exactly as CreateTable made it.
                Materials[i].MaterialName       = (string)Records["MateralName"];
                Materials[i].MaterialNo         = (string)Records["MaterialNo"];
                Materials[i].Category           = (string)Records["Category"];
                Materials[i].Usage              = (string)Records["Usage"];
                Materials[i].NACE_MR_0175       = (string)Records["NACE_MR_0175"];
                Materials[i].TempRange          = (string)Records["TempRange"];
                Materials[i].YieldStress        = (string)Records["YieldStress"];
                Materials[i].Hardness           = (string)Records["Hardness"];
                Materials[i].CarbonPercentage   = (string)Records["CarbonPercentage"];
                Materials[i].ChromePercentage   = (string)Records["ChromePercentage"];
                Materials[i].NikelPercentage    = (string)Records["NikelPercentage"];
                Materials[i].MolbidenPercentage = (string)Records["MolibdenPercentage"];
                Materials[i].MangiumPercentage  = (string)Records["MangiumPercentage"];
                ++i;
            }
            Records.Close();
            SqlQuery.Close();

            return Materials;
        }

        /// <summary>
        /// True when at least one row has this exact name.
        /// </summary>
        public static bool IsAvailable(string Name)
        {
            bool result;

            string sqlCommand           = null;
            
            sqlCommand = String.Format("SELECT COUNT(*) FROM Materials WHERE MateralName=N'{0}'",
                                        Escape(Name));

            int recordCount = SqlQuery.ExecuteInt(sqlCommand);
            if (recordCount > 0) result = true;
            else result = false;

            return result;
        }

        /// <summary>
        /// Inserts thirteen values by position in CreateTable's column order and does not check for
        /// an existing name.
        /// </summary>
        public static void Add(sMaterial material)
        {
            string sqlCommand = null;
            sqlCommand = String.Format("INSERT INTO Materials VALUES(N'{0}', N'{1}', N'{2}', N'{3}', N'{4}', N'{5}', N'{6}', N'{7}', N'{8}', N'{9}', N'{10}', N'{11}', N'{12}')",
                                            Escape(material.MaterialName),
                                            Escape(material.MaterialNo),
                                            Escape(material.Category),
                                            Escape(material.Usage),
                                            Escape(material.NACE_MR_0175),
                                            Escape(material.TempRange),
                                            Escape(material.YieldStress),
                                            Escape(material.Hardness),
                                            Escape(material.CarbonPercentage),
                                            Escape(material.ChromePercentage),
                                            Escape(material.NikelPercentage),
                                            Escape(material.MolbidenPercentage),
                                            Escape(material.MangiumPercentage));
             SqlQuery.ExecuteNonQuery(sqlCommand);
        }

        /// <summary>
        /// Deletes every row with this exact name, duplicates included.
        /// </summary>
        public static void Delete(string Name)
        {
            string sqlCommand = null;
            sqlCommand = String.Format("DELETE FROM Materials WHERE MateralName=N'{0}'",
                                        Escape(Name));
            SqlQuery.ExecuteNonQuery(sqlCommand);
        }

        public static void DeleteAll()
        {
            string sqlCommand = null;
            sqlCommand = String.Format("DELETE FROM Materials");
            SqlQuery.ExecuteNonQuery(sqlCommand);
        }

        /// <summary>
        /// Finds rows by the old name ({13}) and rewrites all columns, the name included, so this
        /// also renames a material. Every row with the old name gets the same values.
        /// </summary>
        public static void Update(string Name, sMaterial material)
        {
            string sqlCommand = null;
            sqlCommand = String.Format("UPDATE Materials SET MateralName=N'{0}', MaterialNo=N'{1}', Category=N'{2}', Usage=N'{3}', NACE_MR_0175=N'{4}', TempRange=N'{5}', YieldStress=N'{6}', Hardness=N'{7}', CarbonPercentage=N'{8}', ChromePercentage=N'{9}', NikelPercentage=N'{10}', MolibdenPercentage=N'{11}', MangiumPercentage=N'{12}' WHERE MateralName=N'{13}'",
                                            Escape(material.MaterialName),
                                            Escape(material.MaterialNo),
                                            Escape(material.Category),
                                            Escape(material.Usage),
                                            Escape(material.NACE_MR_0175),
                                            Escape(material.TempRange),
                                            Escape(material.YieldStress),
                                            Escape(material.Hardness),
                                            Escape(material.CarbonPercentage),
                                            Escape(material.ChromePercentage),
                                            Escape(material.NikelPercentage),
                                            Escape(material.MolbidenPercentage),
                                            Escape(material.MangiumPercentage),
                                            Escape(Name));
            SqlQuery.ExecuteNonQuery(sqlCommand);
        }
        /// <summary>
        /// Adds a placeholder row with a fixed name; the other fields are whatever a new sMaterial
        /// holds. A second call adds another row with the same name, and GetDetails on that name
        /// then returns the last one read.
        /// </summary>
        public static void NewMaterial()
        {
            sMaterial material = null;

            material = new sMaterial();

            material.MaterialName = "#Material Name";

            Add(material);
        }
    }
}
