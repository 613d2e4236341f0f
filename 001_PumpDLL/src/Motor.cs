/*
 * Keeps a catalogue of motors in the Motors table of a SQL Server Compact database and picks a
 * motor for a pump duty. Each statement is built as text with string.Format and run through the
 * SqlQuery helper. Text values pass through SqlText, and every statement that carries a float
 * value uses the invariant culture. GetDetails, IsAvailable, Delete and Update identify rows by
 * type, Speed, Frame and KW. GetMotorSpec turns a hydraulic duty into shaft, motor and electrical
 * figures, and SelectMotor and SetPowerOptions then look up table rows whose KW covers a required
 * power after dividing it by 1000.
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
	public class Motor
	{
		/// <summary>
		/// Column order here is what Add relies on, because its INSERT names no columns and
		/// supplies eleven values by position; adding, removing or reordering a column means
		/// changing Add's parameter array to match.
		/// </summary>
		public static void CreateTable(string conString)
		{
			SqlTable motorTable = null;
			motorTable = new SqlTable(conString, "Motors");
			motorTable.AddColumn("type", "nvarchar(128)");
			motorTable.AddColumn("Frame", "nvarchar(128)");
			motorTable.AddColumn("rpm", "int");
			motorTable.AddColumn("KW", "float");
			motorTable.AddColumn("hp", "float");
			motorTable.AddColumn("Speed", "int");
			motorTable.AddColumn("Etta", "float");
			motorTable.AddColumn("CosPhi", "float");
			motorTable.AddColumn("_IN", "float");
			motorTable.AddColumn("IS_IN", "float");
			motorTable.AddColumn("Mass", "float");
			motorTable.Create();
		}


		//	escapes a text value for use inside an SQL string literal
		private static string SqlText(string value)
		{
			// Each single quote is doubled, so A'B is written as A''B and stays inside the N'...'
			// literal; a null stays null, and string.Format writes it as an empty string, so the
			// statement then compares against N''.
			return value == null ? null : value.Replace("'", "''");
		}


		//	gets details of a specific motor based on the original values provided by the motor table
		public static sMotor GetDetails(string type, int speed, string Frame, float KW)
		{
			SqlCeDataReader reader = null;
			sMotor motorDetails = null;
			string SqlString = null;

			reader = null;
			motorDetails = new sMotor();

			// The invariant culture writes KW with a period as decimal separator (7.5, not 7,5),
			// so the SQL parses under any regional setting; KW is matched by exact equality.
			SqlString = string.Format(CultureInfo.InvariantCulture, "SELECT * FROM Motors WHERE type=N'{0}' AND speed={1} AND Frame=N'{2}' AND KW={3}", SqlText(type), speed, SqlText(Frame), KW);
			reader = SqlQuery.ExecuteReader(SqlString);
			// With no matching row the fresh sMotor is returned unchanged rather than null; with
			// several matches each overwrites the previous one and the last row read is returned.
			while (reader.Read()) {
				// Float columns come back boxed as double, and unboxing must name the exact type,
				// so each value is unboxed to double and then narrowed to float; a NULL column
				// arrives as DBNull and makes the cast throw.
				motorDetails.CosPhi = (float) (double) reader["CosPhi"];
				motorDetails.Etta = (float) (double) reader["Etta"];
				motorDetails.Frame = (string) reader["Frame"];
				motorDetails.hp = (float) (double) reader["hp"];
				motorDetails.IN = (float) (double) reader["_IN"];
				motorDetails.IS_IN = (float) (double) reader["IS_IN"];
				motorDetails.KW = (float) (double) reader["KW"];
				motorDetails.Mass = (float) (double) reader["Mass"];
				motorDetails.rpm = (int) reader["rpm"];
				motorDetails.Speed = (int) reader["Speed"];
				motorDetails.type = (string) reader["type"];
			}
			// Both the reader and the shared SqlQuery connection are closed once the loop ends,
			// before the result is returned.
			reader.Close();
			SqlQuery.Close();
			return motorDetails;
		}


		//	gets details of all motors of the original values provided by the motor table
		public static sMotor[] GetAllDetails()
		{
			int MotorCounter;
			SqlCeDataReader reader = null;
			sMotor[] alldetails = null;
			string SqlString = null;
			int count;

			alldetails = null;
			reader = null;

			// The row count is read first to size the array, and the second query then fills it in
			// ascending KW order; an empty table yields a zero-length array.
			SqlString = "SELECT COUNT(*) FROM Motors";
			count = SqlQuery.ExecuteInt(SqlString);
			alldetails = new sMotor[count];

			MotorCounter = 0;
			SqlString = string.Format("SELECT * FROM Motors ORDER BY KW");
			reader = SqlQuery.ExecuteReader(SqlString);
			while (reader.Read()) {
				alldetails[MotorCounter] = new sMotor();
				alldetails[MotorCounter].CosPhi = (float) (double) reader["CosPhi"];
				alldetails[MotorCounter].Etta = (float) (double) reader["Etta"];
				alldetails[MotorCounter].Frame = (string) reader["Frame"];
				alldetails[MotorCounter].hp = (float) (double) reader["hp"];
				alldetails[MotorCounter].IN = (float) (double) reader["_IN"];
				alldetails[MotorCounter].IS_IN = (float) (double) reader["IS_IN"];
				alldetails[MotorCounter].KW = (float) (double) reader["KW"];
				alldetails[MotorCounter].Mass = (float) (double) reader["Mass"];
				alldetails[MotorCounter].rpm = (int) reader["rpm"];
				alldetails[MotorCounter].Speed = (int) reader["Speed"];
				alldetails[MotorCounter].type = (string) reader["type"];
				MotorCounter++;
			}
			reader.Close();
			SqlQuery.Close();
			return alldetails;
		}


		/// <summary>
		/// Counts rows with the same four key values that GetDetails, Delete and Update use; any
		/// count above zero, duplicates included, gives true.
		/// </summary>
		public static bool IsAvailable(string type, int speed, string Frame, float KW)
		{
			object[] param = new object[4]{SqlText(type), speed, SqlText(Frame), KW};
			bool result;

			string SqlString = null;
			SqlString = string.Format(CultureInfo.InvariantCulture, "SELECT COUNT(*) FROM Motors WHERE type=N'{0}' AND Speed={1} AND Frame=N'{2}' AND KW={3}", param);
			int count = SqlQuery.ExecuteInt(SqlString);
			if (count > 0)
				result = true;
			else
				result = false;
			return result;
		}


		public static void Add(sMotor motor)
		{
			// Values are listed in CreateTable's column order (type, Frame, rpm, KW, hp, Speed,
			// Etta, CosPhi, _IN, IS_IN, Mass), because the INSERT has no column list.
			object[] param = new object[11]{SqlText(motor.type), SqlText(motor.Frame), motor.rpm, motor.KW, motor.hp, motor.Speed, motor.Etta, motor.CosPhi, motor.IN, motor.IS_IN, motor.Mass};
			string SqlString = null;

			SqlString = string.Format(CultureInfo.InvariantCulture, "INSERT INTO Motors VALUES(N'{0}', N'{1}', {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10})", param);
			SqlQuery.ExecuteNonQuery(SqlString);
		}


		/// <summary>
		/// Removes every row of the given type whose rpm column matches, whatever its Speed, Frame
		/// or KW; the filter is on rpm, not on the Speed column that the other methods use as a
		/// key.
		/// </summary>
		public static void DeleteAll(string type, int rpm)
		{
			string SqlString = null;

			SqlString = string.Format("DELETE FROM Motors WHERE type=N'{0}' AND rpm={1}", SqlText(type), rpm);
			SqlQuery.ExecuteNonQuery(SqlString);
		}


		public static void DeleteAll()
		{
			string SqlString = null;

			SqlString = string.Format("DELETE FROM Motors");
			SqlQuery.ExecuteNonQuery(SqlString);
		}


		/// <summary>
		/// Deletes every row matching the four-value key, so duplicates all go at once.
		/// </summary>
		public static void Delete(string type, int speed, string Frame, float KW)
		{
			object[] param = new object[4]{SqlText(type), speed, SqlText(Frame), KW};
			string SqlString = null;

			SqlString = string.Format(CultureInfo.InvariantCulture, "DELETE FROM Motors WHERE type=N'{0}' AND Speed={1} AND Frame=N'{2}' AND KW={3}", param);
			SqlQuery.ExecuteNonQuery(SqlString);
		}


		//	update an record in the motor table
		public static void Update(string type, int speed, string Frame, float KW, sMotor motor)
		{
			// Indices 0 to 10 carry the new values from motor and 11 to 14 the old key, so the key
			// fields themselves can change; every row matching the old key receives the same new
			// values.
			object[] param = new object[15]{SqlText(motor.Frame), SqlText(motor.type), motor.rpm, motor.KW, motor.hp, motor.Speed, motor.Etta, motor.CosPhi, motor.IN, motor.IS_IN, motor.Mass,
			                                SqlText(type), speed, SqlText(Frame), KW};
			string SqlString = null;

			SqlString = string.Format(CultureInfo.InvariantCulture, "UPDATE Motors SET Frame=N'{0}', type=N'{1}', rpm={2}, KW={3}, hp={4}, Speed={5}, Etta={6}, CosPhi={7}, _IN={8}, IS_IN={9}, Mass={10} WHERE type=N'{11}' AND Speed={12} AND Frame=N'{13}' AND KW={14}", param);
			SqlQuery.ExecuteNonQuery(SqlString);
		}


		/// <summary>
		/// Inserts a placeholder row holding the given type and rpm and the literal Frame "#Frame";
		/// the remaining values are whatever a new sMotor holds.
		/// </summary>
		public static void NewMotor(string type, int rpm)
		{
			sMotor newmotor = null;
			newmotor = new sMotor();
			newmotor.type = type;
			newmotor.rpm = rpm;
			newmotor.Frame = "#Frame";
			Add(newmotor);
		}


		//	returns the motor specification by using flow rate, head, voltage, density, pump eff, motor eff, cos phi, power factor as input
		public static sMotorSpec GetMotorSpec(float Q, float H, float V, float density, float EffPump, float EffMotor, float cos_phi)
		{
			sMotorSpec specs = null;

			float EffGearbox;

			// Gearbox efficiency is fixed at 0.97 and sits between the pump's brake power and the
			// motor output, so it lowers both Pout and EffTotal.
			EffGearbox = 0.97f;

			specs = new sMotorSpec();
			// Example: density 1000, Q 36, H 50 gives PH = 1000 × 9.81 × 36 × 50 / 3600 = 4905;
			// with EffPump 0.7, PBHP = 7007.1, Pout = 7007.1 / 0.97 = 7223.9, and with EffMotor
			// 0.9, Pin = 8026.5.
			specs.PH = (float) (density * 9.81 * Q * H / 3600);
			specs.PBHP = (float) (specs.PH / EffPump);
			specs.Pout = (float) (specs.PBHP / EffGearbox);
			specs.Pin = (float) (specs.Pout / EffMotor);
			// Three-phase current from Pin = √3 · V · I · cos φ: continuing the example with V 400
			// and cos_phi 0.85, AbsorbedCurrent = 8026.5 / (1.732 × 400 × 0.85) ≈ 13.6, and
			// EffTotal = 0.7 × 0.97 × 0.9 ≈ 0.611. A zero efficiency, voltage or cos_phi yields
			// infinity or NaN, not an exception.
			specs.AbsorbedCurrent = (float) (specs.Pin / (Math.Sqrt(3) * V * cos_phi));
			specs.EffTotal = (float) (EffPump * EffGearbox * EffMotor);
			return specs;
		}


		//	returns the selected motor by using motor type, speed and PBHP as input
		public static sMotor SelectMotor(string type, int speed, float PNmin)
		{
			SqlCeDataReader reader;
			sMotor selectedMotor = null;
			string SqlString = null;
			object result = null;
			float KW;

			selectedMotor =  null;
			reader =  null;

			// These lines map the area classification labels onto the type names stored in the
			// table.
			if (type == "EExd, EExde II T4")
				type = "EExd EExde II";
			if (type == "EExe II T3")
				type = "EExe II";
			if (type == "EExnA II T3")
				type = "EExnA II";
			if (type == "EExd II T4")
				type = "EExd EExde II";
			if (type == "EExde II T4")
				type = "EExd EExde II";
			
			// PNmin is divided by 1000 to compare with the KW column, and Min(KW) picks the
			// smallest rating at or above it; e.g. PNmin 7007 becomes 7.007, and among rows rated
			// 5.5, 7.5 and 11 the query returns 7.5. The filter uses the rpm column.
			SqlString = string.Format(CultureInfo.InvariantCulture, "SELECT Min(KW) FROM Motors WHERE type=N'{0}' AND rpm={1} AND KW>={2}", SqlText(type), speed, PNmin / 1000);
			result = SqlQuery.ExecuteObject(SqlString);
			// With no qualifying row MIN returns NULL, which arrives as DBNull.Value, and the
			// method returns null rather than an empty sMotor as GetDetails does.
			if (result == System.DBNull.Value)
				selectedMotor = null;
			else {
				KW = (float) (double) result;
				selectedMotor = new sMotor();
				// The full row is fetched again by the chosen KW; if several frames share that
				// rating, the last one read is returned.
				SqlString = string.Format(CultureInfo.InvariantCulture, "SELECT * FROM Motors WHERE type=N'{0}' AND rpm={1} AND KW={2}", SqlText(type), speed, KW);
				reader = SqlQuery.ExecuteReader(SqlString);
				while (reader.Read()) {
					selectedMotor.CosPhi = (float) (double) reader["CosPhi"];
					selectedMotor.Etta = (float) (double) reader["Etta"];
					selectedMotor.Frame = (string) reader["Frame"];
					selectedMotor.hp = (float) (double) reader["hp"];
					selectedMotor.IN = (float) (double) reader["_IN"];
					selectedMotor.IS_IN = (float) (double) reader["IS_IN"];
					selectedMotor.KW = (float) (double) reader["KW"];
					selectedMotor.Mass = (float) (double) reader["Mass"];
					selectedMotor.rpm = (int) reader["rpm"];
					selectedMotor.Speed = (int) reader["Speed"];
					selectedMotor.type = (string) reader["type"];
				}
				reader.Close();
				SqlQuery.Close();
			}
			return selectedMotor;
		}


		/// <summary>
		/// Refills comboBox with every rating at or above PBHP / 1000 for the given speed, each
		/// converted back from the stored value with Conversion.BackConvert and suffixed with
		/// DefaultUnits.Power; neither query has ORDER BY, so items appear in the order rows are
		/// read.
		/// </summary>
		public static void SetPowerOptions(ComboBox comboBox, string AreaClassification, int Speed, float PBHP)
		{
			string type;
			SqlCeDataReader reader;
			SqlCeDataReader reader2;
			string SqlString = null;
			
			reader2 = null;
			type = null;
			SqlString = null;
			reader =  null;
			
			comboBox.Items.Clear();
			
			if (AreaClassification == "Safe Area") {
				
				// "Safe Area" reads the separate MotorSafeArea table, filtered only by rpm and KW,
				// with no type column involved.
				SqlString = string.Format(CultureInfo.InvariantCulture, "SELECT KW FROM MotorSafeArea WHERE rpm={0} AND KW>={1}", Speed, PBHP / 1000);
				reader2 = SqlQuery.ExecuteReader(SqlString);
				while (reader2.Read()) {
					comboBox.Items.Add(Maths.FormatedString(Conversion.BackConvert(((float) (double) reader2["KW"]), DefaultUnits.Power), 2) + " " + DefaultUnits.Power);
				}
				reader2.Close();
				SqlQuery.Close();
			}
			else {
				type = AreaClassification;
				
				// Same label-to-type mapping as in SelectMotor; changing one without the other
				// would make the offered list and the selection look up different types.
				if (type == "EExd, EExde II T4")
					type = "EExd EExde II";
				if (type == "EExe II T3")
					type = "EExe II";
				if (type == "EExnA II T3")
					type = "EExnA II";
				if (type == "EExd II T4")
					type = "EExd EExde II";
				if (type == "EExde II T4")
					type = "EExd EExde II";
				
				SqlString = string.Format(CultureInfo.InvariantCulture, "SELECT KW FROM Motors WHERE type=N'{0}' AND rpm={1} AND KW>={2}", SqlText(type), Speed, PBHP / 1000);
				reader = SqlQuery.ExecuteReader(SqlString);
				while (reader.Read()) {
					comboBox.Items.Add(Maths.FormatedString(Conversion.BackConvert(((float) (double) reader["KW"]), DefaultUnits.Power), 2) + " " + DefaultUnits.Power);
				}
				reader.Close();
				SqlQuery.Close();
			}
		}
	}
}
