/*
 * Plain data classes with public fields that carry selection criteria, motor data, dimensions and
 * results between the selector and its callers. Apart from constructors that allocate fixed-size
 * arrays or set defaults, none of them holds logic. PumpSelector fills sSelectedPump from a pump's
 * spec, and it reads Q, H, types, speeds, viscosity and ImpellerType from sPumpSelector.
 */
using System.Data.SqlServerCe;
using System.Drawing;

namespace PumpDLL
{
    public class SplineCoeff
    {
        public float m0;
        public float m1;
    };
    public class sLabTestPoint
    {
        public PointF PG;
        public float QTolMin;
        public float QTolMax;
        public float HTolMin;
        public float HTolMax;
    }
    public class sPumpValue
    {
        public float value;
        public bool bRed;
        // conditions associated with HQ chart
        public bool DefectNPSH;
        public bool DefectAllowableRegion;
        public bool DefectPreferedRegion;
        public bool DefectFreelanceQH;
        public bool DefectNotHExcessive5;
    }
    public class sIndexSelector
    {
        public int Imin;
        public int Imax;
        public float t;
    }

    public class HQEfficiency
    {
        public float[] item;
        /// <summary>
        /// The constructor allocates three entries, so code that indexes item should stay within 0
        /// to 2 unless the array is replaced.
        /// </summary>
        public HQEfficiency()
        {
            item = new float[3];
        }
    };
    public class sTechnicalOH
    {
        public string BearingSizeMotorSide;
        public string BearingSizePumpSide;
    }
    public class sPumpDimensionOH
    {
        public int PhiInlet;
        public int PhiOutlet;
        public float Weight;
        public float d;
        public float f;
        public float a;
        public float L5;
        public float h1;
        public float h2;
    }
    public class sMotorSelected
    {
        public float PNmin;
        public float KW;
        public int rpm;

        public int Speed;
        public string Frame;
        public float IN;
        public float IS_IN;
        public float Weight;
        public float PhiD;
        public float k;
    }
    public class sMotorSelector
    {
        public string AreaClassification;
        public string type;
        public int Speed;
        public float Q;
        public float H;

        public bool bViscosity;
        public float viscosity;
        public float Density;
        public float Temperature;
        public float Altitude;
        public bool bOpenValved;
        public string DeratingFactor;
        public string RecommendedPower;
        public bool bMotorSizingBasedOnEndCurve;
    }
    public class sMotorSpec
    {
        public float Pout;
        public float AbsorbedCurrent;
        public float EffTotal;
        public float PH;
        public float PBHP;
        public float Pin;
    }
    /// <summary>
    /// Search criteria for PumpSelector.SelectPumps. Types and speeds restrict which catalogue rows
    /// are loaded, Q and H form the duty point, and an ImpellerType of "All" accepts any impeller
    /// for SEW pumps.
    /// </summary>
    public class sPumpSelector
    {
        public float Q;
        public float H;
        public string[] types;
        public int[] speeds;
        public bool bNPSH;
        public float npsh;
        public string ImpellerType;
        public bool bViscosity;
        public float viscosity;

        /// <summary>
        /// The defaults leave the viscosity and NPSH checks off and set viscosity to 1. SelectPumps
        /// passes that viscosity to GetPower whether or not bViscosity is set.
        /// </summary>
        public sPumpSelector()
        {
            bViscosity = false;
            bNPSH = false;
            viscosity = 1;
        }
    };
    public class sViscosityFactors
    {
        public bool bUncertainity;
        public bool bNormalCondition;
        public float CH;
        public float CQ;
        public float Ceff;
        public float CNPSH;
    }
    /// <summary>
    /// One row of a selection result. SelectPumps copies value and bRed from spec, so the list can
    /// be sorted by value and coloured by bRed without reading spec again.
    /// </summary>
    public class sSelectedPump
    {
        public sPump pump;
        public bool bRed;
        public float value;
        public sPumpSpec spec;
    }
    public class HQEffImp
    {
        public float[] Efficiency;
        public float	ImpSize;

        /// <summary>
        /// Allocates five efficiency entries; code indexing Efficiency should stay within 0 to 4
        /// unless the array is replaced.
        /// </summary>
        public HQEffImp()
        {
            Efficiency		= new float[5];
        }
    };
    public class NPSHImp
    {
        public float ImpSize;
    };
    public class PowerImp
    {
        public float ImpSize;
    };
}
