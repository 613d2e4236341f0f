/*
 * Stores pump type records (name, description, catalogue, brochure, image text) in a "PumpTypes"
 * table and reads them back through the shared SqlQuery helper. Every query is built by formatting
 * text into SQL literals, with Escape applied first to each string value. Reads run a reader and
 * then close both the reader and SqlQuery's connection. GetAllDetails is the single bulk read, and
 * FillComboBox and GetTypes both project its result down to names.
 */
using System;
using System.Data.SqlServerCe;
using System.Security.Cryptography;
using UtilityDLL;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace PumpDLL
{
    public class PumpTypes
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside an N'...' literal, for example
        /// O'Neil becomes O''Neil; null passes through as null.
        /// </summary>
        private static string Escape(string value)
        {
            if (value == null)
                return null;
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Decodes the "image" column as raw image bytes through a MemoryStream; a DBNull column
        /// gives null instead of an Image.
        /// </summary>
        private static Image GetImage(SqlCeDataReader reader)
        {
            if(reader["image"] == DBNull.Value)
                return null;
            else
            {
                Image image = null;
                byte[] byteImage = (byte[])(reader["image"]);
                MemoryStream mstream = new MemoryStream(byteImage);
                image = Image.FromStream(mstream);
                return image;
            }
        }

        /// <summary>
        /// Column order here must match the positional VALUES list in Add, which supplies Name,
        /// Description, Catalogue, Brochure, Image in exactly this order.
        /// </summary>
        public static void CreateTable(string conString)
        {
            SqlTable table = null;
            table = new SqlTable(conString, "PumpTypes");
            table.AddColumn("Name", "nvarchar(128)");
            table.AddColumn("Description", "nvarchar(1024)");
            table.AddColumn("Catalogue", "nvarchar(1024)");
            table.AddColumn("Brochure", "nvarchar(1024)");
            table.AddColumn("Image", "nvarchar(1024)");
            table.Create();
        }

        /// <summary>
        /// Returns a fresh sPumpType even when no row matches, so callers get an object with unset
        /// fields rather than null; if several rows share the name, the last one read wins.
        /// </summary>
        public static sPumpType GetDetails(string pumpType)
        {
            SqlCeDataReader reader = null;
            sPumpType type = null;
            string query = null;
            type = new sPumpType();
            query = string.Format("SELECT * FROM pumpTypes WHERE Name=N'{0}'", Escape(pumpType));
            reader = SqlQuery.ExecuteReader(query);
            while (reader.Read())
            {
                type.Name = (string)reader["Name"];
                type.Desc = (string)reader["Description"];
                type.Catalogue = (string)reader["Catalogue"];
                type.Brochure = (string)reader["Brochure"];
                type.image = (string)reader["image"];
            }
            reader.Close();
            SqlQuery.Close();

            return type;
        }

        /// <summary>
        /// The array is sized from a separate COUNT(*) query and then filled row by row from the
        /// name-ordered SELECT, so index i tracks the reader position.
        /// </summary>
        public static sPumpType[] GetAllDetails()
        {
            int i = 0;
            SqlCeDataReader reader = null;
            sPumpType[] type = null;
            string query = null;
            type = null;
            query = "SELECT COUNT(*) FROM pumpTypes";
            int count = SqlQuery.ExecuteInt(query);
            type = new sPumpType[count];
            i = 0;
            query = string.Format("SELECT * FROM pumpTypes ORDER BY Name");
            reader = SqlQuery.ExecuteReader(query);
            while (reader.Read())
            {
                type[i] = new sPumpType();
                type[i].Name = (string)reader["Name"];
                type[i].Desc = (string)reader["Description"];
                type[i].Catalogue = (string)reader["Catalogue"];
                type[i].Brochure = (string)reader["Brochure"];
                type[i].image = (string)reader["image"];
                i++;
            }
            reader.Close();
            SqlQuery.Close();

            return type;
        }

        /// <summary>
        /// origName locates the existing row, so the Name itself can be changed in the same
        /// statement.
        /// </summary>
        public static void Update(string origName, sPumpType type)
        {
            object[] t;
            string query = null;
            t = new object[] {Escape(type.Name), Escape(type.Desc), Escape(type.Catalogue),
                Escape(type.Brochure), Escape(type.image), Escape(origName)};

            query = string.Format("UPDATE pumpTypes SET Name=N'{0}', Description=N'{1}', "
                +"Catalogue=N'{2}', Brochure=N'{3}', Image=N'{4}' WHERE Name=N'{5}'", t);
            SqlQuery.ExecuteNonQuery(query);
        }

        /// <summary>
        /// Relies on the table's column order from CreateTable, because the INSERT gives no column
        /// list.
        /// </summary>
        public static void Add(sPumpType type)
        {
            object[] t;
            string query = null;
            t = new object[] {Escape(type.Name), Escape(type.Desc), Escape(type.Catalogue),
                Escape(type.Brochure), Escape(type.image)};
            query = string.Format("INSERT INTO pumpTypes VALUES(N'{0}', N'{1}', N'{2}', N'{3}', N'{4}')", t);
            SqlQuery.ExecuteNonQuery(query);
        }

        /// <summary>
        /// True when at least one row has this exact name; used to check for an existing name
        /// before adding or renaming.
        /// </summary>
        public static bool IsAvailable(string name)
        {
            bool found;
            string query = null;
            query = string.Format("SELECT COUNT(*) FROM pumpTypes WHERE Name=N'{0}'", Escape(name));
            int count = SqlQuery.ExecuteInt(query);
            if (count > 0)
                found = true;
            else
                found = false;
            return found;
        }

        public static void Delete(string name)
        {
            string query = null;
            query = string.Format("DELETE FROM pumpTypes WHERE Name=N'{0}'", Escape(name));
            SqlQuery.ExecuteNonQuery(query);
        }

        /// <summary>
        /// Clears the combo first, then lists every type name in the Name order returned by
        /// GetAllDetails.
        /// </summary>
        public static void FillComboBox(ComboBox combo)
        {
            int i;
            sPumpType[] types = null;
            combo.Items.Clear();
            types = PumpTypes.GetAllDetails();
            for (i = 0; i < types.Length; i++)
                combo.Items.Add(types[i].Name);
        }

        /// <summary>
        /// Same projection as FillComboBox but into an array; an empty table gives an empty array.
        /// </summary>
        public static string[] GetTypes()
        {
            int i;
            sPumpType[] types = null;
            string[] sTypes = null;
            types = PumpTypes.GetAllDetails();
            sTypes = new string[types.Length];
            for (i = 0; i < types.Length; i++)
                sTypes[i] = types[i].Name;
            return sTypes;
        }
    }
}
