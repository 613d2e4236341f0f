/*
 * Stores the chosen pump name and display flags; the constructor sets the name to empty and
 * repeats the false defaults, while the other strings stay null.
 */
namespace PumpDLL
{
    public class sProjectSelector
    {
        public string SelectedPumpName;

        public bool bShowQmin;
        public bool bShowQmax;
        public bool bShowWaterNPSH;

        public string BalancingGrade;
        public string FB;

        public string SelectedCouplingSize;
        
        public sProjectSelector()
        {
            SelectedPumpName = "";

            bShowQmin = false;
            bShowQmax = false;
            bShowWaterNPSH = false;
        }
    }
}
