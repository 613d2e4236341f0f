/*
 * Stores a project's identifying strings; the constructor presets the revision and stamps the
 * order and arrangement dates.
 */
using UtilityDLL;

namespace PumpDLL
{
    public class sProjectInformation
    {
        public string ProjectNo;
        public string ProjectName;
        public string Client;
        public string OrderDate;
        public string OrderNo;
        public string ItemNo;
        public string RevNo;
        public string ArrangementTime;

        public sProjectInformation()
        {
            RevNo = "A0";
            // Two separate calls, so the two dates are read one after the other and are not forced
            // to match.
            OrderDate = FarsiDate.GetCurrentFarsiDate();
            ArrangementTime = FarsiDate.GetCurrentFarsiDate();
        }
    }
}
