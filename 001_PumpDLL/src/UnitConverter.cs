/*
 * Supplies the fixed speed and unit choices for combo boxes, keeps the user's default units in a
 * text file, and converts values between those units and the base units used in calculation.
 * Conversion.Convert turns a value entered in a given unit into the base unit, and BackConvert
 * turns a base value back for display. DefaultUnits stores one unit name per line, in a fixed
 * order that loading and saving share.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace PumpDLL
{
    public class Speeds
    {
        public static void FillComboBox(ComboBox combo)
        {
            combo.Items.Clear();
            int[] speed = null;
            speed = GetSpeeds();
            for (int i = 0; i < speed.Length; i++)
            {
                combo.Items.Add(speed[i].ToString());
            }

        }
        /// <summary>
        /// The speeds offered are fixed at 960, 1450 and 2900 rpm, and each call returns a new
        /// array.
        /// </summary>
        public static int[] GetSpeeds()
        {
            int[] speeds = null;
            speeds = new int[3];
            speeds[0] = 960;
            speeds[1] = 1450;
            speeds[2] = 2900;
            return (speeds);
        }
    }
    public class Units
    {
        public static void FillComboBox(ComboBox combo, UnitType unitType)
        {
            combo.Items.Clear();
            string[] s = null;
            s = GetUnits(unitType);
            for (int i = 0; i < s.Length; i++)
            {
                combo.Items.Add(s[i]);
            }
            // Selects the first unit. For every type listed in GetUnits, that first unit is one
            // Conversion returns unchanged.
            if (combo.Items.Count > 0)
                combo.SelectedIndex = 0;
        }
        public static string[] GetUnits(UnitType unitType)
        {
            if (unitType == UnitType.FlowRate)
            {
                string[] flowRateUnits = new string[4] { "m3/h", "lit/s", "lit/min", "USgpm" };
                return flowRateUnits;
            }
            else if (unitType == UnitType.Head)
            {
                string[] headUnits = new string[2] { "m", "ft" };
                return headUnits;
            }
            else if (unitType == UnitType.Speed)
            {
                string[] speedUnits = new string[1] { "rpm" };
                return speedUnits;
            }
            else if (unitType == UnitType.Temperature)
            {
                string[] temperatureUnits = new string[2] { "C", "F" };
                return temperatureUnits;
            }
            else if (unitType == UnitType.Density)
            {
                string[] densityUnits = new string[1] { "kg/m3" };
                return densityUnits;
            }
            else if (unitType == UnitType.Viscosity)
            {
                string[] viscosityUnits = new string[3] { "cp", "cSt", "m2/s" };
                return viscosityUnits;
            }
            else if (unitType == UnitType.Pressure)
            {
                string[] pressureUnits = new string[4] { "bara", "barg", "psia", "psig" };
                return pressureUnits;
            }
            // Any unit type not listed above gives null rather than an empty array.
            return null;
        }

    }
    public class DefaultUnits
    {
        public static string Length;
        public static string FlowRate;
        public static string Power;
        public static string Temperature;
        public static string Density;
        public static string Viscosity;
        public static string Pressure;

        /// <summary>
        /// Reads seven lines in the same order SaveDefaultUnits writes them. A file with fewer
        /// lines leaves the remaining fields null rather than failing.
        /// </summary>
        public static void LoadDefaultUnits(string fileName)
        {
            StreamReader reader = null;
            try
            {
                reader = new StreamReader(fileName, UTF8Encoding.UTF8);
                Length = reader.ReadLine();
                FlowRate = reader.ReadLine();
                Power = reader.ReadLine();
                Temperature = reader.ReadLine();
                Density = reader.ReadLine();
                Viscosity = reader.ReadLine();
                Pressure = reader.ReadLine();
                reader.Close();
            }
            catch (Exception)
            {
                // On any failure, the defaults from Reset are written to the same file and then
                // loaded from it by calling this method again.
                Reset();
                SaveDefaultUnits(fileName);
                LoadDefaultUnits(fileName);
            }
        }
        public static void SaveDefaultUnits(string fileName)
        {
            StreamWriter writer = null;
            writer = new StreamWriter(fileName, false, UTF8Encoding.UTF8);
            writer.WriteLine(Length);
            writer.WriteLine(FlowRate);
            writer.WriteLine(Power);
            writer.WriteLine(Temperature);
            writer.WriteLine(Density);
            writer.WriteLine(Viscosity);
            writer.WriteLine(Pressure);
            writer.Close();
        }
        public static void Reset()
        {
            // Every default here is a unit Convert returns unchanged, so values entered in the
            // defaults start out in base units.
            Length = "m";
            FlowRate = "m3/h";
            Power = "kw";
            Temperature = "C";
            Density = "kg/m3";
            Viscosity = "cp";
            Pressure = "bara";
        }
    }

    public class Conversion
    {
        /// <summary>
        /// Converts a value entered in the named unit into the base unit: m for head and length,
        /// m3/h for flow, C, kw and bara. Examples: 100 USgpm gives 22.7 m3/h, 212 F gives 100 C,
        /// and 14.7 psig gives 2 bara. Unit names are compared exactly, so an unknown or
        /// differently cased name returns the value unchanged.
        /// </summary>
        public static float Convert(float value, string unit)
        {
            if (unit == "ft")
                return (float)(value / 3.28f);
            else if (unit == "lit/s")
                return (float)(value * 3.6f);
            else if (unit == "lit/min")
                return (float)(value * 0.06f);
            else if (unit == "USgpm")
                return (float)(value * 0.227f);
            else if (unit == "F")
                return (float)((value - 32) / 1.8f); // (Fahrenheit − 32) / 1.8 = Celsius
            else if (unit == "hp")
                return (float)(value * 0.75f);
            else if (unit == "mm")
                return (float)(value / 1000);
            else if (unit == "barg")
                return (float)(value + 1);
            else if (unit == "psia")
                return (float)(value / 14.7f);
            else if (unit == "psig")
                return (float)(value / 14.7f + 1f);
            else//m3/h, C, rpm, m, kg/m3, cp, kw
                return (value);
        }
        /// <summary>
        /// Inverse of Convert, going from the base unit to the named unit, so converting a value
        /// and then back-converting it returns the same value apart from float rounding. Examples:
        /// 22.7 m3/h gives 100 USgpm, and 2 bara gives 14.7 psig.
        /// </summary>
        public static float BackConvert(float value, string unit)
        {
            if (unit == "ft")
                return (float)(value * 3.28f);
            else if (unit == "lit/s")
                return (float)(value / 3.6f);
            else if (unit == "lit/min")
                return (float)(value / 0.06f);
            else if (unit == "USgpm")
                return (float)(value / 0.227f);
            else if (unit == "F")
                return  (float)(value * 1.8f  + 32); // (Fahrenheit − 32) / 1.8 = Celsius
            else if (unit == "hp")
                return (float)(value / 0.75f);
            else if (unit == "mm")
                return (float)(value * 1000);
            else if (unit == "barg")
                return (float)(value - 1);
            else if (unit == "psia")
                return (float)(value * 14.7f);
            else if (unit == "psig")
                return (float)((value - 1) * 14.7f);
            else//m3/h, C, rpm, m, kg/m3, cp, kw
                return (value);
        }
    }
}
