/*
 * Stores pumped-medium corrosion records in the CorrosionResistance table of a SQL Server Compact
 * database, packing seventeen per-material yes/no flags into one int column. Writes (Add, Update)
 * fold the flags into a bit mask with GetMaterial, and reads (GetDetails, GetAllDetails) unfold it
 * with SetMaterials, so the two methods must give each flag the same bit. Every statement is built
 * as text, with string values passed through Escape and wrapped in N'...' literals, and run
 * through the static SqlQuery helper. Each read closes its reader and then calls SqlQuery.Close.
 * The combo-box filler and the placeholder insert build on these same queries.
 */
using System;
using System.IO;
using System.Windows.Forms;

using System.Data.SqlServerCe;


using UtilityDLL;

namespace PumpDLL
{
    public class CorrosionResistance
    {
        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal, e.g. ab'c
        /// becomes ab''c. Null comes back as null, and String.Format then writes it as an empty
        /// string, giving N''.
        /// </summary>
        static string Escape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Folds the flags into a mask, one power of two per flag from 1 (I1) to 65536 (T1), so
        /// bits 0 to 16 are used. For example, I1 and S1 set gives 1 | 4 = 5, and all seventeen set
        /// gives 131071. The bit for each flag must match SetMaterials.
        /// </summary>
        static int GetMaterial(sCorrosionResistance corrosion)
        {
            int Materials = 0;
            if (corrosion.I1) Materials |= 1;
            if (corrosion.I2) Materials |= 2;
            if (corrosion.S1) Materials |= 4;
            if (corrosion.S3) Materials |= 8;
            if (corrosion.S4) Materials |= 16;
            if (corrosion.S5) Materials |= 32;
            if (corrosion.S6) Materials |= 64;
            if (corrosion.S8) Materials |= 128;
            if (corrosion.C6) Materials |= 256;
            if (corrosion.A7) Materials |= 512;
            if (corrosion.A8) Materials |= 1024;
            if (corrosion.D1) Materials |= 2048;
            if (corrosion.D2) Materials |= 4096;
            if (corrosion.R1) Materials |= 8192;
            if (corrosion.P1) Materials |= 16384;
            if (corrosion.P2) Materials |= 32768;
            if (corrosion.T1) Materials |= 65536;

            return Materials;
        }
        /// <summary>
        /// Unfolds a mask written by GetMaterial back into the flags of the given object; the
        /// caller sees the change because sCorrosionResistance is a reference type. Bits above
        /// 65536 are ignored.
        /// </summary>
        static void SetMaterials(sCorrosionResistance corrosion, int material)
        {
            // Clears every flag first so that a flag set by an earlier row or call does not
            // survive. GetDetails reuses one object across rows and relies on this.
            corrosion.I1 = false;
            corrosion.I2 = false;
            corrosion.S1 = false;
            corrosion.S3 = false;
            corrosion.S4 = false;
            corrosion.S5 = false;
            corrosion.S6 = false;
            corrosion.S8 = false;
            corrosion.C6 = false;
            corrosion.A7 = false;
            corrosion.A8 = false;
            corrosion.D1 = false;
            corrosion.D2 = false;
            corrosion.R1 = false;
            corrosion.P1 = false;
            corrosion.P2 = false;
            corrosion.T1 = false;
 
            // Sets only the flags whose bit is present; e.g. mask 5 sets I1 and S1 and leaves the
            // other fifteen false.
            if ((material & 1) != 0) corrosion.I1 = true;
            if ((material & 2) != 0) corrosion.I2 = true;
            if ((material & 4) != 0) corrosion.S1 = true;
            if ((material & 8) != 0) corrosion.S3 = true;
            if ((material & 16) != 0) corrosion.S4 = true;
            if ((material & 32) != 0) corrosion.S5 = true;
            if ((material & 64) != 0) corrosion.S6 = true;
            if ((material & 128) != 0) corrosion.S8 = true;
            if ((material & 256) != 0) corrosion.C6 = true;
            if ((material & 512) != 0) corrosion.A7 = true;
            if ((material & 1024) != 0) corrosion.A8 = true;
            if ((material & 2048) != 0) corrosion.D1 = true;
            if ((material & 4096) != 0) corrosion.D2 = true;
            if ((material & 8192) != 0) corrosion.R1 = true;
            if ((material & 16384) != 0) corrosion.P1 = true;
            if ((material & 32768) != 0) corrosion.P2 = true;
            if ((material & 65536) != 0) corrosion.T1 = true;
        }
        /// <summary>
        /// Defines three columns in this order. Add inserts by position without a column list, so
        /// this order must match its VALUES.
        /// </summary>
        public static void CreateTable(string conString)
        {
            SqlTable table = null;
            table = new SqlTable(conString, "CorrosionResistance");

            table.AddColumn("PumpMedium",		            "nvarchar(128)");
            table.AddColumn("Formula",	                    "nvarchar(128)");
            table.AddColumn("Material",                     "int");

            table.Create();
        }

        /// <summary>
        /// Returns a new object even when no row matches, with its fields left as constructed. If
        /// several rows share the medium name, each overwrites the last, so the final row read
        /// wins.
        /// </summary>
        public static sCorrosionResistance GetDetails(string PumpMedium)
        {
            SqlCeDataReader Records;
            sCorrosionResistance Corrosion = null;

            string sqlCommand = null;

            Records = null;
            
            Corrosion = new sCorrosionResistance();

            sqlCommand = String.Format("SELECT * FROM CorrosionResistance WHERE PumpMedium=N'{0}'",
                                        Escape(PumpMedium));

            Records = SqlQuery.ExecuteReader(sqlCommand);
            while (Records.Read())
            {
                // The casts need non-NULL text; Add writes null fields as empty strings, so rows
                // it inserted read back without a DBNull.
                Corrosion.PumpMedium        = (string)Records["PumpMedium"];
                Corrosion.Formula           = (string)Records["Formula"];

                int material                = (int)Records["Material"];
                SetMaterials(Corrosion, material);
            }

            // The reader is closed first and only then SqlQuery.Close is called, the same order
            // every read in this class uses.
            Records.Close();
            SqlQuery.Close();

            return Corrosion;
        }

        /// <summary>
        /// Counts rows first to size the array, then reads them sorted by PumpMedium and fills
        /// slots from 0 upward. An empty table gives a zero-length array.
        /// </summary>
        public static sCorrosionResistance[] GetAllDetails()
        {
            int i;
            SqlCeDataReader Records;
            sCorrosionResistance[] Corrosions;

            string sqlCommand = null;
            Corrosions                  = null;
            Records                     = null;

            sqlCommand                  = "SELECT COUNT(*) FROM CorrosionResistance";

            int recordCount             = SqlQuery.ExecuteInt(sqlCommand);
            Corrosions                  = new sCorrosionResistance[recordCount];
            
            i                           = 0;

            sqlCommand                  = String.Format("SELECT * FROM CorrosionResistance ORDER BY PumpMedium");
            Records                     = SqlQuery.ExecuteReader(sqlCommand);

            while (Records.Read())
            {
                Corrosions[i]               = new sCorrosionResistance();
                Corrosions[i].PumpMedium    = (string)Records["PumpMedium"];
                Corrosions[i].Formula       = (string)Records["Formula"];

                int material                = (int)Records["Material"];
                SetMaterials(Corrosions[i], material);

                ++i;
            }
            Records.Close();
            SqlQuery.Close();

            return Corrosions;
        }


        /// <summary>
        /// True when at least one row has exactly this medium name.
        /// </summary>
        public static bool IsAvailable(string PumpMedium)
        {
            bool result;

            string sqlCommand           = null;
            
            sqlCommand = String.Format("SELECT COUNT(*) FROM CorrosionResistance WHERE PumpMedium=N'{0}'",
                                        Escape(PumpMedium));

            int recordCount = SqlQuery.ExecuteInt(sqlCommand);
            if (recordCount > 0) result = true;
            else result = false;

            return result;
        }

        /// <summary>
        /// Inserts one row without calling IsAvailable, so adding a medium that is already stored
        /// creates a second row with the same name.
        /// </summary>
        public static void Add(sCorrosionResistance corrosion)
        {
            string sqlCommand = null;

            int material    = GetMaterial(corrosion);

            sqlCommand      = String.Format("INSERT INTO CorrosionResistance VALUES(N'{0}', N'{1}', {2})",
                                            Escape(corrosion.PumpMedium),
                                            Escape(corrosion.Formula),
                                            material);

             SqlQuery.ExecuteNonQuery(sqlCommand);
        }

        /// <summary>
        /// Removes every row with this medium name, duplicates included.
        /// </summary>
        public static void Delete(string PumpMedium)
        {
            string sqlCommand = null;
            sqlCommand = String.Format("DELETE FROM CorrosionResistance WHERE PumpMedium=N'{0}'",
                                        Escape(PumpMedium));
            SqlQuery.ExecuteNonQuery(sqlCommand);
        }

        /// <summary>
        /// Empties the table but keeps its definition.
        /// </summary>
        public static void DeleteAll()
        {
            string sqlCommand = null;
            sqlCommand = String.Format("DELETE FROM CorrosionResistance");
            SqlQuery.ExecuteNonQuery(sqlCommand);
        }

        /// <summary>
        /// Finds rows by the old name and can set a new one from corrosion.PumpMedium, so a rename
        /// takes one statement. Every row holding the old name gets the same values.
        /// </summary>
        public static void Update(string PumpMedium, sCorrosionResistance corrosion)
        {
            string sqlCommand = null;
            int material    = GetMaterial(corrosion);
            sqlCommand = String.Format("UPDATE CorrosionResistance SET PumpMedium=N'{0}', Formula=N'{1}', Material={2} WHERE PumpMedium=N'{3}'",
                                        Escape(corrosion.PumpMedium),
                                        Escape(corrosion.Formula),
                                        material,
                                        Escape(PumpMedium));
            SqlQuery.ExecuteNonQuery(sqlCommand);
        }

        /// <summary>
        /// Clears the box first so repeated calls do not append duplicates, then lists names in
        /// GetAllDetails order, which is sorted by PumpMedium.
        /// </summary>
        public static void FillFluidNameComboBox(ComboBox combo)
        {
            int i;
            sCorrosionResistance[] corrosions = null;
            combo.Items.Clear();
            corrosions = GetAllDetails();
            for (i = 0; i < corrosions.Length; i++)
            {
                combo.Items.Add(corrosions[i].PumpMedium);
            }
        }

        /// <summary>
        /// Adds a placeholder row with fixed text, which Update can later rename; its mask comes
        /// from whatever flags a fresh sCorrosionResistance holds. Each call adds another row with
        /// the same name.
        /// </summary>
        public static void NewCorrosion()
        {
            sCorrosionResistance corrosion = null;

            corrosion = new sCorrosionResistance();

            corrosion.PumpMedium        = "#Pumped Medium";
            corrosion.Formula           = "Formula";

            Add(corrosion);
        }
    }
}
