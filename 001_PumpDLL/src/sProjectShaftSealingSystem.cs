/*
 * Seal system choices as strings; only the manufacturer gets a preset name, and the rest start
 * null.
 */
namespace PumpDLL
{
    public class sProjectShaftSealingSystem
    {
        public string type;
        public string APIPlan;
        public string DesignationCode;
        public string SealManufacturer;

        public sProjectShaftSealingSystem()
        {
            SealManufacturer = "Seal Tek";
        }
    }
}
