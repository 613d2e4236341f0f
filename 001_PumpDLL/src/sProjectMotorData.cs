/*
 * Holds an item's motor choices as strings and option flags; the constructor only presets the
 * supplier name, leaving the other strings null and every flag false.
 */
namespace PumpDLL
{
    public class sProjectMotorData
    {
        public string DriverType;
        public string Speed;
        public string AreaClassification;
        public string IngressProtection;
        public string InsulationClass;
        public string VoltageOption;

        public string Connection;
        public string Manufacturer;
        public string MotorProtection;
        public string Mounting;

        public string DriverSuppliedBy;
        public bool AntiCondensateHeater;
        public bool PTC3;
        public bool bCheckValve;
        public bool bSensors;
        public bool bTemperatureWinding;
        public bool bHumidity;
        public bool bWater;
        public bool bUpperBearingTemp;
        public bool bLowerBearingTemp;

        /// <summary>
        /// Stored as text, not numbers; nothing here checks the format.
        /// </summary>
        public string DeratingFactor;
        public string RecommendedPower;
        public bool bMotorSizingBasedOnEndCurve;

        public sProjectMotorData()
        {
            DriverSuppliedBy = "ASK";
        }
    }
}
