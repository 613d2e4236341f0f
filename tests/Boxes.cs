using System;
using System.Windows.Forms;

// Answers the modal boxes that a call opens, so that no test leaves one waiting.
static class Boxes
{
    public static int Answered;

    public static void Answering(DialogResult result, Action action)
    {
        Timer timer = new Timer { Interval = 50 };
        timer.Tick += (sender, e) =>
        {
            foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
                if (form.Modal && form.DialogResult == DialogResult.None)
                {
                    Answered++;
                    form.DialogResult = result;
                }
        };
        Answered = 0;
        timer.Start();
        try { action(); }
        finally { timer.Stop(); timer.Dispose(); }
    }
}
