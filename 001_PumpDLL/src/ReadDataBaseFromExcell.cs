/*
 * Loads tab-separated text exports of spreadsheet tables into the pump program's data stores, and
 * checks the pump table against one such export. Every public Read method follows the same path:
 * it calls the target store's DeleteAll (some with a type or rpm argument), opens the one fixed
 * text-file path, splits each line with GetSeperatedItems, copies the trimmed columns onto a new
 * record by position, and adds that record. Because every method reads that same path, the caller
 * must place the export for the table being loaded there before each call. CheckPumps,
 * ConvertPumpName and DeleteRedundantPumps instead read the pump list layout (model numbers,
 * suffix and three speed flags) to check, copy or cross-check records held by Pumps, and report
 * through message boxes.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Collections;
using System.IO;
using System.Text;

using UtilityDLL;

namespace PumpDLL
{
    /// <summary>
    /// Holds only static methods and no fields, so calls share no state beyond the stores they
    /// write and the file they read. Any reader can run on its own and in any order, as long as the
    /// file holds the matching table at that moment.
    /// </summary>
    public class ReadDataBaseFromExcell
    {
        /// <summary>
        /// Returns the text before the first space, so a cell such as "600 abc" yields "600" for
        /// parsing. A cell with no space is returned whole. An empty cell yields an empty string,
        /// which float.Parse then rejects with FormatException.
        /// </summary>
        private static string GetFirst(string text)
        {
            return text.Split(' ')[0];
        }

        /// <summary>
        /// Walks the pump list export and, for each row and each speed whose flag column holds
        /// exactly "1", checks the stored pump through the private overload. Columns 2 and 3 are
        /// the model numbers and column 4 is the suffix. Columns 7, 8 and 9 are the flags for 960,
        /// 1450 and 2900 rpm, and columns 11 and 12 hold the two size values. Every row that is not
        /// skipped therefore needs at least 13 columns. The closing message appears only if the
        /// whole file was processed without an exception.
        /// </summary>
        public static void CheckPumps(string type)
        {
            string[] items;
            string text;

            //---------------------------------------------------------------------------------------------
            //----------------------------------------------------------------------------------------------
            StreamReader Sreader = null;
            text = null;
            items = null;
            //----------------------------------------------------------------------------------------------
            Sreader = new StreamReader("C:\\Users\\jsmith\\Desktop\\corrosion.txt", System.Text.Encoding.UTF8);
            //---------------------------------------------------------------
            while (true)
            {
                // ReadLine returns null only at end of file. A blank line comes back as an empty
                // string and splits into a single empty item, so the file must have no blank lines
                // for the column indexing below to succeed.
                text = Sreader.ReadLine();
                if (text == null)
                    break;
                //----------------------------------------------------------------------------------------------
                items = ReadDataBaseFromExcell.GetSeperatedItems(text);
                //if speed = 2900 1450 960
                if (items[0] == "NAN")
                    continue;
                // Rows whose first cell is exactly "NAN" were skipped above before any other
                // column was indexed. The three flag tests are separate ifs, not else-if, so a row
                // flagged for all three speeds triggers three checks, and a row with no flag set
                // does nothing.
                if (items[7] == "1")
                {
                    // The speed is passed as a literal. The model and size cells are passed as
                    // text and parsed inside the overload, so a non-numeric cell throws there.
                    CheckPumps(type, items[2], items[3], items[4], 960, items[11], items[12]);
                }
                if (items[8] == "1")
                {
                    CheckPumps(type, items[2], items[3], items[4], 1450, items[11], items[12]);
                }
                if (items[9] == "1")
                {
                    CheckPumps(type, items[2], items[3], items[4], 2900, items[11], items[12]);
                }
             }

            Sreader.Close();
            //----------------------------------------------------------------------------------------
            MessageBox.Show("Operation done");
        }

        /// <summary>
        /// Checks one pump record, identified by type, speed, both model numbers and suffix. If
        /// Pumps reports it unavailable, only a message naming it is shown. Otherwise the method
        /// reads the record, stores the two sheet sizes into it, and writes it back with
        /// Pumps.Update. It then inspects the first five curves for entries that have data but a
        /// zero impeller size. The update happens before the curve checks, so the sizes are written
        /// even when a curve problem is reported afterwards.
        /// </summary>
        private static void CheckPumps(string type,
                                       string m1,
                                       string m2,
                                       string suffix,
                                       int speed,
                                       string s1,
                                       string s2)
        {
            int f;
            sPump sp = null;
            int model1, model2;
             // All four numbers are parsed before the availability test, so a bad cell throws even
             // for a pump that is not stored. int.Parse uses the current culture and rejects
             // decimals such as "160.0".
             model1 = int.Parse(m1);
             model2 = int.Parse(m2);
            int size1, size2;
             size1 = int.Parse(s1);
             size2 = int.Parse(s2);
            if (Pumps.IsAvailable(type, speed, model1, model2, suffix) == false)
                MessageBox.Show(GetPumpName(type, model1, model2, suffix, speed) + " is not available");
            else
            {
                

                // The record returned here is edited and passed back to Update under the same
                // type, speed, models and suffix. Only size1 and size2 change on it in this
                // method.
                sp = Pumps.GetDetails(type, speed, model1, model2, suffix);
                sp.size1 = size1;
                sp.size2 = size2;
                Pumps.Update(type, speed, model1, model2, suffix,sp);
                
                // Curve indexes 0 to 4 are examined, which requires pumpCurves to hold at least
                // five entries. The messages number curves from 0, matching f.
                for (f = 0; f < 5; f++)
                {
                    //check for miss data
                    if (sp.pumpCurves[f].H[0] == 0)
                        continue;
                    // A curve whose first H value is zero is treated as empty; the continue above
                    // skips it before either impeller size is looked at. For any other curve, a
                    // zero ImpSize is reported and checking of the same curve goes on.
                    if(sp.pumpCurves[f].ImpSize == 0)
                    {
                        MessageBox.Show(GetPumpName(type, model1, model2, suffix, speed) + " - curve:" + f.ToString() + " has zero Imp");
                    }
                    // A curve that has head data but no NPSH data (first NPSH value zero) skips
                    // only the NPSH impeller check. One curve can therefore raise at most two
                    // messages, one for each impeller size.
                    if (sp.pumpCurves[f].NPSH[0] == 0)
                        continue;
                    if (sp.pumpCurves[f].ImpSizeNPSH == 0)
                    {
                        MessageBox.Show(GetPumpName(type, model1, model2, suffix, speed) + " - curve:" + f.ToString() + " has zero NPSH Imp" );
                    } 
                }


            }


        }

        /// <summary>
        /// Builds the name used in messages by joining the parts with hyphens in the order type,
        /// model1, model2, suffix, speed. For example, type "OH1", models 32 and 160, suffix "A"
        /// and speed 2900 give "OH1-32-160-A-2900". An empty suffix leaves two adjacent hyphens, as
        /// in "OH1-32-160--2900".
        /// </summary>
        private static string GetPumpName(string type, int m1, int m2, string suffix, int speed)
        {
            //-------------------------------------------------------------------
            return type + "-" + m1.ToString() + "-" + m2.ToString() + "-" + suffix + "-" + speed.ToString();
        }

        /// <summary>
        /// Splits one line on tab characters and strips leading and trailing space characters from
        /// every field. Empty fields are kept, so column positions stay fixed: "  32 \t\t A "
        /// becomes ["32", "", "A"]. Only the ' ' character is stripped, so a tab-free non-breaking
        /// space or other whitespace stays in the field and will make number parsing fail. An empty
        /// line gives a one-element array holding an empty string. A null line throws on Split.
        /// </summary>
        public static string[] GetSeperatedItems(string line)
        {
            int index;
            string[] items = null;
            items = line.Split('\t');
            //--------------------------------------------------------------------------------------
            for (index = 0; index < items.Length; index++)
            {
                // Removes one leading space per pass until the first character is not a space. A
                // field made only of spaces ends up empty, and the Length test stops the loop
                // there instead of indexing an empty string.
                while (items[index].Length!=0)
                {
                    if (items[index][0] == ' ')
                        items[index] = items[index].Substring(1);
                    else
                        break;
                }
                // Trims trailing spaces the same way. This loop runs after the leading one, so an
                // all-space field is already empty here and the loop body never runs.
                while (items[index].Length != 0)
                {
                    if (items[index][items[index].Length - 1] == ' ')
                        items[index] = items[index].Substring(0, items[index].Length - 1);
                    else
                        break;
                }
            }
            //return items----------------------------------------------------------------------
            return items;
        }

        /// <summary>
        /// Replaces the motor records for the given type and rpm with the rows of the file. Each
        /// row is read by position: KW, then hp only when hp is true, then Frame, Speed, Etta,
        /// CosPhi, IN, IS_IN and Mass. A row therefore needs 8 columns, or 9 with hp. Numbers go
        /// through float.Parse and int.Parse with the current culture, so the file's decimal
        /// separator must match it.
        /// </summary>
        public static void ReadMotors(string type, int rpm, bool hp)
        {
            int i;
            sMotor m;
            string[] Items;
            string text;

            //--------------------------------------------------------------------------------------------
            //--------------------------------------------------------------------------------------------
            StreamReader Sreader = null;
            text = null;
            Items = null;
            m = null;

            //------------------------------------------------------------------------------------
            Motor.DeleteAll(type, rpm);

            //----------------------------------------------------------------
            Sreader = new StreamReader("C:\\Users\\jsmith\\Desktop\\corrosion.txt", System.Text.Encoding.UTF8);
            // The DeleteAll call above runs before the file is opened, and the same order holds in
            // every reader below. It is not undone if opening the file or a later parse throws,
            // and rows added before a failing row stay.
            while (true)
            {
                text = Sreader.ReadLine();
                if (text == null)
                    break;
                //--------------------------------------------------------------------------------------
                //-------------------------------------------------------------------------------
                Items = ReadDataBaseFromExcell.GetSeperatedItems(text);
                // i is the column cursor. Each assignment reads Items[i] and then advances it by
                // one, so an optional column shifts every later field by one position.
                i = 0;
                m = new sMotor();
                //-------------------------------------------------
                m.KW = float.Parse(Items[i]);
                i = i + 1;
                //------------
                if (hp == true)
                {
                    // When hp is false this column is not consumed and m.hp is left as the new
                    // record had it. Frame is then read from column 1 instead of column 2.
                    m.hp = float.Parse(Items[i]);
                    i = i + 1;
                }
                //------------
                m.Frame = Items[i];
                i = i + 1;
                // Speed comes from the row through int.Parse, so "1450.0" throws. The rpm and type
                // set below come from the arguments, so every row in one file is stored under the
                // same rpm and type, whatever its Speed cell says.
                m.Speed = int.Parse(Items[i]);
                i = i + 1;
                m.Etta = float.Parse(Items[i]);
                i = i + 1;
                m.CosPhi = float.Parse(Items[i]);
                i = i + 1;
                m.IN = float.Parse(Items[i]);
                i = i + 1;
                m.IS_IN = float.Parse(Items[i]);
                i = i + 1;
                m.Mass = float.Parse(Items[i]);
                i = i + 1;
                m.rpm = rpm;
                m.type = type;
                Motor.Add(m);
                //-------------------------------------------------------------------------------

            }

            Sreader.Close();
        }

        /// <summary>
        /// Replaces the motor dimension rows for one type. Columns are read in this order: Frame,
        /// Pole2, Pole4, Pole6, then Pole8 only if Pole8 is true, then FlangeSize only if
        /// FlangeSize is true, then a, b, f, k, p and PhiD. A row therefore has 10, 11 or 12
        /// columns depending on the two flags. Pole flags are true only for a cell of exactly "1";
        /// "0", an empty cell, "1.0" or "yes" all give false.
        /// </summary>
        public static void ReadMotorDimensions(string type, bool Pole8, bool FlangeSize)
        {
            int i;
            sMotorDimensions m;
            string[] Items;
            string text;

            //-------------------------------------------------------------------------------------
            //-------------------------------------------------------------------------------------
            StreamReader Sreader = null;
            text = null;
            Items = null;
            m = null;

            //------------------------------------------
            MotorDimensions.DeleteAll(type);

            //----------------------------------------------------------------
            Sreader = new StreamReader("C:\\Users\\jsmith\\Desktop\\corrosion.txt", System.Text.Encoding.UTF8);
            while (true)
            {
                text = Sreader.ReadLine();
                if (text == null)
                    break;
                //--------------------------------------------------------------------------------------
                //-------------------------------------------------------------------------------
                Items = ReadDataBaseFromExcell.GetSeperatedItems(text);
                i = 0;
                m = new sMotorDimensions();
                //-------------------
                m.Frame = Items[i];
                i = i + 1;
                //----------------
                m.Pole2 = Items[i] == "1";
                i = i + 1;
                //----------------
                m.Pole4 = Items[i] == "1";
                i = i + 1;
                //-----------------------------
                m.Pole6 = Items[i] == "1";
                i = i + 1;
                //--------------------------
                if (Pole8 == true)
                {
                    // When the Pole8 argument is false this column is not read, and m.Pole8 keeps
                    // the value new sMotorDimensions() gave it.
                    m.Pole8 = Items[i] == "1";
                    i = i + 1;
                }
                //------------------------------------------
                if (FlangeSize == true)
                {
                    m.FlangeSize = Items[i];
                    i = i + 1;
                }
                //-------------------------------------------
                m.a = float.Parse(Items[i]);
                i = i + 1;
                m.b = float.Parse(Items[i]);
                i = i + 1;
                m.f = float.Parse(Items[i]);
                i = i + 1;
                m.k = float.Parse(Items[i]);
                i = i + 1;
                m.p = float.Parse(Items[i]);
                i = i + 1;
                m.PhiD = float.Parse(Items[i]);
                i = i + 1;
                // type comes from the argument, so all rows in one file are stored under the same
                // type.
                m.type = type;
                //-------------------------------------------------------------------------------
                MotorDimensions.Add(m);
            }

            Sreader.Close();
        }

        /// <summary>
        /// Replaces the safe-area motor rows for one rpm. Each row must hold 11 columns in this
        /// order: KW, hp, Frame, Speed, Ett, Etta, CosPhi, IN, IS_IN, Mass, NoiseData. Unlike
        /// ReadMotors, the hp column is always present and no type is stored. Frame is kept as text
        /// and Speed goes through int.Parse; every other value goes through float.Parse.
        /// </summary>
        public static void ReadSafeArea(int rpm)
        {
            int i;
            sMotorSafeArea m;
            string[] Items;
            string text;

            //---------------------------------------------------------------------------------------------
            //---------------------------------------------------------------------------------------------
            StreamReader Sreader = null;
            text = null;
            Items = null;
            m = null;

            //---------------------------------------------
            MotorSafeArea.DeleteAll(rpm);


            //----------------------------------------------------------------
            Sreader = new StreamReader("C:\\Users\\jsmith\\Desktop\\corrosion.txt", System.Text.Encoding.UTF8);
            while (true)
            {
                text = Sreader.ReadLine();
                if (text == null)
                    break;
                //--------------------------------------------------------------------------------------
                //-------------------------------------------------------------------------------
                Items = ReadDataBaseFromExcell.GetSeperatedItems(text);
                i = 0;
                m = new sMotorSafeArea();
                //----------------------------
                m.KW = float.Parse(Items[i]);
                i = i + 1;
                m.hp = float.Parse(Items[i]);
                i = i + 1;
                m.Frame = Items[i]; 
                i = i + 1; 
                // int.Parse rejects a decimal point, so a Speed cell such as "2900.0" throws
                // FormatException, while the float columns around it accept one.
                m.Speed = int.Parse(Items[i]);
                i = i + 1;
                m.Ett = float.Parse(Items[i]);
                i = i + 1;
                m.Etta = float.Parse(Items[i]);
                i = i + 1;
                m.CosPhi = float.Parse(Items[i]);
                i = i + 1;
                m.IN = float.Parse(Items[i]);
                i = i + 1;
                m.IS_IN = float.Parse(Items[i]);
                i = i + 1;
                m.Mass = float.Parse(Items[i]);
                i = i + 1;
                m.NoiseData = float.Parse(Items[i]);
                i = i + 1;
                //----------------------------------------------------
                m.rpm = rpm;
                //---------------------------------------------------
                MotorSafeArea.Add(m);



            }

            Sreader.Close();
        }

        /// <summary>
        /// Replaces all safe-area dimension rows and takes no filtering argument. The layout is the
        /// full form of ReadMotorDimensions with both optional columns present: Frame, pole flags
        /// 2, 4, 6 and 8, FlangeSize, then a, b, f, k, p and PhiD, 12 columns in all. Pole flags
        /// count as true only for exactly "1".
        /// </summary>
        public static void ReadSafeAreaDimensions()
        {
            int i;
            sMotorSafeAreaDimensions m;
            string[] Items;
            string text;

            //---------------------------------------------------------------------------------------------
            //---------------------------------------------------------------------------------------------
            StreamReader Sreader=null;
            text = null;
            Items = null;
            m = null;

            //--------------------------------
            MotorSafeAreaDimensions.DeleteAll();


            //----------------------------------------------------------------
            Sreader = new StreamReader("C:\\Users\\jsmith\\Desktop\\corrosion.txt", System.Text.Encoding.UTF8);
            while (true)
            {
                text = Sreader.ReadLine();
                if (text == null)
                    break;
                //--------------------------------------------------------------------------------------
                //-------------------------------------------------------------------------------
                Items = ReadDataBaseFromExcell.GetSeperatedItems(text);
                i = 0;
                m = new sMotorSafeAreaDimensions();
                //-------------------
                m.Frame = Items[i];
                i = i + 1;
                //----------------
                m.Pole2 = Items[i] == "1";
                i = i + 1;
                //----------------
                m.Pole4 = Items[i] == "1";
                i = i + 1;
                //-----------------------------
                m.Pole6 = Items[i] == "1";
                i = i + 1;
                //-------------------------
                m.Pole8 = Items[i] == "1";
                i = i + 1;
                //----------------------------------
                m.FlangeSize = Items[i];
                i = i + 1;
                //------------------------------
                m.a = float.Parse(Items[i]);
                i = i + 1;
                m.b = float.Parse(Items[i]);
                i = i + 1;
                m.f = float.Parse(Items[i]);
                i = i + 1;
                m.k = float.Parse(Items[i]);
                i = i + 1;
                m.p = float.Parse(Items[i]);
                i = i + 1;
                m.PhiD = float.Parse(Items[i]);
                i = i + 1;
                //-------------------------------------------------------------------------------
                MotorSafeAreaDimensions.Add(m);




            }
            //----------------------------------------------------------------------------------
            Sreader.Close();
        }

        /// <summary>
        /// Replaces all coupling rows from 7 columns: size, TkN, MotorSideBoreDia, PumpSideBoreDia,
        /// SpacerLZ, SpacerBetweenShaft and Weight. The first six go through int.Parse, so they
        /// must be whole numbers ("42" works, "42.0" throws FormatException). Weight goes through
        /// float.Parse and accepts decimals.
        /// </summary>
        public static void ReadCouplings()
        {
            int i;
            sCoupling c;
            string[] Items;
            string text;

            //---------------------------------------------------------------------------------------------
            //---------------------------------------------------------------------------------------------
            StreamReader Sreader = null;
            text = null;
            Items = null;
            c = null;

            //-----------------------------
            Couplings.DeleteAll();


            //----------------------------------------------------------------
            Sreader = new StreamReader("C:\\Users\\jsmith\\Desktop\\corrosion.txt", System.Text.Encoding.UTF8);
            while (true)
            {
                text = Sreader.ReadLine();
                if (text == null)
                    break;
                //--------------------------------------------------------------------------------------
                //-------------------------------------------------------------------------------
                Items = ReadDataBaseFromExcell.GetSeperatedItems(text);
                i = 0;
                c = new sCoupling();
                //-------------------------------
                c.size = int.Parse(Items[i]);
                i = i + 1;
                c.TkN = int.Parse(Items[i]);
                i = i + 1;
                c.MotorSideBoreDia = int.Parse(Items[i]);
                i = i + 1;
                c.PumpSideBoreDia = int.Parse(Items[i]);
                i = i + 1;
                c.SpacerLZ = int.Parse(Items[i]);
                i = i + 1;
                c.SpacerBetweenShaft = int.Parse(Items[i]);
                i = i + 1;
                c.Weight = float.Parse(Items[i]);
                i = i + 1;
                //-------------------------------------------------------------------------------
                Couplings.Add(c);

            }

            Sreader.Close();
        }

        /// <summary>
        /// Replaces all corrosion resistance rows. Each row has 19 columns: PumpMedium and Formula
        /// as text, then 17 flags in the order I1, I2, S1, S3, S4, S5, S6, S8, C6, A7, A8, D1, D2,
        /// R1, P1, P2, T1. A flag is true only for a cell of exactly "1". No cell is parsed as a
        /// number, so the only failing row is one with fewer than 19 columns, which throws
        /// IndexOutOfRangeException. Extra columns are ignored.
        /// </summary>
        public static void ReadCorrosionResistance()
        {
            int i;
            sCorrosionResistance cor;
            string[] Items;
            string text;

            //---------------------------------------------------------------------------------------------
            //---------------------------------------------------------------------------------------------
            StreamReader Sreader = null;
            text = null;
            Items = null;
            cor = null;

            //---------------------
            CorrosionResistance.DeleteAll();


            //----------------------------------------------------------------
            Sreader = new StreamReader("C:\\Users\\jsmith\\Desktop\\corrosion.txt", System.Text.Encoding.UTF8);
            while (true)
            {
                text = Sreader.ReadLine();
                if (text == null)
                    break;
                //--------------------------------------------------------------------------------------
                //-------------------------------------------------------------------------------
                Items = ReadDataBaseFromExcell.GetSeperatedItems(text);
                i = 0;
                cor = new sCorrosionResistance();
                //--------------------------------
                cor.PumpMedium = Items[i];
                i = i + 1;
                cor.Formula = Items[i];
                i = i + 1;
                //--------------------------
                cor.I1 = Items[i] == "1";
                i = i + 1;
                //------------------------------------
                cor.I2 = Items[i] == "1";
                i = i + 1;
                //----------------------------------
                cor.S1 = Items[i] == "1";
                i = i + 1;
                //----------------------------------
                cor.S3 = Items[i] == "1";
                i = i + 1;
                //-------------------------------
                cor.S4 = Items[i] == "1";
                i = i + 1;
                //------------------------------
                cor.S5 = Items[i] == "1";
                i = i + 1;
                //--------------------------
                cor.S6 = Items[i] == "1";
                i = i + 1;
                //-------------------------------
                cor.S8 = Items[i] == "1";
                i = i + 1;
                //-----------------------------
                cor.C6 = Items[i] == "1";
                i = i + 1;
                //-----------------------------
                cor.A7 = Items[i] == "1";
                i = i + 1;
                //---------------------------
                cor.A8 = Items[i] == "1";
                i = i + 1;
                //--------------------------------
                cor.D1 = Items[i] == "1";
                i = i + 1;
                //--------------------------
                cor.D2 = Items[i] == "1";
                i = i + 1;
                //--------------------------
                cor.R1 = Items[i] == "1";
                i = i + 1;
                //--------------------------
                cor.P1 = Items[i] == "1";
                i = i + 1;
                //------------------------------
                cor.P2 = Items[i] == "1";
                i = i + 1;
                //------------------------------
                cor.T1 = Items[i] == "1";
                i = i + 1;
                //-------------------------------------------------------------------------------
                CorrosionResistance.Add(cor);
            }
            Sreader.Close();
        }

        /// <summary>
        /// Replaces all OH1 pump dimension rows from 20 columns: Model as text, Weight, PhiInlet,
        /// PhiOutlet, then sixteen values a, f, h1, h2, b, m1, m2, n1, n2, n3, w, s1, s2, d, l and
        /// x. All numeric cells go through float.Parse, so decimals are accepted. Extra columns are
        /// ignored.
        /// </summary>
        public static void ReadPumpDimensionsOH1()
        {
            int i;
            sPumpDimensionOH1 o;
            string[] Items;
            string text;

            //---------------------------------------------------------------------------------------------
            //---------------------------------------------------------------------------------------------
            StreamReader Sreader = null;
            text = null;
            Items = null;
            o = null;

            //--------------------------
            PumpDimensionOH1.DeleteAll();


            //----------------------------------------------------------------
            Sreader = new StreamReader("C:\\Users\\jsmith\\Desktop\\corrosion.txt", System.Text.Encoding.UTF8);
            while (true)
            {
                text = Sreader.ReadLine();
                if (text == null)
                    break;
                //--------------------------------------------------------------------------------------
                //-------------------------------------------------------------------------------
                Items = ReadDataBaseFromExcell.GetSeperatedItems(text);
                i = 0;
                o = new sPumpDimensionOH1();
                //-------------------------
                o.Model = Items[i];
                i = i + 1;
                o.Weight = float.Parse(Items[i]);
                i = i + 1;
                // PhiInlet and PhiOutlet are parsed as float and then cast, which drops any
                // fraction toward zero. "80", "80.0" and "80.9" all give 80, so this accepts cells
                // that int.Parse would reject.
                o.PhiInlet = (int)float.Parse(Items[i]);
                i = i + 1;
                o.PhiOutlet = (int)float.Parse(Items[i]);
                i = i + 1;
                o.a =float.Parse(Items[i]);
                i = i + 1;
                o.f= float.Parse(Items[i]);
                i = i + 1;
                o.h1 = float.Parse(Items[i]);
                i = i + 1;
                o.h2 = float.Parse(Items[i]);
                i = i + 1;
                o.b = float.Parse(Items[i]);
                i = i + 1;
                o.m1 = float.Parse(Items[i]);
                i = i + 1;
                o.m2 = float.Parse(Items[i]);
                i = i + 1;
                o.n1 = float.Parse(Items[i]);
                i = i + 1;
                o.n2 = float.Parse(Items[i]);
                i = i + 1;
                o.n3 = float.Parse(Items[i]);
                i = i + 1;
                o.w = float.Parse(Items[i]);
                i = i + 1;
                o.s1 = float.Parse(Items[i]);
                i = i + 1;
                o.s2 = float.Parse(Items[i]);
                i = i + 1;
                o.d = float.Parse(Items[i]);
                i = i + 1;
                o.l = float.Parse(Items[i]);
                i = i + 1;
                o.x = float.Parse(Items[i]);
                i = i + 1;
                //-------------------------------------------------------------------------------
                PumpDimensionOH1.Add(o);
            }

            Sreader.Close();
        }

        /// <summary>
        /// Replaces all OH2 pump dimension rows from 11 columns: PumpSize, Weight (decimal allowed)
        /// and BearingBracket as text, then DN1, DN2, a, f, c, h1, h2 and d1. These last eight go
        /// through int.Parse and must be whole numbers.
        /// </summary>
        public static void ReadPumpDimensionsOH2()
        {
            int i;
            sPumpDimensionOH2 o;
            string[] Items;
            string text;

            //---------------------------------------------------------------------------------------------
            //---------------------------------------------------------------------------------------------
            StreamReader Sreader = null;
            text = null;
            Items = null;
            o = null;


            PumpDimensionOH2.DeleteAll();


            //----------------------------------------------------------------
            Sreader = new StreamReader("C:\\Users\\jsmith\\Desktop\\corrosion.txt", System.Text.Encoding.Default);
            // The reader opened just above uses Encoding.Default instead of UTF8. On .NET
            // Framework that is the system's active ANSI code page, so non-ASCII characters in a
            // UTF-8 file without a byte order mark decode differently than in the UTF8 readers. A
            // byte order mark at the start still selects its own encoding, because this
            // StreamReader constructor detects one.
            while (true)
            {
                text = Sreader.ReadLine();
                if (text == null)
                    break;
                //--------------------------------------------------------------------------------------
                //-------------------------------------------------------------------------------
                Items = ReadDataBaseFromExcell.GetSeperatedItems(text);
                i = 0;
                o = new sPumpDimensionOH2();
                //-------------------------
                o.PumpSize = Items[i];
                i = i + 1;
                o.Weight = float.Parse(Items[i]);
                i = i + 1;
                o.BearingBracket = Items[i];
                i = i + 1;
                o.DN1 = int.Parse(Items[i]);
                i = i + 1;
                o.DN2 = int.Parse(Items[i]);
                i = i + 1;
                o.a = int.Parse(Items[i]);
                i = i + 1;
                o.f = int.Parse(Items[i]);
                i = i + 1;
                o.c = int.Parse(Items[i]);
                i = i + 1;
                o.h1 = int.Parse(Items[i]);
                i = i + 1;
                o.h2 = int.Parse(Items[i]);
                i = i + 1;
                o.d1 = int.Parse(Items[i]);
                i = i + 1;
                //-------------------------------------------------------------------------------
                PumpDimensionOH2.Add(o);
            }

            Sreader.Close();
        }

        /// <summary>
        /// Replaces all VS4 pump dimension rows from 8 columns: Model as text, then DN2, DN3, HMax,
        /// HMin, LLL, xMin and SkidSize. All seven numbers go through int.Parse, so each must be a
        /// whole number.
        /// </summary>
        public static void ReadPumpDimensionsVS4()
        {
            int i;
            sPumpDimensionVS4 o;
            string[] Items;
            string text;

            //---------------------------------------------------------------------------------------------
            //---------------------------------------------------------------------------------------------
            StreamReader Sreader = null;
            text = null;
            Items = null;
            o = null;

            //---------------------------
            PumpDimensionVS4.DeleteAll();

            
            //----------------------------------------------------------------
            Sreader = new StreamReader("C:\\Users\\jsmith\\Desktop\\corrosion.txt", System.Text.Encoding.UTF8);
            while (true)
            {
                text = Sreader.ReadLine();
                if (text == null)
                    break;
                //--------------------------------------------------------------------------------------
                //-------------------------------------------------------------------------------
                Items = ReadDataBaseFromExcell.GetSeperatedItems(text);
                i = 0;
                o = new sPumpDimensionVS4();
                //----------------------------------
                o.Model = Items[i];
                i = i + 1;
                o.DN2 = int.Parse(Items[i]);
                i = i + 1;
                o.DN3 = int.Parse(Items[i]);
                i = i + 1;
                o.HMax = int.Parse(Items[i]);
                i = i + 1;
                o.HMin = int.Parse(Items[i]);
                i = i + 1;
                o.LLL = int.Parse(Items[i]);
                i = i + 1;
                o.xMin = int.Parse(Items[i]);
                i = i + 1;
                o.SkidSize = int.Parse(Items[i]);
                i = i + 1;
                //-------------------------------------------------------------------------------
                PumpDimensionVS4.Add(o);
            }

            Sreader.Close();
        }

        /// <summary>
        /// Replaces all SEW pump dimension rows from 15 columns: Model, KW (decimal), rpm (whole),
        /// Frame (text), MotorSize, DN1, DN2, DN3, A, B, C, E and F (whole numbers), then WeightP
        /// and WeightS (decimals). Like the OH2 reader, it decodes the file with Encoding.Default
        /// rather than UTF8.
        /// </summary>
        public static void ReadPumpDimensionsSEW()
        {
            int i;
            sPumpDimensionSEW o;
            string[] Items;
            string text;

            //---------------------------------------------------------------------------------------------
            //---------------------------------------------------------------------------------------------
            StreamReader Sreader = null;
            text = null;
            Items = null;
            o = null;


            PumpDimensionSEW.DeleteAll();
            
            //----------------------------------------------------------------
            Sreader = new StreamReader("C:\\Users\\jsmith\\Desktop\\corrosion.txt", System.Text.Encoding.Default);
            while (true)
            {
                text = Sreader.ReadLine();
                if (text == null)
                    break;
                //--------------------------------------------------------------------------------------
                //-------------------------------------------------------------------------------
                Items = ReadDataBaseFromExcell.GetSeperatedItems(text);
                i = 0;
                o = new sPumpDimensionSEW();
                //-------------------------------------
                o.Model = Items[i];
                i = i + 1;
                o.KW = float.Parse(Items[i]);
                i = i + 1;
                o.rpm = int.Parse(Items[i]);
                i = i + 1;
                o.Frame = Items[i];
                i = i + 1;
                o.MotorSize = int.Parse(Items[i]);
                i = i + 1;
                o.DN1 = int.Parse(Items[i]);
                i = i + 1;
                o.DN2 = int.Parse(Items[i]);
                i = i + 1;
                o.DN3 = int.Parse(Items[i]);
                i = i + 1;
                o.A = int.Parse(Items[i]);
                i = i + 1;
                o.B = int.Parse(Items[i]);
                i = i + 1;
                o.C = int.Parse(Items[i]);
                i = i + 1;
                o.E = int.Parse(Items[i]);
                i = i + 1;
                o.F = int.Parse(Items[i]);
                i = i + 1;
                o.WeightP = float.Parse(Items[i]);
                i = i + 1;
                o.WeightS = float.Parse(Items[i]);
                i = i + 1;
                //-------------------------------------------------------------------------------
                PumpDimensionSEW.Add(o);
            }

            Sreader.Close();
        }

        /// <summary>
        /// Replaces all material rows. All 13 columns, from MaterialName through MangiumPercentage,
        /// are kept as text, including the numeric-looking ones. Any cell content passes through
        /// unchanged, so no row fails on format. A row with fewer than 13 columns throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static void ReadMaterials()
        {
            int i;
            sMaterial m;
            string[] Items;
            string text;

            //---------------------------------------------------------------------------------------------
            //---------------------------------------------------------------------------------------------
            StreamReader Sreader = null;
            text = null;
            Items = null;
            m = null;

            Materials.DeleteAll();


            //----------------------------------------------------------------
            Sreader = new StreamReader("C:\\Users\\jsmith\\Desktop\\corrosion.txt", System.Text.Encoding.UTF8);
            while (true)
            {
                text = Sreader.ReadLine();
                if (text == null)
                    break;
                //--------------------------------------------------------------------------------------
                //-------------------------------------------------------------------------------
                Items = ReadDataBaseFromExcell.GetSeperatedItems(text);
                i = 0;
                m = new sMaterial();
                //---------------------------------------
                m.MaterialName = Items[i];
                i = i + 1;
                m.MaterialNo = Items[i];
                i = i + 1;
                m.Category = Items[i];
                i = i + 1;
                m.Usage = Items[i];
                i = i + 1;
                m.NACE_MR_0175 = Items[i];
                i = i + 1;
                m.TempRange = Items[i];
                i = i + 1;
                m.YieldStress = Items[i];
                i = i + 1;
                m.Hardness = Items[i];
                i = i + 1;
                m.CarbonPercentage = Items[i];
                i = i + 1;
                m.ChromePercentage = Items[i];
                i = i + 1;
                m.NikelPercentage = Items[i];
                i = i + 1;
                m.MolbidenPercentage = Items[i];
                i = i + 1;
                m.MangiumPercentage = Items[i];
                i = i + 1;
                //-------------------------------------------------------------------------------
                Materials.Add(m);
            }

            Sreader.Close();
        }

        /// <summary>
        /// Replaces all material class rows from 17 text columns: Part, followed by I1, I2, S1, S3,
        /// S4, S5, S6, S8, C6, A7, A8, D1, R1, P1, P2 and T1. Unlike ReadCorrosionResistance, this
        /// list has no D2 between D1 and R1, so the two layouts differ from R1 onward. Cells are
        /// stored as text and are not turned into flags.
        /// </summary>
        public static void ReadMaterialClass()
        {
            int i;
            sMaterialClass c;
            string[] Items;
            string text;

            //---------------------------------------------------------------------------------------------
            //---------------------------------------------------------------------------------------------
            StreamReader Sreader = null;
            text = null;
            Items = null;
            c = null;


            //-----------------------
            MaterialClass.DeleteAll();


            //----------------------------------------------------------------
            Sreader = new StreamReader("C:\\Users\\jsmith\\Desktop\\corrosion.txt", System.Text.Encoding.UTF8);
            while (true)
            {
                text = Sreader.ReadLine();
                if (text == null)
                    break;
                //--------------------------------------------------------------------------------------
                //-------------------------------------------------------------------------------
                Items = ReadDataBaseFromExcell.GetSeperatedItems(text);
                i = 0;
                c = new sMaterialClass();
                //---------------------------------------
                c.Part = Items[i];
                i = i + 1;
                c.I1 = Items[i];
                i = i + 1;
                c.I2 = Items[i];
                i = i + 1;
                c.S1 = Items[i];
                i = i + 1;
                c.S3 = Items[i];
                i = i + 1;
                c.S4 = Items[i];
                i = i + 1;
                c.S5 = Items[i];
                i = i + 1;
                c.S6 = Items[i];
                i = i + 1;
                c.S8 = Items[i];
                i = i + 1;
                c.C6 = Items[i];
                i = i + 1;
                c.A7 = Items[i];
                i = i + 1;
                c.A8 = Items[i];
                i = i + 1;
                c.D1 = Items[i];
                i = i + 1;
                c.R1 = Items[i];
                i = i + 1;
                c.P1 = Items[i];
                i = i + 1;
                c.P2 = Items[i];
                i = i + 1;
                c.T1 = Items[i];
                i = i + 1;
                //-------------------------------------------------------------------------------
                MaterialClass.Add(c);
            }

            Sreader.Close();
        }

        /// <summary>
        /// Replaces all SEW material class rows from 7 text columns: Part, G, D, B, N, NAB and S.
        /// Each cell is stored unchanged.
        /// </summary>
        public static void ReadMaterialClassSEW()
        {
            int i;
            sMaterialClassSEW c;
            string[] Items;
            string text;

            //---------------------------------------------------------------------------------------------
            //---------------------------------------------------------------------------------------------
            StreamReader Sreader = null;
            text = null;
            Items = null;
            c = null;


            //----------------------------
            MaterialClassSEW.DeleteAll();


            //----------------------------------------------------------------
            Sreader = new StreamReader("C:\\Users\\jsmith\\Desktop\\corrosion.txt", System.Text.Encoding.UTF8);
            while (true)
            {
                text = Sreader.ReadLine();
                if (text == null)
                    break;
                //--------------------------------------------------------------------------------------
                //-------------------------------------------------------------------------------
                Items = ReadDataBaseFromExcell.GetSeperatedItems(text);
                i = 0;
                c = new sMaterialClassSEW();
                //------------------------------------
                c.Part = Items[i];
                i = i + 1;
                c.G = Items[i];
                i = i + 1;
                c.D = Items[i];
                i = i + 1;
                c.B = Items[i];
                i = i + 1;
                c.N = Items[i];
                i = i + 1;
                c.NAB = Items[i];
                i = i + 1;
                c.S = Items[i];
                i = i + 1;
                //-------------------------------------------------------------------------------
                MaterialClassSEW.Add(c);
            }

            Sreader.Close();
        }

        /// <summary>
        /// Replaces all OH1 base plate rows from 9 columns: BasePlateNumber (decimal),
        /// NumberOfHolesPerSide (whole number), six lengths l1 to l6, and Weight. Weight is parsed
        /// whole, so it must hold a number alone.
        /// </summary>
        public static void ReadBasePlateOH1()
        {
            int i;
            sBasePlateOH1 b;
            string[] Items;
            string text;

            //---------------------------------------------------------------------------------------------
            //---------------------------------------------------------------------------------------------
            StreamReader Sreader = null;
            text = null;
            Items = null;
            b = null;


            BasePlateOH1.DeleteAll();

            //----------------------------------------------------------------
            Sreader = new StreamReader("C:\\Users\\jsmith\\Desktop\\corrosion.txt", System.Text.Encoding.UTF8);
            while (true)
            {
                text = Sreader.ReadLine();
                if (text == null)
                    break;
                //--------------------------------------------------------------------------------------
                //-------------------------------------------------------------------------------
                Items = ReadDataBaseFromExcell.GetSeperatedItems(text);
                i = 0;
                b = new sBasePlateOH1();
                //-------------------------------
                b.BasePlateNumber = float.Parse(Items[i]);
                i = i + 1;
                b.NumberOfHolesPerSide = int.Parse(Items[i]);
                i = i + 1;
                // Each length passes through GetFirst, so only the text before the first space is
                // parsed: "600 abc" stores 600. A cell that starts with a letter still throws
                // FormatException.
                b.l1 = float.Parse(GetFirst(Items[i]));
                i = i + 1;
                b.l2 = float.Parse(GetFirst(Items[i]));
                i = i + 1;
                b.l3 = float.Parse(GetFirst(Items[i]));
                i = i + 1;
                b.l4 = float.Parse(GetFirst(Items[i]));
                i = i + 1;
                b.l5 = float.Parse(GetFirst(Items[i]));
                i = i + 1;
                b.l6 = float.Parse(GetFirst(Items[i]));
                i = i + 1;
                b.Weight = float.Parse(Items[i]);
                i = i + 1;
                //-------------------------------------------------------------------------------
                BasePlateOH1.Add(b);



            }
            //-----------------------------------------------------------
            Sreader.Close();
        }

        /// <summary>
        /// Uses the same 9-column layout and GetFirst handling as ReadBasePlateOH1, but writes to
        /// the OH2 base plate store.
        /// </summary>
        public static void ReadBasePlateOH2()
        {
            int i;
            sBasePlateOH2 b;
            string[] Items;
            string text;

            //---------------------------------------------------------------------------------------------
            //---------------------------------------------------------------------------------------------
            StreamReader Sreader = null;
            text = null;
            Items = null;
            b = null;

            
            BasePlateOH2.DeleteAll();


            //----------------------------------------------------------------
            Sreader = new StreamReader("C:\\Users\\jsmith\\Desktop\\corrosion.txt", System.Text.Encoding.UTF8);
            while (true)
            {
                text = Sreader.ReadLine();
                if (text == null)
                    break;
                //--------------------------------------------------------------------------------------
                //-------------------------------------------------------------------------------
                Items = ReadDataBaseFromExcell.GetSeperatedItems(text);
                i = 0;
                b = new sBasePlateOH2();
                //-------------------------
                b.BasePlateNumber = float.Parse(Items[i]);
                i = i + 1;
                b.NumberOfHolesPerSide = int.Parse(Items[i]);
                i = i + 1;
                b.l1 = float.Parse(GetFirst(Items[i]));
                i = i + 1;
                b.l2 = float.Parse(GetFirst(Items[i]));
                i = i + 1;
                b.l3 = float.Parse(GetFirst(Items[i]));
                i = i + 1;
                b.l4 = float.Parse(GetFirst(Items[i]));
                i = i + 1;
                b.l5 = float.Parse(GetFirst(Items[i]));
                i = i + 1;
                b.l6 = float.Parse(GetFirst(Items[i]));
                i = i + 1;
                b.Weight = float.Parse(Items[i]);
                i = i + 1;
                //-------------------------------------------------------------------------------
                BasePlateOH2.Add(b);



            }
            //-------------------------------------------
            Sreader.Close();
        }

        /// <summary>
        /// Replaces all skid size rows from 10 columns: SkidSize, then Size150 kept as text, then
        /// D, D1, NoHoles, w, w1, l, l1 and Thk. Every number goes through int.Parse, so a decimal
        /// such as "12.5" throws.
        /// </summary>
        public static void ReadSkidSize()
        {
            int i;
            sSkidSize s;
            string[] Items;
            string text;

            //---------------------------------------------------------------------------------------------
            //---------------------------------------------------------------------------------------------
            StreamReader Sreader = null;
            text = null;
            Items = null;
            s = null;


            SkidSize.DeleteAll();


            //----------------------------------------------------------------
            Sreader = new StreamReader("C:\\Users\\jsmith\\Desktop\\corrosion.txt", System.Text.Encoding.UTF8);
            while (true)
            {
                text = Sreader.ReadLine();
                if (text == null)
                    break;
                //--------------------------------------------------------------------------------------
                //-------------------------------------------------------------------------------
                Items = ReadDataBaseFromExcell.GetSeperatedItems(text);
                i = 0;
                s = new sSkidSize();
                //-------------------------
                s.SkidSize =int.Parse(Items[i]);
                i = i + 1;
                s.Size150 = Items[i];
                i = i + 1;
                s.D = int.Parse(Items[i]);
                i = i + 1;
                s.D1 = int.Parse(Items[i]);
                i = i + 1;
                s.NoHoles = int.Parse(Items[i]);
                i = i + 1;
                s.w = int.Parse(Items[i]);
                i = i + 1;
                s.w1 = int.Parse(Items[i]);
                i = i + 1;
                s.l = int.Parse(Items[i]);
                i = i + 1;
                s.l1 = int.Parse(Items[i]);
                i = i + 1;
                s.Thk = int.Parse(Items[i]);
                i = i + 1;
                //-------------------------------------------------------------------------------
                SkidSize.Add(s);
            }

            Sreader.Close();
        }

        /// <summary>
        /// Replaces all VS4 pump weight rows from 7 text columns: Model, then H1000 through H6000.
        /// The weights are stored as cell text and are not parsed, so an empty or non-numeric cell
        /// is accepted here.
        /// </summary>
        public static void ReadPumpWeightVS4()
        {

            int i;
            sPumpWeightVS4 s;
            string[] Items;
            string text;

            //---------------------------------------------------------------------------------------------
            //---------------------------------------------------------------------------------------------
            StreamReader Sreader = null;
            text = null;
            Items = null;
            s = null;


            PumpWeightVS4.DeleteAll();
            

            //----------------------------------------------------------------
            Sreader = new StreamReader("C:\\Users\\jsmith\\Desktop\\corrosion.txt", System.Text.Encoding.UTF8);
            while (true)
            {
                text = Sreader.ReadLine();
                if (text == null)
                    break;
                //--------------------------------------------------------------------------------------
                //-------------------------------------------------------------------------------
                Items = ReadDataBaseFromExcell.GetSeperatedItems(text);
                i = 0;
                s = new sPumpWeightVS4();
                //------------------------------
                s.Model = Items[i];
                i = i + 1;
                s.H1000 = Items[i];
                i = i + 1;
                s.H2000 = Items[i];
                i = i + 1;
                s.H3000 = Items[i];
                i = i + 1;
                s.H4000 = Items[i];
                i = i + 1;
                s.H5000 = Items[i];
                i = i + 1;
                s.H6000 = Items[i];
                i = i + 1;
                //-------------------------------------------------------------------------------
                PumpWeightVS4.Add(s);



            }

            Sreader.Close();
        }

        /// <summary>
        /// Replaces all VS4 nozzle load rows from 9 columns: Model, then Fx, Fy, Fz, Fr, Mx, My, Mz
        /// and Mr as whole numbers.
        /// </summary>
        public static void ReadPumpNozzleLoadVS4()
        {
            int i;
            sPumpNozzleLoadVS4 p;
            string[] Items;
            string text;

            //---------------------------------------------------------------------------------------------
            //---------------------------------------------------------------------------------------------
            StreamReader Sreader = null;
            text = null;
            Items = null;
            p = null;


            PumpNozzleLoadVS4.DeleteAll();
            

            //----------------------------------------------------------------
            Sreader = new StreamReader("C:\\Users\\jsmith\\Desktop\\corrosion.txt", System.Text.Encoding.UTF8);
            while (true)
            {
                text = Sreader.ReadLine();
                if (text == null)
                    break;
                //--------------------------------------------------------------------------------------
                //-------------------------------------------------------------------------------
                Items = ReadDataBaseFromExcell.GetSeperatedItems(text);
                i = 0;
                p = new sPumpNozzleLoadVS4();
                //------------------------
                p.Model = Items[i];
                i = i + 1;
                // Only Fx goes through float.Parse and a cast. "1200.0" is accepted there and
                // stored as 1200, with any fraction dropped toward zero. The same text in any
                // later column makes int.Parse throw.
                p.Fx = (int)float.Parse(Items[i]);
                i = i + 1;
                p.Fy = int.Parse(Items[i]);
                i = i + 1;
                p.Fz = int.Parse(Items[i]);
                i = i + 1;
                p.Fr = int.Parse(Items[i]);
                i = i + 1;
                p.Mx = int.Parse(Items[i]);
                i = i + 1;
                p.My = int.Parse(Items[i]);
                i = i + 1;
                p.Mz = int.Parse(Items[i]);
                i = i + 1;
                p.Mr = int.Parse(Items[i]);
                i = i + 1;
                //-------------------------------------------------------------------------------
                PumpNozzleLoadVS4.Add(p);



            }

            Sreader.Close();
        }

        /// <summary>
        /// Replaces all OH1 nozzle load rows from 17 columns: Model, then the suction set Fx, Fy,
        /// Fz, Fr, Mx, My, Mz and Mr, then the discharge set in the same order. The record type
        /// sPumpNozzleLoadOH is shared with ReadPumpNozzleLoadOH2; only the target store differs.
        /// </summary>
        public static void ReadPumpNozzleLoadOH1()
        {
            int i;
            sPumpNozzleLoadOH p;
            string[] Items;
            string text;

            //---------------------------------------------------------------------------------------------
            //---------------------------------------------------------------------------------------------
            StreamReader Sreader = null;
            text = null;
            Items = null;
            p = null;

            
            PumpNozzleLoadOH1.DeleteAll();
            

            //----------------------------------------------------------------
            Sreader = new StreamReader("C:\\Users\\jsmith\\Desktop\\corrosion.txt", System.Text.Encoding.UTF8);
            while (true)
            {
                text = Sreader.ReadLine();
                if (text == null)
                    break;
                //--------------------------------------------------------------------------------------
                //-------------------------------------------------------------------------------
                Items = ReadDataBaseFromExcell.GetSeperatedItems(text);
                i = 0;
                p = new sPumpNozzleLoadOH();
                //------------------------
                p.Model = Items[i];
                i = i + 1;
                // As in the VS4 reader, only SuctionFx and DischargeFx go through float.Parse and
                // a cast. The other fourteen numeric columns need plain whole numbers.
                p.SuctionFx = (int)float.Parse(Items[i]);
                i = i + 1;
                p.SuctionFy = int.Parse(Items[i]);
                i = i + 1;
                p.SuctionFz = int.Parse(Items[i]);
                i = i + 1;
                p.SuctionFr = int.Parse(Items[i]);
                i = i + 1;
                p.SuctionMx = int.Parse(Items[i]);
                i = i + 1;
                p.SuctionMy = int.Parse(Items[i]);
                i = i + 1;
                p.SuctionMz = int.Parse(Items[i]);
                i = i + 1;
                p.SuctionMr = int.Parse(Items[i]);
                i = i + 1;
                p.DischargeFx = (int)float.Parse(Items[i]);
                i = i + 1;
                p.DischargeFy = int.Parse(Items[i]);
                i = i + 1;
                p.DischargeFz = int.Parse(Items[i]);
                i = i + 1;
                p.DischargeFr = int.Parse(Items[i]);
                i = i + 1;
                p.DischargeMx = int.Parse(Items[i]);
                i = i + 1;
                p.DischargeMy = int.Parse(Items[i]);
                i = i + 1;
                p.DischargeMz = int.Parse(Items[i]);
                i = i + 1;
                p.DischargeMr = int.Parse(Items[i]);
                i = i + 1;
                //-------------------------------------------------------------------------------
                PumpNozzleLoadOH1.Add(p);



            }
            //-----------------------
            Sreader.Close();
        }

        /// <summary>
        /// Reads the same 17-column layout as ReadPumpNozzleLoadOH1 into the same record type, but
        /// writes to the OH2 store.
        /// </summary>
        public static void ReadPumpNozzleLoadOH2()
        {
            int i;
            sPumpNozzleLoadOH p;
            string[] Items;
            string text;

            //---------------------------------------------------------------------------------------------
            //---------------------------------------------------------------------------------------------
            StreamReader Sreader = null;
            text = null;
            Items = null;
            p = null;


            PumpNozzleLoadOH2.DeleteAll();
            
            //----------------------------------------------------------------
            Sreader = new StreamReader("C:\\Users\\jsmith\\Desktop\\corrosion.txt", System.Text.Encoding.UTF8);
            while (true)
            {
                text = Sreader.ReadLine();
                if (text == null)
                    break;
                //--------------------------------------------------------------------------------------
                //-------------------------------------------------------------------------------
                Items = ReadDataBaseFromExcell.GetSeperatedItems(text);
                i = 0;
                p = new sPumpNozzleLoadOH();
                //-------------------------
                p.Model = Items[i];
                i = i + 1;
                p.SuctionFx = (int)float.Parse(Items[i]);
                i = i + 1;
                p.SuctionFy = int.Parse(Items[i]);
                i = i + 1;
                p.SuctionFz = int.Parse(Items[i]);
                i = i + 1;
                p.SuctionFr = int.Parse(Items[i]);
                i = i + 1;
                p.SuctionMx = int.Parse(Items[i]);
                i = i + 1;
                p.SuctionMy = int.Parse(Items[i]);
                i = i + 1;
                p.SuctionMz = int.Parse(Items[i]);
                i = i + 1;
                p.SuctionMr = int.Parse(Items[i]);
                i = i + 1;
                p.DischargeFx = (int)float.Parse(Items[i]);
                i = i + 1;
                p.DischargeFy = int.Parse(Items[i]);
                i = i + 1;
                p.DischargeFz = int.Parse(Items[i]);
                i = i + 1;
                p.DischargeFr = int.Parse(Items[i]);
                i = i + 1;
                p.DischargeMx = int.Parse(Items[i]);
                i = i + 1;
                p.DischargeMy = int.Parse(Items[i]);
                i = i + 1;
                p.DischargeMz = int.Parse(Items[i]);
                i = i + 1;
                p.DischargeMr = int.Parse(Items[i]);
                i = i + 1;
                //-------------------------------------------------------------------------------
                PumpNozzleLoadOH2.Add(p);



            }
            //-----------------
            Sreader.Close();
        }

        /// <summary>
        /// Turns a grid into name/option pairs for one type. The first line is a header of names.
        /// On every later line, each non-empty cell becomes one record whose Name is the header
        /// cell in the same column and whose Option is the cell text. For example, header "A\tB\tC"
        /// and row "x\t\ty" add (A, x) and (C, y). A row may be shorter than the header, but a row
        /// with more columns than the header throws IndexOutOfRangeException on headerItems[i].
        /// </summary>
        public static void ReadMotorDrivers(string type)
        {
            int i;
            sMotorDriver d;
            string[] Items;
            string text;

            //---------------------------------------------------------------------------------------------
            //---------------------------------------------------------------------------------------------
            StreamReader Sreader = null;
            text = null;
            Items = null;
            string header=null;
            string[] headerItems=null;
            d = null;

            MotorDrivers.DeleteAll(type);


            //----------------------------------------------------------------
            Sreader = new StreamReader("C:\\Users\\jsmith\\Desktop\\corrosion.txt", System.Text.Encoding.UTF8);
            header = Sreader.ReadLine();

            // An empty file has no header line. The reader is closed and the method returns with
            // nothing added, after the DeleteAll call above has already run.
            if (header == null)
            {
                Sreader.Close();
                return;
            }

            // The header is split and trimmed like data rows, so each name lines up with its
            // column position. An empty header cell gives an empty Name for that column.
            headerItems = ReadDataBaseFromExcell.GetSeperatedItems(header);

            while (true)
            {
                text = Sreader.ReadLine();
                if (text == null)
                    break;
                //--------------------------------------------------------------------------------------
                //-------------------------------------------------------------------------------
                Items = ReadDataBaseFromExcell.GetSeperatedItems(text);
                for (i = 0; i < Items.Length; i++)
                {
                    d = new sMotorDriver();
                    d.type=type;
                    //----------------------
                    d.Name =  headerItems[i];
                    d.Option = Items[i];
                    // The record is built before this test, so an empty cell only discards it. A
                    // cell holding only spaces was trimmed to "" and is skipped too.
                    if (Items[i] == "")
                        continue;
                    //-------------------------------------
                    MotorDrivers.Add(d);
                }



            }

            Sreader.Close();
        }

        /// <summary>
        /// Replaces all OH1 technical rows from 7 text columns: Model, BearingBracket, the
        /// motor-side and pump-side bearing sizes, the seal-chamber and coupling shaft diameters,
        /// and ShaftSealingSize. No cell is parsed, so only a short row can make this throw.
        /// </summary>
        public static void ReadTechnicalOH1()
        {
            int i;
            sTechnicalOH1 t;
            string[] Items;
            string text;

            //---------------------------------------------------------------------------------------------
            //---------------------------------------------------------------------------------------------
            StreamReader Sreader = null;
            text = null;
            Items = null;
            t = null;

            TechnicalOH1.DeleteAll();


            //----------------------------------------------------------------
            Sreader = new StreamReader("C:\\Users\\jsmith\\Desktop\\corrosion.txt", System.Text.Encoding.UTF8);
            while (true)
            {
                text = Sreader.ReadLine();
                if (text == null)
                    break;
                //--------------------------------------------------------------------------------------
                //-------------------------------------------------------------------------------
                Items = ReadDataBaseFromExcell.GetSeperatedItems(text);
                i = 0;
                t = new sTechnicalOH1();
                //--------------------------------------
                t.Model = Items[i];
                i = i + 1;
                t.BearingBracket = Items[i];
                i = i + 1;
                t.BearingSizeMotorSide = Items[i];
                i = i + 1;
                t.BearingSizePumpSide = Items[i];
                i = i + 1;
                t.ShaftDiameterSealChamber = Items[i];
                i = i + 1;
                t.ShaftDiameterCoupling = Items[i];
                i = i + 1;
                t.ShaftSealingSize = Items[i];
                i = i + 1;
                //-------------------------------------------------------------------------------
                TechnicalOH1.Add(t);
            }

            Sreader.Close();
        }

        /// <summary>
        /// Reads the same first seven columns as ReadTechnicalOH1 plus ImpellerWearRing and
        /// CasingWearing, 9 text columns in all. The file is decoded with Encoding.Default rather
        /// than UTF8.
        /// </summary>
        public static void ReadTechnicalOH2()
        {
            int i;
            sTechnicalOH2 t;
            string[] Items;
            string text;

            //---------------------------------------------------------------------------------------------
            //---------------------------------------------------------------------------------------------
            StreamReader Sreader = null;
            text = null;
            Items = null;
            t = null;

            TechnicalOH2.DeleteAll();
            

            //----------------------------------------------------------------
            Sreader = new StreamReader("C:\\Users\\jsmith\\Desktop\\corrosion.txt", System.Text.Encoding.Default);
            while (true)
            {
                text = Sreader.ReadLine();
                if (text == null)
                    break;
                //--------------------------------------------------------------------------------------
                //-------------------------------------------------------------------------------
                Items = ReadDataBaseFromExcell.GetSeperatedItems(text);
                i = 0;
                t = new sTechnicalOH2();
                //-----------------------
                t.Model = Items[i];
                i = i + 1;
                t.BearingBracket = Items[i];
                i = i + 1;
                t.BearingSizeMotorSide = Items[i];
                i = i + 1;
                t.BearingSizePumpSide = Items[i];
                i = i + 1;
                t.ShaftDiameterSealChamber = Items[i];
                i = i + 1;
                t.ShaftDiameterCoupling = Items[i];
                i = i + 1;
                t.ShaftSealingSize = Items[i];
                i = i + 1;
                t.ImpellerWearRing = Items[i];
                i = i + 1;
                t.CasingWearing = Items[i];
                i = i + 1;
                //-------------------------------------------------------------------------------
                TechnicalOH2.Add(t);
            }

            Sreader.Close();
        }

        /// <summary>
        /// Uses the same 7-column text layout as ReadTechnicalOH1, but writes to the VS4 technical
        /// store.
        /// </summary>
        public static void ReadTechnicalVS4()
        {
            int i;
            sTechnicalVS4 t;
            string[] Items;
            string text;

            //---------------------------------------------------------------------------------------------
            //---------------------------------------------------------------------------------------------
            StreamReader Sreader = null;
            text = null;
            Items = null;
            t = null;

            TechnicalVS4.DeleteAll();
            

            //----------------------------------------------------------------
            Sreader = new StreamReader("C:\\Users\\jsmith\\Desktop\\corrosion.txt", System.Text.Encoding.UTF8);
            while (true)
            {
                text = Sreader.ReadLine();
                if (text == null)
                    break;
                //--------------------------------------------------------------------------------------
                //-------------------------------------------------------------------------------
                Items = ReadDataBaseFromExcell.GetSeperatedItems(text);
                i = 0;
                t = new sTechnicalVS4();
                //-----------------------------
                t.Model = Items[i];
                i = i + 1;
                t.BearingBracket = Items[i];
                i = i + 1;
                t.BearingSizeMotorSide = Items[i];
                i = i + 1;
                t.BearingSizePumpSide = Items[i];
                i = i + 1;
                t.ShaftDiameterSealChamber = Items[i];
                i = i + 1;
                t.ShaftDiameterCoupling = Items[i];
                i = i + 1;
                t.ShaftSealingSize = Items[i];
                i = i + 1;
                //-------------------------------------------------------------------------------
                TechnicalVS4.Add(t);
            }

            Sreader.Close();
        }

        /// <summary>
        /// Replaces all SEW technical rows from 13 text columns: Model, P1, P2, Speed, the
        /// motor-side and pump-side bearing sizes, the motor-side and pump-side shaft sealing
        /// sizes, ImpellerType, FreePassage, MaterialOptions, CableSizePower and CableSizeControl.
        /// The file is decoded with Encoding.Default.
        /// </summary>
        public static void ReadTechnicalSEW()
        {
            int i;
            sTechnicalSEW t;
            string[] Items;
            string text;

            //---------------------------------------------------------------------------------------------
            //---------------------------------------------------------------------------------------------
            StreamReader Sreader = null;
            text = null;
            Items = null;
            t = null;

            TechnicalSEW.DeleteAll();
            

            //----------------------------------------------------------------
            Sreader = new StreamReader("C:\\Users\\jsmith\\Desktop\\corrosion.txt", System.Text.Encoding.Default);
            while (true)
            {
                text = Sreader.ReadLine();
                if (text == null)
                    break;
                //--------------------------------------------------------------------------------------
                //-------------------------------------------------------------------------------
                Items = ReadDataBaseFromExcell.GetSeperatedItems(text);
                i = 0;
                t = new sTechnicalSEW();
                //---------------------------
                t.Model = Items[i];
                i = i + 1;
                t.P1 = Items[i];
                i = i + 1;
                t.P2 = Items[i];
                i = i + 1;
                t.Speed = Items[i];
                i = i + 1;
                t.BearingSizeMotorSide = Items[i];
                i = i + 1;
                t.BearingSizePumpSide = Items[i];
                i = i + 1;
                t.ShaftSealingSizeMotorSide = Items[i];
                i = i + 1;
                t.ShaftSealingSizePumpSide = Items[i];
                i = i + 1;
                t.ImpellerType = Items[i];
                i = i + 1;
                t.FreePassage = Items[i];
                i = i + 1;
                // InstallationType is not read from the file and i is not advanced, so
                // MaterialOptions takes the column right after FreePassage. Every record gets this
                // same fixed text.
                t.InstallationType = "S, P, D";
                t.MaterialOptions = Items[i];
                i = i + 1;
                t.CableSizePower = Items[i];
                i = i + 1;
                t.CableSizeControl = Items[i]; 
                i = i + 1;
                //-------------------------------------------------------------------------------
                TechnicalSEW.Add(t);
            }

            Sreader.Close();
        }

        /// <summary>
        /// Replaces all seal arrangement rows from 4 text columns: DesignationCode, Description,
        /// APIPlan and Explanation. SealImage is set to an empty string on every record and is not
        /// read from the file.
        /// </summary>
        public static void ReadSealArrangements()
        {
            int i;
            sSealArrangement s;
            string[] Items;
            string text;

            //---------------------------------------------------------------------------------------------
            //---------------------------------------------------------------------------------------------
            StreamReader Sreader = null;
            text = null;
            Items = null;
            s = null;

            SealArrangement.DeleteAll();


            //----------------------------------------------------------------
            Sreader = new StreamReader("C:\\Users\\jsmith\\Desktop\\corrosion.txt", System.Text.Encoding.UTF8);
            while (true)
            {
                text = Sreader.ReadLine();
                if (text == null)
                    break;
                //--------------------------------------------------------------------------------------
                //-------------------------------------------------------------------------------
                Items = ReadDataBaseFromExcell.GetSeperatedItems(text);
                i = 0;
                s = new sSealArrangement();
                //---------------------------
                s.DesignationCode = Items[i];
                i = i + 1;
                s.Description = Items[i];
                i = i + 1;
                s.APIPlan = Items[i];
                i = i + 1;
                s.Explanation = Items[i];
                i = i + 1;
                s.SealImage = "";
                //-------------------------------------------------------------------------------
                SealArrangement.Add(s);
            }

            Sreader.Close();
        }

        /// <summary>
        /// Rebuilds all pumps of the given type as renamed copies of OH1 pumps. It first deletes
        /// every row of the pumps table whose type equals the argument. Then, for each line, it
        /// reads the old model pair, the new model pair and a suffix, skips two columns, and reads
        /// the flags for 960, 1450 and 2900 rpm. For each flag of exactly "1", it loads the OH1
        /// pump at that speed, retargets its type, models and suffix, and adds it as a new pump.
        /// Each row needs at least 10 columns.
        /// </summary>
        public static void ConvertPumpName(string type)
        {
            string[] items;
            sPump p960, p1450, p2900;
            string suffix;
            int newModel1;
            int model1, model2, newModel2;
            string text;
            //-------------------------------
            //------------------------------------------------
            StreamReader Sreader = null;
            string sql;
            string check960, check1450, check2900;
            //-----------------------------------------------
            text = null;
            items = null;
            suffix = null;
            check960 = null;
            check1450 = null;
            check2900 = null;
            p2900 = null;
            p1450 = null;
            p960 = null;
            //---------------------------
            Sreader = new StreamReader("C:\\Users\\jsmith\\Desktop\\corrosion.txt", System.Text.Encoding.UTF8);
            //------------------------------------------------------------------
            //delete this type
            sql = string.Format("DELETE FROM pumps WHERE type=N'{0}'", (type ?? "").Replace("'", "''"));
            // Every single quote in type is doubled and a null type becomes an empty string before
            // it is placed inside the N'' literal. The delete runs after the file is opened but
            // before any row is read.
            SqlQuery.ExecuteNonQuery(sql);
            //---------------------------------------------------------------
            while (true)
            {
                text = Sreader.ReadLine();
                if (text == null)
                    break;
                //--------------------------------------------------------------------------------------
                //-------------------------------------------------------------------------------
                items = ReadDataBaseFromExcell.GetSeperatedItems(text);
                // Columns 0 and 1 are the old models, 2 and 3 the new models, and 4 the suffix.
                // The two skipped columns are 5 and 6, so the flags sit at 7, 8 and 9, the same
                // positions CheckPumps and DeleteRedundantPumps use. A row with no flag set adds
                // nothing.
                int i = 0;
                model1 = int.Parse(items[i]);
                i = i + 1;
                model2 = int.Parse(items[i]);
                i = i + 1;
                newModel1 = int.Parse(items[i]);
                i = i + 1;
                newModel2 = int.Parse(items[i]);
                i = i + 1;
                suffix = items[i];
                i = i + 1;
                //--------------
                i = i + 2;
                //---------------
                check960 = items[i];
                i = i + 1;
                check1450 = items[i];
                i = i + 1;
                check2900 = items[i];
                i = i + 1;
                //--------------------------------------------------
                if(check960=="1")
                {
                    int ss = 960;
                    // The source record is always looked up under type "OH1" with an empty suffix,
                    // whatever type and suffix are being produced; only the old model numbers and
                    // the speed select it. For example, a row 32, 160, 40, 200, "B", any two
                    // cells, 0, 1, 0 copies the OH1 pump 32/160 at 1450 rpm and adds it as model
                    // 40/200 with suffix "B" under the new type.
                    p960 = Pumps.GetDetails("OH1", ss, model1, model2, "");
                    p960.type = type;
                    p960.model1 = newModel1;
                    p960.model2 = newModel2;
                    p960.suffix = suffix;
                    Pumps.Add(p960);
                }

                if(check1450 == "1")
                {
                    int ss = 1450;
                    p1450 = Pumps.GetDetails("OH1", ss, model1, model2, "");
                    p1450.type = type;
                    p1450.model1 = newModel1;
                    p1450.model2 = newModel2;
                    p1450.suffix = suffix;
                    Pumps.Add(p1450);
                }

                if(check2900 == "1")
                {
                    int ss = 2900;
                    p2900 = Pumps.GetDetails("OH1", ss, model1, model2, "");
                    p2900.type = type;
                    p2900.model1 = newModel1;
                    p2900.model2 = newModel2;
                    p2900.suffix = suffix;
                    Pumps.Add(p2900);
                }
            }
            Sreader.Close();
        }

        /// <summary>
        /// Cross-checks the stored pumps of one type against the pump list export and reports
        /// problems; nothing in this method changes the stored pumps. It first collects six strings
        /// from every row not marked "NAN". It then reports pairs of stored pumps of this type that
        /// share speed, suffix and both models. Finally it reports each stored pump of this type
        /// that no row lists with its speed flag set to "1".
        /// </summary>
        public static void DeleteRedundantPumps(string type)
        {
            sPump[] allPumps = null;
            ArrayList list = null;
            int i, j,pointer;
            string[] items;
            string text;

            //------------
            //-------------------------------------------------------
            StreamReader Sreader = null;
            text = null;
            items = null;
            allPumps = null;
            //-------------------------------------------------------
            list = new ArrayList();
            Sreader = new StreamReader("C:\\Users\\jsmith\\Desktop\\corrosion.txt", System.Text.Encoding.UTF8);
            while (true)
            {
                text = Sreader.ReadLine();
                if (text == null)
                    break;
                //---------------------------------------------
                items = ReadDataBaseFromExcell.GetSeperatedItems(text);
                // Rows marked "NAN" are left out of the list, so a stored pump that only such rows
                // describe is later reported as redundant.
                if (items[0] == "NAN")
                    continue;
                // The list is flat with a stride of six: entry j is model1, j+1 model2, j+2
                // suffix, and j+3 to j+5 the flags for 960, 1450 and 2900. The matching loop below
                // relies on exactly these six entries being added per row in this order.
                list.Add(items[2]);
                list.Add(items[3]);
                list.Add(items[4]);
                list.Add(items[7]);
                list.Add(items[8]);
                list.Add(items[9]);
            }
            // The file is read completely and closed before Pumps is queried, so the checks below
            // work only from the list.
            Sreader.Close();

            //-----------------------------------------------------------------------
            allPumps = Pumps.GetAllDetails();
            for (i = 0; i < allPumps.Length; i++)
            {
                if (allPumps[i].type != type)
                    continue;
                // Each pair is compared once, from the earlier index. Two copies give one message,
                // and three copies give three (first with second, first with third, second with
                // third).
                for (j = i + 1; j < allPumps.Length; j++)
                {
                     if(allPumps[i].type == allPumps[j].type && 
                        allPumps[i].speed == allPumps[j].speed && 
                        allPumps[i].suffix == allPumps[j].suffix && 
                        allPumps[i].model1 == allPumps[j].model1 && 
                        allPumps[i].model2 == allPumps[j].model2 )
                        MessageBox.Show(allPumps[i].GetPumpName() + " duplicated");
                }
                
            }


            //-----------------------------------
            for (i = 0; i < allPumps.Length; i++)
            {
                // Only pumps of the requested type are checked, as in the duplicate pass.
                if (allPumps[i].type != type)
                    continue;
                bool check = false;
                // pointer is the offset of the speed flag inside a six-entry group: 3 for 960, 4
                // for 1450 and 5 for 2900. Any other speed keeps the initial 3, so it is checked
                // against the 960 flag.
                pointer = 3;
                if (allPumps[i].speed == 960)
                    pointer = 3;
                else if (allPumps[i].speed == 1450)
                    pointer = 4;
                else if (allPumps[i].speed == 2900)
                    pointer = 5;
                for (j = 0; j < list.Count; j = j + 6)
                {
                    // Model numbers are compared as text with the stored integers' ToString form,
                    // so a cell such as "032" or "32.0" does not match a stored 32. The suffix
                    // must match exactly, including case.
                    if ((string)(list[j]) == allPumps[i].model1.ToString() &&
                       (string)(list[j + 1]) == allPumps[i].model2.ToString() &&
                       (string)(list[j + 2]) == allPumps[i].suffix &&
                       (string)(list[j + pointer]) == "1")
                    {
                        check = true;
                        break;
                    }
                }
                //-----------------------
                if (check == true)
                    continue;
                // Reached only when no row matched all four conditions, giving one message for
                // each such pump.
                MessageBox.Show(allPumps[i].GetPumpName() + " is Redundant!!");
            }




            //-------------
            MessageBox.Show("Operation done");
        }
    }
}
