/*
 * Creates and locates the SQL Server Compact database file that holds the pump catalogue.
 * CreateNewDataBase makes an empty file through SqlCeEngine and then has each table class build
 * its own table using the same connection string. LoadDataBase only checks that a file exists; if
 * it does not, it warns the user and records the name through Settings. GetConString builds the
 * connection string from the static file name, which Init clears.
 */
using System.IO;
using System.Windows.Forms;

namespace PumpDLL
{
    public class DataBase
    {
        /// <summary>
        /// Path read by GetConString. In the code shown, only Init assigns it, because LoadDataBase
        /// and CreateNewDataBase each take their own parameter of the same name.
        /// </summary>
        static string fileName;

        /// <summary>
        /// Runs each table class's CreateTable against the given connection, one after another in
        /// the order listed. If one of them throws, the tables after it are not created.
        /// </summary>
        static void CreateTables(string conString)
        {
            //PumpTypes
            PumpTypes.CreateTable(conString);
            //Pumps
            Pumps.CreateTable(conString);
            //Motors
            Motor.CreateTable(conString);
            //MotorDimensions
            MotorDimensions.CreateTable(conString);
            //MotorSafeArea
            MotorSafeArea.CreateTable(conString);
            //MotorSafeAreaDimensions
            MotorSafeAreaDimensions.CreateTable(conString);
            //MotorDrivers
            MotorDrivers.CreateTable(conString);
            //Couplings
            Couplings.CreateTable(conString);
            //CorrosionResistance
            CorrosionResistance.CreateTable(conString);
            //Materials
            Materials.CreateTable(conString);
            //MaterialClass
            MaterialClass.CreateTable(conString);
            //MaterialClassSEW
            MaterialClassSEW.CreateTable(conString);
            //PumpDimensionOH1
            PumpDimensionOH1.CreateTable(conString);
            //PumpDimensionOH2
            PumpDimensionOH2.CreateTable(conString);
            //PumpDimensionVS4
            PumpDimensionVS4.CreateTable(conString);
            //PumpDimensionSEW
            PumpDimensionSEW.CreateTable(conString);
            //SkidSize
            SkidSize.CreateTable(conString);
            //PumpWeightVS4
            PumpWeightVS4.CreateTable(conString);
            //PumpNozzleLoadVS4
            PumpNozzleLoadVS4.CreateTable(conString);
            //PumpNozzleLoadOH1
            PumpNozzleLoadOH1.CreateTable(conString);
            //PumpNozzleLoadOH2
            PumpNozzleLoadOH2.CreateTable(conString);
            //TechnicalOH1
            TechnicalOH1.CreateTable(conString);
            //TechnicalOH2
            TechnicalOH2.CreateTable(conString);
            TechnicalVS4.CreateTable(conString);
            TechnicalSEW.CreateTable(conString);
            BasePlateOH1.CreateTable(conString);
            BasePlateOH2.CreateTable(conString);
            SealArrangement.CreateTable(conString);
            //TranslatePumpName
            TranslatePumpName.CreateTable(conString);
        }

        public static string GetConString()
        {
            // The path is wrapped in single quotes so that a path containing spaces stays one
            // value in the connection string.
            string conString = string.Format("Data Source='{0}'", fileName);

            return conString;
        }

        public static void Init()
        {
            fileName = "";
        }

        public static bool LoadDataBase(string fileName)
        {
            // When the file is missing, the name is still stored and saved through
            // Settings.SetDataBaseName. Returning false tells the caller to load or create another
            // database.
            if (!File.Exists(fileName))
            {
                System.Windows.Forms.MessageBox.Show("Warning: Database which is used properly last time was not found. Please load or create a database");
                Settings.SetDataBaseName(fileName);
                return false;
            }
            return true;
        }

        public static void CreateNewDataBase(string fileName)
        {
            string conString = null;
            System.Data.SqlServerCe.SqlCeEngine engine = null;

            conString = string.Format("Data Source='{0}'", fileName);
            // CreateDatabase has to succeed before CreateTables runs, because the tables are added
            // to the newly made file through the same connection string.
            engine = new System.Data.SqlServerCe.SqlCeEngine(conString);

            engine.CreateDatabase();
            CreateTables(conString);
        }
    }
}
