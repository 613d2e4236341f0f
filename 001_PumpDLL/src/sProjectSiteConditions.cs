/*
 * Site ambient data as text; the constructor takes units from DefaultUnits and blanks temperature
 * and altitude, while Humidity stays null.
 */
using UtilityDLL;

namespace PumpDLL
{
    public class sProjectSiteConditions
    {
        public string AmbTemperature;
        public string UnitAmbTemperature;

        public string Altitude;
        public string UnitAltitude;

        public string Humidity;

        public sProjectSiteConditions()
        {
            UnitAmbTemperature = DefaultUnits.Temperature;
            UnitAltitude = DefaultUnits.Length;
            Altitude = "";
            AmbTemperature = "";
        }
    }
}
