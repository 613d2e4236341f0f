/*
 * Twenty supply flags plus a select-all flag, all false at start.
 */
namespace PumpDLL
{
    public class sProjectScopeOfSupply
    {
        public bool SelectAll;
        public bool[] items;

        public sProjectScopeOfSupply()
        {
            items = new bool[20];
        }
    }
}
