/*
 * Stores pumps, keyed by type, speed, model1, model2 and suffix, in a "Pumps" table that holds
 * five groups of curve columns per row. Reads fill sPump objects field by field and hand the curve
 * columns to sPump.SqlReadCurves; writes append SQL fragments that sPump builds for the curves.
 * The filtered GetAllDetails overloads load every pump and filter in memory, and the combo-box
 * fillers build on them. GetPBHP is a standalone power calculation.
 */
using System;
using System.Data.SqlServerCe;
using System.Security.Cryptography;
using System.Windows.Forms;
using UtilityDLL;
using System.Collections;

namespace PumpDLL
{
    public class Pumps
    {
        /// <summary>
        /// Doubles single quotes so string keys fit inside N'...' literals; null stays null.
        /// </summary>
        private static string Escape(string value)
        {
            if (value == null)
                return null;
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Adds one curve group whose column names all begin with "Curve" plus the index and an
        /// underscore, for example index 2 gives "Curve2_ImpSize", "Curve2_QBEP" and series named
        /// from "Curve2_H", "Curve2_Q" and so on.
        /// </summary>
        private static void SqlAddPumpCurve(SqlTable table, int i)
        {
            string name, speed;
            name = null;

            speed = i.ToString();
            name = "Curve" + speed + "_";

            table.AddColumn(name + "ImpSize", "float");

            table.AddSeries(name + "H", 0, 4, "float");
            table.AddSeries(name + "Q", 0, 4, "float");

            table.AddSeries(name + "QNPSH", 0, 9, "float");
            table.AddSeries(name + "NPSH", 0, 9, "float");

            table.AddColumn(name + "ImpSizeNPSH", "float");

            table.AddSeries(name + "NPSHCoeff", 0, 9, "float");

            table.AddSeries(name + "Efficiency", 0, 4, "float");
            table.AddSeries(name + "Coeff", 0, 4, "float");

            table.AddColumn(name + "QBEP", "float");
            table.AddColumn(name + "HBEP", "float");
            table.AddColumn(name + "BEP", "float");

            table.AddSeries(name + "QPower", 0, 4, "float");
            table.AddSeries(name + "Power", 0, 4, "float");
            table.AddSeries(name + "CoeffPower", 0, 4, "float");
        }

        /// <summary>
        /// Column order matters for Add's positional INSERT: the six key and size columns first,
        /// then the curve groups 0 to 4, then "sufix" last.
        /// </summary>
        public static void CreateTable(string conString)
        {
            SqlTable table = null;
            table = new SqlTable(conString, "Pumps");
            table.AddColumn("Type", "nvarchar(128)");
            table.AddColumn("Model1", "int");
            table.AddColumn("Model2", "int");
            table.AddColumn("Size1", "int");
            table.AddColumn("Size2", "int");
            table.AddColumn("Speed", "int");
            for (int i = 0; i < 5; i++)
                SqlAddPumpCurve(table, i);
            table.AddColumn("sufix", "nvarchar(128)");
            table.Create();
        }

        /// <summary>
        /// Parses names of the form type-model1-model2-speed or type-model1-model2-suffix-speed;
        /// for example "A-10-20-30" gives speed 30 with an empty suffix, and "A-10-20-X-30" gives
        /// suffix "X" and speed 30.
        /// </summary>
        public static sPump GetDetails(string pumpName)
        {
            string[] parts;

            try
            {
                string type;
                int model1;
                int model2;
                int speed;
                string suffix;

                parts = pumpName.Split('-');
                type = parts[0];
                model1 = int.Parse(parts[1]);
                model2 = int.Parse(parts[2]);

                suffix = "";
                if (parts.Length == 5)
                {
                    speed = int.Parse(parts[4]);
                    suffix = parts[3];
                }
                else
                    speed = int.Parse(parts[3]);

                sPump x = GetDetails(type, speed, model1, model2, suffix);

                return x;
            }
            catch (Exception)
            { }

            return null;
        }

        /// <summary>
        /// The suffix must match exactly, so a pump stored with an empty suffix is found only when
        /// "" is passed.
        /// </summary>
        public static sPump GetDetails(string type, int speed, int model1, int model2, string suffix)
        {
            SqlCeDataReader reader = null;
            sPump tempPump = null;
            string query = null;
            tempPump = new sPump();
            tempPump.type = "";
            object[] t = { Escape(type), speed, model1, model2, Escape(suffix) };
            query = string.Format("SELECT * FROM pumps WHERE type=N'{0}' AND speed={1} AND model1={2} AND model2={3} AND sufix=N'{4}'", t);
            reader = SqlQuery.ExecuteReader(query);
            bool found = false;
            while (reader.Read())
            {
                tempPump.type = (string)reader["type"];
                tempPump.model1 = (int)reader["model1"];
                tempPump.model2 = (int)reader["model2"];
                tempPump.size1 = (int)reader["size1"];
                tempPump.size2 = (int)reader["size2"];
                tempPump.speed = (int)reader["speed"];
                tempPump.suffix = (string)reader["sufix"];
                tempPump.SqlReadCurves(reader);
                found = true;
            }
            reader.Close();
            SqlQuery.Close();
            // found distinguishes "no row" from a row, because tempPump was created before the
            // query; when several rows match, the last one read is returned.
            if (!found)
                return null;
            return tempPump;
        }

        /// <summary>
        /// Wraps a single type and speed into one-element arrays for the general filter.
        /// </summary>
        public static sPump[] GetAllDetails(string types, int speeds)
        { 
            int[] speed = null;
            string[] type = null;
            type = new string[] { types };
            speed = new int[] { speeds };
            sPump[] tPump = GetAllDetails(type, speed);
            return tPump;
        }

        /// <summary>
        /// Loads every pump and keeps those whose type is in types and whose speed is in speeds, in
        /// the type, speed, model1, model2 order of the full query; empty arrays give an empty
        /// result.
        /// </summary>
        public static sPump[] GetAllDetails(string[] types, int[] speeds)
        {
            int i, j, k;
            bool found;

            sPump[] tempPump;
            ArrayList iTempPump = null;
            tempPump = null;
            iTempPump = new ArrayList();
            tempPump = GetAllDetails();
            for (i = 0; i < tempPump.Length; i++)
            {
                found = false;
                for (j = 0; j < types.Length; j++)
                {
                    if (tempPump[i].type == types[j])
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                    continue;

                found = false;
                for (k = 0; k < speeds.Length; k++)
                    if (tempPump[i].speed == speeds[k])
                    {
                        found = true;
                        break;
                    }
                if (!found)
                    continue;

                // Stores the index rather than the pump, and the copy loop below resolves the
                // indices into the result array.
                iTempPump.Add(i);
            }

            sPump[] p = new sPump[iTempPump.Count];
            for (i = 0; i < iTempPump.Count; i++)
                p[i] = tempPump[(int)iTempPump[i]];
            return p;
        }

        public static sPump[] GetAllDetails()
        {
            int i = 0;
            SqlCeDataReader reader = null;
            sPump[] tempPump = null;
            string query = null;
            tempPump = null;
            int count;
            
            query = string.Format("SELECT COUNT(*) FROM pumps");
            count = SqlQuery.ExecuteInt(query);
            // The array is sized from COUNT(*) before the rows are read into it by position.
            tempPump = new sPump[count];
            i = 0;
            query = string.Format("SELECT * FROM pumps ORDER BY type, speed, model1, model2");
            reader = SqlQuery.ExecuteReader(query);
            while (reader.Read())
            {
                tempPump[i] = new sPump();
                tempPump[i].type = (string)reader["type"];
                tempPump[i].model1 = (int)reader["model1"];
                tempPump[i].model2 = (int)reader["model2"];
                tempPump[i].size1 = (int)reader["size1"];
                tempPump[i].size2 = (int)reader["size2"];
                tempPump[i].speed = (int)reader["speed"];
                tempPump[i].suffix = (string)reader["sufix"];
                tempPump[i].SqlReadCurves(reader);
                i++;
            }
            reader.Close();
            SqlQuery.Close();
            return tempPump;
        }

        /// <summary>
        /// The first five parameters are the row's current key, which goes in the WHERE clause,
        /// while pump carries the new values, so the key fields themselves can be changed.
        /// </summary>
        public static void Update(string type, int speed, int model1, int model2, string suffix, sPump pump)
        {
            object[] t;
            string query = null;

            // Runs before SqlUpdateCurves so that the curve SQL is built after ComputeCoeff has
            // acted on the pump.
            pump.ComputeCoeff();
            t = new object[] { Escape(pump.type), pump.model1, pump.model2, pump.size1, pump.size2, pump.speed, Escape(pump.suffix) };
            // The SET list ends with ", " because SqlUpdateCurves appends the remaining curve
            // assignments straight after it.
            query = string.Format("UPDATE pumps SET type=N'{0}', model1={1}, model2={2}, size1={3}, size2={4}, speed={5}, sufix=N'{6}', ", t);
            query += pump.SqlUpdateCurves();
            t = new object[] { Escape(type), speed, model1, model2, Escape(suffix) };
            query += string.Format(" WHERE type=N'{0}' AND speed={1} AND model1={2} AND model2={3} AND sufix=N'{4}'", t);
            SqlQuery.ExecuteNonQuery(query);
        }

        public static void Add(sPump pump)
        {
            object[] t;
            string query = null;
            
            t = new object[] { Escape(pump.type), pump.model1, pump.model2, pump.size1, pump.size2, pump.speed };
            query = string.Format("INSERT INTO pumps VALUES(N'{0}', {1}, {2}, {3}, {4}, {5}, ", t);
            // SqlInsertCurves must yield the curve values in CreateTable's column order, and the
            // suffix goes last to match the "sufix" column.
            query += pump.SqlInsertCurves() + string.Format(", N'{0}')", Escape(pump.suffix));
            SqlQuery.ExecuteNonQuery(query);
        }

        /// <summary>
        /// Matches on the full five-part key; any count above zero means the pump exists.
        /// </summary>
        public static bool IsAvailable(string type, int speed, int model1, int model2, string suffix)
        {
            object[] t = {Escape(type), speed, model1, model2, Escape(suffix)};
            bool found;
            string query = null;
            query = string.Format("SELECT COUNT(*) FROM pumps WHERE type=N'{0}' AND speed={1} AND model1={2} AND model2={3} AND sufix=N'{4}'", t);
            int count = SqlQuery.ExecuteInt(query);
            if (count > 0)
                found = true;
            else
                found = false;
            return found;
        }

        public static void Delete(string type, int speed, int model1, int model2, string suffix)
        {
            object[] t = { Escape(type), speed, model1, model2, Escape(suffix) };
            string query = null;
            query = string.Format("DELETE FROM pumps WHERE type=N'{0}' AND speed={1} AND model1={2} AND model2={3} AND sufix=N'{4}'", t);
            SqlQuery.ExecuteNonQuery(query);
        }

        /// <summary>
        /// Rebuilds the list of distinct model1 values for one type and speed while trying to keep
        /// the user's current text selected. For example, with text "20" and pumps of model1 10,
        /// 10, 20, the items become 10 and 20 and index 1 is selected.
        /// </summary>
        public static void FillComboBoxModel1(ComboBox combo, string type, int speed)
        {
            int i, j;
            sPump[] pump = null;
            int selectIndex;
            string tempText = null;
            pump = null;
            tempText = combo.Text;
            combo.Items.Clear();
            selectIndex = -1;
            pump = PumpDLL.Pumps.GetAllDetails(type, speed);
            for (i = 0; i < pump.Length; i++)
            {
                bool found = false;
                // A linear scan over the items already added removes duplicates, because several
                // pumps can share a model1.
                for (j = 0; j < combo.Items.Count; j++)
                    if ((string)combo.Items[j] == pump[i].model1.ToString())
                    {
                        found = true;
                        break;
                    }
                if (found)
                    continue;
                combo.Items.Add(pump[i].model1.ToString());
                if (pump[i].model1.ToString() == tempText)
                    selectIndex = combo.Items.Count - 1;
            }
            combo.SelectedIndex = selectIndex;
            // When the previous text is no longer offered, the text is cleared.
            if (selectIndex == -1)
                combo.Text = "";
            // When nothing was entered before, the first item becomes the default selection.
            if (tempText == "" && combo.Items.Count > 0)
                combo.SelectedIndex = 0;
        }

        /// <summary>
        /// Same rebuild as FillComboBoxModel1 but over model2 values; an empty type returns
        /// straight after clearing the items, so no query is run.
        /// </summary>
        public static void FillComboBoxModel2(ComboBox combo, string type, int speed)
        {
            int i, j;
            sPump[] pump = null;
            int selectIndex;
            string tempText = null;
            pump = null;
            tempText = combo.Text;
            combo.Items.Clear();

            if (type == "")
            {
                return;
            }
            
            selectIndex = -1;
            pump = PumpDLL.Pumps.GetAllDetails(type, speed);
            for (i = 0; i < pump.Length; i++)
            {
                bool found = false;
                for (j = 0; j < combo.Items.Count; j++)
                    if ((string)combo.Items[j] == pump[i].model2.ToString())
                    {
                        found = true;
                        break;
                    }
                if (found)
                    continue;
                combo.Items.Add(pump[i].model2.ToString());
                if (pump[i].model2.ToString() == tempText)
                    selectIndex = combo.Items.Count - 1;
            }
            combo.SelectedIndex = selectIndex;
            if (selectIndex == -1)
                combo.Text = "";
            if (tempText == "" && combo.Items.Count > 0)
                combo.SelectedIndex = 0;
        }

        /// <summary>
        /// Computes Density * 9.81 * Q * H / 3600 and divides it by the pump efficiency; the 3600
        /// converts Q from per hour to per second. For example, Q=36, H=10, Density=1000 and
        /// EffPump=0.5 give 981 / 0.5 = 1962.
        /// </summary>
        public static float GetPBHP(float Q /* sm3/hr */, 
            float H, float Density, float EffPump)
        {
            // Raises the efficiency to 1e-05 so that a zero or negative value cannot divide by
            // zero or flip the sign.
            if (EffPump < 1e-05f)
                EffPump = 1e-05f;
            float e;
            float d = (float)(Density * 9.81 * Q * H / 3600.0);
            e = (float)(d / EffPump);
            return e;
        }
    }
}
