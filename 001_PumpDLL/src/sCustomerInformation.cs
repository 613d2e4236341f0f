/*
 * Holds a customer's contact details and logo file name as plain public strings, all null until
 * set.
 */
namespace PumpDLL
{
    public class sCustomerInformation
    {
        public string Name;
        public string Address;
        public string Tel;
        public string Fax;

        public string ContactPerson;
        public string LogoFileName;
    }
}
