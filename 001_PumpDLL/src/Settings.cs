/*
 * Keeps the database path in a one-line setting.cfg file in the current working directory and
 * mirrors it into UtilityDLL.SqlQuery.dataBaseName. Any failure while loading shows a message,
 * resets the path to empty and writes the file again.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace PumpDLL
{
    public class Settings
    {
        public static string DataBaseName;

        static void LoadItems(StreamReader reader)
        {
            DataBaseName = reader.ReadLine();
            UtilityDLL.SqlQuery.dataBaseName = DataBaseName;
        }
        static void SaveItems(StreamWriter writer)
        {
            writer.WriteLine(DataBaseName);
        }
        public static void Save()
        {
            StreamWriter writer = null;

            writer = new StreamWriter("setting.cfg");
            SaveItems(writer);
            writer.Close();
        }
        public static void LoadSettings()
        {
            StreamReader reader = null;

            try
            {
                reader = new StreamReader("setting.cfg");
                // Only the first line is read, and the path is handed to SqlQuery here; the catch
                // path below sets only DataBaseName.
                LoadItems(reader);
                reader.Close();
            }
            catch (Exception)
            {
                MessageBox.Show("setting.cfg not found. A default setting will be created and used");
                CreateDefault();
                Save();
            }
        }
        public static void SetDataBaseName(string dataBaseName)
        {
            // Updates both copies and saves at once, so the next LoadSettings starts with this
            // path.
            DataBaseName = dataBaseName;
            UtilityDLL.SqlQuery.dataBaseName = dataBaseName;
            Save();
        }
        public static void CreateDefault()
        {
            DataBaseName = "";
        }
    }
}
