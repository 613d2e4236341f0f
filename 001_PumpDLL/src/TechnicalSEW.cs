/*
 * Keeps technical rows for models in a fourteen-column TechnicalSEW table, with every value stored
 * as nvarchar(128) text. A row can be looked up by model, speed and power in two ways.
 * GetDetailsBySEWModel loads all rows through GetAllDetails and filters in memory, parsing Speed
 * and P2 as numbers. GetDetails filters in SQL instead. Both divide power by 1000 before comparing
 * it with P2. Writes build SQL text with single quotes doubled and run it through the shared
 * SqlQuery helper. Reads close the reader and then SqlQuery.
 */
using System;
using System.Windows.Forms;
using UtilityDLL;
using System.Data.SqlServerCe;
using System.Globalization;

namespace PumpDLL
{
    public class TechnicalSEW
    {
        public static void CreateTable(string conString)
        {
            SqlTable table = null;

            table = new SqlTable(conString, "TechnicalSEW");
            // Add inserts by position, so its VALUES list must follow this column order. The
            // column is spelled InsallationType here, and the read and update code use that exact
            // spelling.
            table.AddColumn("Model", "nvarchar(128)");
            table.AddColumn("P1", "nvarchar(128)");
            table.AddColumn("P2", "nvarchar(128)");
            table.AddColumn("Speed", "nvarchar(128)");
            table.AddColumn("BearingSizeMotorSide", "nvarchar(128)");
            table.AddColumn("BearingSizePumpSide", "nvarchar(128)");
            table.AddColumn("ShaftSealingSizeMotorSide", "nvarchar(128)");
            table.AddColumn("ShaftSealingSizePumpSide", "nvarchar(128)");
            table.AddColumn("ImpellerType", "nvarchar(128)");
            table.AddColumn("FreePassage", "nvarchar(128)");
            table.AddColumn("InsallationType", "nvarchar(128)");
            table.AddColumn("MaterialOptions", "nvarchar(128)");
            table.AddColumn("CableSizePower", "nvarchar(128)");
            table.AddColumn("CableSizeControl", "nvarchar(128)");

            table.Create();
        }

        /// <summary>
        /// Returns the first row, in reader order, that meets all three tests. The text before any
        /// '/' in the row's model must equal Model, Speed must equal rpm, and P2 must be strictly
        /// greater than power/1000. For example, Model "AB", rpm 1450 and power 5500 match a row
        /// "AB/12" with Speed "1450" and P2 "7.5", because 7.5 &gt; 5.5.
        /// </summary>
        public static sTechnicalSEW GetDetailsBySEWModel(string Model, int rpm, float power)
        {
            int i;
            sTechnicalSEW[] pumps = null;
            pumps = GetAllDetails();
            for (i = 0; i < pumps.Length; i++)
            {
                // float.Parse uses the current culture, so Speed and P2 text must follow that
                // culture's number format, and a non-numeric value throws. A stored model with no
                // '/' is compared whole.
                if ((pumps[i].Model.Split('/')[0] == Model)
                    && ((float)float.Parse(pumps[i].Speed) == (float)rpm)
                    && (float.Parse(pumps[i].P2) > (float)(power / 1000)))
                    return pumps[i];
            }

            // When nothing matches, a fresh sTechnicalSEW is returned rather than null.
            return new sTechnicalSEW();
        }

        public static sTechnicalSEW GetDetails(string Model, int rpm, float power)
        {
            SqlCeDataReader rd = null;
            sTechnicalSEW tech = null;
            string sqlQuery = null;

            rd = null;
            tech = new sTechnicalSEW();

            // InvariantCulture keeps the decimal point as '.' on any machine, so power 5500
            // formats {2} as 5.5. Unlike GetDetailsBySEWModel, Model must equal the whole stored
            // value, with no '/' split.
            sqlQuery =
            string.Format(CultureInfo.InvariantCulture, "SELECT * FROM TechnicalSEW " +
                "WHERE Model=N'{0}' " +
                "AND speed={1} " +
                "AND P2>{2}",
                Escape(Model), rpm, (float)(power / 1000d));

            rd = SqlQuery.ExecuteReader(sqlQuery);
            // Each matching row overwrites the same object, so with several matches the last row
            // read wins. With none, tech stays the fresh instance created above.
            while (rd.Read())
            {
                tech.Model = (string)rd["Model"];
                tech.P1 = (string)rd["P1"];
                tech.P2 = (string)rd["P2"];
                tech.Speed = (string)rd["Speed"];
                tech.BearingSizeMotorSide = (string)rd["BearingSizeMotorSide"];
                tech.BearingSizePumpSide = (string)rd["BearingSizePumpSide"];
                tech.ShaftSealingSizeMotorSide = (string)rd["ShaftSealingSizeMotorSide"];
                tech.ShaftSealingSizePumpSide = (string)rd["ShaftSealingSizePumpSide"];
                tech.ImpellerType = (string)rd["ImpellerType"];
                tech.FreePassage = (string)rd["FreePassage"];
                tech.InstallationType = (string)rd["InsallationType"];
                tech.MaterialOptions = (string)rd["MaterialOptions"];
                tech.CableSizePower = (string)rd["CableSizePower"];
                tech.CableSizeControl = (string)rd["CableSizeControl"];
            }
            rd.Close();

            SqlQuery.Close();
            return tech;
        }

        public static sTechnicalSEW[] GetAllDetails()
        {
            int counter;
            SqlCeDataReader rd = null;
            sTechnicalSEW[] pumps = null;
            string sqlQuery = null;

            pumps = null;
            rd = null;
            sqlQuery =
                "SELECT COUNT(*) FROM TechnicalSEW";

            // The count is read first to size the array. The SELECT below then fills it in reader
            // order, using counter as the index.
            int count = SqlQuery.ExecuteInt(sqlQuery);
            pumps = new sTechnicalSEW[count];

            counter = 0;
            sqlQuery = string.Format("SELECT * FROM TechnicalSEW");
            rd = SqlQuery.ExecuteReader(sqlQuery);
            while (rd.Read())
            {
                pumps[counter] = new sTechnicalSEW();
                pumps[counter].Model = (string)rd["Model"];
                pumps[counter].P1 = (string)rd["P1"];
                pumps[counter].P2 = (string)rd["P2"];
                pumps[counter].Speed = (string)rd["Speed"];
                pumps[counter].BearingSizeMotorSide = (string)rd["BearingSizeMotorSide"];
                pumps[counter].BearingSizePumpSide = (string)rd["BearingSizePumpSide"];
                pumps[counter].ShaftSealingSizeMotorSide = (string)rd["ShaftSealingSizeMotorSide"];
                pumps[counter].ShaftSealingSizePumpSide = (string)rd["ShaftSealingSizePumpSide"];
                pumps[counter].ImpellerType = (string)rd["ImpellerType"];
                pumps[counter].FreePassage = (string)rd["FreePassage"];
                // The property InstallationType is read from the column InsallationType.
                pumps[counter].InstallationType = (string)rd["InsallationType"];
                pumps[counter].MaterialOptions = (string)rd["MaterialOptions"];
                pumps[counter].CableSizePower = (string)rd["CableSizePower"];
                pumps[counter].CableSizeControl = (string)rd["CableSizeControl"];
                counter++;
            }
            rd.Close();

            SqlQuery.Close();
            return pumps;
        }

        public static void Add(sTechnicalSEW tech)
        {
            string sqlQuery = null;

            // There is no column list, so the fourteen values go in the column order set by
            // CreateTable. Null fields pass through Escape as null and string.Format writes them
            // as empty, so NewTechnical stores N'' in every column except Model.
            sqlQuery =
                string.Format("INSERT INTO TechnicalSEW " +
                    "VALUES(N'{0}', N'{1}', N'{2}', N'{3}'," +
                    "N'{4}',N'{5}',N'{6}', N'{7}', " +
                    "N'{8}', N'{9}', N'{10}', N'{11}', " +
                    "N'{12}', N'{13}')",
                    Escape(tech.Model), Escape(tech.P1), Escape(tech.P2), Escape(tech.Speed),
                    Escape(tech.BearingSizeMotorSide), Escape(tech.BearingSizePumpSide),
                    Escape(tech.ShaftSealingSizeMotorSide), Escape(tech.ShaftSealingSizePumpSide),
                    Escape(tech.ImpellerType), Escape(tech.FreePassage),
                    Escape(tech.InstallationType), Escape(tech.MaterialOptions),
                    Escape(tech.CableSizePower), Escape(tech.CableSizeControl));
            SqlQuery.ExecuteNonQuery(sqlQuery);
        }

        /// <summary>
        /// Removes every row whose Model equals the argument exactly, whether that is one row or
        /// many.
        /// </summary>
        public static void Delete(string Model)
        {
            string sqlQuery = null;

            sqlQuery =
                    string.Format("DELETE FROM TechnicalSEW " +
                    "WHERE Model=N'{0}'", Escape(Model));
            SqlQuery.ExecuteNonQuery(sqlQuery);
        }

        public static void DeleteAll()
        {
            string sqlQuery = null;

            sqlQuery =
            string.Format("DELETE FROM TechnicalSEW");
            SqlQuery.ExecuteNonQuery(sqlQuery);
        }

        /// <summary>
        /// Model picks the rows to change and tech supplies all fourteen new values, including
        /// Model itself. To rename, pass the old name here and put the new one in tech.Model. Every
        /// row matching the old name gets the same values.
        /// </summary>
        public static void Update(string Model, sTechnicalSEW tech)
        {
            string sqlQuery = null;

            sqlQuery =
                string.Format("UPDATE TechnicalSEW " +
                "SET Model=N'{0}', P1=N'{1}', P2=N'{2}', Speed=N'{3}', " +
                "BearingSizeMotorSide=N'{4}', BearingSizePumpSide=N'{5}', " +
                "ShaftSealingSizeMotorSide=N'{6}', ShaftSealingSizePumpSide=N'{7}', " +
                "ImpellerType=N'{8}', FreePassage=N'{9}', " +
                "InsallationType=N'{10}', MaterialOptions=N'{11}', " +
                "CableSizePower=N'{12}', CableSizeControl=N'{13}' " +
                " WHERE Model=N'{14}'",
                Escape(tech.Model), Escape(tech.P1), Escape(tech.P2), Escape(tech.Speed),
                Escape(tech.BearingSizeMotorSide), Escape(tech.BearingSizePumpSide),
                Escape(tech.ShaftSealingSizeMotorSide), Escape(tech.ShaftSealingSizePumpSide),
                Escape(tech.ImpellerType), Escape(tech.FreePassage),
                Escape(tech.InstallationType), Escape(tech.MaterialOptions),
                Escape(tech.CableSizePower), Escape(tech.CableSizeControl), Escape(Model));
            SqlQuery.ExecuteNonQuery(sqlQuery);
        }

        public static void NewTechnical()
        {
            sTechnicalSEW tech = null;

            tech = new sTechnicalSEW();
            // The added row has this marker text as its Model and empty strings in the other
            // columns. Passing the marker to Update as the old Model rewrites that row.
            tech.Model = "#Model";
            Add(tech);
        }

        private static string Escape(string value)
        {
            // Doubles single quotes so values stay inside the N'...' literals. Null passes through
            // unchanged.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
