/*
 * Static helpers that show message boxes with a fixed caption; Question returns false only when
 * the user picks Cancel, and true when the user picks OK.
 */
using System.Windows.Forms;

namespace UtilityDLL
{
    public class Dialog
    {
        public static bool Question(string msg)
        {
            if (DialogResult.Cancel == MessageBox.Show(msg, "AskPro 2", MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
                return false;
            else
                return true;
        }

        public static void Show(string msg)
        {
            MessageBox.Show(msg, "AskPro 2");
        }
    }
}
