/*
 * Holds an item's pump classification and output settings; the constructor sets the pump type to
 * OH1 and blanks four strings, so only MonitoringSystem and ImpellerType start as null.
 */
namespace PumpDLL
{
    public class sProjectPumpType
    {
        public string PumpSubject;
        public string PumpType;
        public string QTY;
        public string OutputFileName;
        public string Installation;
        public string MonitoringSystem;
        public string ImpellerType;

        public sProjectPumpType()
        {
            PumpType = "OH1";
            QTY = "";
            PumpSubject = "";
            OutputFileName = "";
            Installation = "";
        }
    }
}
