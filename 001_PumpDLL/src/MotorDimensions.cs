/*
 * Keeps frame dimensions for motors in the MotorDimensions table, keyed by type, Frame and four
 * pole flags (Pole2, Pole4, Pole6, Pole8). The flags are int columns that this class writes as 1
 * or 0 and exposes as bools on sMotorDimensions. Every method that writes or matches flags
 * converts true to 1 and false to 0 before building the SQL text with string.Format, with text
 * values passed through SqlText. The boolean GetDetails, IsAvailable, Delete and Update match all
 * four flags exactly, while the rpm-based GetDetails accepts a row when the flag for that speed is
 * set. Methods that read through a reader close it and then close the shared SqlQuery connection.
 */
using System;
using System.Windows.Forms;
using System.Runtime;
using UtilityDLL;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.Globalization;

namespace PumpDLL
{
	public class MotorDimensions
	{
		/// <summary>
		/// Column order matters because Add inserts thirteen values by position in this order, with
		/// the pole flags as int columns.
		/// </summary>
		public static void CreateTable(string conString)
		{
			SqlTable motorDimTable = null;
			motorDimTable = new SqlTable(conString, "MotorDimensions");
			motorDimTable.AddColumn("type", "nvarchar(128)");
			motorDimTable.AddColumn("Frame", "nvarchar(128)");
			motorDimTable.AddColumn("Pole2", "int");
			motorDimTable.AddColumn("Pole4", "int");
			motorDimTable.AddColumn("Pole6", "int");
			motorDimTable.AddColumn("Pole8", "int");
			motorDimTable.AddColumn("FlangeSize", "nvarchar(128)");
			motorDimTable.AddColumn("a", "float");
			motorDimTable.AddColumn("b", "float");
			motorDimTable.AddColumn("f", "float");
			motorDimTable.AddColumn("k", "float");
			motorDimTable.AddColumn("p", "float");
			motorDimTable.AddColumn("PhiD", "float");
			motorDimTable.Create();
		}


		//	escapes a text value for use inside an SQL string literal
		private static string SqlText(string value)
		{
			// Doubles each single quote so a value stays inside its N'...' literal; null stays
			// null and string.Format writes it as an empty string.
			return value == null ? null : value.Replace("'", "''");
		}


		//	gets details of a specific motor based on the original values provided by the motor refrence table
		public static sMotorDimensions GetDetails(string type, string Frame, int rpm)
		{
			SqlCeDataReader reader = null;
			sMotorDimensions motorDimDetails = null;
			string SqlString = null;

			reader = null;
			motorDimDetails = new sMotorDimensions();

			// Only type and Frame are filtered in SQL; the speed check happens row by row below,
			// because which pole column applies depends on rpm.
			SqlString = string.Format("SELECT * FROM MotorDimensions WHERE type=N'{0}' AND Frame=N'{1}'", SqlText(type), SqlText(Frame));
			reader = SqlQuery.ExecuteReader(SqlString);
			while (reader.Read()) {
				// Speeds map to pole columns as 750 → Pole8, 960 → Pole6, 1450 → Pole4 and 2900 →
				// Pole2, and a row is skipped when that flag is not 1; e.g. rpm 1450 skips a row
				// with Pole4 = 0. Any other rpm fails all four tests, so every row for the type
				// and frame is accepted.
				if (rpm == 750 && ((int) reader["Pole8"]) != 1)
					continue;
				if (rpm == 960 && (int) reader["Pole6"] != 1)
					continue;
				if (rpm == 1450 && (int) reader["Pole4"] != 1)
					continue;
				if (rpm == 2900 && (int) reader["Pole2"] != 1)
					continue;
				else {
					motorDimDetails.type =  (string) reader["type"];
					motorDimDetails.Frame = (string) reader["Frame"];
					motorDimDetails.FlangeSize = (string) reader["FlangeSize"];
					// Float columns come back boxed as double, so each is unboxed to double before
					// narrowing to float; a NULL column would make the cast throw.
					motorDimDetails.a = (float) (double) reader["a"];
					motorDimDetails.b = (float) (double) reader["b"];
					motorDimDetails.f = (float) (double) reader["f"];
					motorDimDetails.k = (float) (double) reader["k"];
					motorDimDetails.p = (float) (double) reader["p"];
					motorDimDetails.PhiD = (float) (double) reader["PhiD"];
					// Flags are reset first and then set only where the stored value is exactly 1,
					// so any other stored number reads as false.
					motorDimDetails.Pole8 = false;
					motorDimDetails.Pole6 = false;
					motorDimDetails.Pole4 = false;
					motorDimDetails.Pole2 = false;
					if ((int) reader["Pole2"] == 1)
						motorDimDetails.Pole2 = true;
					if ((int) reader["Pole4"] == 1)
						motorDimDetails.Pole4 = true;
					if ((int) reader["Pole6"] == 1)
						motorDimDetails.Pole6 = true;
					if ((int) reader["Pole8"] == 1)
						motorDimDetails.Pole8 = true;
				}
			}
			reader.Close();
			SqlQuery.Close();
			return motorDimDetails;
		}


		//	gets details of a specific motor based on the original values provided by the motor refrence table
		public static sMotorDimensions GetDetails(string type, string Frame, bool Pole2, bool Pole4, bool Pole6, bool Pole8)
		{
			sMotorDimensions motorDimDetails = null;
			SqlCeDataReader reader;
			object[] param = new object[6];
			int pole2temp, pole4temp, pole6temp, pole8temp;
			string SqlString = null;

			reader = null;
			// Each bool becomes 1 or 0 to match the int pole columns, and all four are compared
			// for equality, so asking for Pole2 alone will not find a row flagged for both Pole2
			// and Pole4.
			pole2temp = pole4temp = pole6temp = pole8temp = 0;
			if (Pole2)
				pole2temp = 1;
			if (Pole4)
				pole4temp = 1;
			if (Pole6)
				pole6temp = 1;
			if (Pole8)
				pole8temp = 1;
			motorDimDetails = new sMotorDimensions();
			param[0] = SqlText(type);
			param[1] = SqlText(Frame);
			param[2] = pole2temp;
			param[3] = pole4temp;
			param[4] = pole6temp;
			param[5] = pole8temp;
			SqlString = string.Format("SELECT * FROM MotorDimensions WHERE type=N'{0}' AND Frame=N'{1}' AND Pole2={2} AND Pole4={3} AND Pole6={4} AND Pole8={5}", param);
			reader = SqlQuery.ExecuteReader(SqlString);
			// If several rows share the key, the last one read is returned; if none, the
			// default-constructed object comes back.
			while (reader.Read()) {
				motorDimDetails.type =  (string) reader["type"];
				motorDimDetails.Frame = (string) reader["Frame"];
				motorDimDetails.FlangeSize = (string) reader["FlangeSize"];
				motorDimDetails.a = (float) (double) reader["a"];
				motorDimDetails.b = (float) (double) reader["b"];
				motorDimDetails.f = (float) (double) reader["f"];
				motorDimDetails.k = (float) (double) reader["k"];
				motorDimDetails.p = (float) (double) reader["p"];
				motorDimDetails.PhiD = (float) (double) reader["PhiD"];
				motorDimDetails.Pole8 = false;
				motorDimDetails.Pole6 = false;
				motorDimDetails.Pole4 = false;
				motorDimDetails.Pole2 = false;
				if ((int) reader["Pole2"] == 1)
					motorDimDetails.Pole2 = true;
				if ((int) reader["Pole4"] == 1)
					motorDimDetails.Pole4 = true;
				if ((int) reader["Pole6"] == 1)
					motorDimDetails.Pole6 = true;
				if ((int) reader["Pole8"] == 1)
					motorDimDetails.Pole8 = true;
			}
			reader.Close();
			SqlQuery.Close();
			return motorDimDetails;
		}


		//	gets details of all motors of the original values provided by the motor refrence table
		public static sMotorDimensions[] GetAllDetails()
		{
			int MotorCounter;
			sMotorDimensions[] alldetails = null;
			SqlCeDataReader reader = null;
			string SqlString = null;
			int count;

			alldetails = null;
			reader = null;

			// The count sizes the array before the second query fills it; there is no ORDER BY, so
			// element order is whatever the reader returns, and an empty table yields a
			// zero-length array.
			SqlString = "SELECT COUNT(*) FROM MotorDimensions";
			count = SqlQuery.ExecuteInt(SqlString);
			alldetails = new sMotorDimensions[count];

			MotorCounter = 0;
			SqlString = string.Format("SELECT * FROM MotorDimensions");
			reader = SqlQuery.ExecuteReader(SqlString);
			while (reader.Read()) {
				alldetails[MotorCounter] = new sMotorDimensions();
				alldetails[MotorCounter].type = (string) reader["type"];
				alldetails[MotorCounter].Frame = (string) reader["Frame"];
				alldetails[MotorCounter].FlangeSize = (string) reader["FlangeSize"];
				alldetails[MotorCounter].a = (float) (double) reader["a"];
				alldetails[MotorCounter].b = (float) (double) reader["b"];
				alldetails[MotorCounter].f = (float) (double) reader["f"];
				alldetails[MotorCounter].k = (float) (double) reader["k"];
				alldetails[MotorCounter].p = (float) (double) reader["p"];
				alldetails[MotorCounter].PhiD = (float) (double) reader["PhiD"];
				alldetails[MotorCounter].Pole8 = false;
				alldetails[MotorCounter].Pole6 = false;
				alldetails[MotorCounter].Pole4 = false;
				alldetails[MotorCounter].Pole2 = false;
				if ((int) reader["Pole2"] == 1)
					alldetails[MotorCounter].Pole2 = true;
				if ((int) reader["Pole4"] == 1)
					alldetails[MotorCounter].Pole4 = true;
				if ((int) reader["Pole6"] == 1)
					alldetails[MotorCounter].Pole6 = true;
				if ((int) reader["Pole8"] == 1)
					alldetails[MotorCounter].Pole8 = true;
				MotorCounter++;
			}
			reader.Close();
			SqlQuery.Close();
			return alldetails;
		}


		/// <summary>
		/// Uses the same exact-match key as the boolean GetDetails, so true means at least one row
		/// has precisely this combination of type, frame and flags.
		/// </summary>
		public static bool IsAvailable(string type, string Frame, bool Pole2, bool Pole4, bool Pole6, bool Pole8)
		{
			object[] param;
			int pole2temp, pole4temp, pole6temp, pole8temp;
			bool result;
			
			pole2temp = pole4temp = pole6temp = pole8temp = 0;
			
			if (Pole2)
				pole2temp = 1;
			if (Pole4)
				pole4temp = 1;
			if (Pole6)
				pole6temp = 1;
			if (Pole8)
				pole8temp = 1;
			
			param = new object[6];
			param[0] = SqlText(type);
			param[1] = SqlText(Frame);
			param[2] = pole2temp;
			param[3] = pole4temp;
			param[4] = pole6temp;
			param[5] = pole8temp;
			string SqlString = null;
			SqlString = string.Format("SELECT COUNT(*) FROM MotorDimensions WHERE type=N'{0}' AND Frame=N'{1}' AND Pole2={2} AND Pole4={3} AND Pole6={4} AND Pole8={5}", param);
			int count = SqlQuery.ExecuteInt(SqlString);
			if (count > 0)
				result = true;
			else result = false;
			return result;
		}


		public static void Add(sMotorDimensions motorDim)
		{
			object[] param;
			int pole2temp, pole4temp, pole6temp, pole8temp;
			string SqlString = null;

			pole2temp = pole4temp = pole6temp = pole8temp = 0;
			
			if (motorDim.Pole2)
				pole2temp = 1;
			if (motorDim.Pole4)
				pole4temp = 1;
			if (motorDim.Pole6)
				pole6temp = 1;
			if (motorDim.Pole8)
				pole8temp = 1;
			
			// Values follow CreateTable's column order, with FlangeSize as the seventh and only
			// other text value; the invariant culture writes the dimensions a to PhiD with a
			// period as decimal separator.
			param = new object[13]{SqlText(motorDim.type), SqlText(motorDim.Frame), pole2temp, pole4temp, pole6temp, pole8temp, SqlText(motorDim.FlangeSize), motorDim.a, motorDim.b, motorDim.f, motorDim.k, motorDim.p, motorDim.PhiD};
			SqlString = string.Format(CultureInfo.InvariantCulture, "INSERT INTO MotorDimensions VALUES(N'{0}', N'{1}', {2}, {3}, {4}, {5}, N'{6}', {7}, {8}, {9}, {10}, {11}, {12})", param);
			SqlQuery.ExecuteNonQuery(SqlString);
		}


		/// <summary>
		/// Removes every frame of the given type regardless of its pole flags.
		/// </summary>
		public static void DeleteAll(string type)
		{
			string SqlString = null;
			SqlString = string.Format("DELETE FROM MotorDimensions WHERE type=N'{0}'", SqlText(type));
			SqlQuery.ExecuteNonQuery(SqlString);
		}


		public static void DeleteAll()
		{
			string SqlString = null;
			SqlString = string.Format("DELETE FROM MotorDimensions");
			SqlQuery.ExecuteNonQuery(SqlString);
		}


		/// <summary>
		/// Deletes only rows whose four flags equal the given combination, and every such row if
		/// the key is duplicated.
		/// </summary>
		public static void Delete(string type, string Frame, bool Pole2, bool Pole4, bool Pole6, bool Pole8)
		{
			object[] param;
			int pole2temp, pole4temp, pole6temp, pole8temp;
			string SqlString = null;
			
			pole2temp = pole4temp = pole6temp = pole8temp = 0;
			
			if (Pole2)
				pole2temp = 1;
			if (Pole4)
				pole4temp = 1;
			if (Pole6)
				pole6temp = 1;
			if (Pole8)
				pole8temp = 1;
			
			param = new object[6];
			param[0] = SqlText(type);
			param[1] = SqlText(Frame);
			param[2] = pole2temp;
			param[3] = pole4temp;
			param[4] = pole6temp;
			param[5] = pole8temp;
			SqlString = string.Format("DELETE FROM MotorDimensions WHERE type=N'{0}' AND Frame=N'{1}' AND Pole2={2} AND Pole4={3} AND Pole6={4} AND Pole8={5}", param);
			SqlQuery.ExecuteNonQuery(SqlString);
		}


		//	update an record in the motor dimenstion table
		public static void Update(string type, string Frame, bool Pole2, bool Pole4, bool Pole6, bool Pole8,
		                           sMotorDimensions motorDim)
		{
			// Two sets of 1/0 flags are built: the old ones from the bool arguments locate the row
			// (indices 13 to 18, with type and Frame), and the new ones from motorDim are written
			// (indices 2 to 5), so a row can change its own key.
			object[] param;
			int pole2tempold, pole4tempold, pole6tempold, pole8tempold;
			int pole2tempnew, pole4tempnew, pole6tempnew, pole8tempnew;
			
			pole2tempold = pole4tempold = pole6tempold = pole8tempold = 0;
			
			if (Pole2)
				pole2tempold = 1;
			if (Pole4)
				pole4tempold = 1;
			if (Pole6)
				pole6tempold = 1;
			if (Pole8)
				pole8tempold = 1;
			
			pole2tempnew = pole4tempnew = pole6tempnew = pole8tempnew = 0;
			
			if (motorDim.Pole2)
				pole2tempnew = 1;
			if (motorDim.Pole4)
				pole4tempnew = 1;
			if (motorDim.Pole6)
				pole6tempnew = 1;
			if (motorDim.Pole8)
				pole8tempnew = 1;
			
			param = new object[19]{SqlText(motorDim.type), SqlText(motorDim.Frame), pole2tempnew, pole4tempnew, pole6tempnew, pole8tempnew, SqlText(motorDim.FlangeSize), motorDim.a, motorDim.b,
			                       motorDim.f, motorDim.k, motorDim.p, motorDim.PhiD, SqlText(type), SqlText(Frame), pole2tempold, pole4tempold, pole6tempold, pole8tempold};

			string SqlString = null;
			SqlString = string.Format(CultureInfo.InvariantCulture, "UPDATE MotorDimensions SET type=N'{0}', Frame=N'{1}', Pole2={2}, Pole4={3}, Pole6={4}, Pole8={5}, FlangeSize=N'{6}', a={7}, b={8}, f={9}, k={10}, p={11}, PhiD={12} WHERE type=N'{13}' AND Frame=N'{14}' AND Pole2={15} AND Pole4={16} AND Pole6={17} AND Pole8={18}",
			                          param);
			SqlQuery.ExecuteNonQuery(SqlString);
		}


		/// <summary>
		/// Adds a placeholder row with the given type and the literal Frame "#Frame"; every other
		/// value, pole flags included, comes from a freshly constructed sMotorDimensions.
		/// </summary>
		public static void NewMotorDimension(string type)
		{
			sMotorDimensions newmotordimension = null;
			newmotordimension = new sMotorDimensions();
			newmotordimension.type = type;
			newmotordimension.Frame = "#Frame";
			Add(newmotordimension);
		}
	}
}
