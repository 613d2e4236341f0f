/*
 * Maps pump model numbers between an old numbering and a new one that can carry a prefix, using a
 * "TranslatePumpName" table keyed by type. LoadValues replaces one type's rows from a text file.
 * The GetNewName and GetOldName overloads look up one direction each and fall back to the
 * untranslated name when no row matches. The speed-bearing forms produce names with the
 * dash-separated layout that Pumps.GetDetails(string) parses.
 */
using System;
using System.Text;
using System.Data.SqlServerCe;
using System.Security.Cryptography;
using UtilityDLL;
using System.IO;


namespace PumpDLL
{
    public class TranslatePumpName
    {
        /// <summary>
        /// Doubles single quotes for use inside N'...' literals; null stays null.
        /// </summary>
        private static string Escape(string value)
        {
            if (value == null)
                return null;
            return value.Replace("'", "''");
        }

        public static void CreateTable(string conString)
        {
            SqlTable table = null;
            table = new SqlTable(conString, "TranslatePumpName");
            table.AddColumn("type", "nvarchar(128)");
            table.AddColumn("OldModel1", "int");
            table.AddColumn("OldModel2", "int");
            table.AddColumn("NewModel1", "int");
            table.AddColumn("NewModel2", "int");
            table.AddColumn("Prefix", "nvarchar(128)");
            table.Create();
        }


        /// <summary>
        /// Deletes the type's existing rows first, so repeated loads do not duplicate entries.
        /// </summary>
        public static void LoadValues(string type)
        {
            SqlQuery.ExecuteNonQuery(string.Format("DELETE FROM TranslatePumpName WHERE type=N'{0}'",
                Escape(type)));

            string fileName = @"C:\Users\User1\Desktop\corrosion.txt";
            StreamReader sr = new StreamReader(fileName, Encoding.UTF8);
            string s = null;
            string[] read = null;
            string query = null;
            while (true)
            {
                s = sr.ReadLine();
                if (s == null)
                    break;

                // Each line must yield at least five items: old model1, old model2, new model1,
                // new model2 and prefix. A short or non-numeric line throws, and by then the rows
                // from earlier lines have already been inserted.
                read = ReadDataBaseFromExcell.GetSeperatedItems(s);
                int i = 0;
                int oldModel1 = int.Parse(read[i]);
                i++;
                int oldModel2 = int.Parse(read[i]);
                i++;
                int newModel1 = int.Parse(read[i]);
                i++;
                int newModel2 = int.Parse(read[i]);
                i++;
                string Prefix = read[i];
                i++;

                query = string.Format("INSERT INTO TranslatePumpName VALUES(N'{0}', {1}, {2}, {3}, {4}, N'{5}')",
                    Escape(type), oldModel1, oldModel2, newModel1, newModel2, Escape(Prefix));
                SqlQuery.ExecuteNonQuery(query);
            }
            sr.Close();
        }


        /// <summary>
        /// Without a matching row the result is type-model1-model2-speed. With a row whose new
        /// models are 5 and 6 and whose prefix is "B", type "X" at speed 3 becomes "X-5-6-B-3",
        /// which Pumps.GetDetails reads back as suffix "B" and speed 3.
        /// </summary>
        public static string GetNewName(string type, int model1, int model2, int speed)
        {
            string newName = null, Prefix = null;
            SqlCeDataReader reader = null;
            string query = null;
            newName = string.Format("{0}-{1}-{2}-{3}", type, model1, model2, speed);
            query = string.Format("SELECT * FROM TranslatePumpName WHERE type=N'{0}' AND OldModel1={1} AND OldModel2={2}",
                Escape(type), model1, model2);
            reader = SqlQuery.ExecuteReader(query);
            while (reader.Read())
            {
                int newModel2 = (int)reader["NewModel2"];
                int newModel1 = (int)reader["NewModel1"];
                newName = string.Format("{0}-{1}-{2}", type, newModel1, newModel2);

                Prefix = (string)(reader["Prefix"]);
                // An empty prefix adds no segment, which keeps the name at four parts.
                if (Prefix != "")
                    newName += "-" + Prefix;

                newName += "-" + speed;
            }
            reader.Close();
            SqlQuery.Close();
            return newName;
        }

        /// <summary>
        /// Same mapping without the speed; type "OH1" returns the untranslated name without
        /// querying.
        /// </summary>
        public static string GetNewName(
            string type, int model1, int model2)
        {
            string newName = null;
            SqlCeDataReader reader = null;
            string query = null;

            newName = type + "-" + model1 + "-" + model2;
            if (type == "OH1")
                return newName;

            query = string.Format("SELECT * FROM TranslatePumpName WHERE type=N'{0}' AND OldModel1={1} AND OldModel2={2}",
                Escape(type), model1, model2);
            reader = SqlQuery.ExecuteReader(query);
            while (reader.Read())
            {
                int newModel2 = (int)reader["NewModel2"];
                int newModel1 = (int)reader["NewModel1"];
                newName = type + "-" + newModel1 + "-" + newModel2;
                if ((string)reader["Prefix"] != "")
                    newName += "-" + (string)reader["Prefix"];
            }
            reader.Close();
            SqlQuery.Close();
            return newName;
        }

        /// <summary>
        /// Reverse lookup by new models and prefix, returning the old models with the speed
        /// appended and no prefix, so the name always has four parts. If several rows match, the
        /// last one read wins.
        /// </summary>
        public static string GetOldName(
            string type, int model1, int model2, string Prefix, int speed)
        {
            string oldName = null;
            SqlCeDataReader reader = null;
            string query = null;
            oldName = string.Format("{0}-{1}-{2}-{3}", type, model1, model2, speed);
            query = string.Format("SELECT * FROM TranslatePumpName WHERE type=N'{0}' AND NewModel1={1} AND NewModel2={2} AND Prefix=N'{3}'",
                Escape(type), model1, model2, Escape(Prefix));
            reader = SqlQuery.ExecuteReader(query);
            while (reader.Read())
            {
                int oldModel2 = (int)reader["OldModel2"];
                int oldModel1 = (int)reader["OldModel1"];
                oldName = string.Format("{0}-{1}-{2}-{3}", type, oldModel1, oldModel2, speed);
            }
            reader.Close();
            SqlQuery.Close();
            return oldName;
        }

        /// <summary>
        /// Reverse lookup without the speed; type "OH1" is returned unchanged without querying,
        /// just as in the matching GetNewName overload.
        /// </summary>
        public static string GetOldName(
            string type, int model1, int model2, string Prefix)
        {
            string oldName = null;
            SqlCeDataReader reader = null;
            string query = null;
            oldName = type + "-" + model1 + "-" + model2;

            if (type == "OH1")
                return oldName;

            query = string.Format("SELECT * FROM TranslatePumpName WHERE type=N'{0}' AND NewModel1={1} AND NewModel2={2} AND Prefix=N'{3}'",
                Escape(type), model1, model2, Escape(Prefix));
            reader = SqlQuery.ExecuteReader(query);
            while (reader.Read())
            {
                int oldModel2 = (int)reader["OldModel2"];
                int oldModel1 = (int)reader["OldModel1"];
                oldName = type + "-" + oldModel1 + "-" + oldModel2;
            }
            reader.Close();
            SqlQuery.Close();
            return oldName;
        }
    }
}
