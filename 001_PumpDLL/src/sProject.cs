/*
 * A project holds an untyped list of items plus one project-information record and one
 * customer-information record, both fixed at construction.
 */
using System.Collections;

namespace PumpDLL
{
    public class sProject
    {
        public ArrayList ProjectItems;

        public readonly sProjectInformation ProjectInformation = new sProjectInformation();
        public readonly sCustomerInformation CustomerInformation = new sCustomerInformation();

        public sProject()
        {
            ProjectItems = new ArrayList();
        }
    }
}
