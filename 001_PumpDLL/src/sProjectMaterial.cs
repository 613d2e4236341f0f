/*
 * Describes material tables for an item: sProjectMaterial pairs a part label with a material, and
 * sProjectMaterials holds arrays of them for seal, coupling and motor plus a few single strings.
 * The constructor first makes empty arrays, then calls the fill methods. Each fill method replaces
 * a whole array with fresh entries whose Part labels are preset. Calling a fill method later
 * discards any materials already entered in that array.
 */
namespace PumpDLL
{
    public class sProjectMaterial
    {
        public string Part;
        public string Material;

        public sProjectMaterial()
        {

        }
    }

    public class sProjectMaterials
    {
        public string PumpMaterial;

        public sProjectMaterial[] SealMaterial;
        public sProjectMaterial[] CouplingMaterial;
        public sProjectMaterial[] MotorMaterial;

        public string CouplingManufacturer;
        public string BaseplateMaterial;

        public string BearingLubrication;

        public sProjectMaterials()
        {
            // These empty arrays are replaced at once by the fill calls below and only matter if
            // those calls are removed.
            SealMaterial = new sProjectMaterial[0];
            CouplingMaterial = new sProjectMaterial[0];
            MotorMaterial = new sProjectMaterial[0];

            SetCouplingMaterialOH1OH2VS4();
            SetMotorMaterial();
            SetSealMaterialOH1OH2VS4();

            CouplingManufacturer = "ASK";
        }

        public void SetCouplingMaterialOH1OH2VS4()
        {
            CouplingMaterial = new sProjectMaterial[2];
            for (int i = 0; i < 2; i++)
            {
                CouplingMaterial[i] = new sProjectMaterial();
            }
            CouplingMaterial[0].Part = "Metal Parts";
            CouplingMaterial[1].Part = "Elastomer Parts";
            // Only the elastomer row gets a default material; the metal row's Material stays null.
            CouplingMaterial[1].Material = "NBR";
        }

        public void SetMotorMaterial()
        {
            MotorMaterial = new sProjectMaterial[2];
            for (int i = 0; i < 2; i++)
            {
                MotorMaterial[i] = new sProjectMaterial();
            }
            MotorMaterial[0].Part = "Frame";
            MotorMaterial[1].Part = "Terminal Box";
        }

        public void SetSealMaterialOH1OH2VS4()
        {
            // Eight rows with labels only; every Material stays null until the user fills it.
            SealMaterial = new sProjectMaterial[8];
            for (int i = 0; i < 8; i++)
            {
                SealMaterial[i] = new sProjectMaterial();
            }
            SealMaterial[0].Part = "Seal face (stationary)";
            SealMaterial[1].Part = "Seal face (rotating)";
            SealMaterial[2].Part = "Elastomer parts";
            SealMaterial[3].Part = "Metal parts";
            SealMaterial[4].Part = "Piping";
            SealMaterial[5].Part = "Gland";
            SealMaterial[6].Part = "Soft packed";
            SealMaterial[7].Part = "Lantern ring";
        }

        /// <summary>
        /// Alternative seal table: four rows, each with a preset material, replacing whatever
        /// SealMaterial held before.
        /// </summary>
        public void SetSealMaterialSEW()
        {
            SealMaterial = new sProjectMaterial[4];
            for (int i = 0; i < 4; i++)
            {
                SealMaterial[i] = new sProjectMaterial();
            }
            SealMaterial[0].Part = "Seal face (stationary)";
            SealMaterial[0].Material = "Silicon Carbide";

            SealMaterial[1].Part = "Seal face (rotating)";
            SealMaterial[1].Material = "Silicon Carbide";

            SealMaterial[2].Part = "Elastomer parts";
            SealMaterial[2].Material = "NBR";

            SealMaterial[3].Part = "Metal parts";
            SealMaterial[3].Material = "1.4571";
        }
    }
}
