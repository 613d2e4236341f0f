/*
 * Records an item's process conditions, with each value stored as text beside a separate unit
 * string. The constructor copies the units from DefaultUnits at build time, so an object keeps
 * those units even if the defaults change later.
 */
using UtilityDLL;

namespace PumpDLL
{
    public class sProjectProcessData
    {
        public string RatedFlow;
        public string UnitRatedFlow;
        public string DiffHead;
        public string UnitDiffHead;
        public string Speed;
        public string Density;
        public string UnitDensity;
        public string Viscosity;
        public string UnitViscosity;
        public string NPSHa;
        public string UnitNPSHa;
        public string FluidName;
        public string FluidTemp;
        public string UnitFluidTemp;
        public string PumpLength;
        public string UnitPumpLength;

        public string Continuity;
        public string SuctionPressureMax;
        public string UnitSuctionPressureMax;
        public string DischargePressure;
        public string UnitDischargePressure;
        
        public bool[] Options;

        public sProjectProcessData()
        {
            Speed = "All";
            Continuity = "Intermittent";
            UnitRatedFlow = DefaultUnits.FlowRate;
            UnitDiffHead = DefaultUnits.Length;
            UnitNPSHa = DefaultUnits.Length;
            UnitPumpLength = DefaultUnits.Length;
            // Pump length reuses the length unit but swaps metres for millimetres, e.g. a default
            // of m becomes mm; any other length unit is kept as is.
            if (UnitPumpLength == "m")
            {
                UnitPumpLength = "mm";
            }

            UnitFluidTemp = DefaultUnits.Temperature;
            UnitSuctionPressureMax = DefaultUnits.Pressure;
            UnitDischargePressure = DefaultUnits.Pressure;
            UnitDensity = DefaultUnits.Density;
            UnitViscosity = DefaultUnits.Viscosity;
            

            // Five flags, all false at start.
            Options = new bool[5];
        }
    }
}
