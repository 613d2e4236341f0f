/*
 * Fades in up to two forms by raising their opacity a little on each Update call. AddForm makes a
 * form fully transparent and puts it in an empty slot; when both slots are full, it replaces them
 * in turn.
 */
using System;
using System.Windows.Forms;

namespace UtilityDLL
{
    public class Fade
    {
        private static Form form1, form2;
        private static int formTurn;

        public static void Update()
        {
            Update(form1);
            Update(form2);
        }

        private static void Update(Form form)
        {
            if (form != null)
                if (form.Opacity < 1)
                try
                {
                    // Each call adds 0.05, so a form added at 0 needs about 20 Update calls to
                    // become fully opaque; if the assignment throws, opacity is set straight to 1.
                    form.Opacity += 0.05;
                }
                catch (Exception)
                {
                    form.Opacity = 1;
                }            
        }

        public static void Init()
        {
            form1 = form2 = null;
            formTurn = 0;
        }

        public static void AddForm(Form form)
        {
            if      (form1 == null)     form1 = form;
            else if (form2 == null)     form2 = form;
            else if (formTurn == 0)     form1 = form;
            else if (formTurn == 1)     form2 = form;
            else                        form1 = form;

            // formTurn flips on every add, including adds that fill an empty slot: after A fills
            // form1 and B fills form2, formTurn is back to 0, so C replaces form1.
            formTurn++;
            if (formTurn >= 2)
                formTurn = 0;

            form.Opacity = 0;
        }
    }
}
