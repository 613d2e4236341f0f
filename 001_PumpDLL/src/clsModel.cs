/*
 * Plain data records for a pump selection library, covering seal arrangements, per-family
 * technical data, weights, nozzle loads, dimensions, baseplates, skids, materials, corrosion
 * resistance, couplings and motors. Every field is public and mutable, with no validation, so
 * whatever fills them decides which values are blank or missing. Only three methods hold logic.
 * One loads a seal picture from a folder under the process working directory. Two hand a motor's
 * own frame and speed fields to the static MotorDimensions or MotorSafeAreaDimensions lookups,
 * whose results come back unchanged.
 */
using System;
using System.Drawing;
using System.IO;

namespace PumpDLL
{
    /// <summary>
    /// One seal arrangement entry, held entirely as text. SealImage holds a bare file name that
    /// GetSealImage resolves, not a full path.
    /// </summary>
    public class sSealArrangement
    {
        public string DesignationCode;
        public string Description;
        public string APIPlan;
        public string Explanation;
        public string SealImage;
        /// <summary>
        /// Returns null when SealImage is null or empty. Otherwise it loads the file and returns a
        /// new Image, which keeps the file open until the caller disposes it. A missing file makes
        /// Image.FromFile throw FileNotFoundException, and unreadable image data makes it throw
        /// OutOfMemoryException; neither is caught here.
        /// </summary>
        public Image GetSealImage()
        {
            Image image;
            string path = null;

            // The non-short-circuit | evaluates both comparisons, and both still behave correctly
            // when SealImage is null.
            if (SealImage == "" | SealImage == null)
            {
                image = null;
            }
            else
            {
                // The path is built from the current working directory, not the assembly's
                // location, so changing the working directory changes which folder is searched.
                // For example, SealImage "a.png" resolves to <working dir>/SealImages/a.png.
                path = Path.Combine(Directory.GetCurrentDirectory(), "SealImages", SealImage);
                image = Image.FromFile(path);
            }
            return image;
        }
    }
    /// <summary>
    /// Technical values stay as strings, so sizes are passed on exactly as stored and are never
    /// parsed or converted.
    /// </summary>
    public class sTechnicalOH1
    {
        public string Model;
        public string BearingBracket; 
        public string BearingSizeMotorSide; 
        public string BearingSizePumpSide;
        public string ShaftDiameterSealChamber;
        public string ShaftDiameterCoupling;
        public string ShaftSealingSize;
    }
    /// <summary>
    /// Same layout as sTechnicalOH1 plus two wear ring fields.
    /// </summary>
    public class sTechnicalOH2
    {
        public string Model; 
        public string BearingBracket;
        public string BearingSizeMotorSide;
        public string BearingSizePumpSide;
        public string ShaftDiameterSealChamber;
        public string ShaftDiameterCoupling;
        public string ShaftSealingSize;
        public string ImpellerWearRing;
        public string CasingWearing;
    }
    public class sTechnicalVS4
    {
        public string Model;
        public string BearingBracket;
        public string BearingSizeMotorSide;
        public string BearingSizePumpSide;
        public string ShaftDiameterSealChamber;
        public string ShaftDiameterCoupling;
        public string ShaftSealingSize;
    }

    /// <summary>
    /// Submersible-style data with separate motor-side and pump-side seal sizes and two cable
    /// sizes, all kept as text.
    /// </summary>
    public class sTechnicalSEW
    {
        public string Model;
        public string P1;
        public string P2;
        public string Speed;
        public string BearingSizeMotorSide;
        public string BearingSizePumpSide;
        public string ShaftSealingSizeMotorSide;
        public string ShaftSealingSizePumpSide;
        public string ImpellerType;
        public string FreePassage;
        public string InstallationType;
        public string MaterialOptions;
        public string CableSizePower;
        public string CableSizeControl;
    }

    public class sMotorDriver
    {
        public string type;
        public string Name;
        public string Option;
    }
    /// <summary>
    /// One row per Model with one text column per H-named field; no arithmetic is done on these
    /// values here.
    /// </summary>
    public class sPumpWeightVS4
    {
        public string Model;
        public string H1000;
        public string H2000;
        public string H3000;
        public string H4000;
        public string H5000;
        public string H6000;
    }
 

    /// <summary>
    /// Integer force and moment components per axis. Fr and Mr are stored fields and are not
    /// computed from the components anywhere in this code.
    /// </summary>
    public class sPumpNozzleLoadVS4
    {
        public string Model;
        public Int32 Fx;
        public Int32 Fy;
        public Int32 Fz;
        public Int32 Fr;
        public Int32 Mx;
        public Int32 My;
        public Int32 Mz;
        public Int32 Mr;

    }
    /// <summary>
    /// Suction and discharge each carry the same eight-value set as sPumpNozzleLoadVS4, prefixed by
    /// nozzle.
    /// </summary>
    public class sPumpNozzleLoadOH
    {
        public string Model;
        public Int32 SuctionFx;
        public Int32 SuctionFy;
        public Int32 SuctionFz;
        public Int32 SuctionFr;
        public Int32 SuctionMx;
        public Int32 SuctionMy;
        public Int32 SuctionMz;
        public Int32 SuctionMr;
        public Int32 DischargeFx;
        public Int32 DischargeFy;
        public Int32 DischargeFz;
        public Int32 DischargeFr;
        public Int32 DischargeMx;
        public Int32 DischargeMy;
        public Int32 DischargeMz;
        public Int32 DischargeMr;
    }

    /// <summary>
    /// Weight and the letter dimensions are floats, while PhiInlet and PhiOutlet are integers, so
    /// fractional values survive only in the float fields.
    /// </summary>
    public class sPumpDimensionOH1
    {   
        public string Model;
        public float Weight;
        public Int32 PhiInlet;
        public Int32 PhiOutlet;
        public float a;
        public float f;
        public float h1;
        public float h2;
        public float b;
        public float m1;
        public float m2;
        public float n1;
        public float n2;
        public float n3;
        public float w;
        public float s1;
        public float s2;
        public float d;
        public float l;
        public float x;
    }

    /// <summary>
    /// Keyed by PumpSize rather than Model, unlike the other dimension records; all letter
    /// dimensions are integers.
    /// </summary>
    public class sPumpDimensionOH2
    {
        public string PumpSize;
        public float Weight;
        public string BearingBracket;
        public Int32 DN1;
        public Int32 DN2;
        public Int32 a;
        public Int32 c;
        public Int32 f;
        public Int32 h1;
        public Int32 h2;
        public Int32 d1;
    }

    public class sPumpDimensionVS4
    {
        public string Model;
        public Int32 DN2;
        public Int32 DN3;
        public Int32 HMax;
        public Int32 HMin;
        public Int32 LLL;
        public Int32 xMin;
        public Int32 SkidSize;
    }

    /// <summary>
    /// Combines pump dimensions with motor rating fields and two separate weights.
    /// </summary>
    public class sPumpDimensionSEW
    {
        public string Model;
        public float KW;
        public Int32 rpm;
        public string Frame;
        public Int32 MotorSize;
        public Int32 DN1;
        public Int32 DN2;
        public Int32 DN3;
        public Int32 A;
        public Int32 B;
        public Int32 C;
        public Int32 E;
        public Int32 F;
        public float WeightP;
        public float WeightS;

    }

    /// <summary>
    /// SkidSize has the same name and integer type as sPumpDimensionVS4.SkidSize. Size150 is the
    /// only text field; the rest are integers declared together on one line.
    /// </summary>
    public class sSkidSize
    {
        public Int32 SkidSize;
        public string Size150;
        public Int32 D, D1, NoHoles, w, w1, l, l1, Thk;

    }

    /// <summary>
    /// BasePlateNumber is a float, so a lookup comparing it must allow for float equality.
    /// </summary>
    public class sBasePlateOH1
    {
        public float BasePlateNumber;
        public Int32 NumberOfHolesPerSide;
        public float l1, l2, l3, l4, l5, l6, Weight;
    }
    /// <summary>
    /// Field-for-field identical to sBasePlateOH1, but a distinct type, so values cannot be
    /// assigned between the two without copying.
    /// </summary>
    public class sBasePlateOH2
    {
        public float BasePlateNumber;
        public Int32 NumberOfHolesPerSide;
        public float l1, l2, l3, l4, l5, l6, Weight;
    }
    /// <summary>
    /// Chemistry, hardness and temperature data are held as strings, so ranges or ranges with units
    /// pass through unparsed.
    /// </summary>
    public class sMaterial
    {
        public string MaterialName;
        public string MaterialNo; 
        public string Category;
        public string Usage;
        public string NACE_MR_0175;
        public string TempRange;
        public string YieldStress;
        public string Hardness;
        public string CarbonPercentage;
        public string ChromePercentage;
        public string NikelPercentage;
        public string MolbidenPercentage;
        public string MangiumPercentage;

    }
    //Material Class for SEW Pump
    public class sMaterialClassSEW
    {
        /// <summary>
        /// Part names a component; each remaining field holds that component's entry for one
        /// material column.
        /// </summary>
        public string Part;
        public string G;
        public string D;
        public string B;
        public string N;
        public string NAB;
        public string S;
    }
    /// <summary>
    /// Its material columns match the Boolean columns of sCorrosionResistance, except D2, which
    /// exists only there.
    /// </summary>
    public class sMaterialClass
    {
        public string Part;
        public string I1;
        public string I2;
        public string S1;
        public string S3;
        public string S4;
        public string S5;
        public string S6;
        public string S8;
        public string C6;
        public string A7;
        public string A8;
        public string D1;
        public string R1;
        public string P1;
        public string P2;
        public string T1;
    }
    public class sPartsSEW
    {
        public string CasingAndSealChamber;
        public string Impeller;
        public string SuctionBush;
        public string Shaft;
        public string MotorFrame;
        public string MechanicalSeal;
        public string MotorTerminalBox;
        public string CableGland;
        public string Cable;
        public string DockFoot;
        public string CoolingJacket;
        public string Chain;
        public string GuideRail;
        public string CaseAndGlandStudAndWettedFasteners;
    }

    public class sParts
    {
        public string CaseAndSealChamber;
        public string Impeller; 
        public string CaseWearRings ;
        public string ImpellerWearRings ;
        public string Shaft ;
        public string ThroatBushing;
        public string ShaftSleeve ;
        public string CaseAndGlandStuds ;
        public string CaseGasket ;
        public string OnlyForVS4Pumps ;
        public string WettedFasteners ;
    }

    /// <summary>
    /// One medium per row, with a true or false flag per material column, parallel to
    /// sMaterialClass.
    /// </summary>
    public class sCorrosionResistance
    {
        public string PumpMedium;
        public string Formula;
        public Boolean I1;
        public Boolean I2;
        public Boolean S1;
        public Boolean S3;
        public Boolean S4;
        public Boolean S5;
        public Boolean S6;
        public Boolean S8;
        public Boolean C6;
        public Boolean A7;
        public Boolean A8;
        public Boolean D1;
        public Boolean D2;
        public Boolean R1;
        public Boolean P1;
        public Boolean P2;
        public Boolean T1;
    }

    /// <summary>
    /// All sizes are integers; only Weight can hold a fraction.
    /// </summary>
    public class sCoupling
    {
        public Int32 size;
        public Int32 TkN;
        public Int32 MotorSideBoreDia;
        public Int32 PumpSideBoreDia;
        public Int32 SpacerLZ ;
        public Int32 SpacerBetweenShaft;
        public float Weight ;
    }
    /// <summary>
    /// Pole2 to Pole8 are independent flags, so one frame row may mark several pole counts at once.
    /// </summary>
    public class sMotorDimensions
    {
        public string type;
        public string Frame;
        public Boolean Pole2;
        public Boolean Pole4;
        public Boolean Pole6;
        public Boolean Pole8;
        public string FlangeSize;
        public float a;
        public float b;
        public float f;
        public float k;
        public float p;
        public float PhiD;
    }
    /// <summary>
    /// Holds both rpm and Speed. The dimension lookup reads rpm only, so Speed has no effect on
    /// which dimensions come back.
    /// </summary>
    public class sMotor
    {
        public string Frame;
        public string type;
        public Int32 rpm;
        public float KW;
        public float hp;
        public Int32 Speed;
        public float Etta;
        public float CosPhi;
        public float IN;
        public float IS_IN;
        public float Mass;

        /// <summary>
        /// Returns exactly what MotorDimensions.GetDetails gives for this motor's type, Frame and
        /// rpm; a null or default from that call reaches the caller unchanged.
        /// </summary>
        public sMotorDimensions GetMotorDimensions()
        {
            var Dim = new sMotorDimensions();
            Dim = MotorDimensions.GetDetails(this.type, this.Frame, this.rpm);
            return Dim;
        }

    }
    /// <summary>
    /// Like sMotorDimensions but without type, matching a lookup keyed on Frame and rpm alone.
    /// </summary>
    public class sMotorSafeAreaDimensions
    {
        public string Frame;
        public Boolean Pole2;
        public Boolean Pole4;
        public Boolean Pole6;
        public Boolean Pole8;
        public string FlangeSize;
        public float a;
        public float b;
        public float f;
        public float k;
        public float p;
        public float PhiD;
    }
    //Motor Safe area
    public class sMotorSafeArea
    {
        /// <summary>
        /// Carries both Ett and Etta as separate fields; neither is read by the dimension lookup.
        /// </summary>
        public string Frame;
        public Int32 rpm;
        public float KW;
        public float hp;
        public Int32 Speed;
        public float Ett;
        public float Etta;
        public float CosPhi;
        public float IN;
        public float IS_IN;
        public float Mass;
        /// <summary>
        /// NoiseData exists only on this motor record, not on sMotor.
        /// </summary>
        public float NoiseData;

        /// <summary>
        /// Passes Frame and rpm to MotorSafeAreaDimensions.GetDetails and returns its result as is,
        /// so two motors sharing a frame and rpm get the same dimension row.
        /// </summary>
        public sMotorSafeAreaDimensions GetMotorDimensions()
        {
            var Dim = new sMotorSafeAreaDimensions();
            Dim = MotorSafeAreaDimensions.GetDetails(this.Frame, this.rpm);
            return Dim;
        }

    }
}
