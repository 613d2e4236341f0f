/*
 * Paints a comparison chart of the operating areas of one pump type at a set of speeds, then
 * overlays a log-log grid and the pump names. DrawOverlappingCurves fetches the pumps, orders
 * them, gives each a shade of one colour family and draws their areas. It then clears a strip at
 * the left edge and calls DrawLogDiagrams, which sets the shared Maths scaling and traces grid
 * lines pixel by pixel onto the bitmap. Grid pixels are recoloured by comparing them with the
 * background colour, so lines look different over background and over anything painted earlier.
 * The small classes at the end hold pump type, fluid and best-efficiency data.
 */
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Data.SqlServerCe;

namespace PumpDLL
{
	public partial class Chart 
	{
        /// <summary>
        /// Decides whether a flow label is printed. Below a maximum of 6000 every label is kept.
        /// Otherwise 5000 is dropped, and for a maximum between 10000 and 50000 the label between
        /// 10000 and 30000 is dropped too; 20000 is the only 1, 2 or 5 step there. Example: qMax
        /// 20000 prints 1 through 2000 and 10000, but neither 5000 nor 20000.
        /// </summary>
        static bool IsQPrintOk(double q, float CurveQMax)
        {
            bool b;

            if (CurveQMax < 6000) {
                b = true;
            }else if (q == 5000 && CurveQMax != 0)
            {
                b = false;
            }
            else if (q > 10000 && q < 30000 && CurveQMax > 10000
            && CurveQMax < 50000)
            {
                b = false;
            }
            else
            {
                b = true;
            }
            return b;
        }
        /// <summary>
        /// Horizontal grid line from x1 to x2 inclusive; a row at or below the bitmap's bottom is
        /// skipped as a whole.
        /// </summary>
        static void DrawLineX(Bitmap bmp, int x1, int x2, int y, Color bk)
        {
            if (y >= bmp.Height) return;

            for (int x = x1; x <= x2; x++)
                SetPixel(bmp, x, y, bk);
        }
        /// <summary>
        /// Vertical counterpart of DrawLineX: a column at or past the right edge is skipped as a
        /// whole.
        /// </summary>
        static void DrawLineY(Bitmap bmp, int x, int y1, int y2, Color bk)
        {
            if (x >= bmp.Width) return;

            for (int y = y1; y <= y2; y++)
                SetPixel(bmp, x, y, bk);
        }
        /// <summary>
        /// Recolours one pixel by what is under it: a pixel that differs from bk turns white, and
        /// one equal to bk turns grey (164, 164, 164). The grid therefore reads grey on the
        /// background and white over filled areas. Coordinates past the right or bottom edge are
        /// ignored.
        /// </summary>
        static void SetPixel(Bitmap bmp, int x, int y, Color bk)
        {
            Color c;

            if (x >= bmp.Width) return;

            if (y >= bmp.Height) return;


            c = bmp.GetPixel(x, y);
            if (c != bk)
            {
                c = Color.FromArgb(255, 255, 255, 255);
            }
            else
            {
                c = Color.FromArgb(255, 164, 164, 164);
            }

            bmp.SetPixel(x, y, c);
        }

        /// <summary>
        /// Draws the log-log grid over the pump areas: a line at every n·10^k of flow from 1 to
        /// qMax and of head from hMin to hMax, with labels at 1, 2 and 5·10^k under the chart for
        /// flow and left of it for head. Sizes follow the 720 x 460 reference chart.
        /// </summary>
        static void DrawLogDiagrams(Graphics g, Bitmap bmp, float qMax, float hMin, float hMax, int x, int y, int Width, int Height, Color bk)
        {
            // The font and the label offsets scale with Width and Height against the 720 x 460
            // reference, e.g. a 1440-wide chart gets a 12.5-point font.
            Font fontDraw = new Font("Microsoft Sans Serif", (float)(6.25 * (float)Width / 720), FontStyle.Regular, GraphicsUnit.Point);
            Brush blackBrush = new SolidBrush(Color.FromArgb(255, 30, 30, 30));
            string s;

            // The scaled area starts 25/460 of the height below y and is that much shorter, while
            // grid lines still run over the full y to y + Height. Every FromQToX and FromHToY call
            // below depends on this scaling.
            Maths.SetScaling(hMin, Width, (int)((float)Height - (float)Height * 25 / 460), hMax, qMax, x, (int)((float)y + (float)Height * 25 / 460));

            // Flow lines start at 1 because the scale puts Q = 1 on the left edge, and n stops
            // once n·10^k passes qMax. For example, qMax 300 gives 1 to 9, 10 to 90, then 100, 200
            // and 300.
            for (double decade = 1; decade <= qMax; decade *= 10)
                for (int n = 1; n <= 9 && n * decade <= qMax; n++)
                {
                    float q = (float)(n * decade);
                    int qx = (int)Maths.FromQToX(q);
                    DrawLineY(bmp, qx, y, y + Height, bk);
                    if ((n == 1 || n == 2 || n == 5) && IsQPrintOk(q, qMax))
                    {
                        s = Maths.FormatedString(q, 0);
                        g.DrawString(s, fontDraw, blackBrush, qx - Maths.GetWidthText(s, fontDraw) / 2, y + Height + (float)Height * 2 / 460);
                    }
                }

            // Head decades start at the power of ten at or below hMin, e.g. hMin 3 starts at 1.
            // Steps outside hMin to hMax are skipped instead of ending the loop, since the first
            // decade can begin below hMin.
            for (double decade = System.Math.Pow(10, System.Math.Floor(System.Math.Log10(hMin))); decade <= hMax; decade *= 10)
                for (int n = 1; n <= 9; n++)
                {
                    float h = (float)(n * decade);
                    if (h < hMin || h > hMax)
                        continue;
                    int hy = (int)Maths.FromHToY(h);
                    DrawLineX(bmp, x, x + Width, hy, bk);
                    if (n == 1 || n == 2 || n == 5)
                    {
                        s = Maths.FormatedString(h, 0);
                        // Head labels are right-aligned against x and raised by 6/460 of the
                        // height above their line.
                        g.DrawString(s, fontDraw, blackBrush, x - Maths.GetWidthText(s, fontDraw), hy - (float)Height * 6 / 460);
                    }
                }
        }


        public static void DrawOverlappingCurves(Graphics g, string type, int[] speeds, float qMax, float hMin, float hMax, int x, int y, int Width, int Height, float viscosity, float brightness, Color bk, Bitmap bmp)
        {
            sPump[] PumpTab = null;
            int i, j;
            bool inf;
            int k;
            float bgt;

            string[] ptypes = { type };

            PumpTab = Pumps.GetAllDetails(ptypes, speeds);

            // Exchange sort over every pair: inf set means PumpTab[j] must come before PumpTab[i],
            // and the two are swapped. Higher speeds come first, then higher model1. For equal
            // model1, a pump at i with suffix S gives way, as does one with L facing anything but
            // S; equal suffixes put the higher model2 first.
            for (i = 0; i < PumpTab.Length; i++)
                for (j = i + 1; j < PumpTab.Length; j++)
                {
                    inf = false;
                    if (PumpTab[i].speed < PumpTab[j].speed) inf = true;
                    else if (PumpTab[i].speed == PumpTab[j].speed)
                    {
                        if (PumpTab[i].model1 < PumpTab[j].model1)
                            inf = true;
                        else if (PumpTab[i].model1 == PumpTab[j].model1)
                        {
                            if (PumpTab[i].suffix == "S") inf = true;
                            else if (PumpTab[i].suffix == "L" && PumpTab[j].suffix != "S") inf = true;
                            else if (PumpTab[i].suffix == PumpTab[j].suffix && PumpTab[i].model2 < PumpTab[j].model2) inf = true;
                        }
                    }
                    // Specific sizes

                    if (PumpTab[i].model1 == 80 && PumpTab[i].model2 == 450 && PumpTab[i].suffix == "XL"
                        && PumpTab[j].model1 == 80 && PumpTab[j].model2 == 400 && PumpTab[j].suffix == "XL")
                        inf = true;

                    // Together with the override above it, this puts 80-400 XL ahead of 80-450 XL
                    // whatever the general rules decided; the two below do the same for 100-400
                    // and 100-450 with no suffix.
                    if (PumpTab[i].model1 == 80 && PumpTab[i].model2 == 400 && PumpTab[i].suffix == "XL"
                        && PumpTab[j].model1 == 80 && PumpTab[j].model2 == 450 && PumpTab[j].suffix == "XL")
                        inf = false;

                    if (PumpTab[i].model1 == 100 && PumpTab[i].model2 == 450 && PumpTab[i].suffix == ""
                        && PumpTab[j].model1 == 100 && PumpTab[j].model2 == 400 && PumpTab[j].suffix == "")
                        inf = true;

                    if (PumpTab[i].model1 == 100 && PumpTab[i].model2 == 400 && PumpTab[i].suffix == ""
                        && PumpTab[j].model1 == 100 && PumpTab[j].model2 == 450 && PumpTab[j].suffix == "")
                        inf = false;


                    // The swap happens inside the inner loop, so position i is compared against
                    // the remaining j with its new occupant.
                    if (inf)
                    {
                        sPump p;
                        p = PumpTab[i];
                        PumpTab[i] = PumpTab[j];
                        PumpTab[j] = p;
                    }
                }

            // steps is at least 1, so a single pump does not divide by zero. Shades run from the
            // base value at k = 0 to 255 at the last pump; for example, 5 pumps give steps 4 and
            // blue values 64, 111, 159, 207 and 255.
            int steps = PumpTab.Length > 1 ? PumpTab.Length - 1 : 1;

            for (k = 0; k < PumpTab.Length; k++)
            {
                Color c = new Color();
                int r, v, b, l;

                // The colour family is picked from speeds[0] only: 960 gives blue, 1450 green,
                // 2900 green-blue, and any other speed red.
                if (speeds[0] == 960)
                {
                    b = k * (255 - 64) / steps + 64;
                    c = Color.FromArgb(255, 0, 0, b);

                }
                else if (speeds[0] == 1450)
                {
                    v = k * (255 - 64) / steps + 64;
                    c = Color.FromArgb(255, 0, v, 0);
                }
                else if (speeds[0] == 2900)
                {
                    v = k * (255 - 32) / steps + 32;
                    b = k * (255 - 64) / steps + 64;
                    c = Color.FromArgb(255, 0, v, b);
                }
                else
                {
                    r = k * (255 - 64) / steps + 64;
                    c = Color.FromArgb(255, r, 0, 0);

                }

                // Brightness 0.5 leaves the colour unchanged, and four times the distance from 0.5
                // is the amount. For example, 0.75 calls ControlPaint.Light with 1.0 and 0.3 calls
                // ControlPaint.Dark with 0.8.
                bgt = (float)(brightness - 0.5);
                if (bgt > 0)
                {
                    c = ControlPaint.Light(c, (float)(bgt * 400 / 100.0));
                }
                else if (bgt < 0)
                {
                    c = ControlPaint.Dark(c, (float)(-bgt * 400 / 100.0));
                }
                System.Drawing.Brush br = new SolidBrush(c);
                // The black outline is 1.5 wide at the reference width, scaled by Width/720.
                System.Drawing.Pen pn = new Pen(Color.FromArgb(255, 0, 0, 0), (float)(1.5 * Width / 720.0));

                // Areas are drawn in the sorted order, so where they overlap the later pumps are
                // painted last.
                PumpTab[k].Draw(g, br, pn, qMax, hMax, hMin, Width, Height, x, y, false, viscosity);
                br.Dispose();
                pn.Dispose();

            }

            // Clear external area

            Brush bbk = new SolidBrush(bk);
            // Fills a strip just left of x with the background; it is 5/720 of the width less one
            // pixel wide and covers anything drawn there.
            g.FillRectangle(bbk, x - Width * 5 / 720, y, Width * 5 / 720 - 1, Height);
            bbk.Dispose();

            // The grid comes after the areas so SetPixel reads their colours when choosing between
            // white and grey.
            DrawLogDiagrams(g, bmp, qMax, hMin, hMax, x, y, Width, Height, bk);

            for (k = 0; k < PumpTab.Length; k++)
            {
                // Names are drawn last so neither the areas nor the grid cover them.
                PumpTab[k].DrawPumpName(g, qMax, hMax, hMin, Width, Height, x, y, viscosity);
            }
        }
	} // End Chart class


	/// <summary>
	/// A pump type with the file names of its catalogue and brochure, which are opened from folders
	/// under the working directory.
	/// </summary>
	public class sPumpType
	{
		public string Name;
        public string Desc; 
		public string Catalogue;
		public string Brochure;
		public string image;

        public void ExecuteCatalogue()
		{
			string s = null;

			// The path is built from the current working directory at call time, and Process.Start
			// hands the file to the system to open.
			s = Directory.GetCurrentDirectory()
				+ @"\Catalogues\"
				+Catalogue;

			System.Diagnostics.Process.Start(s);
		}

		public void ExecuteBrochure()
		{
			string s = null;

			s = Directory.GetCurrentDirectory()
				+ @"\Brochures\"
				+ Brochure;

			System.Diagnostics.Process.Start(s);
		}
	}

	public class sFluidName
	{
		public string Name;
		public string Desc;
	}

	/// <summary>
	/// A best-efficiency point: its flow, head and efficiency.
	/// </summary>
	public class sMaxEfficiency
	{
		public float Q;
		public float H;
		public float Eff;
	}
}
