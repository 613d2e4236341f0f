/*
 * Bundles one pump item's data: each section object is created with the item and held in a
 * readonly field, so the reference stays fixed while its contents are edited in place.
 */
namespace PumpDLL
{
    public class sProjectItem
    {
        /// <summary>
        /// Nothing here sets it, so it starts false.
        /// </summary>
        public bool bCanExport;

        public readonly sProjectPumpType PumpType = new sProjectPumpType();
        public readonly sProjectProcessData ProcessData = new sProjectProcessData();
        public readonly sProjectSiteConditions SiteConditions = new sProjectSiteConditions();
        public readonly sProjectMotorData MotorData = new sProjectMotorData();
        public readonly sProjectSelector Selector = new sProjectSelector();
        public readonly sProjectShaftSealingSystem ShaftSealingSystem = new sProjectShaftSealingSystem();
        public readonly sProjectMaterials Materials = new sProjectMaterials();
        public readonly sProjectSpareParts SpareParts = new sProjectSpareParts();
        public readonly sProjectScopeOfSupply ScopeOfSupply = new sProjectScopeOfSupply();
    }
}
