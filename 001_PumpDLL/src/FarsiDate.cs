/*
 * Formats today's date in the Persian calendar as text, in two shapes: year/month/day with
 * slashes, and the same digits run together. Both methods repeat the same steps: read the current
 * local time, split it into Persian year, month and day, cut years below 1400 to their last two
 * digits, and zero-pad month and day to two digits.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Data.SqlServerCe;
using UtilityDLL;

namespace PumpDLL
{
    public class FarsiDate
    {
        public static String GetCurrentFarsiDate()
        {
            String date, month, year;
            PersianCalendar calendar = null;
            int iDate;
            int iMonth;
            int iYear;

            year = null;
            month = null;
            date = null;

            calendar = new PersianCalendar();
            DateTime datetime = System.DateTime.Now;
            iYear = calendar.GetYear(datetime);
            iMonth = calendar.GetMonth(datetime);
            iDate = calendar.GetDayOfMonth(datetime);
            string farsi2;


            year = iYear.ToString();
            month = iMonth.ToString();
            date = iDate.ToString();

            // Substring(2) drops the first two characters, so 1399 becomes "99"; from 1400 on the
            // full four digits stay, and the result grows by two characters.
            if (iYear < 1400)
                year = year.Substring(2);

            if (iMonth < 10)
                month = String.Concat("0", month);

            if (iDate < 10)
                date = String.Concat("0", date);
            // For example, year 1399, month 3, day 7 gives "99/03/07", and 1403-12-09 gives
            // "1403/12/09".
            farsi2 = year + "/" + month + "/" + date;
            return farsi2;
        }

        public static String GetCurrentFarsiDateCascaded()
        {
            String date, month, year;
            PersianCalendar calendar = null;
            int iDate;
            int iMonth;
            int iYear;

            year = null;
            month = null;
            date = null;

            calendar = new PersianCalendar();
            DateTime datetime = System.DateTime.Now;
            iYear = calendar.GetYear(datetime);
            iMonth = calendar.GetMonth(datetime);
            iDate = calendar.GetDayOfMonth(datetime);
            string farsi2;


            year = iYear.ToString();
            month = iMonth.ToString();
            date = iDate.ToString();

            if (iYear < 1400)
                year = year.Substring(2);

            if (iMonth < 10)
                month = String.Concat("0", month);

            if (iDate < 10)
                date = String.Concat("0", date);
            // Same parts with no separator, so 1399-03-07 gives "990307" and 1402-11-05 gives
            // "14021105".
            farsi2 = year+month+date;
            return farsi2;
        }
    }
}
