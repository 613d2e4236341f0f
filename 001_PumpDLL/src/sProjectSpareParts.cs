/*
 * Builds spare-part lists for an item: each sProjectSparePartItem carries a name and a part
 * number, plus start-up, five-year and price text for the user. sProjectSpareParts keeps one
 * array, which the constructor fills through SetOH1. Each Set method builds a new array of a fixed
 * size and presets only names and numbers. Calling another Set method to switch lists drops every
 * quantity and price already entered, since old entries are not copied.
 */
namespace PumpDLL
{
    public class sProjectSparePartItem
    {
        public string PartName;
        public string PartNo;
        public string StartUp;
        public string FiveYears;
        public string Price;
    }

    public class sProjectSpareParts
    {
        public sProjectSparePartItem[] SparePart;
        /// <summary>
        /// Starts false, and no Set method changes it.
        /// </summary>
        public bool bSelectRecommended;

        public sProjectSpareParts()
        {
            SetOH1();
        }

        public void SetOH1()
        {
            // Eight rows; StartUp, FiveYears and Price stay null in every row that this and the
            // other Set methods build.
            SparePart = new sProjectSparePartItem[8];
            for (int i = 0; i < 8; i++)
            {
                SparePart[i] = new sProjectSparePartItem();
            }

            SparePart[0].PartName = "Shaft";
            SparePart[0].PartNo = "210";

            SparePart[1].PartName = "Shaft sleeve";
            SparePart[1].PartNo = "220";

            SparePart[2].PartName = "Impeller";
            SparePart[2].PartNo = "230";

            SparePart[3].PartName = "Case wear ring";
            SparePart[3].PartNo = "502.01";

            SparePart[4].PartName = "Shaft sealing assembly";
            SparePart[4].PartNo = "443";

            SparePart[5].PartName = "Bearing - outboard";
            SparePart[5].PartNo = "320.01";

            SparePart[6].PartName = "Bearing - inboard";
            SparePart[6].PartNo = "320.02";

            SparePart[7].PartName = "Set of gasket";
            SparePart[7].PartNo = "932";
        }

        public void SetOH2()
        {
            // Ten rows: the OH1 list with an impeller wear ring and a throat bushing added after
            // the case wear ring, which shifts later rows, e.g. the sealing assembly moves from
            // index 4 to 6.
            SparePart = new sProjectSparePartItem[10];
            for (int i = 0; i < 10; i++)
            {
                SparePart[i] = new sProjectSparePartItem();
            }

            SparePart[0].PartName = "Shaft";
            SparePart[0].PartNo = "210";

            SparePart[1].PartName = "Shaft sleeve";
            SparePart[1].PartNo = "220";

            SparePart[2].PartName = "Impeller";
            SparePart[2].PartNo = "230";

            SparePart[3].PartName = "Case wear ring";
            SparePart[3].PartNo = "502.01";

            SparePart[4].PartName = "Impeller wear ring";
            SparePart[4].PartNo = "502.02";

            SparePart[5].PartName = "Throat bushing";
            SparePart[5].PartNo = "552";

            SparePart[6].PartName = "Shaft sealing assembly";
            SparePart[6].PartNo = "443";

            SparePart[7].PartName = "Bearing - outboard";
            SparePart[7].PartNo = "320.01";

            SparePart[8].PartName = "Bearing - inboard";
            SparePart[8].PartNo = "320.02";

            SparePart[9].PartName = "Set of gasket";
            SparePart[9].PartNo = "932";
        }

        public void SetVS4()
        {
            // Nine rows, starting at the impeller with no shaft or sleeve, and ending with
            // coupling hubs, mid couplings and plain bearings.
            SparePart = new sProjectSparePartItem[9];
            for (int i = 0; i < 9; i++)
            {
                SparePart[i] = new sProjectSparePartItem();
            }

            SparePart[0].PartName = "Impeller";
            SparePart[0].PartNo = "230";

            SparePart[1].PartName = "Impeller wear ring";
            SparePart[1].PartNo = "502.02";

            SparePart[2].PartName = "Shaft sealing assembly";
            SparePart[2].PartNo = "433";

            SparePart[3].PartName = "Bearing - outboard";
            SparePart[3].PartNo = "320.01";

            SparePart[4].PartName = "Bearing - inboard";
            SparePart[4].PartNo = "320.02";

            SparePart[5].PartName = "Set of gasket";
            SparePart[5].PartNo = "932";

            SparePart[6].PartName = "Coupling hubs";
            SparePart[6].PartNo = "115";

            SparePart[7].PartName = "Mid couplings";
            SparePart[7].PartNo = "116";

            SparePart[8].PartName = "Plain bearings";
            SparePart[8].PartNo = "330";
        }

        public void SetSEW()
        {
            // Eight rows, the same count as OH1, but with a rotor, a suction bush and two shaft
            // seals in place of the shaft, sleeve, case wear ring and sealing assembly. The same
            // index names different parts in each list, e.g. index 1 is Shaft sleeve in OH1 but
            // Impeller here, so rows must be matched by content rather than position.
            SparePart = new sProjectSparePartItem[8];
            for (int i = 0; i < 8; i++)
            {
                SparePart[i] = new sProjectSparePartItem();
            }

            SparePart[0].PartName = "Rotor";
            SparePart[0].PartNo = "380";

            SparePart[1].PartName = "Impeller";
            SparePart[1].PartNo = "230";

            SparePart[2].PartName = "Suction bush";
            SparePart[2].PartNo = "502";

            SparePart[3].PartName = "Shaft seal - motor side";
            SparePart[3].PartNo = "433.01";

            SparePart[4].PartName = "Shaft seal - pump side";
            SparePart[4].PartNo = "433.02";

            SparePart[5].PartName = "Bearing - outboard";
            SparePart[5].PartNo = "320.01";

            SparePart[6].PartName = "Bearing - inboard";
            SparePart[6].PartNo = "320.02";

            SparePart[7].PartName = "Set of O-rings";
            SparePart[7].PartNo = "932";
        }
    }
}
