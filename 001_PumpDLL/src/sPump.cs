/*
 * Models a pump as five fitted head-flow curves and derives operating values for a duty point (Q,
 * H) by finding the pair of curves that brackets it and blending their data with a fraction t.
 * Index 0 is treated as the top curve and index 4 as the bottom one. The Get* calculators (blended
 * coefficients, BEP, NPSH, power, efficiency, end points) feed GetPumpSpec and GetPumpValue, which
 * also set defect flags and a ranking score, and they feed SelectMotor, which sizes a motor from
 * shaft power. The chart methods round their axis ranges with the Get*Scalator helpers and store
 * them with SetScales in static fields; the Linear* conversions and DrawScalators then read those
 * fields, so the shared scale belongs to whichever chart set it last. Viscosity enters through
 * sPumpCurve's correction factors (CQ, CH, Ceff, CNPSH), which are applied to data read at
 * viscosity 1.
 */
using System;

using UtilityDLL;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
namespace PumpDLL
{
	/// <summary>
	/// A pump model with its five impeller curves: computes performance values and draws charts.
	/// </summary>
	public class sPump
	{
        //Graph scales
        static float minH;
        /// <summary>
        /// Together with minH, minQ, maxQ, Width and Height these fields are static, so all sPump
        /// objects share one scale. SetScales overwrites it and the Linear* conversions read it,
        /// which is why DrawRatedCurves, DrawNPSH, DrawPower and the lab charts call SetScales
        /// before converting any point.
        /// </summary>
        static float maxH;

        static float minQ;
        static float maxQ;

        /// <summary>
        /// Pixel size of the plotting area used by the Linear* conversions. Chart code then adds
        /// Width*35/532 to every x, which puts flow 0 to the right of the left-hand labels that
        /// DrawScalators writes into a box Width*30/532 wide.
        /// </summary>
        static int Width;
        static int Height;

        //Pump specification
        public string type;
        public int size1;
        public int size2;
        public int model1;
        public int model2;
        /// <summary>
        /// Speed value passed to ComputeViscosityFactors in each viscosity correction in this
        /// class. It is also appended to pump names and file paths and mapped to a small bonus in
        /// the ranking score.
        /// </summary>
        public int speed;
        /// <summary>
        /// Compared against the empty string before being appended, so an empty suffix is left out
        /// of each formatted name.
        /// </summary>
        public string suffix;
        /// <summary>
        /// Always five curves, created in the constructor. IsInside, Draw and the axis ranges treat
        /// index 0 as the top curve and index 4 as the bottom one, and the bracket searches skip
        /// curves whose coefficient arrays are all zero.
        /// </summary>
        public sPumpCurve[] pumpCurves;

		/// <summary>
		/// Builds the five curve slots, numbering each with its index and linking it back to this
		/// pump, so each curve knows its position and its owner.
		/// </summary>
		public sPump()
		{
			pumpCurves = new sPumpCurve[5];
			for(int i=0;i<5;i++)
			{
                pumpCurves[i] = new sPumpCurve();
                pumpCurves[i].NumCurve = i;
                pumpCurves[i].Parent = this;
			}
		}

		/// <summary>
		/// Asks each curve to compute its own coefficients, in index order. The pump keeps no
		/// coefficients of its own; blended ones are derived on demand by GetCoeff, GetCoeffPower
		/// and GetPumpSpec.
		/// </summary>
		public void ComputeCoeff()
		{
			for(int i=0;i<pumpCurves.Length;i++)
			{
				pumpCurves[i].ComputeCoeff();
			}
		}

		/// <summary>
		/// Joins the five curves' insert fragments with a comma and a space between them and none
		/// after the last. Fragments f0 to f4 give "f0, f1, f2, f3, f4", ready to be embedded in a
		/// larger statement.
		/// </summary>
		public string SqlInsertCurves()
		{
            string answer;
			answer = "";
			for(int i=0;i<pumpCurves.Length;i++)
			{
				answer = answer + pumpCurves[i].SqlInsertCurves();
				if(i!=pumpCurves.Length-1)
				{
					answer = answer + ", ";
				}
			}
            return answer;
		}

        /// <summary>
        /// Joins the fragments the same way as SqlInsertCurves, but each curve also receives its
        /// index so it can build the fragment for its own position.
        /// </summary>
        public string SqlUpdateCurves()
        {
            int i;

            string answer;
            answer = "";
            for (i = 0; i < pumpCurves.Length; i++)
            {
                answer = answer + pumpCurves[i].SqlUpdateCurves(i);
                if (i != pumpCurves.Length - 1)
                {
                    answer = answer + ", ";
                }
            }
            return answer;
        }

        /// <summary>
        /// Hands the same reader to every curve together with the curve's index, in order 0 to 4,
        /// so each curve fills itself from the reader's current state.
        /// </summary>
        public void SqlReadCurves(SqlCeDataReader reader)
        {
            for (int i = 0; i < pumpCurves.Length; i++)
            {
                pumpCurves[i].SqlReadCurves(reader, i);
            }
        }

		/// <summary>
		/// Stores the ranges that the Linear* conversions use. The parameters share names with the
		/// static fields, so the fields are reached through the class name; only the height
		/// parameter is named differently. minQ is stored, but the flow conversions scale from zero
		/// to maxQ.
		/// </summary>
		public static void SetScales(float minQ, float maxQ, float minH, float maxH, int Width, int _Height)
		{
            sPump.minQ = minQ;
            sPump.maxQ = maxQ;
            sPump.minH = minH;
            sPump.maxH = maxH;
            sPump.Width = Width;
            Height = _Height;
		}

		/// <summary>
		/// Maps a head value to a pixel row, with minH at the bottom row (Height) and maxH at row
		/// 0, because screen y grows downwards. Example: minH 10, maxH 50, Height 400 and h 20 give
		/// t 0.25 and y = 400 - 100 = 300.
		/// </summary>
		public static float LinearFromHToY(float h)
		{
			float answer;

			float t = (float)((h-minH)/(maxH-minH));
			float x = (float)((float)Height - t*Height);
			answer = x;

			return answer;
		}

		/// <summary>
		/// Inverse of LinearFromHToY. With the same scale, y 300 gives t = 1 - 300/400 = 0.25 and
		/// head = 0.25*40 + 10 = 20.
		/// </summary>
		public static float LinearFromYToH(int y)
		{
			float answer;

			float t = (float)(1-(float)y/(float)Height);
			answer = (float)(t * (maxH - minH) + minH);

			return answer;
		}

		/// <summary>
		/// Maps a flow to a pixel column, with flow 0 at column 0 and maxQ at Width. Example: maxQ
		/// 145, Width 500 and q 29 give x 100. Callers add the Width*35/532 offset themselves.
		/// </summary>
		public static float LinearFromQToX(float q)
		{
			float answer;

			float x = (float)(q*Width/maxQ);
			answer = x;

			return answer;
		}

		/// <summary>
		/// Inverse of LinearFromQToX for a whole pixel column: x 100 with maxQ 145 and Width 500
		/// gives q 29. The pixel loops use it to sample curves once per column.
		/// </summary>
		public static float LinearFromXToQ(int x)
		{
			float answer;

			float q = (float)(x*maxQ/Width);
			answer = q;

			return answer;
		}

        /// <summary>
        /// Fills and outlines the pump's coverage area between curve 0 and curve 4 on a chart
        /// scaled by Maths.SetScaling rather than SetScales, and can label the area with the full
        /// pump name. The outline runs along curve 0, across the right-hand ends, back along curve
        /// 4 and across the left-hand starts. Inside this method the parameters maxQ, maxH, minH,
        /// Width and Height hide the static scale fields of the same names.
        /// </summary>
        public void Draw(Graphics g, Brush brush, Pen pen,
            float maxQ, float maxH, float minH, int Width, int Height, int x0, int y0, bool bDrawName,
            float viscosity)
        {
            int i;
            PointF[] points=null;
            string pumpName=null;
            float[] coeff=null;
            Font fontDraw;

            fontDraw = null;

            int x, y;

            PointF max1, max2, min1, min2;

            Brush dashBrush = null;

            // Sets the Maths scale with the plot's top moved down by Height*25/460 and its height
            // shortened by the same amount, measured from the origin x0, y0.
            Maths.SetScaling(minH, Width, (int)((float)Height - (float)Height * 25 / 460), maxH, maxQ, x0, (int)((float)y0 + (float)Height * 25 / 460));

            min1 = new PointF();
            min2 = new PointF();
            max1 = new PointF();
            max2 = new PointF();

            // Corner points of the area: the first and last data points (indices 0 and 4) of the
            // top and bottom curves.
            min1.X = pumpCurves[0].Q[0];
            min1.Y = pumpCurves[0].H[0];
            min2.X = pumpCurves[0].Q[4];
            min2.Y = pumpCurves[0].H[4];
            max1.X = pumpCurves[4].Q[0];
            max1.Y = pumpCurves[4].H[0];
            max2.X = pumpCurves[4].Q[4];
            max2.Y = pumpCurves[4].H[4];

            // Moves the corners to their viscosity-corrected positions, so the area matches the
            // corrected curves evaluated from GetCoeffWithViscosityApplied below.
            min1 = pumpCurves[0].ConvertToViscos(min1,viscosity);
            min2 = pumpCurves[0].ConvertToViscos(min2, viscosity);
            max1 = pumpCurves[4].ConvertToViscos(max1, viscosity);
            max2 = pumpCurves[4].ConvertToViscos(max2, viscosity);

            // Pixel columns of the four corners; n1 and n2 are the number of columns spanned by
            // the top and bottom curves.
            int x1 = (int)Maths.FromQToX(min1.X);
            int x2 = (int)Maths.FromQToX(min2.X);
            int x3 = (int)Maths.FromQToX(max1.X);
            int x4 = (int)Maths.FromQToX(max2.X);

            int n1 = x2 - x1;
            int n2 = x4 - x3;

            float x_1, x_2, y_1, y_2;
            i = 0;
            // Exact size of the outline: n1+1 points for the top curve, 200 for the right edge,
            // n2+1 for the bottom curve and 200 for the left edge, which adds up to n1+n2+402.
            points = new System.Drawing.PointF[n1+1+n2+401];

            coeff = pumpCurves[0].GetCoeffWithViscosityApplied(viscosity);
            // Samples the top curve once per pixel column, left to right, evaluating its corrected
            // polynomial at each column's flow.
            for(int xx=x1; xx<=x2; xx++)
            {
                x_1 = Maths.FromXToQ(xx);
                y_1 = Maths.ComputeNominal(coeff, x_1);
                y_1 = Maths.FromHToY(y_1);
                points[i].X = xx;
                points[i].Y = y_1;
                i = i + 1;
            }

            // Maths.Add200Points writes the right-hand edge into the array starting at index i,
            // which is why i then advances by exactly 200.
            Maths.Add200Points(min2.Y, min2.X, max2.Y, max2.X, points, i);
            i = i + 200;

            coeff = pumpCurves[4].GetCoeffWithViscosityApplied(viscosity);
            // Walks the bottom curve right to left, so the outline continues from the right-hand
            // edge without crossing itself.
            for(int xx=x4; xx>=x3; xx--)
            {
                x_2 = Maths.FromXToQ(xx);
                y_2 = Maths.ComputeNominal(coeff, x_2);
                y_2 = Maths.FromHToY(y_2);
                points[i].X = xx;
                points[i].Y = y_2;
                i = i + 1;
            }

            // Closing edge from the bottom curve's start back to the top curve's start. After it,
            // i equals the array length.
            Maths.Add200Points(max1.Y, max1.X, min1.Y, min1.X, points, i);
            i = i + 200;
            // Any exception raised while filling or outlining is swallowed, so a degenerate
            // outline leaves the area undrawn without stopping the rest of the chart.
            try
            {
                g.FillClosedCurve(brush, points);
                g.DrawClosedCurve(pen, points);
            }
            catch (Exception)
            {
            }

            if (bDrawName)
            {
                x = (int)Maths.FromQToX(min2.X);
                y = (int)Maths.FromHToY(min2.Y);

                pumpName = GetPumpName();
                // The font size scales with Width relative to 720, giving 7.25 points at that
                // width.
                fontDraw = new Font("Microsoft Sans Serif", (float)(7.25 * (float)Width / 720), FontStyle.Regular, GraphicsUnit.Point);
                dashBrush = new SolidBrush(Color.FromArgb(255, 192, 192, 192));

                // The label is right-aligned: the text ends 10 pixels left of the top curve's
                // first corner (min2) and its top sits Height*10/460 above that point.
                g.DrawString(pumpName, fontDraw, dashBrush, (float)(x - 10 - Maths.GetWidthText(pumpName, fontDraw)), (float)((float)y - (float)Height*10/460));
            }
        }

        /// <summary>
        /// Writes the short name model1-model2, plus the suffix when present, next to the end point
        /// of curve 0. It uses the same Maths scale set-up as Draw, so both methods agree on
        /// positions.
        /// </summary>
        public void DrawPumpName(
            Graphics g, 
            float maxQ, float maxH, float minH, int Width, int Height, int x0, int y0, 
            float viscosity)
        {
            string pumpName = null;
            Font fontDraw;
            fontDraw = null;

            int x, y;

            PointF max2;

            Brush blackBrush = null;

            Maths.SetScaling(minH, Width, (int)((float)Height - (float)Height * 25 / 460), maxH, maxQ, x0, (int)((float)y0 + (float)Height * 25 / 460));

            max2 = new PointF();
            max2.X = pumpCurves[0].Q[4];
            max2.Y = pumpCurves[0].H[4];
            // The anchor is the viscosity-corrected last point of curve 0, so the label follows
            // the corrected curve.
            max2 = pumpCurves[0].ConvertToViscos(max2, viscosity);

            int x2 = (int)Maths.FromQToX(max2.X);
            int y2 = (int)Maths.FromHToY(max2.Y);

            pumpName = model1.ToString() + "-" + model2.ToString();
            if (suffix != "")
            {
                pumpName = pumpName + "-" + suffix;
            }
            fontDraw = new Font("Microsoft Sans Serif", (float)(6.25 * (float)Width / 720), FontStyle.Regular, GraphicsUnit.Point);
            blackBrush = new SolidBrush(Color.FromArgb(255, 30, 30, 30));

            x = x2;
            y = y2;

            // The label's right edge sits Width*5/720 left of the anchor, and its top
            // Height*10/460 above it.
            g.DrawString(pumpName, fontDraw, blackBrush, (float)(x - (float)Width * 5/720 - Maths.GetWidthText(pumpName, fontDraw)), (float)((float)y - (float)Height * 10 / 460));
        }

        /// <summary>
        /// Walks along the line from the origin through PG until it crosses the fitted H-Q curve.
        /// The step is the head gap at PG.X divided by m·2000, leftward when the curve lies below
        /// PG. The result is the midpoint of the step that crosses, and PG.X is returned when the
        /// point is already on the curve or no crossing appears within 2000 steps.
        /// </summary>
        static float LabFindIntersectionPointToHQ(PointF[] points, PointF PG)
        {
            float answer;

            int count;
            float x, y;

            // Slope of the ray from the origin through PG; for example, PG (100, 50) gives m 0.5.
            // Each call refits the H-Q curve from points with Maths.SolveEquation.
            float m = (float)(PG.Y / PG.X);
            float[] coeff = Maths.SolveEquation(points);

            float delta1;
            float t;

            float x1,x2;
            float y1,y2;

            y = Maths.ComputeNominal(coeff, PG.X);

            delta1 = 0;
            if (y > PG.Y)
            {
                // Example: curve head 60 at PG.X 100 with PG (100, 50) and m 0.5 gives delta1 =
                // 10/(0.5*2000) = 0.01 flow units per step, moving right.
                delta1 = (float)((y - PG.Y) / (m * 2000));
            }
            else if (y < PG.Y)
            {
                delta1 = (float)((y - PG.Y) / (m * 2000));
            }
            else
            {
                answer = (float)PG.X;
                return answer;
            }

            if (delta1 == 0)
            {
                answer = (float)PG.X;
                return answer;
            }

            // The walk starts at PG.X itself. y1 is set from the ray, but the loop recomputes both
            // the ray height and the curve height at every step.
            x1 = (float)PG.X;

            y1 = (float)(m * x1);

            count = 0;
            while (true)
            {
                float t1, t2, y_1;
                t1 = (float)(m * x1);

                // Each iteration compares the ray height (t1, t2) and the curve height (y_1, y2)
                // at both ends of one step from x1 to x2.
                x2 = (float)(x1 + delta1);

                t2 = (float)(m * x2);

                y_1 = Maths.ComputeNominal(coeff, x1);

                y2 = Maths.ComputeNominal(coeff, x2);

                // When ray and curve meet exactly at the step's far end, that end point is
                // returned directly.
                if (t2 == y2)
                {
                    answer = x2;
                    return answer;
                }

                // A sign change in (ray minus curve) between the two ends puts the crossing inside
                // the step, and the step's midpoint is returned. The second test below covers a
                // crossing in the opposite direction.
                if (t1 < y_1 && t2 > y2)
                {
                    answer = (float)((x1 + x2) / 2);
                    return answer;
                }

                if (t1 > y_1 && t2 < y2)
                {
                    answer = (float)((x1 + x2) / 2);
                    return answer;
                }

                x1 = x2;
                count = (int)(count + 1);

                // After 2001 steps without a crossing, the walk gives up and returns PG.X.
                if (count > 2000)
                {
                    answer = (float)PG.X;
                    return answer;
                }
            }
        }

        /// <summary>
        /// Makes ten left-to-right passes; each replaces a point's Y with the average of itself and
        /// its already-updated predecessor, and the first point never changes. Example: Y values 0,
        /// 10, 10 become 0, 5, 7.5 after one pass. X values are left as they are.
        /// </summary>
        static void SmoothCurve(PointF[] points)
        {
            for (int count = 0; count < 10; count++)
                for (int i = 1; i < points.Length; i++)
                {
                    points[i].Y = (float)((points[i].Y + points[i - 1].Y) / 2);
                }
 
        }

        /// <summary>
        /// Draws a lab-test head curve on fresh axes: a cubic Hermite spline through the measured
        /// points, a duty-point marker for each test point, and an ellipse spanning that point's
        /// flow and head tolerances. A new sPump supplies the instance methods DrawScalators and
        /// DrawSpot; the values they read come from the static scale and their arguments.
        /// </summary>
        public static void DrawLabCurve(System.Drawing.Graphics g, int Width, int Height, PointF[] points, sLabTestPoint[] LabTestPoints)
        {
            double max;
            double min;
            double Qmax;

            double SmallQ;
            double SmallH;
            double BigQ;
            double BigH;

            sPump pump = null;

            pump = new sPump();

            // The axis extents are read from the ends of the array, so the points must be ordered
            // by rising flow, with the highest head first and the lowest head last.
            Qmax = points[points.Length - 1].X;
            max = points[0].Y;
            min = points[points.Length - 1].Y;

            // Flow axis rounding. Example: a last flow of 130 gives a big step of 20, a small step
            // of 5 and a rounded maximum of 135, which becomes 135 + 10 = 145 after the two extra
            // small steps.
            BigQ = GetBigScalator(Qmax, 4.5);
            SmallQ = GetSmallScalator(BigQ);
            Qmax = GetMaxScalator(Qmax, 4.5, SmallQ) + 2 * SmallQ;

            // Head axis rounding over the head span, split into two major intervals. max is
            // rounded up past the data and min is rounded down below it, each with one extra small
            // step.
            BigH = GetBigScalator(max - min, 2);
            SmallH = GetSmallScalator(BigH);
            max = GetMaxScalator(max, 2, SmallH);
            min = GetMinScalator(min, 2, SmallH);

            // Must come before DrawScalators and every Linear* call below, because they read this
            // static scale.
            SetScales(0, (float)Qmax, (float)min, (float)max, Width, Height);

            Pen penScalator = new Pen(Color.FromArgb(255, 96, 96, 96), (float)(2 * (float)Width / 532));
            Pen penDash = new Pen(Color.FromArgb(255, 192, 192, 192), (float)(1 * (float)Width / 532));
            Pen penAxe = new Pen(Color.FromArgb(255, 128, 128, 128), (float)(2 * (float)Width / 532));
            Font fontScalator = new Font("Arial", (float)((float)(Width * 12) / 532), FontStyle.Bold, GraphicsUnit.Pixel);
            Font fontScalatorLegend = new Font("Arial", (float)((float)(Width * 10) / 532), FontStyle.Bold, GraphicsUnit.Pixel);
            Brush blackBrush = new SolidBrush(Color.FromArgb(0, 0, 0));

            pump.DrawScalators(g, Width, Height, (float)Qmax, (float)min, (float)max, (float)BigQ, (float)SmallQ, (float)BigH, (float)SmallH, "m", "ft");

            Pen penCurve = new Pen(Color.FromArgb(0, 0, 0), (float)(2 * (float)Width / 532));

            SplineCoeff[] coeffs = null;
            // Tangent data for each segment. Segment i joins points[i] and points[i+1], so the
            // loops below expect one coefficient entry per gap, points.Length - 1 in all.
            coeffs = Maths.GetSplineCoeff(points, 0.5f);

            PointF[] points2;

            // Takes 500 samples per segment and stores them consecutively, so the whole spline is
            // drawn as one polyline.
            points2 = new PointF[coeffs.Length * 500];

            for (int i = 0; i < coeffs.Length; i++)
            {
                float x1;
                float a, x, y;

                float t2;

                x1 = points[i].X;
                t2 = points[i + 1].X;

                for (int j = 0; j < 500; j++)
                {
                    // a runs from 0 to 1 inclusive across the 500 samples, so each segment's first
                    // and last samples land on its measured end points.
                    a = (float)((float)j / 499);
                    x = (float)(x1 + (t2 - x1) * a);

                    // Cubic Hermite form: the first two basis terms blend the end heads, and the
                    // last two add the start tangent m0 and the end tangent m1. At a = 0 the value
                    // is points[i].Y; at a = 1 it is points[i+1].Y.
                    y = (float)((2 * a * a * a - 3 * a * a + 1) * points[i].Y +
                        (-2 * a * a * a + 3 * a * a) * points[i + 1].Y +
                        (a * a * a - 2 * a * a + a) * coeffs[i].m0 +
                        (a * a * a - a * a) * coeffs[i].m1);

                    // Pixel position, shifted right by Width*35/532 like every plotted x so it
                    // clears the left-hand labels.
                    points2[i * 500 + j].X = (float)(LinearFromQToX(x) + (float)Width * 35 / 532);
                    points2[i * 500 + j].Y = LinearFromHToY(y);
                }
            }

            g.DrawCurve(penCurve, points2);

            // Draws one marker and one tolerance ellipse for each lab test point.
            for (int i = 0; i < LabTestPoints.Length; i++)
            {
                PointF PG = LabTestPoints[i].PG;
                float QTolMax = LabTestPoints[i].QTolMax;
                float QTolMin = LabTestPoints[i].QTolMin;
                float HTolMax = LabTestPoints[i].HTolMax;
                float HTolMin = LabTestPoints[i].HTolMin;
                float x;

                // A selector is built only to carry the point into DrawSpot. Viscosity is set to 1
                // with correction enabled.
                sPumpSelector selector = new sPumpSelector();
                selector.Q = PG.X;
                selector.H = PG.Y;
                selector.bViscosity = true;
                selector.viscosity = 1;
                Pen penSpot = new Pen(Color.FromArgb(0, 100, 0), (float)(2 * (float)Width / 532));
                pump.DrawSpot(g, penSpot, Width, Height, selector);

                Pen penTol = new Pen(Color.FromArgb(100, 0, 100), (float)(2 * (float)Width / 532));
                // Tolerance box in data units, from PG minus the lower percentages to PG plus the
                // upper ones. Example: PG (100, 50) with QTolMin 5, QTolMax 5, HTolMin 3 and
                // HTolMax 3 spans flows 95 to 105 and heads 48.5 to 51.5.
                RectangleF rect = new RectangleF(
                    (float)(PG.X - QTolMin * PG.X / 100), 
                    (float)(PG.Y - HTolMin * PG.Y / 100),
                    (float)((QTolMin + QTolMax) * PG.X / 100),
                    (float)((HTolMin + HTolMax) * PG.Y / 100));

                x = rect.X;
                rect.X = (float)(LinearFromQToX(rect.X) + (float)Width * 35 / 532);
                rect.Y = (float)(LinearFromHToY(rect.Y));
                rect.Width = LinearFromQToX(x + rect.Width) - LinearFromQToX(x);
                rect.Height = LinearFromHToY(rect.Y + rect.Height) - LinearFromHToY(rect.Y);

                g.DrawEllipse(penTol,rect);
            }

            g.DrawString("m3/h", fontScalator, blackBrush, (float)(Width/2), (float)((float)Height + (float)Height * 18 / 283));
        }

        /// <summary>
        /// Checks that the spline through the lab points, built with tangent parameter c, passes
        /// through every test point's tolerance box. Each segment is sampled 500 times as in
        /// DrawLabCurve. A test point passes as soon as one sample lies inside its box, and the
        /// first test point with no such sample makes the answer false. With no test points the
        /// answer is true.
        /// </summary>
        public static bool IsLabCurveAcceptable(PointF[] points, float c, sLabTestPoint[] LabTestPoints)
        {
            bool answer;

            float x;
            SplineCoeff[] coeffs = null;
            coeffs = Maths.GetSplineCoeff(points, c);

            for (int i = 0; i < LabTestPoints.Length; i++)
            {
                PointF PG = LabTestPoints[i].PG;
                float HTolMax = LabTestPoints[i].HTolMax;
                float HTolMin = LabTestPoints[i].HTolMin;
                float QTolMax = LabTestPoints[i].QTolMax;
                float QTolMin = LabTestPoints[i].QTolMin;
                float y;
                float maxy;
                float miny;
                float maxx;
                float minx;

                // Box bounds as percentages of PG. PG (100, 50) with QTolMin 5, QTolMax 10,
                // HTolMin 2 and HTolMax 4 allows flows 95 to 110 and heads 49 to 52.
                miny = (float)(PG.Y - HTolMin * PG.Y / 100);
                maxy = (float)(PG.Y + HTolMax * PG.Y / 100);
                minx = (float)(PG.X - QTolMin * PG.X / 100);
                maxx = (float)(PG.X + QTolMax * PG.X / 100);

                bool b = false;
                for (int ii = 0; ii < coeffs.Length; ii++)
                {
                    float x1;
                    float a;

                    float t2;

                    x1 = points[ii].X;
                    t2 = points[ii + 1].X;

                    for (int j = 0; j < 500; j++)
                    {
                        a = (float)((float)j / 499);
                        x = (float)(x1 + (t2 - x1) * a);

                        y = (float)((2 * a * a * a - 3 * a * a + 1) * points[ii].Y +
                            (-2 * a * a * a + 3 * a * a) * points[ii + 1].Y +
                            (a * a * a - 2 * a * a + a) * coeffs[ii].m0 +
                            (a * a * a - a * a) * coeffs[ii].m1);

                        // Samples outside the box on either axis are skipped, because flow and
                        // head must be inside together.
                        if (x < minx || x > maxx || y < miny || y > maxy)
                        {
                            continue;
                        }

                        // break leaves only this segment's sample loop. Later segments are still
                        // scanned, but b is already true.
                        b = true;
                        break;
                    }
                }

                // One unmet test point is enough to reject the curve.
                if (!b)
                {
                    answer = false;
                    return answer;
                }
            }

            answer = true;
            return answer;
        }

        /// <summary>
        /// Draws the head-flow chart for a duty point. It draws axes from the corrected extremes of
        /// curves 0 and 4, optional Qmin and Qmax lines across the impellers, the standard curves
        /// with efficiency and diameter labels, the rated curve through the duty point with its
        /// marker, and a water-area overlay when a viscous liquid is selected. The flags choose
        /// which of these layers appear; the axes and the units label are always drawn.
        /// </summary>
        public void DrawRatedCurves(System.Drawing.Graphics g, int Width, int Height,
            sPumpSelector selector, bool bStandardCurves, bool bInner, bool bRated, bool bWater, bool bEfficiencies, bool bImpSize, bool bShowQmin, bool bShowQmax)
        {

            int i;

            int j;
            float maxq;
            float Q, H;

            float minq;
            sPumpSpec spec;
            sPumpSpec tempspec;
            float Qm;
            int nX;

            PointF[] points;
            PointF[] pt;

            Pen penCurve = null;
            float[] coeff = null;

            int n;

            n = 0;

            PointF[] qmaxpoints;

            PointF[] qminpoints;

            sPumpSelector tempselector;

            double maxQ;
            double minH;
            double maxH;

            double smallScalatorX;
            double smallScalatorY;
            double bigScalatorX;
            double bigScalatorY;

            // The flow extent is the larger corrected end flow of the top and bottom curves. The
            // head extent runs from the bottom curve's end head up to the top curve's shut-off
            // head.
            maxQ = (double)(System.Math.Max(pumpCurves[0].ConvertToViscosQ(selector, 4), pumpCurves[4].ConvertToViscosQ(selector, 4)));
            maxH = pumpCurves[0].ConvertToViscosH(selector, 0);
            minH = pumpCurves[4].ConvertToViscosH(selector, 4);

            // Splits the head axis into two major intervals; GetBigScalator has a worked example.
            bigScalatorY = GetBigScalator(maxH - minH, 2);
            smallScalatorY = GetSmallScalator(bigScalatorY);
            maxH = GetMaxScalator(maxH, 2, smallScalatorY);
            minH = GetMinScalator(minH, 2, smallScalatorY);
 
            // The flow axis uses 4.5 major intervals plus two extra small steps of room on the
            // right.
            bigScalatorX = GetBigScalator(maxQ, 4.5);
            smallScalatorX = GetSmallScalator(bigScalatorX);
            maxQ = GetMaxScalator(maxQ, 4.5, smallScalatorX) + 2 * smallScalatorX;

            SetScales(0, (float)maxQ, (float)minH, (float)maxH, Width, Height);

            Pen penAxe;
            Font fontScalator;
            Font fontScalatorLegend;
            Brush blackBrush;

            penAxe = new Pen(Color.FromArgb(255, 128, 128, 128), (float)(2 * (float)Width / 532));
            fontScalator = new Font("Arial", (float)((float)(Width * 12) / 532), FontStyle.Bold, GraphicsUnit.Pixel);
            fontScalatorLegend = new Font("Arial", (float)((float)(Width * 10) / 532), FontStyle.Bold, GraphicsUnit.Pixel);
            blackBrush = new SolidBrush(Color.FromArgb(0, 0, 0));

            DrawScalators(g, Width, Height, (float)maxQ, (float)minH, (float)maxH, (float)bigScalatorX, (float)smallScalatorX, (float)bigScalatorY, (float)smallScalatorY, "m", "ft");

            // The Qmin and Qmax guide lines join, across the impellers, the points at 0.3 and 1.2
            // times each curve's corrected BEP flow. These are the same ratios GetPumpSpec uses
            // for the allowable region.
            if (bShowQmin || bShowQmax)
            {
                Brush whiteBrush;

                whiteBrush = new SolidBrush(Color.White);
                Pen blackPen;

                blackPen = new Pen(Color.FromArgb(0, 0, 0), (float)(2 * (float)Width / 532));

                // Count the curves that have coefficients
                n = 0;
                // The first pass counts the usable curves so the point arrays can be sized
                // exactly; the second pass fills them in the same order.
                for (i = 0; i < 5; i++)
                {
                    coeff = pumpCurves[i].GetCoeffWithViscosityApplied(selector);
                    if (Maths.IsZeroArray(coeff))
                    {
                        continue;
                    }
                    else
                    {
                        n = n + 1;
                    }
                }

                qminpoints = new System.Drawing.PointF[n];
                qmaxpoints = new System.Drawing.PointF[n];
                n = 0;
                float q1, h1, q2;
                for (i = 0; i < 5; i++)
                {
                    coeff = pumpCurves[i].GetCoeffWithViscosityApplied(selector);
                    if (Maths.IsZeroArray(coeff))
                    {
                        continue;
                    }
                    else
                    {
                        // BEP flow from the curve's data, scaled by the flow factor CQ for the
                        // selected viscosity.
                        q1 = pumpCurves[i].QBEP;
                        h1 = pumpCurves[i].HBEP;
                        float bep1 = pumpCurves[i].BEP;
                        float npsh1 = pumpCurves[i].GetNPSH(q1);
                        sViscosityFactors vf1 = sPumpCurve.ComputeViscosityFactors(selector.viscosity, q1, h1, (float)(bep1 / 100), q1, (float)speed, npsh1, GetA());
                        q1 = (float)(q1 * vf1.CQ);

                        // The curve's corrected end flow. If 1.2 times the BEP flow reaches this
                        // end flow for any curve, the Qmax line would fall at or past that curve's
                        // end, so bShowQmax is switched off for the rest of the method.
                        q2 = pumpCurves[i].Q[4];
                        sViscosityFactors vf2 = sPumpCurve.ComputeViscosityFactors(selector.viscosity, q1, h1, (float)(bep1 / 100), q2, (float)speed, npsh1, GetA());
                        q2 = (float)(q2 * vf2.CQ);

                        if (q1 * 1.2 >= q2)
                        {
                            bShowQmax = false;
                        }

                        // Points at 0.3 and 1.2 times the corrected BEP flow, with the head read
                        // from the curve at that flow for the selected viscosity. Example: a
                        // corrected BEP flow of 100 puts Qmin at 30 and Qmax at 120.
                        qminpoints[n].X = (float)(LinearFromQToX((float)(q1 * 0.3)) + (float)Width * 35 / 532);
                        qminpoints[n].Y = LinearFromHToY(pumpCurves[i].GetH((float)(q1 * 0.3), selector.viscosity));

                        qmaxpoints[n].X = (float)(LinearFromQToX((float)(q1 * 1.2)) + (float)Width * 35 / 532);
                        qmaxpoints[n].Y = LinearFromHToY(pumpCurves[i].GetH((float)(q1 * 1.2), selector.viscosity));
                        n = n + 1;
                    }
                }

                if (bShowQmin)
                {
                    // Draws a curve through one point per impeller, then a short slanted tick and
                    // a label centred above the first point, which comes from the lowest-index
                    // usable curve.
                    g.DrawCurve(blackPen, qminpoints);
                    g.DrawLine(blackPen,
                        qminpoints[0].X, qminpoints[0].Y,
                        qminpoints[0].X + (float)Width * 5 / 532,
                        qminpoints[0].Y - (float)Height * 5 / 283);
                    {
                        Rectangle rect;
                        // The label box is centred on the point horizontally, placed Width*23/532
                        // above it and Width*15/532 tall. Its white fill hides the grid lines
                        // behind the text.
                        rect = new Rectangle(
                            (int)(qminpoints[0].X - Maths.GetWidthText("Qmin", fontScalator) / 2),
                            (int)(qminpoints[0].Y - (float)Width * 23 / 532),
                            (int)Maths.GetWidthText("Qmin", fontScalator),
                            (int)((float)Width * 15 / 532));

                        g.FillRectangle(whiteBrush, rect);
                        g.DrawString("Qmin", fontScalator, blackBrush, rect);
                    }
                }

                if (bShowQmax)
                {
                    g.DrawCurve(blackPen, qmaxpoints);
                    g.DrawLine(blackPen,
                        qmaxpoints[0].X, qmaxpoints[0].Y,
                        qmaxpoints[0].X + (float)Width * 5 / 532,
                        qmaxpoints[0].Y - (float)Height * 5 / 283);
                    {
                        Rectangle rect;
                        rect = new Rectangle(
                            (int)(qmaxpoints[0].X - Maths.GetWidthText("Qmax", fontScalator) / 2),
                            (int)(qmaxpoints[0].Y - (float)Width * 23 / 532),
                            (int)Maths.GetWidthText("Qmax", fontScalator),
                            (int)((float)Width * 15 / 532));

                        g.FillRectangle(whiteBrush, rect);
                        g.DrawString("Qmax", fontScalator, blackBrush, rect);
                    }
                }
            }

            // The top and bottom curves are always drawn; the inner curves 1 to 3 are drawn only
            // when bInner is set.
            if (bStandardCurves)
            {
                for (i = 0; i < 5; i++)
                {
                    switch (i)
                    {
                        case 0:
                        case 4:
                            break;
                        default:
                            if (!bInner)
                            {
                                continue;
                            }
                            break;
                    }

                    coeff = pumpCurves[i].GetCoeffWithViscosityApplied(selector);
                    // Start and end flows (points 0 and 4) after correction. They go to
                    // DrawBinomial as the first and last flow of the drawn span.
                    maxq = pumpCurves[i].ConvertToViscosQ(selector, 0);
                    minq = pumpCurves[i].ConvertToViscosQ(selector, 4);
                    penCurve = new Pen(Color.FromArgb(0, 0, 0), (float)(2 * (float)Width / 532));

                    pt = null;
                    // Efficiency labels normally go on all five data points; inner curves of SEW
                    // pumps get only the first four.
                    nX = 5;
                    if (type == "SEW")
                    {
                        if (i != 0 && i != 4)
                        {
                            nX = 4;
                        }
                    }
                    pt = new PointF[nX];

                    // Each label point holds a corrected flow and the curve's efficiency there at
                    // the selected viscosity. DrawBinomial skips points whose efficiency is 0.
                    for (j = 0; j < 5; j++)
                    {
                        if (j < nX)
                        {
                            pt[j].X = pumpCurves[i].ConvertToViscosQ(selector, j);
                        }
                        Q = pumpCurves[i].ConvertToViscosQ(selector, j);
                        if (j < nX)
                        {
                            pt[j].Y = pumpCurves[i].GetEfficiency(Q, selector.viscosity);
                        }
                    }

                    DrawBinomial(g, penCurve, Width, Height, coeff[0], coeff[1], coeff[2], coeff[3], coeff[4], maxq, minq, pumpCurves[i].ImpSize, pt, bEfficiencies, bImpSize);
                }
            }

            // The rated curve is the blend of the two curves that bracket the duty point, drawn
            // over GetPumpSpec's interpolated flow range.
            if (bRated)
            {

                spec = GetPumpSpec(selector);
                float a, b, c, d, e;
                float maxQk, minQk;

                a = spec.Coeff[0];
                b = spec.Coeff[1];
                c = spec.Coeff[2];
                d = spec.Coeff[3];
                e = spec.Coeff[4];
                maxQk = spec.Qmax;
                minQk = spec.Qmin;

                penCurve = new Pen(Color.FromArgb(100, 0, 0), (float)(2 * (float)Width / 532));
                points = new PointF[6];

                // A fresh selector copies only the NPSH and viscosity settings, so each efficiency
                // lookup below runs GetPumpSpec at a new point on the rated curve.
                tempselector = new sPumpSelector();
                tempselector.bNPSH = selector.bNPSH;
                tempselector.bViscosity = selector.bViscosity;
                tempselector.viscosity = selector.viscosity;

                // Places five efficiency labels at equal flow steps from 0 to the rated maximum,
                // each with its head from the rated polynomial. Example: Qm 200 gives flows 0, 50,
                // 100, 150 and 200.
                Qm = spec.Qmax;
                for (i = 0; i < 5; i++)
                {
                    Q = (float)(Qm * (float)i / 4);
                    H = (float)(a * Q * Q * Q * Q + b * Q * Q * Q + c * Q * Q + d * Q + e);
                    tempselector.Q = Q;
                    tempselector.H = H;
                    tempspec = GetPumpSpec(tempselector);
                    points[i].X = Q;
                    points[i].Y = tempspec.Efficiency;
                }
                // A sixth label marks the blended BEP flow and efficiency.
                points[5].X = spec.QBEP;
                points[5].Y = spec.BEP;

                // Here the span runs from minQk to maxQk, which are GetPumpSpec's interpolated
                // start and end flows.
                DrawBinomial(g, penCurve, Width, Height, a, b, c, d, e, minQk, maxQk, spec.ImpSize, points, bEfficiencies, bImpSize);

                penCurve = new Pen(Color.FromArgb(0, 100, 0), (float)(2 * (float)Width / 532));
                // The duty-point marker is drawn after the curves, so it is painted over them.
                DrawSpot(g, penCurve, Width, Height, selector);
            }

            if (bWater)
            {
                // The water overlay appears only when viscosity correction is on and the viscosity
                // is above 1.
                if (selector.bViscosity && selector.viscosity > 1)
                {
                    DrawWaterCurve(g, selector);
                }
            }

            // Flow units label centred under the chart, below the bottom axis labels.
            g.DrawString("m3/h", fontScalator, blackBrush, (float)(Width / 2), (float)((float)Height + (float)Height * 18 / 283));
        }

        /// <summary>
        /// Draws the NPSH chart. The vertical range comes from each NPSH curve's lowest and highest
        /// measured flows. The standard curves are sampled per pixel between their first and last
        /// valid NPSH points, and the rated curve runs from a blended start flow to the duty
        /// point's end flow. Viscosity correction scales each flow by CQ before the point is
        /// placed.
        /// </summary>
        public void DrawNPSH(
            Graphics g,
            int Width, int Height,
            sPumpSelector selector, bool bStandardCurves, bool bInner, bool bRated, bool bImpSize)
        {
            int i;
            int j;
            float Q;
            float nominalH;
            float QBEP;
            float HBEP;
            float BEP;
            float NPSHBEP;
            float val;
            float eq;
            float nx;
            float x;
            float t;
            float h;
            float QEnd;
            float impsize;
            float viscosity;
            double temp;
            double min;
            double max;
            double maxQ;

            double bigScalatorX;
            double smallScalatorX;
            double bigScalatorY;
            double smallScalatorY;

            int n;
            int last;
            int x0, x1, x2, xEnd;

            string impstr;

            PointF[] points;
            PointF[] ptemp;

            Pen penCurve;
            Pen penScalator;
            Pen penDash;
            Pen penAxe;
            Font fontScalator;
            Font fontScalatorLegend;
            Font fonttext;
            Brush blackBrush;
            Brush textBrush;
            Brush dashBrush;

            sViscosityFactors viscosityfactors;
            sIndexSelector indexselector;

            viscosity = selector.viscosity;
            maxQ = System.Math.Max(pumpCurves[0].ConvertToViscosQ(selector, 4), pumpCurves[4].ConvertToViscosQ(selector, 4));

            // Sentinel values, replaced by the first usable curve's values. With no usable curve
            // they stay at -1000 and 1000.
            max = -1000;
            min = 1000;

            for (i = 0; i < 5; i++)
            {
                // Curves without NPSH coefficients add nothing to the range.
                if (Maths.IsZeroArray(pumpCurves[i].NPSHCoeff))
                {
                    continue;
                }

                // Highest flow of the NPSH curve
                Q = -1;
                // Scans all ten NPSH slots; a zero slot cannot raise the maximum above a positive
                // flow.
                for (j = 0; j < 10; j++)
                {
                    if (pumpCurves[i].QNPSH[j] > Q)
                    {
                        Q = pumpCurves[i].QNPSH[j];
                    }
                }

                // The head used for the correction comes from the curve whose impeller size equals
                // the size the NPSH data belong to, read at that flow with viscosity 1. It stays 0
                // if no size matches.
                nominalH = 0;
                for (j = 0; j < 5; j++)
                {
                    if (pumpCurves[j].ImpSize == pumpCurves[i].ImpSizeNPSH)
                    {
                        nominalH = pumpCurves[j].GetH(Q, 1);
                        break;
                    }
                }

                // BEP data at that point, taken with viscosity 1, feed the viscosity factors. The
                // flow is then scaled by CQ before NPSH is read there.
                QBEP = GetQBEP(Q, nominalH, 1);
                HBEP = GetHBEP(Q, nominalH, 1);
                BEP = GetBEP(Q, nominalH, 1);
                NPSHBEP = GetNPSH_BEP(Q, nominalH, 1);
                viscosityfactors = sPumpCurve.ComputeViscosityFactors(viscosity, QBEP, HBEP, (float)(BEP / 100), Q, (float)speed, NPSHBEP, GetA());
                temp = Q * viscosityfactors.CQ;

                val = pumpCurves[i].GetNPSH((float)temp, viscosity);
                if (val > max)
                {
                    max = val;
                }

                // Lowest flow of the NPSH curve
                Q = 1000;
                // The lowest-flow scan skips slots where both flow and NPSH are 0, so unused slots
                // do not pull the minimum down to zero.
                for (j = 0; j < 10; j++)
                {
                    if (pumpCurves[i].QNPSH[j] == 0 && pumpCurves[i].NPSH[j] == 0)
                    {
                        continue;
                    }

                    if (pumpCurves[i].QNPSH[j] < Q)
                    {
                        Q = pumpCurves[i].QNPSH[j];
                    }
                }

                nominalH = 0;
                for (j = 0; j < 5; j++)
                {
                    if (pumpCurves[j].ImpSize == pumpCurves[i].ImpSizeNPSH)
                    {
                        nominalH = pumpCurves[j].GetH(Q, 1);
                        break;
                    }
                }

                QBEP = GetQBEP(Q, nominalH, 1);
                HBEP = GetHBEP(Q, nominalH, 1);
                BEP = GetBEP(Q, nominalH, 1);
                NPSHBEP = GetNPSH_BEP(Q, nominalH, 1);
                viscosityfactors = sPumpCurve.ComputeViscosityFactors(viscosity, QBEP, HBEP, (float)(BEP / 100), Q, (float)speed, NPSHBEP, GetA());
                temp = Q * viscosityfactors.CQ;

                val = pumpCurves[i].GetNPSH((float)temp, viscosity);
                if (val < min)
                {
                    min = val;
                }
            }

            bigScalatorX = GetBigScalator(maxQ, 4.5);
            smallScalatorX = GetSmallScalator(bigScalatorX);
            maxQ = GetMaxScalator(maxQ, 4.5, smallScalatorX) + 2 * smallScalatorX;

            // The NPSH axis uses a single major interval over its span, unlike the two intervals
            // used for head.
            bigScalatorY = GetBigScalator(max - min, 1);
            smallScalatorY = GetSmallScalator(bigScalatorY);
            max = GetMaxScalator(max, 1, smallScalatorY);
            min = GetMinScalator(min, 1, smallScalatorY);

            SetScales(0, (float)maxQ, (float)min, (float)max, Width, Height);

            penScalator = new Pen(Color.FromArgb(255, 96, 96, 96), 2);
            penDash = new Pen(Color.FromArgb(255, 192, 192, 192), 1);
            penAxe = new Pen(Color.FromArgb(255, 128, 128, 128), 2);
            fontScalator = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Pixel);
            fontScalatorLegend = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Pixel);
            blackBrush = new SolidBrush(Color.FromArgb(0, 0, 0));

            DrawScalators(g, Width, Height, (float)maxQ, (float)min, (float)max, (float)bigScalatorX, (float)smallScalatorX, (float)bigScalatorY, (float)smallScalatorY, "m", "ft");

            penCurve = new Pen(Color.FromArgb(255, 0, 0, 0), (float)(2 * (float)Width / 532));

            if (bStandardCurves)
            {
                for (i = 0; i < 5; i++)
                {
                    switch (i)
                    {
                        case 0:
                        case 4:
                            break;
                        default:
                            if (!bInner)
                            {
                                continue;
                            }
                            break;
                    }

                    // last becomes the index of the final non-zero NPSH slot. A curve whose first
                    // slot is already 0 has no valid slot and is skipped.
                    last = 9;
                    for (j = 0; j < 10; j++)
                    {
                        if (pumpCurves[i].NPSH[j] == 0)
                        {
                            last = j - 1;
                            break;
                        }
                    }
                    if (last < 0)
                    {
                        continue;
                    }

                    // Start pixel from the first NPSH flow, corrected by CQ for the selected
                    // viscosity.
                    Q = pumpCurves[i].QNPSH[0];
                    eq = pumpCurves[i].GetNPSH(Q);
                    viscosityfactors = sPumpCurve.ComputeViscosityFactors(selector.viscosity, pumpCurves[i].QBEP, pumpCurves[i].HBEP, (float)(pumpCurves[i].BEP / 100), Q, (float)speed, eq, GetA());
                    Q = (float)(Q * viscosityfactors.CQ);
                    x1 = (int)LinearFromQToX(Q);

                    Q = pumpCurves[i].QNPSH[last];
                    eq = pumpCurves[i].GetNPSH(Q);
                    viscosityfactors = sPumpCurve.ComputeViscosityFactors(selector.viscosity, pumpCurves[i].QBEP, pumpCurves[i].HBEP, (float)(pumpCurves[i].BEP / 100), Q, (float)speed, eq, GetA());
                    Q = (float)(Q * viscosityfactors.CQ);

                    // The end is clamped to the curve's own corrected end flow, so the NPSH line
                    // never runs past the head curve.
                    nx = pumpCurves[i].Q[4];
                    eq = pumpCurves[i].GetNPSH(nx);
                    viscosityfactors = sPumpCurve.ComputeViscosityFactors(selector.viscosity, pumpCurves[i].QBEP, pumpCurves[i].HBEP, (float)(pumpCurves[i].BEP / 100), nx, (float)speed, eq, GetA());
                    nx = (float)(nx * viscosityfactors.CQ);

                    if (Q > nx)
                    {
                        Q = nx;
                    }

                    x2 = (int)LinearFromQToX(Q);

                    // Curves without NPSH coefficients are skipped only here, after the pixel
                    // range has been worked out.
                    if (Maths.IsZeroArray(pumpCurves[i].NPSHCoeff))
                    {
                        continue;
                    }

                    // One point per pixel column from x1 to x2 inclusive, each at the
                    // viscosity-aware NPSH for that column's flow.
                    ptemp = new PointF[x2 - x1 + 1];
                    for (j = x1; j <= x2; j++)
                    {
                        ptemp[j - x1].X = (float)j + (float)Width * 35 / 532;
                        x = LinearFromXToQ(j);
                        val = pumpCurves[i].GetNPSH(x, selector.viscosity);
                        ptemp[j - x1].Y = LinearFromHToY(val);
                    }

                    g.DrawCurve(penCurve, ptemp);

                    if (bImpSize)
                    {
                        // Diameter label beside the curve's right end on a white box. A zero size
                        // gives an empty label.
                        impstr = "Ø " + Maths.FormatedString(pumpCurves[i].ImpSize, 1);
                        if (pumpCurves[i].ImpSize == 0)
                        {
                            impstr = "";
                        }
                        fonttext = new Font("Arial", (float)((float)(Width * 12) / 532), FontStyle.Bold, GraphicsUnit.Pixel);
                        textBrush = new SolidBrush(Color.FromArgb(255, 40, 0, 0));
                        dashBrush = new SolidBrush(Color.FromArgb(255, 255, 255, 255));
                        Rectangle rect;
                        rect = new Rectangle(
                            (int)(x2 + (float)Width * 37 / 532),
                            (int)(ptemp[ptemp.Length - 1].Y - (float)Height * 20 / 283),
                            (int)Maths.GetWidthText(impstr, fonttext),
                            (int)((float)Width * 15 / 532));

                        g.FillRectangle(dashBrush, rect);
                        g.DrawString(impstr, fonttext, textBrush, rect);
                    }
                }
            }

            if (bRated)
            {
                penCurve = new Pen(Color.FromArgb(255, 128, 0, 0), (float)(2 * (float)Width / 532));
                impsize = GetImpellerSize(selector.Q, selector.H, selector.viscosity);

                // NPSH data are bracketed by impeller size rather than by head-flow position, so
                // the rated line blends the two NPSH curves nearest the duty point's interpolated
                // diameter.
                indexselector = GetIndexSelectorNPSH(selector.Q, selector.H, selector.viscosity);

                n = indexselector.Imin;
                Q = pumpCurves[n].QNPSH[0];
                eq = pumpCurves[n].GetNPSH(Q);
                viscosityfactors = sPumpCurve.ComputeViscosityFactors(selector.viscosity, pumpCurves[n].QBEP, pumpCurves[n].HBEP, (float)(pumpCurves[n].BEP / 100), Q, (float)speed, eq, GetA());
                Q = (float)(Q * viscosityfactors.CQ);
                x1 = (int)LinearFromQToX(Q);

                n = indexselector.Imax;
                Q = pumpCurves[n].QNPSH[0];
                eq = pumpCurves[n].GetNPSH(Q);
                viscosityfactors = sPumpCurve.ComputeViscosityFactors(selector.viscosity, pumpCurves[n].QBEP, pumpCurves[n].HBEP, (float)(pumpCurves[n].BEP / 100), Q, (float)speed, eq, GetA());
                Q = (float)(Q * viscosityfactors.CQ);
                x2 = (int)LinearFromQToX(Q);

                t = indexselector.t;

                // The start pixel is blended like the data: x1 100, x2 140 and t 0.25 give x0 = 75
                // + 35 = 110.
                x0 = (int)(x1 * (1 - t) + x2 * t);

                // The line ends at the rated curve's end flow, taken from GetQEnd.
                QEnd = GetQEnd(selector.Q, selector.H, selector.viscosity);
                xEnd = (int)LinearFromQToX(QEnd);

                points = new PointF[xEnd - x0 + 1];
                // For each column, GetH2 gives the head on the rated curve at that flow, and
                // GetNPSH turns the flow and head into required NPSH.
                for (i = x0; i <= xEnd; i++)
                {
                    points[i - x0].X = (float)i + (float)Width * 35 / 532;
                    Q = LinearFromXToQ(i);
                    h = GetH2(selector.Q, selector.H, selector.viscosity, Q);
                    val = GetNPSH(Q, h, selector.viscosity);
                    points[i - x0].Y = LinearFromHToY(val);
                }

                g.DrawCurve(penCurve, points);

                penCurve = new Pen(Color.FromArgb(0, 100, 0), (float)(2 * (float)Width / 532));
                // The duty-point marker is placed at the point's required NPSH, so it lies on the
                // rated line.
                DrawNPSHSpot(g, penCurve, Width, Height, selector);

                if (bImpSize)
                {
                    impstr = "Ø " + Maths.FormatedString(impsize, 1);
                    if (impsize == 0)
                    {
                        impstr = "";
                    }
                    fonttext = new Font("Arial", (float)((float)(Width * 12) / 532), FontStyle.Bold, GraphicsUnit.Pixel);
                    blackBrush = new SolidBrush(Color.FromArgb(255, 40, 0, 0));
                    dashBrush = new SolidBrush(Color.FromArgb(255, 255, 255, 255));
                    Rectangle rect;
                    rect = new Rectangle(
                        (int)(xEnd + (float)Width * 35 / 532),
                        (int)(points[points.Length - 1].Y - (float)Height * 20 / 283),
                        (int)Maths.GetWidthText(impstr, fonttext),
                        (int)((float)Width * 15 / 532));

                    g.FillRectangle(dashBrush, rect);
                    g.DrawString(impstr, fonttext, blackBrush, rect);
                }
            }

            Font font = new Font("Arial", (float)((float)(Width * 12) / 532), FontStyle.Bold, GraphicsUnit.Pixel);

            g.DrawString("m3/h", font, blackBrush, (float)(Width / 2), (float)((float)Height + (float)Height * 18 / 283));
        }

        /// <summary>
        /// Draws the power chart using the values GetPower returns divided by 1000, labelled kw on
        /// the left and hp on the right. Standard curves go through DrawPowerSingle; the rated
        /// curve is sampled per pixel from zero flow to the duty point's end flow. Nothing is drawn
        /// at all when the duty point has zero BEP efficiency or when the computed maximum power is
        /// 0.
        /// </summary>
        public void DrawPower(
            Graphics g,
            int Width, int Height,
            sPumpSelector selector, float Density,
            bool bStandardCurves, bool bRated, bool bInner, bool bImpSize)
        {
            int n;
            int i;
            float nominalH;
            float temp;

            float minq, minh;
            sPumpSpec spec;

            int x0, xd;
            float x;

            Font fonttext;

            Pen penCurve;

            float[] coeff = null;
            PointF[] points;

            float maxQ;
            float minH;
            float maxH;

            double smallScalatorX;
            double smallScalatorY;
            double bigScalatorX;
            double bigScalatorY;

            Brush textBrush;
            Brush textBrushB;

            string impstr;

            penCurve = null;

            // GetPumpSpec runs first only to test for zero BEP efficiency; a zero ends the method
            // before any axes are drawn.
            spec = GetPumpSpec(selector);

            if (spec.BEP == 0)
            {
                return;
            }

            maxQ = System.Math.Max(pumpCurves[0].ConvertToViscosQ(selector, 4), pumpCurves[4].ConvertToViscosQ(selector, 4));

            // The vertical range runs from the top curve's end-of-data power down to the smallest
            // power of the lowest curve with power data, both divided by 1000.
            maxH = (float)(GetMaxPowerRated(selector.viscosity, Density) / 1000);
            minH = (float)(GetMinPowerRated(selector.viscosity, Density) / 1000);

            if (type == "SEW")
            {
                // SEW pumps get 20% more headroom at the top.
                maxH = (float)(maxH * 1.2);
            }

            if (maxH == 0)
            {
                return;
            }

            bigScalatorX = GetBigScalator(maxQ, 4.5);
            smallScalatorX = GetSmallScalator(bigScalatorX);
            maxQ = (float)(GetMaxScalator(maxQ, 4.5, smallScalatorX) + 2 * smallScalatorX);

            bigScalatorY = GetBigScalator(maxH - minH, 2);
            smallScalatorY = GetSmallScalator(bigScalatorY);
            maxH = (float)GetMaxScalator(maxH, 2, smallScalatorY);
            minH = (float)GetMinScalator(minH, 2, smallScalatorY);

            SetScales(0, maxQ, minH, maxH, Width, Height);

            Pen penScalator;
            Pen penDash;
            Pen penAxe;
            Font fontScalator;
            Font fontScalatorLegend;
            Brush blackBrush;

            penScalator = new Pen(Color.FromArgb(255, 96, 96, 96), (float)(2 * (float)Width / 532));
            penDash = new Pen(Color.FromArgb(255, 192, 192, 192), (float)(1 * (float)Width / 532));
            penAxe = new Pen(Color.FromArgb(255, 128, 128, 128), (float)(2 * (float)Width / 532));
            fontScalator = new Font("Arial", (float)((float)(Width * 12) / 532), FontStyle.Bold, GraphicsUnit.Pixel);
            fontScalatorLegend = new Font("Arial", (float)((float)(Width * 12) / 532), FontStyle.Bold, GraphicsUnit.Pixel);
            blackBrush = new SolidBrush(Color.FromArgb(0, 0, 0));

            // Units kw on the left and hp on the right. The right-hand scale divides values by
            // 0.75, which is what DrawScalators does for any right unit other than ft.
            DrawScalators(g, Width, Height, (float)maxQ, (float)minH, (float)maxH, (float)bigScalatorX, (float)smallScalatorX, (float)bigScalatorY, (float)smallScalatorY, "kw", "hp");

            if (bStandardCurves)
            {
                for (n = 0; n < 5; n++)
                {
                    switch (n)
                    {
                        case 0:
                        case 4:
                            break;
                        default:
                            if (!bInner)
                            {
                                continue;
                            }
                            break;
                    }

                    // Head coefficients with viscosity applied feed DrawPowerSingle, which turns
                    // the head at each flow into power.
                    coeff = pumpCurves[n].GetCoeffWithViscosityApplied(selector.viscosity);

                    if (Maths.IsZeroArray(pumpCurves[n].CoeffPower) || Maths.IsZeroArray(pumpCurves[n].Coeff))
                    {
                        continue;
                    }

                    // Despite their names, minq and minh are the curve's corrected start and end
                    // flows (points 0 and 4).
                    minq = pumpCurves[n].ConvertToViscosQ(selector, 0);
                    minh = pumpCurves[n].ConvertToViscosQ(selector, 4);

                    penCurve = new Pen(Color.FromArgb(0, 0, 0), (float)(2 * (float)Width / 532));
                    DrawPowerSingle(g, penCurve, Width, Height, coeff, selector.viscosity, Density, minq, minh, pumpCurves[n].ImpSize, bImpSize);

                }
            }

            if (bRated)
            {
                float maxQk;
                maxQk = (float)GetQEnd(selector.Q, selector.H, selector.viscosity);

                penCurve = new Pen(Color.FromArgb(128, 0, 0), (float)(2 * (float)Width / 532));

                // The rated curve is sampled from flow 0 to the rated end flow, one point per
                // pixel column.
                x0 = (int)LinearFromQToX(0);
                xd = (int)LinearFromQToX(maxQk);

                points = new PointF[xd - x0 + 1];

                coeff = GetCoeff(selector.Q, selector.H, selector.viscosity);

                // The loop starts one column in, and on its first pass copies that point into slot
                // 0. The polyline therefore begins with two equal points, and no power is
                // evaluated at flow 0.
                for (i = x0 + 1; i <= xd; i++)
                {
                    x = LinearFromXToQ(i);
                    nominalH = Maths.ComputeNominal(coeff, x);
                    temp = GetPower(x, nominalH,  selector.viscosity, Density);
                    points[i - x0].X = (float)i + (float)Width * 35 / 532;
                    // Power is divided by 1000 before mapping, to match the axis range above.
                    points[i - x0].Y = LinearFromHToY((float)(temp / 1000));
                    if (i == x0 + 1)
                    {
                        points[i - x0 - 1].X = points[i - x0].X;
                        points[i - x0 - 1].Y = points[i - x0].Y;
                    }
                }

                g.DrawCurve(penCurve, points);

                penCurve = new Pen(Color.FromArgb(0, 100, 0), (float)(2 * (float)Width / 532));
                DrawPowerSpot(g, penCurve, Width, selector, Density);

                // The diameter label is placed 3 pixels right of and 10 pixels above the last
                // point of the rated curve.
                if (bImpSize)
                {
                    float impsize = GetImpellerSize(selector.Q, selector.H, selector.viscosity);

                    impstr = "Ø " + Maths.FormatedString(impsize, 1);
                    fonttext = new Font("Arial", (float)((float)(Width * 12) / 532), FontStyle.Bold, GraphicsUnit.Pixel);
                    textBrush = new SolidBrush(Color.FromArgb(255, 40, 0, 0));
                    textBrushB = new SolidBrush(Color.FromArgb(255, 255, 255, 255));
                    float dx, dy;
                    dx = (float)(LinearFromQToX(maxQk) + (float)Width * 35 / 532);
                    dy = points[points.Length - 1].Y;

                    dx = (float)(dx + 3);
                    dy = (float)(dy - 10);

                    Rectangle rect;
                    rect = new Rectangle(
                        (int)dx,
                        (int)dy,
                        (int)Maths.GetWidthText(impstr, fonttext),
                        (int)((float)Width * 15 / 532));

                    g.FillRectangle(textBrushB, rect);
                    g.DrawString(impstr, fonttext, textBrush, rect);
                }
            }

            Font font = new Font("Arial", (float)((float)(Width * 12) / 532), FontStyle.Bold, GraphicsUnit.Pixel);

            g.DrawString("m3/h", font, blackBrush, (float)(Width / 2), (float)((float)Height + (float)Height * 18 / 283));
        }

        /// <summary>
        /// Tells whether the duty point lies within the pump's coverage area. The point must lie
        /// between the bottom and top corrected curves (t from 0 to 1), on or above the straight
        /// line joining the two curves' corrected end points, at a flow no greater than the top
        /// curve's end flow, and at a flow of zero or more.
        /// </summary>
        public bool IsInside(sPumpSelector selector)
        {
            bool inside;

            float n, m;

            float Q, H;
            float[] coeffmin=null;
            float[] coeffmax=null;
            float t;

            Q=selector.Q;
            H=selector.H;

            coeffmin = pumpCurves[4].GetCoeffWithViscosityApplied(selector);
            coeffmax = pumpCurves[0].GetCoeffWithViscosityApplied(selector);
            t = Maths.GetT(Q, H, coeffmin, coeffmax);

            if (t < 0 || t > 1)
            {
                inside = false;
                return inside;
            }

            // Line through the two end points. Example: a top end at (200, 40) and a bottom end at
            // (150, 30) give m = 10/50 = 0.2 and n = 40 - 0.2*200 = 0, so at Q 180 the point needs
            // H of at least 36.
            m = (float)((pumpCurves[0].ConvertToViscosH(selector, 4) - pumpCurves[4].ConvertToViscosH(selector, 4)) / (pumpCurves[0].ConvertToViscosQ(selector, 4) - pumpCurves[4].ConvertToViscosQ(selector, 4)));
            n = (float)(pumpCurves[0].ConvertToViscosH(selector, 4) - m * pumpCurves[0].ConvertToViscosQ(selector, 4));

            if (H < m * Q + n)
            {
                inside = false;
                return inside;
            }

            if (Q > pumpCurves[0].ConvertToViscosQ(selector, 4))
            {
                inside = false;
                return inside;
            }

            if (Q < 0)
            {
                inside = false;
                return inside;
            }

            inside = true;
            return inside;
        }

        /// <summary>
        /// Example: type OH2, models 50 and 200, an empty suffix and speed 2900 give
        /// OH2-50-200-2900; suffix A would give OH2-50-200-A-2900.
        /// </summary>
        public string GetPumpName()
        {
            string name = null;
 
            name = type + "-" + model1.ToString() + "-" + model2.ToString();
            if (suffix != "")
            {
                name = name + "" + "-" + suffix.ToString();
            }

            name = name + "" + "-" + speed.ToString();

            return name;
        }

        /// <summary>
        /// Same as GetPumpName, without the trailing speed.
        /// </summary>
        public string GetPumpNameWithoutSpeed()
        {
            string name = null;

            name = type + "-" + model1.ToString() + "-" + model2.ToString();
            if (suffix != "")
            {
                name = name + "" + "-" + suffix.ToString();
            }

            return name;
        }

        /// <summary>
        /// Only OH1 has a known nozzle specification; every other type, including an empty one,
        /// gets Unknown.
        /// </summary>
        public string GetNozzleSpecification()
        {
            string answer;

            if(type == "OH1")
            {
                answer = "ANSI B16.5, 300#, RF";
            }
            else
            {
                answer = "Unknown";
            }

            return answer;
        }

        /// <summary>
        /// Builds the path of the curve-sheet image under the working directory: JPEG Catalogues,
        /// then "&lt;type&gt; jpg", then "&lt;type&gt;-&lt;speed&gt;", then the full pump name with
        /// .jpg. An empty type gives an empty string.
        /// </summary>
        public string GetCurveSheetFileName()
        {
            string fileName;

            sPumpType pumpType=null;
            if(type=="")
                return "";

            pumpType = PumpTypes.GetDetails(type);
            fileName = null;

            fileName = System.IO.Directory.GetCurrentDirectory() + "\\JPEG Catalogues\\";
            fileName = fileName + type + " jpg\\" + type + "-" + speed.ToString()
               + "\\" + GetPumpName() + ".jpg";

            return fileName;
        }

        /// <summary>
        /// Builds the same path as GetCurveSheetFileName and hands it to Process.Start; an empty
        /// type does nothing.
        /// </summary>
        public void ExecuteCurveSheet()
        {
            string fileName;

            sPumpType pumpType=null;
            if(type=="")
                return;

            pumpType = PumpTypes.GetDetails(type);
            fileName = null;

            fileName = System.IO.Directory.GetCurrentDirectory() + "\\JPEG Catalogues\\";
            fileName = fileName + type + " jpg\\" + type + "-" + speed.ToString()
               + "\\" + GetPumpName() + ".jpg";

            System.Diagnostics.Process.Start(fileName);
        }

        /// <summary>
        /// Opens the catalogue file named in the pump-type details, under the working directory's
        /// Catalogues folder. An empty type does nothing.
        /// </summary>
        public void ExecuteCatalogue()
        {
            string fileName;

            sPumpType pumpType=null;
            if(type=="")
                return;

            pumpType = PumpTypes.GetDetails(type);
            fileName = null;

            fileName = System.IO.Directory.GetCurrentDirectory() + "\\Catalogues\\" + pumpType.Catalogue;

            System.Diagnostics.Process.Start(fileName);
        }

        /// <summary>
        /// Same as ExecuteCatalogue, but uses the Brochures folder and the type's brochure file.
        /// </summary>
        public void ExecuteBrochure()
        {
            string fileName;

            sPumpType pumpType = null;
            if (type == "")
                return;

            pumpType = PumpTypes.GetDetails(type);
            fileName = null;

            fileName = System.IO.Directory.GetCurrentDirectory() + "\\Brochures\\" + pumpType.Brochure;

            System.Diagnostics.Process.Start(fileName);
        }

        /// <summary>
        /// Constant 0.1, passed as the last argument of each ComputeViscosityFactors call in this
        /// class.
        /// </summary>
        public float GetA()
        {
            return (float)(10.0 / 100);
        }

        /// <summary>
        /// Temperature factor: 1 below 40, then a straight line that falls 0.75 percentage points
        /// per degree from 100% at 40. Example: 60 gives b = -0.75*60 + 130 = 85 and FT 0.85.
        /// </summary>
        public static float GetFT(float temperature)
        {
            float FT; // Temperature Derating Factor

            float a;
            float b;

            if (temperature < 40)
            {
                FT = 1;
                return FT;
            }

            b = 1;
            a = -0.75f;
            float c;
            c = (float)(100 - (a) * 40);
            b = (float)(a * (float)(temperature) + c);
            FT = (float)(b / 100);

            return FT;
        }

        /// <summary>
        /// Altitude factor: 1 below 1000, then a straight line from 100% at 1000, falling by
        /// 0.0076666665 percentage points per unit. Example: 2500 gives 107.6667 - 19.1667 = 88.5
        /// and FA 0.885.
        /// </summary>
        public static float GetFA(float altitude)
        {
            float FA; // Altitude Derating Factor

            float a;
            float b;

            if (altitude < 1000)
            {
                FA = 1;
                return FA;
            }

            b = 1;
            a = -0.0076666665f;
            float c;
            c = (float)(100 - (a ) * 1000);
            b = (float)(a * (float)(altitude) + c);
            FA = (float)(b / 100);

            return FA;
        }

        /// <summary>
        /// Service factor by power band: below 22000 gives 1.25, below 55000 gives 1.15, and
        /// anything higher gives 1.1. A boundary value belongs to the upper band, so exactly 22000
        /// gives 1.15.
        /// </summary>
        public static float GetFS(float PBHP)
        {
            float answer;

            float FS;
            FS = 1;

            if (PBHP < 22000)
            {
                FS = 1.25f;
            }
            else if (PBHP < 55000)
            {
                FS = 1.15f;
            }
            else
            {
                FS = 1.1f;
            }

            answer = FS;
            return answer;
        }

        /// <summary>
        /// Sizes a motor. Shaft power is taken at the duty point, or at the curve end when the
        /// selector asks for open-valve or end-of-curve sizing; it is divided by a fixed 0.97
        /// efficiency, multiplied by the service factor and divided by the altitude and temperature
        /// factors. A recommended power string, when given and not sizing on the end curve,
        /// replaces this value. The resulting PN picks a motor from the Safe Area list or from the
        /// list for the given classification, and that motor's data are copied into the result.
        /// </summary>
        public sMotorSelected SelectMotor(sMotorSelector selector)
        {
            sMotorSelected answer;
            float FS;
            float PBHP;
            float PN;
            float FA;
            float FT;
            float Efficiency;

            char[] seps={' '};
            string[] words=null;

            Efficiency = 0.97f;

            sMotor motor=null;
            sMotorSafeArea motorSA=null;
            sMotorSelected motorSelected;

            motorSA = null;
            motor = null;
            answer = new sMotorSelected();

            float x, y;

            x = selector.Q;
            y = selector.H;

            // Shaft power at the duty point itself.
            PBHP = GetPower(x, y, selector.viscosity, selector.Density);

            // End-of-curve or open-valve sizing replaces it with the power at the rated curve's
            // end flow and head.
            if (selector.bOpenValved || selector.bMotorSizingBasedOnEndCurve)
            {
                x = GetQEnd(selector.Q, selector.H, selector.viscosity);
                y = GetHEnd(selector.Q, selector.H, selector.viscosity);
                PBHP = GetPower(x, y, selector.viscosity, selector.Density);
            }

            FS = GetFS(PBHP);

            FT = GetFT(selector.Temperature);
            FA = GetFA(selector.Altitude);

            // A numeric derating string overrides the band service factor, except when sizing on
            // the end curve.
            if (Maths.IsFloat(selector.DeratingFactor))
            {
                if (!selector.bMotorSizingBasedOnEndCurve)
                {
                    FS = float.Parse(selector.DeratingFactor);
                }
            }

            // Example: PBHP 10000 with FS 1.25, FA 1 and FT 1 gives 10000/0.97*1.25, about
            // 12886.6.
            PN = (float)(PBHP / Efficiency * FS / (FA * FT));

            // RecommendedPower is read as a number and a unit separated by one space. It is
            // converted by Conversion.Convert, rounded to two decimals through formatting, and
            // multiplied by 1000. Any exception here, such as one from a string without a unit, is
            // swallowed, and the computed PN stays in effect.
            try
            {
                if (selector.RecommendedPower != null)
                {
                    if ((selector.RecommendedPower != "") && (!selector.bMotorSizingBasedOnEndCurve))
                    {
                        words = selector.RecommendedPower.Split(seps);

                        if (Maths.IsFloat(words[0]))
                        {
                            PN = Conversion.Convert(float.Parse(words[0]), words[1]);
                            PN = float.Parse(Maths.FormatedString(PN, 2));
                            PN = (float)(PN * 1000);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
 
            // PNmin records the power the motor choice was based on, whether computed or
            // recommended.
            answer.PNmin = PN;

            if (selector.AreaClassification == "Safe Area")
            {
                // The Safe Area classification uses its own motor list. The dimension lookup runs
                // once for each dimension field copied.
                motorSA = MotorSafeArea.SelectMotor(speed, PN);
                answer.KW = motorSA.KW;
                answer.rpm = motorSA.rpm;
                answer.Speed = motorSA.Speed;
                answer.Frame = motorSA.Frame;
                answer.IN = motorSA.IN;
                answer.IS_IN = motorSA.IS_IN;
                answer.Weight = motorSA.Mass;
                answer.PhiD = motorSA.GetMotorDimensions().PhiD;
                answer.k = motorSA.GetMotorDimensions().k;
            }
            else
            {
                motor = Motor.SelectMotor(selector.AreaClassification,speed, PN);
                answer.KW = motor.KW;
                answer.rpm = motor.rpm;
                answer.Speed = motor.Speed;
                answer.Frame = motor.Frame;
                answer.IN = motor.IN;
                answer.IS_IN = motor.IS_IN;
                answer.Weight = motor.Mass;
                answer.PhiD = motor.GetMotorDimensions().PhiD;
                answer.k = motor.GetMotorDimensions().k;
            }
            motorSelected = answer;
            return motorSelected;
        }

        /// <summary>
        /// Picks a motor directly from a recommended power string of the form "number unit". Unlike
        /// SelectMotor, this method has no exception handling, so an unparsable number or a missing
        /// unit throws to the caller. The converted value is rounded to two decimals and multiplied
        /// by 1000 before the lookup.
        /// </summary>
        public sMotorSelected SelectRecommendedMotor(string AreaClassification, string RecommendedPower, int speed)
        {
            sMotorSelected answer;
            float PN;

            char[] seps = {' '};
            string[] words = null;

            sMotor motor = null;
            sMotorSafeArea motorSA=null;
            sMotorSelected motorSelected;

            motorSA = null;
            motor = null;

            answer = new sMotorSelected();

            words = RecommendedPower.Split(seps);

            PN = Conversion.Convert(float.Parse(words[0]), words[1]);
            PN = float.Parse(Maths.FormatedString(PN, 2));

            if (AreaClassification == "Safe Area")
            {
                motorSA = MotorSafeArea.SelectMotor(speed, PN*1000);
                answer.KW = motorSA.KW;
                answer.rpm = motorSA.rpm;
                answer.Speed = motorSA.Speed;
                answer.Frame = motorSA.Frame;
                answer.IN = motorSA.IN;
                answer.IS_IN = motorSA.IS_IN;
                answer.Weight = motorSA.Mass;
                answer.PhiD = motorSA.GetMotorDimensions().PhiD;
                answer.k = motorSA.GetMotorDimensions().k;
            }
            else
            {
                motor = Motor.SelectMotor(AreaClassification,speed, PN*1000);
                answer.KW = motor.KW;
                answer.rpm = motor.rpm;
                answer.Speed = motor.Speed;
                answer.Frame = motor.Frame;
                answer.IN = motor.IN;
                answer.IS_IN = motor.IS_IN;
                answer.Weight = motor.Mass;
                answer.PhiD = motor.GetMotorDimensions().PhiD;
                answer.k = motor.GetMotorDimensions().k;
            }
            motorSelected = answer;
            return motorSelected;
        }

        /// <summary>
        /// Maps OH1 or OH2 dimension records onto one common shape, keyed by GetModel. Field names
        /// differ between the two sources: for example, L5 comes from n1 for OH1 and from c for
        /// OH2. Other types return an object with only its default values.
        /// </summary>
        public sPumpDimensionOH GetPumpDimensionOH()
        {
            sPumpDimensionOH answer;
            sPumpDimensionOH2 OH2=null;
            sPumpDimensionOH1 OH1=null;
            answer = new sPumpDimensionOH();
            if(type=="OH1")
            {
                OH1 = PumpDimensionOH1.GetDetails(GetModel());
                answer.PhiInlet = OH1.PhiInlet;
                answer.PhiOutlet = OH1.PhiOutlet;
                answer.Weight = OH1.Weight;

                answer.d = OH1.d;
                answer.f = OH1.f;
                answer.a = OH1.a;
                answer.L5 = OH1.n1;

                answer.h1 = OH1.h1;
                answer.h2 = OH1.h2;
            }
            if(type=="OH2")
            {
                OH2 = PumpDimensionOH2.GetDetails(GetModel());
                answer.PhiInlet = OH2.DN1;
                answer.PhiOutlet = OH2.DN2;
                answer.Weight = OH2.Weight;

                answer.d = OH2.d1;
                answer.f = OH2.f;
                answer.a = OH2.a;
                answer.L5 = OH2.c;

                answer.h1 = OH2.h1;
                answer.h2 = OH2.h2;
            }

            return answer;
        }        

        /// <summary>
        /// Copies the bearing sizes from the OH1 or OH2 technical record for this model. Other
        /// types return an object with only its default values.
        /// </summary>
        public sTechnicalOH GetTechnicalOH()
        {
            sTechnicalOH answer;
            sTechnicalOH2 OH2=null;
            sTechnicalOH1 OH1=null;
            answer = new sTechnicalOH();
            if(type=="OH1")
            {
                OH1 = TechnicalOH1.GetDetails(GetModel());
                answer.BearingSizeMotorSide = OH1.BearingSizeMotorSide;
                answer.BearingSizePumpSide = OH1.BearingSizePumpSide;
            }
            if(type=="OH2")
            {
                OH2 = TechnicalOH2.GetDetails(GetModel());
                answer.BearingSizeMotorSide = OH2.BearingSizeMotorSide;
                answer.BearingSizePumpSide = OH2.BearingSizePumpSide;
            }
            return answer;
        }

        /// <summary>
        /// Returns the viscosity correction factors for a duty point. Without viscosity every
        /// factor is 1. Otherwise BEP flow, head, efficiency and NPSH are read with correction
        /// switched off and viscosity 1, and they feed ComputeViscosityFactors for the given
        /// viscosity at flow Q.
        /// </summary>
        public sViscosityFactors GetViscosityFactors(float Q, float H, bool bViscosity, float viscosity)
        {
            sPumpSelector selector;
            sViscosityFactors answer;

            sPumpSelector tempselector;

            sPumpSpec pumpspec;
            sPumpSpec tempspec;
            sViscosityFactors sViscosityFactorsObj;

            float nominalH;
            selector = new sPumpSelector();
            selector.Q = Q;
            selector.H = H;
            selector.bViscosity = bViscosity;
            selector.viscosity = viscosity;

            tempselector = new sPumpSelector();
 
            pumpspec = GetPumpSpec(selector);
            answer = new sViscosityFactors();
            answer.CH = 1;
            answer.CQ = 1;
            answer.Ceff = 1;
            answer.CNPSH = 1;

            if (!bViscosity)
            {
                sViscosityFactorsObj = answer;
                return sViscosityFactorsObj;
            }

            
            nominalH = GetA();

            tempselector.Q = selector.Q;
            tempselector.H = selector.H;
            tempselector.bNPSH = selector.bNPSH;
            tempselector.npsh = selector.npsh;
            // The temporary selector switches correction off, so the BEP data used for the factors
            // come from GetPumpSpec without viscosity applied.
            tempselector.bViscosity = false;
            tempselector.viscosity = 1;
            tempselector.speeds = selector.speeds;
            tempselector.types = selector.types;

            tempspec = GetPumpSpec(tempselector);
            answer = sPumpCurve.ComputeViscosityFactors(viscosity, tempspec.QBEP, tempspec.HBEP, (float)(tempspec.BEP/100), Q, (float)speed, tempspec.NPSH_BEP, nominalH);
            sViscosityFactorsObj = answer;
            return sViscosityFactorsObj;
        }

        /// <summary>
        /// Shaft power at the duty point from flow, head, density and the spec's efficiency,
        /// converted from percent to a fraction.
        /// </summary>
        public float GetPowerRated(sPumpSelector selector, float Density)
        {
            sPumpSpec spec=null;
            spec = GetPumpSpec(selector);
            float answer = Pumps.GetPBHP(selector.Q, selector.H, Density, (float)(spec.Efficiency/100));
            return answer;
        }

        /// <summary>
        /// Upper power bound for axis scaling. It takes the top curve at the last flow of its power
        /// data, reads head and efficiency there with viscosity 1, and applies CQ, CH and Ceff
        /// before Pumps.GetPBHP.
        /// </summary>
        public float GetMaxPowerRated(float viscosity, float Density)
        {
            float answer;

            float nominalH;
            float Q, QBEP, BEP, HBEP, NPSH;
            float eff;
            sViscosityFactors viscosityfactors = null;

            Q = pumpCurves[0].QPower[4];
            nominalH = pumpCurves[0].GetH(Q, 1);
            QBEP = pumpCurves[0].QBEP;
            HBEP = pumpCurves[0].HBEP;
            BEP = pumpCurves[0].BEP;
            NPSH = pumpCurves[0].GetNPSH(QBEP, viscosity);
            viscosityfactors = sPumpCurve.ComputeViscosityFactors(viscosity, QBEP, HBEP, (float)(BEP / 100), Q, (float)speed, NPSH, GetA());
            eff = pumpCurves[0].GetEfficiency(Q, 1);
            answer = Pumps.GetPBHP((float)(Q * viscosityfactors.CQ), (float)(nominalH * viscosityfactors.CH), Density, (float)(eff * viscosityfactors.Ceff / 100));
            return answer;
        }

        /// <summary>
        /// Power at the rated curve's end point.
        /// </summary>
        public float GetMaxPowerRated(float Q, float H, float viscosity, float Density)
        {
            float answer;

            float Qmax;
            float Hmax;

            Qmax = GetQEnd(Q, H, viscosity);
            Hmax = GetHEnd(Q, H, viscosity);
            answer = GetPower(Qmax, Hmax, viscosity, Density);
            return answer;
        }

        /// <summary>
        /// Lower power bound for axis scaling, taken from the lowest-placed curve whose first power
        /// value is non-zero. It returns the smaller of the power at zero flow (the constant
        /// coefficient) and the power at the curve's corrected end flow, both multiplied by
        /// Density. With no such curve it returns 0.
        /// </summary>
        public float GetMinPowerRated(float viscosity, float Density)
        {
            float answer;

            int i;
            sPumpSelector selector = null;
            float pX1, pX2;

            for (i = 4; i >= 0; i--)
            {
                if (pumpCurves[i].Power[0] != 0)
                {
                    selector = new sPumpSelector();
                    selector.bViscosity = true;
                    selector.viscosity = viscosity;
                    float x = pumpCurves[i].ConvertToViscosQ(selector, 4);
                    pX2 = (float)(pumpCurves[i].CoeffPower[4] * Density);
                    pX1 = (float)(Maths.ComputeNominal(pumpCurves[i].CoeffPower, x) * Density);
                    if (pX2 < pX1)
                    {
                        answer = pX2;
                        return answer;
                    }
                    else
                    {
                        answer = pX1;
                        return answer;
                    }
                }
            }
            answer = 0;
            return answer;
        }

        /// <summary>
        /// Power at zero flow and at the rated curve's shut-off head.
        /// </summary>
        public float GetMinPowerRated(float Q, float H, float viscosity, float Density)
        {
            float answer;

            float Qmin;
            float Hmin;

            Qmin = 0;
            Hmin = GetShutoffHead(Q, H, viscosity);
            answer = GetPower(Qmin, Hmin, viscosity, Density);
            return answer;
        }

        /// <summary>
        /// Weight of a VS4 pump for a value Hm, interpolated from table columns at 1000 to 6000
        /// after Hm is multiplied by 1000. Columns that are non-numeric or zero count as missing.
        /// Between two present columns the weight is interpolated linearly; below the first present
        /// column it is interpolated from zero; above the last it is extrapolated from the two
        /// highest columns whose weights differ. Other pump types show an error box and return 0.
        /// </summary>
        public float GetWeightVS4(float Hm)
        {
            float answer;

            Hm = (float)(Hm * 1000);

            sPumpWeightVS4 pumpWeight=null;

            if (type != "VS4")
            {
                System.Windows.Forms.MessageBox.Show("Internal Error: Expected VS4 pump form GetWeightVS4 pump", "AskPro 2");
                answer = 0;
                return answer;
            }

            pumpWeight = PumpWeightVS4.GetDetails(GetModel());

            float w1;
            float w2;
            float w3;
            float w4;
            float w5;
            float w6;

            w1 = 0;
            if (Maths.IsFloat(pumpWeight.H1000))
            {
                w1 = float.Parse(pumpWeight.H1000);
            }

            w2 = 0;
            if (Maths.IsFloat(pumpWeight.H2000))
            {
                w2 = float.Parse(pumpWeight.H2000);
            }

            w3 = 0;
            if (Maths.IsFloat(pumpWeight.H3000))
            {
                w3 = float.Parse(pumpWeight.H3000);
            }

            w4 = 0;
            if (Maths.IsFloat(pumpWeight.H4000))
            {
                w4 = float.Parse(pumpWeight.H4000);
            }

            w5 = 0;
            if (Maths.IsFloat(pumpWeight.H5000))
            {
                w5 = float.Parse(pumpWeight.H5000);
            }

            w6 = 0;
            if (Maths.IsFloat(pumpWeight.H6000))
            {
                w6 = float.Parse(pumpWeight.H6000);
            }

            float wBelow;
            float hBelow;

            hBelow = 0;
            wBelow = 0;

            // hBelow and wBelow take the highest present column at or below Hm; both stay 0 if
            // there is none.
            if ((w6 != 0) && (Hm >= 6000))
            {
                hBelow = 6000;
                wBelow = w6;
            }

            else if ((w5 != 0) && (Hm >= 5000))
            {
                hBelow = 5000;
                wBelow = w5;
            }

            else if ((w4 != 0) && (Hm >= 4000))
            {
                hBelow = 4000;
                wBelow = w4;
            }

            else if ((w3 != 0) && (Hm >= 3000))
            {
                hBelow = 3000;
                wBelow = w3;
            }

            else if ((w2 != 0) && (Hm >= 2000))
            {
                hBelow = 2000;
                wBelow = w2;
            }

            else if ((w1 != 0) && (Hm >= 1000))
            {
                hBelow = 1000;
                wBelow = w1;
            }

            float hAbove;
            float wAbove;

            hAbove = 0;
            wAbove = 0;
            // hAbove and wAbove take the lowest present column strictly above Hm.
            if (w1 != 0 && Hm < 1000)
            {
                hAbove = 1000;
                wAbove = w1;
            }

            else if (w2 != 0 && Hm < 2000)
            {
                hAbove = 2000;
                wAbove = w2;
            }

            else if (w3 != 0 && Hm < 3000)
            {
                hAbove = 3000;
                wAbove = w3;
            }

            else if (w4 != 0 && Hm < 4000)
            {
                hAbove = 4000;
                wAbove = w4;
            }

            else if (w5 != 0 && Hm < 5000)
            {
                hAbove = 5000;
                wAbove = w5;
            }

            else if (w6 != 0 && Hm < 6000)
            {
                hAbove = 6000;
                wAbove = w6;
            }

            // No column lies above Hm, so the answer is extrapolated along the line through the
            // top present column (x1, x2) and the next column down whose weight differs from it
            // (y1, y2).
            if (wAbove == 0)
            {
                float x1;
                float x2;
                x1 = 0;
                x2 = 0;
                if (w6 != 0)
                {
                    x1 = 6000;
                    x2 = w6;
                }
                else if (w5 != 0)
                {
                    x1 = 5000;
                    x2 = w5;
                }
                else if (w4 != 0)
                {
                    x1 = 4000;
                    x2 = w4;
                }
                else if (w3 != 0)
                {
                    x1 = 3000;
                    x2 = w3;
                }
                else if (w2 != 0)
                {
                    x1 = 2000;
                    x2 = w2;
                }
                else if (w1 != 0)
                {
                    x1 = 1000;
                    x2 = w1;
                }

                float y1;
                float y2;
                y1 = 0;
                y2 = 0;

                if (w6 != 0 && x2 != w6)
                {
                    y1 = 6000;
                    y2 = w6;
                }
                else if (w5 != 0 && x2 != w5)
                {
                    y1 = 5000;
                    y2 = w5;
                }
                else if (w4 != 0 && x2 != w4)
                {
                    y1 = 4000;
                    y2 = w4;
                }
                else if (w3 != 0 && x2 != w3)
                {
                    y1 = 3000;
                    y2 = w3;
                }
                else if (w2 != 0 && x2 != w2)
                {
                    y1 = 2000;
                    y2 = w2;
                }
                else if (w1 != 0 && x2 != w1)
                {
                    y1 = 1000;
                    y2 = w1;
                }

                float divU;

                // Example: w5 800 and w6 900 at Hm 7000 give a slope of 100/1000 = 0.1 and a
                // weight of 1000*0.1 + 900 = 1000.
                divU = (float)((x2 - y2) / (x1 - y1));

                answer = (float)((Hm - x1) * divU + x2);
                return answer;
            }

            float coeff;
            // Example: Hm 2500 with w2 400 and w3 500 gives coeff 0.5 and weight 450. Hm 500 with
            // w1 300 gives coeff 0.5 from (0, 0) and weight 150.
            coeff = (float)((Hm - hBelow) / (hAbove - hBelow));
            answer = (float)(wBelow * (1 - coeff) + wAbove * coeff);
            return answer;
        }

        /// <summary>
        /// Builds the lookup key for the dimension, technical and weight tables: model1, an en dash
        /// with spaces, model2, then the suffix after a space when present. OH1 keys are prefixed
        /// with "OH1 ". Types outside OH1, OH2, OH3, VS4 and SEW give an empty string.
        /// </summary>
        public string GetModel()
        {
            string model;


            model = "";

            if(type=="OH1")
            {
                model = "OH1 " + model1.ToString() + " – " + model2.ToString();
                if(suffix!="")
                {
                    model = model + " " + suffix;
                }
            }
            else if(type=="OH2")
            {
                model = model1.ToString() + " – " + model2.ToString();
                if(suffix!="")
                {
                    model = model + " " + suffix;
                }
            }
            else if(type=="OH3")
            {
                model = model1.ToString() + " – " + model2.ToString();
                if(suffix!="")
                {
                    model = model + " " + suffix;
                }
            }
            else if(type=="VS4")
            {
                model = model1.ToString() + " – " + model2.ToString();
                if(suffix!="")
                {
                    model = model + " " + suffix;
                }
            }
            else if(type=="SEW")
            {
                model = model1.ToString() + " – " + model2.ToString();
                if(suffix!="")
                {
                    model = model + " " + suffix;
                }
            }

            return model;
        }

        /// <summary>
        /// Name from TranslatePumpName.GetOldName, with a hyphen and the speed appended.
        /// </summary>
        public string GetOldName()
        {
            string name = null;

            name = TranslatePumpName.GetOldName(type, model1, model2, suffix);


            name = name + "" + "-" + speed.ToString();


            return name;
        }

        /// <summary>
        /// Major grid step for an axis: the range divided by divideNum, rounded down to 1, 2 or 5
        /// times a power of ten. Example: range 130 over 4.5 gives 28.9 and power 10; 5*10 = 50 is
        /// too big, so the step is 2*10 = 20. The 0.001 slack lets a value such as 19.9995 count as
        /// 20.
        /// </summary>
        public static double GetBigScalator(double max, double divideNum)
        {
            double answer;

            int startScal;

            double temp;

            temp = max/divideNum;

            startScal = GetBaseScalatorToStart(temp);

            if(5*System.Math.Pow(10, startScal) <= temp + 0.001)
            {
                answer = 5*System.Math.Pow(10, startScal);
            }
            else if(2*System.Math.Pow(10, startScal) <= temp + 0.001)
            {
                answer = 2*System.Math.Pow(10, startScal);
            }
            else
            {
                answer = 1*System.Math.Pow(10, startScal);
            }

            return answer;
        }

        /// <summary>
        /// Minor step: a quarter of a major step of the form 2*10^k, and a fifth of any other.
        /// Example: 20 gives 5, 50 gives 10, and 10 gives 2.
        /// </summary>
        public static double GetSmallScalator(double BigScalator)
        {
            double answer;

            int t;

            t = GetBaseScalatorToStart(BigScalator);

            if(System.Math.Abs(2*System.Math.Pow(10, t) - BigScalator) < 0.001)
            {
                answer = BigScalator/4;
            }
            else
            {
                answer = BigScalator/5;
            }

            return answer;
        }

        /// <summary>
        /// Rounds max up to a multiple of the minor step and adds one more step. Example: 130 with
        /// step 5 gives 130 + 5 = 135, and 131 gives 135 + 5 = 140. divideNum plays no part.
        /// </summary>
        public static double GetMaxScalator(double max, double divideNum, double SmallScalator)
        {
            double answer;

            answer = System.Math.Ceiling(max/SmallScalator)*SmallScalator + SmallScalator;

            return answer;
        }

        /// <summary>
        /// Rounds min down to a multiple of the minor step and subtracts one more step. Example: 32
        /// with step 5 gives 30 - 5 = 25.
        /// </summary>
        public static double GetMinScalator(double min, double divideNum, double SmallScalator)
        {
            double answer;
            answer = System.Math.Floor(min/SmallScalator)*SmallScalator - SmallScalator;
            return answer;
        }
        /// <summary>
        /// Efficiency in percent from the power at density 1000: 1000*9.81*Q/3600*H divided by the
        /// GetPower result, times 100. A result at or above the blended BEP efficiency is lowered
        /// to the smaller of 99.9% of itself and the BEP value, so it never exceeds BEP.
        /// </summary>
        public float GetEfficiency(float Q, float H, float viscosity)
        {
            float answer;

            float temp;
            float nPump;
            float BEP;

            temp = 1000;
            nPump = GetPower(Q, H, viscosity, temp);
            temp = (float)(temp * 9.81 * Q/3600 * H / nPump);

            answer = (float)(temp * 100);
            BEP = GetBEP(Q, H, viscosity);
            // Example: a computed 82 with BEP 80 gives 80, and a computed 80.05 gives 79.97.
            if(answer >= BEP)
            {
                answer = System.Math.Min((float)(answer * 0.999), BEP);
            }

            return answer;
        }

        /// <summary>
        /// Required NPSH for a duty point. NPSH curves are bracketed by impeller size, and the two
        /// curves' NPSH values at Q are blended by t. The result is then capped by the straight
        /// line through each curve's last valid NPSH point, corrected for viscosity. SEW pumps
        /// always return 1, and 0 is returned when the Imin curve has no NPSH data.
        /// </summary>
        public float GetNPSH(float Q, float H, float viscosity)
        {
            float answer;

            sIndexSelector indexselector;

            int max1;
            int min2;
            sViscosityFactors viscosityfactors;
            int min1;

            indexselector = null;
            viscosityfactors = null;

            float t;
            float Q2;
            float Q3;
            float temp;
            float temp2;
            int max2;
            float NPSH2, NPSH3;
            float temp3;
            if (type == "SEW")
            {
                temp = 1;
                return temp;
            }

            indexselector = GetIndexSelectorNPSH(Q, H, viscosity);

            min2 = indexselector.Imin;
            // min2 holds the curve at Imin, and min1 the curve at Imax.
            min1 = indexselector.Imax;

            t = indexselector.t;

            temp = pumpCurves[min2].GetNPSH(Q, viscosity);
            temp2 = pumpCurves[min1].GetNPSH(Q, viscosity);

            // Blend with weight 1 - t on the Imin curve, as in the other methods that use a
            // bracket.
            temp3 = (float)(temp * (1 - t) + temp2 * t);

            // Index of each curve's last non-zero NPSH slot, found as in DrawNPSH; a leading 0
            // gives -1.
            max1 = 9;

            for (int i = 0; i < 10; i++)
            {
                if (pumpCurves[min2].NPSH[i] == 0)
                {
                    max1 = i - 1;
                    break;
                }
            }

            max2 = 9;
            for (int i = 0; i < 10; i++)
            {
                if (pumpCurves[min1].NPSH[i] == 0)
                {
                    max2 = i - 1;
                    break;
                }
            }

            if (max1 < 0)
            {
                answer = 0;
                return answer;
            }

            // Last valid point of each curve, with its flow scaled by CQ and its NPSH by CNPSH.
            Q2 = pumpCurves[min2].QNPSH[max1];
            NPSH2 = pumpCurves[min2].NPSH[max1];
            temp = pumpCurves[min2].GetNPSH(Q2);
            viscosityfactors = sPumpCurve.ComputeViscosityFactors(viscosity, pumpCurves[min2].QBEP, pumpCurves[min2].HBEP, (float)(pumpCurves[min2].BEP / 100), Q2, (float)speed, temp, GetA());
            Q2 = (float)(Q2 * viscosityfactors.CQ);
            NPSH2 = (float)(NPSH2 * viscosityfactors.CNPSH);

            Q3 = pumpCurves[min1].QNPSH[max2];
            NPSH3 = pumpCurves[min1].NPSH[max2];
            temp = pumpCurves[min1].GetNPSH(Q3);
            viscosityfactors = sPumpCurve.ComputeViscosityFactors(viscosity, pumpCurves[min1].QBEP, pumpCurves[min1].HBEP, (float)(pumpCurves[min1].BEP / 100), Q3, (float)(speed), temp, GetA());
            Q3 = (float)(Q3 * viscosityfactors.CQ);
            NPSH3 = (float)(NPSH3 * viscosityfactors.CNPSH);

            float NPSH;
            // Line between the two end points, oriented by whichever has the larger flow. End
            // points (120, 4) and (150, 5) at Q 135 give t 0.5 and NPSH 4.5. For Q above 150, t
            // exceeds 1 and the line extends past the points.
            if (Q3 > Q2)
            {
                t = (float)((Q - Q2) / (Q3 - Q2));
                NPSH = (float)(NPSH2 * (1 - t) + NPSH3 * t);
            }
            else
            {
                t = (float)((Q - Q3) / (Q2 - Q3));
                NPSH = (float)(NPSH3 * (1 - t) + NPSH2 * t);
            }

            // The blended value may not exceed the line's value at Q.
            if (temp3 > NPSH)
            {
                temp3 = NPSH;
            }

            answer = temp3;
            return answer;
        }

        /// <summary>
        /// Required NPSH at the duty point's blended BEP flow and head.
        /// </summary>
        public float GetNPSH_BEP(float Q, float H, float viscosity)
        {
            float answer;

            float Qbep;
            float QHbep;

            Qbep = GetQBEP(Q, H, viscosity);
            QHbep = GetHBEP(Q, H, viscosity);

            answer = GetNPSH(Qbep, QHbep, viscosity);

            return answer;
        }

        /// <summary>
        /// Shaft power for a duty point. BEP data read with viscosity 1 give the viscosity factors.
        /// Q and H are divided by CQ and CH to reach the equivalent point, the blended power
        /// polynomial is evaluated there and multiplied by Density, and the result is scaled by
        /// CQ*CH/Ceff. The /1000 and *1000 steps cancel, so the answer is the polynomial value
        /// times Density times CQ*CH/Ceff.
        /// </summary>
        public float GetPower(float Q, float H, float viscosity, float Density)
        {
            float answer;

            sViscosityFactors viscosityfactors = null;
            float QVisco;
            float NominalHVisco;
            float[] coeff = null;
            float NPSH;
            float QBEP;
            float HBEP;
            float BEP;
            float Q_Water;
            float H_Water;

            float powerInW ;
            float powerInKW;
            float powerInWWithViscosity;

            Q_Water = Q;
            H_Water = H;

            QBEP = GetQBEP(Q_Water, H_Water, 1);
            HBEP = GetHBEP(Q_Water, H_Water, 1);
            BEP = GetBEP(Q_Water, H_Water, 1);
            NPSH = GetNPSH_BEP(Q_Water, H_Water, 1);

            viscosityfactors = sPumpCurve.ComputeViscosityFactors(viscosity, QBEP, HBEP, (float)(BEP / 100), Q_Water, (float)speed, NPSH, GetA());

            QVisco = (float)(Q_Water / viscosityfactors.CQ);
            NominalHVisco = (float)(H_Water / viscosityfactors.CH);

            // The power coefficients are bracketed at the equivalent point with viscosity 1, not
            // at the viscous point.
            coeff = GetCoeffPower(QVisco, NominalHVisco);

            powerInKW = (float)(Maths.ComputeNominal(coeff, QVisco) * Density / 1000);
            powerInWWithViscosity = (float)(powerInKW * viscosityfactors.CQ * viscosityfactors.CH / viscosityfactors.Ceff);
            powerInW = (float)(powerInWWithViscosity * 1000);

            answer = powerInW;
            return answer;
        }

        /// <summary>
        /// Power at zero flow and at the rated curve's shut-off head.
        /// </summary>
        public float GetMinPower(float Q, float H, float viscosity, float Density)
        {
            float answer;

            float Qmin;
            float Hmin;

            Qmin = 0;
            Hmin = GetShutoffHead(Q, H, viscosity);
            answer = GetPower(Qmin, Hmin, viscosity, Density);
            return answer;
        }

        /// <summary>
        /// Power at the rated curve's end flow and end head.
        /// </summary>
        public float GetMaxPower(float Q, float H, float viscosity, float Density)
        {
            float answer;

            float Qmax;
            float Hmax;

            Qmax = GetQEnd(Q, H, viscosity);
            Hmax = GetHEnd(Q, H, viscosity);
            answer = GetPower(Qmax, Hmax, viscosity, Density);
            return answer;
        }

        /// <summary>
        /// BEP flow for the duty point. BEP flow, head and efficiency are blended between the two
        /// bracketing curves, NPSH at viscosity 1 is taken at that blended point, and these feed
        /// the viscosity factors; the blended flow is then scaled by CQ.
        /// </summary>
        public float GetQBEP(float Q, float H, float viscosity)
        {
            float answer;

            sIndexSelector indexselector=null;
            int imax;
            int imin;
            
            float t;
            float temp;
            float val;

            sViscosityFactors viscosityfactors = null;

            indexselector = GetIndexSelectorQH(Q, H, viscosity);
            imin = indexselector.Imin;
            imax = indexselector.Imax;
            t = indexselector.t;

            val = (float)(pumpCurves[imin].QBEP * (1-t) + pumpCurves[imax].QBEP*t);
            temp = (float)(pumpCurves[imin].HBEP * (1-t) + pumpCurves[imax].HBEP*t);
            float bep = (float)(pumpCurves[imin].BEP * (1 - t) + pumpCurves[imax].BEP * t);
            // NPSH at the blended BEP point, read with viscosity 1, is one of the inputs
            // ComputeViscosityFactors receives.
            float npsh = GetNPSH(val, temp, 1);
            viscosityfactors = sPumpCurve.ComputeViscosityFactors(viscosity, val, temp, bep / 100, val, speed,npsh,GetA());

            temp = (float)(val * viscosityfactors.CQ);
            answer = temp;
            return answer;
        }

        /// <summary>
        /// Same blend as GetQBEP, but returns the blended BEP head scaled by CH.
        /// </summary>
        public float GetHBEP(float Q, float H, float viscosity)
        {
            float answer;

            sIndexSelector indexselector=null;
            int imax;
            int imin;
            float t;

            float val;
            float temp;
            sViscosityFactors viscosityfactors=null;

            indexselector = GetIndexSelectorQH(Q, H, viscosity);
            imin = indexselector.Imin;
            imax = indexselector.Imax;
            t = indexselector.t;

            val = (float)(pumpCurves[imin].QBEP * (1-t) + pumpCurves[imax].QBEP*t);
            temp = (float)(pumpCurves[imin].HBEP * (1-t) + pumpCurves[imax].HBEP*t);

            float bep = (float)(pumpCurves[imin].BEP * (1-t) + pumpCurves[imax].BEP*t);

            viscosityfactors = sPumpCurve.ComputeViscosityFactors(viscosity, val, temp, bep/100, val, speed,GetNPSH(val,temp,1),GetA());

            temp = (float)(temp * viscosityfactors.CH);

            answer = temp;
            return answer;
        }

        /// <summary>
        /// Same blend as GetQBEP, but returns the blended BEP efficiency scaled by Ceff.
        /// </summary>
        public float GetBEP(float Q, float H, float viscosity)
        {
            float answer;

            sIndexSelector indexselector=null;
            int imax;
            int imin;
            float t;

            float valQbep, valHbep, valBep;
            sViscosityFactors viscosityfactors=null;

            indexselector = GetIndexSelectorQH(Q, H, viscosity);
            imin = indexselector.Imin;
            imax = indexselector.Imax;
            t = indexselector.t;

            valQbep = (float)(pumpCurves[imin].QBEP * (1-t) + pumpCurves[imax].QBEP*t);
            valHbep = (float)(pumpCurves[imin].HBEP * (1-t) + pumpCurves[imax].HBEP*t);
            valBep = (float)(pumpCurves[imin].BEP * (1-t) + pumpCurves[imax].BEP*t);

            viscosityfactors = sPumpCurve.ComputeViscosityFactors(viscosity, valQbep, valHbep, valBep/100, valQbep, (float)speed,GetNPSH(valQbep,valHbep,1),GetA());

            valBep = (float)(valBep * viscosityfactors.Ceff);

            answer = valBep;
            return answer;
        }

        /// <summary>
        /// The constant term of the blended head polynomial, which is the head at zero flow.
        /// </summary>
        public float GetShutoffHead(float Q, float H, float viscosity)
        {
            float answer;

            float[] coeff = null;

            coeff = GetCoeff(Q, H, viscosity);
            answer = coeff[4];
            return answer;
        }

        /// <summary>
        /// Head at the end of the rated curve. Each bracketing curve's last head (point 4) is
        /// scaled by that curve's own CH, and the two are blended by t. The locals named imax and
        /// imin hold Imin and Imax, so the Imin curve still gets weight 1 - t, as in GetCoeff.
        /// </summary>
        public float GetHEnd(float Q, float H, float viscosity)
        {
            sIndexSelector tempselector = null;
            int imax;
            int imin;

            sViscosityFactors viscosityfactorsMax = null;
            sViscosityFactors viscosityfactorsMin = null;
            float maxh;
            float minh;

            viscosityfactorsMax = null;
            viscosityfactorsMin = null;

            tempselector = GetIndexSelectorQH(Q, H, viscosity);
            imax = tempselector.Imin;
            imin = tempselector.Imax;

            float t;

            t = tempselector.t;

            maxh = pumpCurves[imax].H[4];
            viscosityfactorsMax = sPumpCurve.ComputeViscosityFactors
            (
                viscosity,
                pumpCurves[imax].QBEP, pumpCurves[imax].HBEP, (float)(pumpCurves[imax].BEP / 100),
                pumpCurves[imax].Q[4],
                (float)speed,
                GetNPSH(pumpCurves[imax].QBEP, pumpCurves[imax].HBEP, 1),
                GetA()
            );
            maxh = (float)(maxh * viscosityfactorsMax.CH);

            minh = pumpCurves[imin].H[4];
            viscosityfactorsMin = sPumpCurve.ComputeViscosityFactors(
                viscosity,
                pumpCurves[imin].QBEP, pumpCurves[imin].HBEP, (float)(pumpCurves[imin].BEP / 100),
                pumpCurves[imin].Q[4],
                (float)speed,
                GetNPSH(pumpCurves[imin].QBEP, pumpCurves[imin].HBEP, 1),
                GetA()
            );

            minh = (float)(minh * viscosityfactorsMin.CH);

            float answer;

            answer = (float)(maxh * (1 - t) + minh * t);

            return answer;
        }

        /// <summary>
        /// End flow of the rated curve, blended the same way as GetHEnd but with each curve's last
        /// flow scaled by CQ. Example: corrected end flows 160 at Imin and 200 at Imax with t 0.25
        /// give 0.75*160 + 0.25*200 = 170.
        /// </summary>
        public float GetQEnd(float Q, float H, float viscosity)
        {
            float answer;

            sIndexSelector tempselector = null;
            int imax;
            int imin;

            float max, min;
            sViscosityFactors viscosityfactorsMax=null;
            sViscosityFactors viscosityfactorsMin=null;

            viscosityfactorsMax=null;
            viscosityfactorsMin=null;

            tempselector = GetIndexSelectorQH(Q, H, viscosity);
            imax = tempselector.Imin;
            imin = tempselector.Imax;

            float t;

            t = tempselector.t;

            max = pumpCurves[imax].Q[4];
            viscosityfactorsMax = sPumpCurve.ComputeViscosityFactors(
                viscosity, 
                pumpCurves[imax].QBEP, pumpCurves[imax].HBEP, (float)(pumpCurves[imax].BEP / 100), 
                max, 
                (float)speed,
                GetNPSH(pumpCurves[imax].QBEP, pumpCurves[imax].HBEP, 1),
                GetA()
                );
            max = (float)(max * viscosityfactorsMax.CQ);
            min = pumpCurves[imin].Q[4];
            viscosityfactorsMin = sPumpCurve.ComputeViscosityFactors(
                viscosity, 
                pumpCurves[imin].QBEP, pumpCurves[imin].HBEP, (float)(pumpCurves[imin].BEP / 100), 
                min, 
                (float)speed,
                GetNPSH(pumpCurves[imin].QBEP, pumpCurves[imin].HBEP, 1),
                GetA()
                );
            min = (float)(min * viscosityfactorsMin.CQ);

            answer = (float)(max * (1 - t) + min * t);

            return answer;
        }

        /// <summary>
        /// Blends the two bracketing curves' head coefficients term by term: each entry is Imin's
        /// value times (1 - t) plus Imax's value times t, so t 0.25 gives three parts Imin to one
        /// part Imax. The coefficients form a quartic in Q with the highest power first, as the
        /// slope formulas and DrawBinomial show.
        /// </summary>
        public float[] GetCoeff(float Q, float H, float viscosity)
        {
            float t;

            float[] coeff = null;
            int imax;
            int imin;

            sIndexSelector tempselector = null;

            tempselector = GetIndexSelectorQH(Q, H, viscosity);
            coeff = new float[5];

            imin = tempselector.Imin;
            imax = tempselector.Imax;

            t = tempselector.t;

            coeff[0] = (float)(pumpCurves[imin].Coeff[0] * (1 - t) + pumpCurves[imax].Coeff[0] * t);
            coeff[1] = (float)(pumpCurves[imin].Coeff[1] * (1 - t) + pumpCurves[imax].Coeff[1] * t);
            coeff[2] = (float)(pumpCurves[imin].Coeff[2] * (1 - t) + pumpCurves[imax].Coeff[2] * t);
            coeff[3] = (float)(pumpCurves[imin].Coeff[3] * (1 - t) + pumpCurves[imax].Coeff[3] * t);
            coeff[4] = (float)(pumpCurves[imin].Coeff[4] * (1 - t) + pumpCurves[imax].Coeff[4] * t);

            return coeff;
        }

        /// <summary>
        /// Power coefficients blended like GetCoeff. The bracket is chosen at viscosity 1 among
        /// curves that have both head and power data.
        /// </summary>
        public float[] GetCoeffPower(float Qw, float Hw)
        {
            float t;

            float[] coeff = null;
            int imax;
            int imin;

            sIndexSelector tempselector = null;

            tempselector = GetIndexSelectorPower(Qw, Hw, 1);
            coeff = new float[5];

            imin = tempselector.Imin;
            imax = tempselector.Imax;

            t = tempselector.t;

            coeff[0] = (float)(pumpCurves[imin].CoeffPower[0] * (1 - t) + pumpCurves[imax].CoeffPower[0] * t);
            coeff[1] = (float)(pumpCurves[imin].CoeffPower[1] * (1 - t) + pumpCurves[imax].CoeffPower[1] * t);
            coeff[2] = (float)(pumpCurves[imin].CoeffPower[2] * (1 - t) + pumpCurves[imax].CoeffPower[2] * t);
            coeff[3] = (float)(pumpCurves[imin].CoeffPower[3] * (1 - t) + pumpCurves[imax].CoeffPower[3] * t);
            coeff[4] = (float)(pumpCurves[imin].CoeffPower[4] * (1 - t) + pumpCurves[imax].CoeffPower[4] * t);

            return coeff;
        }

        /// <summary>
        /// Impeller size, found by blending the bracketing curves' sizes with the point's position
        /// between their corrected head curves. Example: sizes 250 and 270 with t 0.4 give 258.
        /// </summary>
        public float GetImpellerSize(float Q, float H, float viscosity)
        {
            sIndexSelector indexselector;

            float selector;
            float[] coeffmin;
            float[] coeffmax;

            coeffmin = null;
            coeffmax = null;

            indexselector = GetIndexSelectorQH(Q, H, viscosity);
            coeffmin = pumpCurves[indexselector.Imin].GetCoeffWithViscosityApplied(viscosity);
            coeffmax = pumpCurves[indexselector.Imax].GetCoeffWithViscosityApplied(viscosity);
            selector = Maths.GetT(Q, H, coeffmin, coeffmax);
            float ans = (float)(pumpCurves[indexselector.Imin].ImpSize * (1 - selector) + pumpCurves[indexselector.Imax].ImpSize * selector);
            return ans;
        }

        /// <summary>
        /// Head of the top corrected curve at flow Q.
        /// </summary>
        public float GetHeadRiseToShutOff(float Q, float H, float viscosity)
        {
            float answer;
            float NominalH;

            NominalH = Maths.ComputeNominal(pumpCurves[0].GetCoeffWithViscosityApplied(viscosity), Q);

            answer = NominalH;
            return answer;
        }

        /// <summary>
        /// Head at flow Q2 on the curve blended for the duty point (Q1, H1).
        /// </summary>
        public float GetH2(float Q1, float H1, float viscosity, float Q2)
        {
            float answer;

            float[] coeff = null;
            coeff = GetCoeff(Q1, H1, viscosity);

            float x;
            x = Maths.ComputeNominal(coeff, Q2);

            answer = x;
            return answer;
        }

        /// <summary>
        /// Scores a duty point for ranking and flags defects. A flow outside 0.7 to 1.1 times the
        /// BEP flow is outside the preferred region, and one outside 0.3 to 1.2 is outside the
        /// allowable region. A nearly flat curve slope is flagged. When an available NPSH is given,
        /// the required NPSH plus a margin must stay below it. Each defect subtracts points, and
        /// bRed is set when any flag is true.
        /// </summary>
        public sPumpValue GetPumpValue(float Q, float H, float viscosity, float npsh)
        {

            sPumpValue answer;
            float value;
            float Qnom;
            float[] coeff = null;
            float val;
            float BEP;

            answer = new sPumpValue();

            // Example: a BEP flow of 100 puts the preferred region at 70 to 110 and the allowable
            // region at 30 to 120, so Q 115 is outside the first and inside the second.
            BEP = GetQBEP(Q, H, viscosity);
            if (Q < BEP * 0.7 || Q > BEP * 1.1)
            {
                answer.DefectPreferedRegion = true;
            }
            else
            {
                answer.DefectPreferedRegion = false;
            }

            if (Q < BEP * 0.3 || Q > BEP * 1.2)
            {
                answer.DefectAllowableRegion = true;
            }
            else
            {
                answer.DefectAllowableRegion = false;
            }


            coeff = pumpCurves[0].GetCoeffWithViscosityApplied(viscosity);
            Qnom = Maths.ComputeNominal(coeff, Q);

            if (Qnom < 1.1 * H)
            {
                answer.DefectNotHExcessive5 = false;
            }
            else
            {
                answer.DefectNotHExcessive5 = false;
            }

            coeff = GetCoeff(Q, H, viscosity);
            // Derivative of the blended quartic at Q; a magnitude below 0.01 marks a nearly flat
            // head curve.
            val = (float)(4 * coeff[0] * Q * Q * Q + 3 * coeff[1] * Q * Q + 2 * coeff[2] * Q + coeff[3]);

            if (System.Math.Abs(val) < 0.01f)
            {
                answer.DefectFreelanceQH = true;
            }
            else
            {
                answer.DefectFreelanceQH = false;
            }

            float NPSH_p; //Pump NPSH approximation
            float NPSH_v; //NPSH Margin
            answer.DefectNPSH = false;

            if (type != "SEW")
            {
                // npsh -1 means no available NPSH was given, and the check is skipped. SEW pumps
                // are never checked.
                if (npsh != -1)
                {
                    // The margin is 15% of the available NPSH when that is below 1, and 0.6
                    // otherwise. Example: an available NPSH of 4 needs a pump NPSH below 3.4; a
                    // pump NPSH of 3.5 gives 4.1 and a defect.
                    if (npsh < 1)
                    {
                        NPSH_v = (float)(0.15 * npsh);
                    }
                    else
                    {
                        NPSH_v = 0.6f;
                    }

                    NPSH_p = GetNPSH(Q, H, viscosity);
                    if (NPSH_p + NPSH_v < npsh)
                    {
                        answer.DefectNPSH = false;
                    }
                    else
                    {
                        answer.DefectNPSH = true;
                    }
                }
            }

            if (answer.DefectAllowableRegion ||
                answer.DefectPreferedRegion ||
                answer.DefectNPSH ||
                answer.DefectFreelanceQH ||
                answer.DefectNotHExcessive5)
            {
                answer.bRed = true;
            }
            else
            {
                answer.bRed = false;
            }

            value = GetTY(Q, H, viscosity);
            float Qm = GetQBEP(Q, H, viscosity);

            // The score falls with the square of the distance from the middle of the impeller
            // range and with the square of the distance from the BEP flow. Example: ty 0.7 and
            // Q/Qm 0.9 give -40 - 5 = -45; at speed 1450 that becomes -5, and being left of BEP
            // adds 30, for 25.
            value = (float)(-(value - 0.5) * (value - 0.5) * 1000 - (Q / Qm - 1) * (Q / Qm - 1) * 500);

            // Fixed bonus for each listed speed, rising from 0 at 480 to 50 at 2900; other speeds
            // get none.
            if (speed == 480)
            {
                value = (float)(value + 0);
            }
            else if (speed == 580)
            {
                value = (float)(value + 10);
            }
            else if (speed == 725)
            {
                value = (float)(value + 20);
            }
            else if (speed == 960)
            {
                value = (float)(value + 30);
            }
            else if (speed == 1450)
            {
                value = (float)(value + 40);
            }
            else if (speed == 2900)
            {
                value = (float)(value + 50);
            }

            if (Q < Qm)
            {
                value = (float)(value + 30);
            }


            // Penalties in falling size: 1100 for NPSH, 1000 for the allowable region, 200 for the
            // preferred region, then 100 and 40 for the last two flags. They add up when several
            // apply.
            if (answer.DefectNPSH)
            {
                value = value + -1100;
            }

            if (answer.DefectAllowableRegion)
            {
                value = value + -1000;
            }

            if (answer.DefectPreferedRegion)
            {
                value = value + -200;
            }

            if (answer.DefectNotHExcessive5)
            {
                value = value + -100;
            }

            if (answer.DefectFreelanceQH)
            {
                value = value + -40;
            }

            answer.value = value;
            return answer;
        }

        /// <summary>
        /// Position of the duty point between the bottom curve (curve 4) and the top curve (curve
        /// 0), both corrected for viscosity. Callers read 0 as on the bottom curve and 1 as on the
        /// top curve, and IsInside treats values outside that range as outside the area.
        /// </summary>
        public float GetTY(float Q, float H, float viscosity)
        {
            float Y;
            float[] coeffmin = null;
            float[] coeffmax = null;
            Y = 0;
            coeffmin = pumpCurves[4].GetCoeffWithViscosityApplied(viscosity);
            coeffmax = pumpCurves[0].GetCoeffWithViscosityApplied(viscosity);
            double ty = Maths.GetT(Q, H, coeffmin, coeffmax);
            Y = (float)ty;
            return Y;
        }

        /// <summary>
        /// Draws a lab power curve: axes from the measured points' flow and power extremes, then
        /// the same Hermite spline sampling as DrawLabCurve.
        /// </summary>
        public static void DrawLabPowerCurve(System.Drawing.Graphics g, int Width, int Height, PointF[] points, sLabTestPoint[] LabTestPoints)
        {
            double max;
            double min;
            double Qmax;

            double SmallQ;
            double SmallH;
            double BigQ;
            double BigH;

            sPump pump = null;

            pump = new sPump();

            Qmax = points[points.Length - 1].X;
            max = -1;
            min = 10000000;

            // The power extremes are found by scanning all points, unlike DrawLabCurve, which
            // reads them from the array ends. The flow extent still comes from the last point.
            for (int i = 0; i < points.Length; i++)
            {
                if (points[i].Y > max)
                {
                    max = points[i].Y;
                }
                if (points[i].Y < min)
                {
                    min = points[i].Y;
                }
            }

            BigQ = GetBigScalator(Qmax, 4.5);
            SmallQ = GetSmallScalator(BigQ);
            Qmax = GetMaxScalator(Qmax, 4.5, SmallQ) + 2 * SmallQ;

            BigH = GetBigScalator(max - min, 2);
            SmallH = GetSmallScalator(BigH);
            max = GetMaxScalator(max, 2, SmallH);
            min = GetMinScalator(min, 2, SmallH);

            SetScales(0, (float)Qmax, (float)min, (float)max, Width, Height);

            Pen penScalator = new Pen(Color.FromArgb(255, 96, 96, 96), (float)(2 * (float)Width / 532));
            Pen penDash = new Pen(Color.FromArgb(255, 192, 192, 192), (float)(1 * (float)Width / 532));
            Pen penAxe = new Pen(Color.FromArgb(255, 128, 128, 128), (float)(2 * (float)Width / 532));
            Font fontScalator = new Font("Arial", (float)((float)(Width * 12) / 532), FontStyle.Bold, GraphicsUnit.Pixel);
            Font fontScalatorLegend = new Font("Arial", (float)((float)(Width * 10) / 532), FontStyle.Bold, GraphicsUnit.Pixel);
            Brush blackBrush = new SolidBrush(Color.FromArgb(0, 0, 0));

            // Units kw on the left and hp on the right.
            pump.DrawScalators(g, Width, Height, (float)Qmax, (float)min, (float)max, (float)BigQ, (float)SmallQ, (float)BigH, (float)SmallH, "kw", "hp");

            Pen penCurve = new Pen(Color.FromArgb(0, 0, 0), (float)(2 * (float)Width / 532));

            SplineCoeff[] coeffs = null;
            coeffs = Maths.GetSplineCoeff(points, 0.5f);

            PointF[] points2;

            points2 = new PointF[coeffs.Length * 500];

            for (int i = 0; i < coeffs.Length; i++)
            {
                float x1;
                float a, x, y;

                float t2;

                x1 = points[i].X;
                t2 = points[i + 1].X;

                for (int j = 0; j < 500; j++)
                {
                    a = (float)((float)j / 499);
                    x = (float)(x1 + (t2 - x1) * a);

                    y = (float)((2 * a * a * a - 3 * a * a + 1) * points[i].Y +
                        (-2 * a * a * a + 3 * a * a) * points[i + 1].Y +
                        (a * a * a - 2 * a * a + a) * coeffs[i].m0 +
                        (a * a * a - a * a) * coeffs[i].m1);

                    points2[i * 500 + j].X = (float)(LinearFromQToX(x) + (float)Width * 35 / 532);
                    points2[i * 500 + j].Y = LinearFromHToY(y);
                }
            }

            g.DrawCurve(penCurve, points2);

            g.DrawString("m3/h", fontScalator, blackBrush, (float)(Width/2), (float)((float)Height + (float)Height * 18 / 283));
        }

        /// <summary>
        /// Draws a lab efficiency curve on a percent axis. Passing an empty right unit makes
        /// DrawScalators print % as the left unit and skip the right-hand scale.
        /// </summary>
        public static void DrawLabEfficiencyCurve(System.Drawing.Graphics g, int Width, int Height, PointF[] points, sLabTestPoint[] LabTestPoints)
        {
            double max;
            double min;
            double Qmax;

            double SmallQ;
            double SmallH;
            double BigQ;
            double BigH;

            sPump pump = null;

            pump = new sPump();

            Qmax = points[points.Length - 1].X;
            max = -1;
            min = 10000000;

            for (int i = 0; i < points.Length; i++)
            {
                if (points[i].Y > max)
                {
                    max = points[i].Y;
                }
                if (points[i].Y < min)
                {
                    min = points[i].Y;
                }
            }

            BigQ = GetBigScalator(Qmax, 4.5);
            SmallQ = GetSmallScalator(BigQ);
            Qmax = GetMaxScalator(Qmax, 4.5, SmallQ) + 2 * SmallQ;

            BigH = GetBigScalator(max - min, 2);
            SmallH = GetSmallScalator(BigH);
            max = GetMaxScalator(max, 2, SmallH);
            min = GetMinScalator(min, 2, SmallH);

            SetScales(0, (float)Qmax, (float)min, (float)max, Width, Height);

            Pen penScalator = new Pen(Color.FromArgb(255, 96, 96, 96), (float)(2 * (float)Width / 532));
            Pen penDash = new Pen(Color.FromArgb(255, 192, 192, 192), (float)(1 * (float)Width / 532));
            Pen penAxe = new Pen(Color.FromArgb(255, 128, 128, 128), (float)(2 * (float)Width / 532));
            Font fontScalator = new Font("Arial", (float)((float)(Width * 12) / 532), FontStyle.Bold, GraphicsUnit.Pixel);
            Font fontScalatorLegend = new Font("Arial", (float)((float)(Width * 10) / 532), FontStyle.Bold, GraphicsUnit.Pixel);
            Brush blackBrush = new SolidBrush(Color.FromArgb(0, 0, 0));

            pump.DrawScalators(g, Width, Height, (float)Qmax, (float)min, (float)max, (float)BigQ, (float)SmallQ, (float)BigH, (float)SmallH, "m", "");

            PointF[] points2;

            points2 = new PointF[points.Length];

            for (int i = 0; i < points.Length; i++)
            {
                points2[i].X = (float)(LinearFromQToX(points[i].X) + (float)Width * 35 / 532);
                points2[i].Y = LinearFromHToY(points[i].Y);
            }

            Pen penCurve = new Pen(Color.FromArgb(0, 0, 0), (float)(2 * (float)Width / 532));

            SplineCoeff[] coeffs = null;
            // The spline is sampled 500 times per segment, as in DrawLabCurve.
            coeffs = Maths.GetSplineCoeff(points, 0.5f);

            PointF[] points3;

            points3 = new PointF[coeffs.Length * 500];

            for (int i = 0; i < coeffs.Length; i++)
            {
                float x1;
                float a, x, y;

                float t2;

                x1 = points[i].X;
                t2 = points[i + 1].X;

                for (int j = 0; j < 500; j++)
                {
                    a = (float)((float)j / 499);
                    x = (float)(x1 + (t2 - x1) * a);

                    y = (float)((2 * a * a * a - 3 * a * a + 1) * points[i].Y +
                        (-2 * a * a * a + 3 * a * a) * points[i + 1].Y +
                        (a * a * a - 2 * a * a + a) * coeffs[i].m0 +
                        (a * a * a - a * a) * coeffs[i].m1);

                    points3[i * 500 + j].X = (float)(LinearFromQToX(x) + (float)Width * 35 / 532);
                    points3[i * 500 + j].Y = LinearFromHToY(y);
                }
            }

            g.DrawCurve(penCurve, points3);

            g.DrawString("m3/h", fontScalator, blackBrush, (float)(Width/2), (float)((float)Height + (float)Height*18/283));
        }

        /// <summary>
        /// Checks a lab power curve at one flow: where the ray from the origin through PG meets the
        /// lab H-Q curve. Power at that flow is read from the Hermite spline with tangent parameter
        /// c, and for each test point it must stay within whichever of the upper and lower
        /// tolerance bands are non-zero. If the flow lies outside the points' range, y stays -1.
        /// </summary>
        public static bool IsLabPowerCurveAcceptable(PointF[] points, float c, sLabTestPoint[] LabTestPoints, PointF[] hqPoints, PointF PG)
        {
            bool answer;
            float x;
            float y=-1;
            SplineCoeff[] coeffs=null;

            x = LabFindIntersectionPointToHQ(hqPoints,PG);
            coeffs = Maths.GetSplineCoeff(points, c);

            // Finds the segment that contains x and evaluates the Hermite form at t = (x -
            // x_i)/(x_i+1 - x_i). Example: a segment from 80 to 120 at x 90 gives t 0.25.
            for(int ii=0; ii<points.Length-1; ii++)
            {
                if(points[ii].X <= x && points[ii+1].X >= x)
                {
                    float t;

                    t = (float)((x - points[ii].X)/(points[ii+1].X-points[ii].X));
                    y = (float)((2*t*t*t - 3 * t *t + 1)*points[ii].Y+
                        (-2*t*t*t + 3*t*t)*points[ii+1].Y+
                        (t*t*t - 2*t*t + t)*coeffs[ii].m0+
                        (t*t*t -t*t)*coeffs[ii].m1);
                    break;
                }
            }

            // The same power value is compared against every test point's band.
            for(int i=0;i<LabTestPoints.Length;i++)
            {
                PointF PG2 = LabTestPoints[i].PG;
                float HTolMax = LabTestPoints[i].HTolMax;
                float HTolMin = LabTestPoints[i].HTolMin;

                bool bMax;
                bool bMin;
                bMax = true;
                bMin = true;
                float maxy, miny;

                // A zero tolerance switches that side's check off rather than demanding an exact
                // value.
                if(HTolMin == 0)
                {
                    bMin = false;
                }

                if(HTolMax == 0)
                {
                    bMax = false;
                }

                miny = (float)(PG2.Y - HTolMin*PG2.Y/100);
                maxy = (float)(PG2.Y + HTolMax*PG2.Y/100);

                bool b = true;

                if(bMax && y > maxy)
                {
                    b = false;
                }

                if(bMin && y < miny)
                {
                    b = false;
                }

                if(!b)
                {
                    answer = false;
                    return answer;
                }
            }

            answer = true;
            return answer;
        }

        /// <summary>
        /// Exponent of the largest power of ten, from 10^5 down to 10^-5, that does not exceed n +
        /// 0.001. Example: 28.9 gives 1, and 0.5 gives -1. Values above 10^5 still give 5, and -6
        /// appears only for n below about -0.00099.
        /// </summary>
        static int GetBaseScalatorToStart(double n)
        {
            int answer;

            for(int i=5;i>=-5;i--)
            {
                if(System.Math.Pow(10, i) <= n + 0.001)
                {
                    answer = i;
                    return answer;
                }
            }

            answer = -6;
            return answer;
        }
        
        /// <summary>
        /// Finds the pair of curves that brackets a duty point on the head-flow chart. Starting at
        /// the bottom curve (index 4) and moving up, each usable curve is paired with the next
        /// usable curve above it, and the first pair whose t lies in 0..1 wins, with Imin the lower
        /// curve. Curves with all-zero coefficients are skipped. With no such pair, the bottom and
        /// top curves are returned with their t, which may lie outside 0..1.
        /// </summary>
        sIndexSelector GetIndexSelectorQH(float Q, float H, float viscosity)
        {
            sIndexSelector answer;
            float val;
            float[] coeff1, coeff2;

            coeff1 = null;
            coeff2 = null;

            answer = new sIndexSelector();
            for(int i=4;i>0;i--)
            {  
                coeff1 = pumpCurves[i].GetCoeff(viscosity);
                if(Maths.IsZeroArray(coeff1))
                {
                    continue;
                }

                bool b=false;
                int j;
                for(j=i-1; j>=0; j--)
                {
                    coeff2 = pumpCurves[j].GetCoeff(viscosity);
                    if(Maths.IsZeroArray(coeff2))
                    {
                        continue;
                    }
                    else
                    {
                        b = true;
                        break;
                    }
                }

                if(!b)
                {
                    continue;
                }

                // t measures the position between the two curves; callers blend with weight 1 - t
                // on Imin and t on Imax.
                val = (float)Maths.GetT(Q, H, coeff1, coeff2);

                if(val >= 0 && val <= 1)
                {
                    answer.Imin = i;
                    answer.Imax = j;
                    answer.t = val;
                    return answer;
                } 
            }

            answer.Imin = 4;
            answer.Imax = 0;
            coeff1 = pumpCurves[4].GetCoeff(viscosity);
            coeff2 = pumpCurves[0].GetCoeff(viscosity);
            answer.t = Maths.GetT(Q, H, coeff1, coeff2);
            return answer;
        }

        /// <summary>
        /// Brackets by impeller size for NPSH data. The duty point's interpolated size is compared
        /// with the sizes of curves that have NPSH coefficients and a non-zero size, again working
        /// upward from index 4. Example: neighbouring sizes 240 and 260 with a size of 245 give t
        /// 0.25.
        /// </summary>
        sIndexSelector GetIndexSelectorNPSH(float Q, float H, float viscosity)
        {
            float impSize;
            sIndexSelector answer;

            answer = new sIndexSelector();
            impSize = GetImpellerSize(Q, H, viscosity); 
            for(int i=4;i>=0;i--)
            {
                float[] coeff1;
                float[] coeff2;

                coeff1 = new float[10];
                coeff2 = new float[10];

                // The coefficients are copied into ten-slot arrays before the zero test.
                Maths.CopyArray(coeff1, pumpCurves[i].NPSHCoeff);
                if(Maths.IsZeroArray(coeff1) || pumpCurves[i].ImpSize == 0)
                {
                    continue;
                }

                bool b=false;
                int j;
                for(j=i-1; j>=0; j--)
                {
                    Maths.CopyArray(coeff2, pumpCurves[j].NPSHCoeff);
                    if(Maths.IsZeroArray(coeff2) || pumpCurves[j].ImpSize == 0)
                    {
                        continue;
                    }
                    else
                    {
                        b = true;
                        break;
                    }
                }

                // When the current curve has no usable partner above it, that curve alone is
                // returned with t 0.
                if(!b)
                {
                    answer.Imin = i;
                    answer.Imax = i;
                    answer.t = 0;
                    return answer;
                }

                if(impSize >= pumpCurves[i].ImpSize && impSize <= pumpCurves[j].ImpSize)
                {
                    answer.Imax = j;
                    answer.Imin = i;
                    float val = (float)((impSize - pumpCurves[i].ImpSize)/(pumpCurves[j].ImpSize - pumpCurves[i].ImpSize));
                    answer.t = val;
                    return answer;
                } 
            }

            // Fallback when no pair brackets the size: the bottom and top curves with t 0, which
            // selects the bottom curve's data.
            answer.Imin = 4;
            answer.Imax = 0;
            answer.t = 0;
            return answer;
        }

        /// <summary>
        /// Same pairing as GetIndexSelectorQH, except that both curves of a pair also need non-zero
        /// power coefficients.
        /// </summary>
        sIndexSelector GetIndexSelectorPower(float Q, float H, float viscosity)
        {
            sIndexSelector answer;
            float val;
            float[] coeff1, coeff2;

            coeff1 = null;
            coeff2 = null;

            answer = new sIndexSelector();
            for (int i = 4; i > 0; i--)
            {
                coeff1 = pumpCurves[i].GetCoeff(viscosity);
                if(Maths.IsZeroArray(coeff1))
                {
                    continue;
                }

                if(Maths.IsZeroArray(pumpCurves[i].CoeffPower))
                {
                    continue;
                }

                bool b=false;
                int j;
                for(j=i-1; j>=0; j--)
                {
                    coeff2 = pumpCurves[j].GetCoeff(viscosity);
                    if(Maths.IsZeroArray(coeff2))
                    {
                        continue;
                    }

                    if(Maths.IsZeroArray(pumpCurves[j].CoeffPower))
                    {
                        continue;
                    }
                    else
                    {
                        b = true;
                        break;
                    }
                }

                if(!b)
                {
                    continue;
                }

                val = (float)Maths.GetT(Q, H, coeff1, coeff2);

                if(val >= 0 && val <= 1)
                {
                    answer.Imin = i;
                    answer.Imax = j;
                    answer.t = val;
                    return answer;
                } 
            }

            answer.Imin = 4;
            answer.Imax = 0;
            coeff1 = pumpCurves[4].GetCoeff(viscosity);
            coeff2 = pumpCurves[0].GetCoeff(viscosity);
            answer.t = Maths.GetT(Q, H, coeff1, coeff2);
            return answer;
        }

        /// <summary>
        /// Computes the full specification for a duty point. It finds the bracketing pair the same
        /// way GetIndexSelectorQH does, but with GetCoeffWithViscosityApplied instead of GetCoeff,
        /// and passes the pair to the private overload. With no bracketing pair it falls back to
        /// the bottom and top curves.
        /// </summary>
        public sPumpSpec GetPumpSpec(sPumpSelector selector)
        {
            float[] coeff1;
            float[] coeff2;
            float t;

            coeff2 = null;

            for (int i = 4; i > 0; i--)
            {
                coeff1 = pumpCurves[i].GetCoeffWithViscosityApplied(selector);
                if (Maths.IsZeroArray(coeff1))
                {
                    continue;
                }

                bool b = false;
                int j;
                for (j = i - 1; j >= 0; j--)
                {
                    coeff2 = pumpCurves[j].GetCoeffWithViscosityApplied(selector);
                    if (Maths.IsZeroArray(coeff2))
                    {
                        continue;
                    }
                    else
                    {
                        b = true;
                        break;
                    }
                }

                if (!b)
                {
                    continue;
                }

                t = Maths.GetT(selector.Q, selector.H, coeff1, coeff2);

                if (t >= 0 && t <= 1)
                {
                    return GetPumpSpec(selector, i, j);
                }
            }

            return GetPumpSpec(selector, 4, 0);
        }

        /// <summary>
        /// Fills an sPumpSpec for the pair iMin, iMax: blended head and power coefficients, flow
        /// and head limits, impeller size, BEP values, NPSH, power, efficiency, defect flags and
        /// the ranking score. The blends use t from GetT on the pair's corrected curves, weighting
        /// iMin by 1 - t.
        /// </summary>
        sPumpSpec GetPumpSpec(sPumpSelector selector, int iMin, int iMax)
        {
            sPumpSpec spec;
            float Q, H;
            float t;
            float tPower;
            float value;
            float margin;
            float slopeQH;
            float[] coeffMin;
            float[] coeffMax;
            float[] coeffLow;
            float[] coeffHigh;
            float[] powerLow;
            float[] powerHigh;
            bool bFound;

            Q = selector.Q;
            H = selector.H;

            spec = new sPumpSpec();
            spec.Coeff = new float[5];
            spec.Pcoeff = new float[5];
            powerLow = new float[5];
            powerHigh = new float[5];

            coeffMin = pumpCurves[iMin].GetCoeffWithViscosityApplied(selector);
            coeffMax = pumpCurves[iMax].GetCoeffWithViscosityApplied(selector);

            // Power coefficients: default to the largest impeller
            for (int k = 0; k < 5; k++)
            {
                spec.Pcoeff[k] = pumpCurves[0].CoeffPower[k];
            }

            // The power coefficients use their own bracket. Scanning from the top curve down, each
            // curve with power data is tried with every lower curve that has power data, and the
            // first pair whose tPower lies in 0..1 is blended. If none fits, curve 0's
            // coefficients stay.
            bFound = false;
            for (int i = 0; i < 5 && !bFound; i++)
            {
                for (int k = 0; k < 5; k++)
                {
                    powerHigh[k] = pumpCurves[i].CoeffPower[k];
                }
                if (Maths.IsZeroArray(powerHigh))
                {
                    continue;
                }

                for (int j = i + 1; j < 5; j++)
                {
                    for (int k = 0; k < 5; k++)
                    {
                        powerLow[k] = pumpCurves[j].CoeffPower[k];
                    }
                    if (Maths.IsZeroArray(powerLow))
                    {
                        continue;
                    }

                    coeffLow = pumpCurves[j].GetCoeffWithViscosityApplied(selector);
                    coeffHigh = pumpCurves[i].GetCoeffWithViscosityApplied(selector);
                    tPower = Maths.GetT(Q, H, coeffLow, coeffHigh);
                    if (tPower < 0 || tPower > 1)
                    {
                        continue;
                    }

                    for (int k = 0; k < 5; k++)
                    {
                        // Blends from the lower curve toward the higher one: tPower 0.3 takes 70%
                        // of the lower curve's coefficient and 30% of the higher curve's.
                        spec.Pcoeff[k] = (float)(powerLow[k] + (powerHigh[k] - powerLow[k]) * tPower);
                    }
                    bFound = true;
                    break;
                }
            }

            t = Maths.GetT(Q, H, coeffMin, coeffMax);
            for (int k = 0; k < 5; k++)
            {
                spec.Coeff[k] = (float)(coeffMin[k] + (coeffMax[k] - coeffMin[k]) * t);
            }

            // Start flow, end flow, shut-off head and end head, blended between the pair's
            // corrected points 0 and 4.
            spec.Qmin = (float)(pumpCurves[iMin].ConvertToViscosQ(selector, 0) * (1 - t) + pumpCurves[iMax].ConvertToViscosQ(selector, 0) * t);
            spec.Qmax = (float)(pumpCurves[iMin].ConvertToViscosQ(selector, 4) * (1 - t) + pumpCurves[iMax].ConvertToViscosQ(selector, 4) * t);
            spec.ShutOffHead = (float)(pumpCurves[iMin].ConvertToViscosH(selector, 0) * (1 - t) + pumpCurves[iMax].ConvertToViscosH(selector, 0) * t);
            spec.HEnd = (float)(pumpCurves[iMin].ConvertToViscosH(selector, 4) * (1 - t) + pumpCurves[iMax].ConvertToViscosH(selector, 4) * t);
            spec.ty = GetTY(selector.Q, selector.H, selector.viscosity);
            spec.ImpSize = (float)(pumpCurves[iMin].ImpSize * (1 - t) + pumpCurves[iMax].ImpSize * t);
            // tx is the duty flow's fraction of the way from the blended start flow to the blended
            // end flow.
            spec.tx = GetTX(selector, iMin, iMax, 0, 4, t);

            spec.QBEP = GetQBEP(Q, H, selector.viscosity);
            spec.BEP = GetBEP(Q, H, selector.viscosity);
            // The BEP head is read from the blended polynomial at the BEP flow rather than blended
            // directly.
            spec.HBEP = Maths.ComputeNominal(spec.Coeff, spec.QBEP);

            // HMax is the top corrected curve's head at the duty flow.
            spec.HMax = Maths.ComputeNominal(pumpCurves[0].GetCoeffWithViscosityApplied(selector), Q);
            spec.NPSH = GetNPSH(selector.Q, selector.H, selector.viscosity);
            spec.NPSH_BEP = GetNPSH_BEP(selector.Q, selector.H, selector.viscosity);
            // Power is computed at density 1000; GetEfficiency below uses the same density.
            spec.Power = GetPower(selector.Q, selector.H, selector.viscosity, 1000);
            spec.Efficiency = GetEfficiency(selector.Q, selector.H, selector.viscosity);

            if (Q < spec.QBEP * 0.7 || Q > spec.QBEP * 1.1)
            {
                spec.DefectPreferedRegion = true;
            }
            else
            {
                spec.DefectPreferedRegion = false;
            }

            if (Q < spec.QBEP * 0.3 || Q > spec.QBEP * 1.2)
            {
                spec.DefectAllowableRegion = true;
            }
            else
            {
                spec.DefectAllowableRegion = false;
            }

            spec.DefectNotHExcessive5 = false;

            slopeQH = (float)(4 * spec.Coeff[0] * Q * Q * Q + 3 * spec.Coeff[1] * Q * Q + 2 * spec.Coeff[2] * Q + spec.Coeff[3]);
            if (System.Math.Abs(slopeQH) < 0.01f)
            {
                spec.DefectFreelanceQH = true;
            }
            else
            {
                spec.DefectFreelanceQH = false;
            }

            spec.DefectNPSH = false;
            // Unlike GetPumpValue, the NPSH check here runs only when the selector says an NPSH
            // value is given.
            if (type != "SEW" && selector.bNPSH)
            {
                if (selector.npsh < 1)
                {
                    margin = (float)(0.15 * selector.npsh);
                }
                else
                {
                    margin = 0.6f;
                }

                if (spec.NPSH + margin < selector.npsh)
                {
                    spec.DefectNPSH = false;
                }
                else
                {
                    spec.DefectNPSH = true;
                }
            }

            if (spec.DefectAllowableRegion ||
                spec.DefectPreferedRegion ||
                spec.DefectNPSH ||
                spec.DefectFreelanceQH ||
                spec.DefectNotHExcessive5)
            {
                spec.bRed = true;
            }
            else
            {
                spec.bRed = false;
            }

            // The score uses the same formula, speed bonus and penalties as GetPumpValue.
            value = (float)(-(spec.ty - 0.5) * (spec.ty - 0.5) * 1000 - (Q / spec.QBEP - 1) * (Q / spec.QBEP - 1) * 500);

            if (speed == 480)
            {
                value = (float)(value + 0);
            }
            else if (speed == 580)
            {
                value = (float)(value + 10);
            }
            else if (speed == 725)
            {
                value = (float)(value + 20);
            }
            else if (speed == 960)
            {
                value = (float)(value + 30);
            }
            else if (speed == 1450)
            {
                value = (float)(value + 40);
            }
            else if (speed == 2900)
            {
                value = (float)(value + 50);
            }

            if (Q < spec.QBEP)
            {
                value = (float)(value + 30);
            }

            if (spec.DefectNPSH)
            {
                value = value + -1100;
            }

            if (spec.DefectAllowableRegion)
            {
                value = value + -1000;
            }

            if (spec.DefectPreferedRegion)
            {
                value = value + -200;
            }

            if (spec.DefectNotHExcessive5)
            {
                value = value + -100;
            }

            if (spec.DefectFreelanceQH)
            {
                value = value + -40;
            }

            spec.value = value;
            return spec;
        }

        /// <summary>
        /// Fraction of the way from the blended flow at point i1 to the blended flow at point i2.
        /// Example: a blended start of 10 and end of 110 with Q 60 give 0.5.
        /// </summary>
        float GetTX(sPumpSelector selector, int iMin, int iMax, int i1, int i2, float t)
        {
            float min, max;

            min = (float)(pumpCurves[iMin].ConvertToViscosQ(selector, i1) * (1 - t) + pumpCurves[iMax].ConvertToViscosQ(selector, i1) * t);

            max = (float)(pumpCurves[iMin].ConvertToViscosQ(selector, i2) * (1 - t) + pumpCurves[iMax].ConvertToViscosQ(selector, i2) * t);

            float answer = (float)((selector.Q - min) / (max - min));
            return answer;
        }

        /// <summary>
        /// Draws all axes and grid lines for the current static scale. It draws minor and major
        /// flow lines with labels under the plot, head lines with labels and a unit on the left, an
        /// optional secondary-unit scale on the right, and two extra flow scales above the plot
        /// area labelled US.gpm and IM.gpm. minP1 and maxP1 give the vertical range, QS and qs the
        /// flow steps, and HS and hs the vertical steps.
        /// </summary>
        void DrawScalators(Graphics g, int Width, int Height, float maxQ, float minP1, float maxP1, float QS, float qs, float HS, float hs, string unitLeft, string unitRight)
        {
            double x,y;
            double x1;

            double temp,temp1;
            double temp2;

            string str;
            StringFormat frmat;
            bool b;

            Pen penScalator;
            Pen penDash;
            Pen penAxe;
            Font fontScalator;
            Font fontScalator2;
            Brush blackBrush;

            float ratio;

            // Font sizes grow with the height-to-width ratio relative to a 283 by 532 layout, but
            // the ratio never drops below 0.7.
            ratio = (float)Height/283/((float)Width/532);
            if(ratio < 0.7)
            {
                ratio = 0.7f;
            }

            penScalator = new Pen(Color.FromArgb(255, 96, 96, 96), (float)(2*(float)Width/532));
            penDash = new Pen(Color.FromArgb(255, 192, 192, 192), (float)(1*(float)Width/532));
            penAxe = new Pen(Color.FromArgb(255, 128, 128, 128), (float)(2*(float)Width/532));
            fontScalator = new Font("Arial", (float)(12*(float)Width/532 * ratio), FontStyle.Bold, GraphicsUnit.Pixel);
            fontScalator2 = new Font("Arial", (float)(12*(float)Width/532 * ratio), FontStyle.Bold, GraphicsUnit.Pixel);
            blackBrush = new SolidBrush(Color.FromArgb(0, 0, 0));

            // Minor flow grid lines
            for(temp = 0;temp <= maxQ; temp+=QS)
            {
                // Draws minor flow lines every qs inside each major interval, stopping short of
                // the next major line and of maxQ.
                for(temp2 = temp+qs;temp2 < temp + QS; temp2+=qs)
                {
                    if(temp2 > maxQ)
                    {
                        continue;
                    }

                    x = (int)LinearFromQToX((float)temp2);
                    g.DrawLine(penDash, (float)x + (float)Width*35/532, 0, (float)x + (float)Width*35/532, (float)Height + (float)Height*2/283);
                }
            }

            // Minor head grid lines
            for(temp = minP1; temp <= maxP1; temp+=hs)
            {
                y = LinearFromHToY((float)temp);

                if(temp == minP1)
                {
                    y -= 1;
                }

                // Minor head lines are skipped where temp is within 0.001 of a whole multiple of
                // HS, and at either end, because the major pass draws those. Example: min 20, HS
                // 20 and hs 5 draw minor lines at 25, 30 and 35, but not at 40.
                if(Math.Abs(Math.Floor(temp/HS) - temp/HS) < 0.001 || Math.Abs(Math.Ceiling(temp/HS) - temp/HS) < 0.001
                    || temp == minP1 ||  temp == maxP1)
                {
                    continue;
                }

                g.DrawLine(penDash, (float)Width*33/532, (float)y, (float)((float)Width*35/532 + (float)Width), (float)y);
            }

            // Major flow lines and labels
            for(temp = 0;temp <= maxQ; temp+=QS)
            {
                // Major flow lines every QS from 0, each labelled just below the plot and centred
                // on its line.
                x = LinearFromQToX((float)temp);

                g.DrawLine(penScalator, (float)x + (float)Width*35/532, 0, (float)x + (float)Width*35/532, (float)Height + (float)Height * 3 / 283);

                str = Maths.FormatedString((float)(temp), 2);
                g.DrawString(str, fontScalator, blackBrush, (float)(x + (float)Width*35/532 - Maths.GetWidthText(str, fontScalator)/2), (float)((float)Height + (float)Height * 3 / 283));
            }

            // Major head lines and labels on the left
            frmat = new StringFormat();
            frmat.Alignment = StringAlignment.Far;
            b = false;
            // A second pass over the same steps draws only the major and end lines, with labels
            // right-aligned in a box at the left. The end lines use the axis pen.
            for(temp = minP1; temp <= maxP1; temp+=hs)
            {
                y = LinearFromHToY((float)temp);

                if(temp == minP1)
                    y-=1;

                if(Math.Abs(Math.Floor(temp/HS) - temp/HS) < 0.001 || Math.Abs(Math.Ceiling(temp/HS) - temp/HS) < 0.001
                    || temp == minP1 ||  temp == maxP1)
                {
                    if(temp == minP1 ||  temp == maxP1)
                    {
                        g.DrawLine(penAxe, (float)Width*32/532, (float)y, (float)((float)Width*35/532 + (float)Width), (float)y);
                    }
                    else
                    {
                        g.DrawLine(penScalator, (float)Width*32/532, (float)y, (float)((float)Width*35/532 + (float)Width), (float)y);
                    }
                    str = Maths.FormatedString((float)temp, 2);
                    g.DrawString(str, fontScalator2, blackBrush, new Rectangle(0, (int)((float)y - (float)Width * 8/532), (int)((float)Width * 30/532), (int)((float)Width * 16/532)), frmat);


                    if(!(b))
                    {
                        // The unit label is drawn once, halfway up the major interval that
                        // contains the middle of the range. With no right unit it reads %.
                        if(temp < (minP1 + maxP1)/2 && temp + HS >= (minP1 + maxP1)/2)
                        {
                            if(unitRight != "")
                            {
                                g.DrawString(unitLeft, fontScalator, blackBrush, (float)((float)Width*10/532), LinearFromHToY((float)(temp + HS/2)));
                            }
                            else
                            {
                                g.DrawString("%", fontScalator, blackBrush, (float)((float)Width*10/532), LinearFromHToY((float)(temp + HS/2)));
                            }

                            b = true;
                        }
                    }
                }
            }

            // Secondary unit on the right
            if(unitRight != "")
            {
                double min, max;
                float iS;
                // Right-hand values are left-hand values divided by iS, which is 0.75 by default
                // or the factor used for ft. Example with iS 0.75: a left value of 30 shows as 40.
                iS = 0.75f;

                if(unitRight == "ft")
                {
                    iS = 0.30487806f;
                }

                // The right-hand scale gets its own rounded range and steps; ticks outside the
                // left-hand range are skipped.
                max = maxP1/iS;
                min = minP1/iS;
                temp1 = GetBigScalator(max - min, 2);
                temp = GetSmallScalator(temp1);
                max = GetMaxScalator(max, 2, temp);
                min = GetMinScalator(min, 2, temp);

                for(temp2 = min; temp2 <= max; temp2+=temp)
                {
                    if(temp2*iS < minP1 || temp2*iS > maxP1)
                    {
                        continue;
                    }

                    y = LinearFromHToY((float)(temp2*iS));

                    if(temp2 == min)
                    {
                        y -= 1;
                    }

                    if(Math.Abs(Math.Floor(temp2/temp1) - temp2/temp1) < 0.001 || Math.Abs(Math.Ceiling(temp2/temp1) - temp2/temp1) < 0.001
                        || temp2 == min ||  temp2 == max)
                    {
                        continue;
                    }

                    g.DrawLine(penDash, (float)((float)Width*35/532 + (float)Width), (float)y, (float)((float)Width*38/532 + (float)Width), (float)y);
                }

                frmat.Alignment = StringAlignment.Near;
                b = false;
                // Major right-hand ticks and labels, left-aligned beside the frame, with the unit
                // placed once near the middle, like the left-hand unit.
                for(temp2 = min; temp2 <= max; temp2+=temp)
                {
                    if(temp2*iS < minP1 || temp2*iS > maxP1)
                    {
                        continue;
                    }

                    y = LinearFromHToY((float)(temp2*iS));

                    if(temp2 == min)
                    {
                        y -= 1;
                    }

                    if(Math.Abs(Math.Floor(temp2/temp1) - temp2/temp1) < 0.001 || Math.Abs(Math.Ceiling(temp2/temp1) - temp2/temp1) < 0.001
                        || temp2 == min ||  temp2 == max)
                    {
                        g.DrawLine(penScalator, (float)((float)Width*35/532 + (float)Width), (float)y, (float)((float)Width*39/532 + (float)Width), (float)y);
                        str = Maths.FormatedString((float)(temp2), 2);
                        g.DrawString(str, fontScalator2, blackBrush, new Rectangle((int)((float)Width*40/532 + (float)Width), (int)((float)y - (float)Width*8/532), (int)((float)Width*30/532), (int)((float)Width*16/532)), frmat);

                        if(!b)
                        {
                            if(temp2 < (min + max)/2 && temp2 + temp1 >= (min + max)/2)
                            {
                                b=true;
                                g.DrawString(unitRight, fontScalator, blackBrush, (float)((float)Width*40/532 + (float)Width), LinearFromHToY((float)((temp2 + temp1/2)*iS)));
                            }
                        }
                    }
                }
            }
            
            // US gallons per minute
            {
                // Scale labelled US.gpm above the plot. Tick values are multiplied by 0.227 to
                // find their flow position, so the tick range is maxQ/0.227, rounded with 3.5
                // major intervals.
                double max;
                double tp;

                max = maxQ/0.227;
                temp1 = GetBigScalator(max, 3.5);
                temp2 = GetSmallScalator(temp1);
                max = GetMaxScalator(max, 3.5, temp2);
                max+=2*temp2;

                for(tp = 0; tp <= max; tp+=temp1)
                {
                    temp = tp+temp2;
                    for(; temp < tp+temp1; temp+=temp2)
                    {
                        if(temp > max)
                        {
                            continue;
                        }

                        if(temp*0.227 > maxQ)
                        {
                            continue;
                        }

                        x = LinearFromQToX((float)(temp*0.227));

                        g.DrawLine(penDash, (float)(x + (float)Width*35/532), (float)Height*-25/283, (float)(x + (float)Width*35/532), (float)Height*-22/283);
                    }
                }

                for(tp = 0; tp <= max; tp+=temp1)
                {
                    temp = tp;
                    if(temp*0.227 > maxQ)
                    {
                        continue;
                    }

                    x = LinearFromQToX((float)(temp*0.227));

                    g.DrawLine(penScalator, (float)(x + (float)Width*35/532), (float)Height*-25/283, (float)(x + (float)Width*35/532), (float)Height*-22/283);
                    str = Maths.FormatedString((float)(temp), 2);
                    g.DrawString(str, fontScalator, blackBrush, (float) (x + (float) (Width) * 35 / 532 - (Maths.GetWidthText(str, fontScalator) / 2)), (float)Height * -40 / 283);
                    // The unit text is centred between the major tick just below the middle of the
                    // range and the next major tick.
                    if(temp < max/2 && temp + temp1 >=max/2)
                    {
                        int p2;
                        p2 = (int)LinearFromQToX((float)((temp+temp1)*0.227));
                        str = "US.gpm";
                        float p1;
                        p1 = (float)(x + p2)/2;
                        g.DrawString(str, fontScalator, blackBrush, (float)(p1 + (float)Width * 35 / 532 - Maths.GetWidthText(str, fontScalator)/2), (float)Height*-40/283);
                    }
                }
            }
            
            // Imperial gallons per minute
            g.DrawLine(penScalator, (float)Width * 35 / 532, (float)Height * -21 / 283, (float)((float)Width * 35 / 532 + (float)Width), (float)Height * -21 / 283);
            {
                double max;
                double tp;

                // Scale labelled IM.gpm, built the same way with factor 0.272 and placed lower,
                // below the separating line at Height*-21/283.
                max = maxQ/0.272;
                temp1 = GetBigScalator(max, 3.5);
                temp2 = GetSmallScalator(temp1);
                max = GetMaxScalator(max, 3.5, temp2);
                max+=2*temp2;

                for(tp = 0; tp <= max; tp+=temp1)
                {
                    temp = tp+temp2;
                    for(; temp < tp+temp1; temp+=temp2)
                    {
                        if(temp > max)
                        {
                            continue;
                        }

                        if( temp*0.272 >maxQ)
                        {
                            continue;
                        }

                        x = LinearFromQToX((float)(temp*0.272));

                        g.DrawLine(penDash, (float)(x + (float)Width*35/532), (float)Height*(-4)/283, (float)(x + (float)Width*35/532), (float)Height*-1/283);
                    }
                }

                
                for(tp = 0; tp <= max; tp+=temp1)
                {
                    temp = tp;
                    
                    if( temp*0.272 >maxQ)
                    {
                        continue;
                    }

                    x = LinearFromQToX((float)(temp*0.272));

                    g.DrawLine(penScalator, (float)(x + (float)Width*35/532), (float)Height*(-4)/283, (float)(x + (float)Width*35/532), (float)Height*-1/283);
                    str = Maths.FormatedString((float)(temp), 2);
                    g.DrawString(str, fontScalator, blackBrush, (float)(x + (float)Width*35/532 - Maths.GetWidthText(str, fontScalator)/2), (float)Height*-19/283);
                    if(temp < max/2 && temp + temp1 >=max/2)
                    {
                        float p1;
                        float p2;
                        p1 =  LinearFromQToX((float)((temp + temp1)*0.272));
                        p2 = (float)(x + p1)/2;
                        str = "IM.gpm";
                        g.DrawString(str, fontScalator, blackBrush, (float)(p2+(float)Width*35/532 - Maths.GetWidthText(str, fontScalator)/2), (float)Height*-19/283);
                    }
                }
            }

            // Frame: vertical lines at flow 0 and at maxQ, and horizontal lines at the bottom and
            // top of the range, drawn last so they sit over the grid.
            x1 = LinearFromQToX(0);
            g.DrawLine(penAxe, (float)(x1 + (float)Width * 35/532), 0, (float)(x1 + (float)Width * 35/532), (float)Height + (float)Height*3/283);
            x1 = LinearFromQToX(maxQ);
            g.DrawLine(penAxe, (float)(x1 + (float)Width * 35/532), 0, (float)(x1 + (float)Width * 35/532), (float)Height + (float)Height*3/283);

            y = LinearFromHToY(minP1);
            g.DrawLine(penAxe, (float)Width*32/532, (float)y, (float)((float)Width*35/532 + (float)Width), (float)y);

            y = LinearFromHToY(maxP1);
            g.DrawLine(penAxe, (float)Width*32/532, (float)y, (float)((float)Width*35/532 + (float)Width), (float)y);
        }

        /// <summary>
        /// Draws the quartic a·q^4 + b·q^3 + c·q^2 + d·q + e from flow q1 to flow q2, one point per
        /// pixel column. An all-zero polynomial draws nothing.
        /// </summary>
        static void DrawBinomial(System.Drawing.Graphics g, Pen pen, int Width, int Height, float a, float b, float c, float d, float e, float q1, float q2)
        {
            int x;
            float q;
            float y;

            if(a == 0 && b == 0 && c == 0 && d == 0 && e == 0)
            {
                return;
            }

            int maxX, minX;

            minX = (int)LinearFromQToX(q1);
            maxX = (int)LinearFromQToX(q2);

            PointF[] points;
            points = new PointF[maxX-minX+1];

            for(x=minX; x<=maxX; x++)
            {
                points[x-minX].X = (float)x + (float)Width * 35 / 532;
                q = LinearFromXToQ(x);
                y = (float)(a*q*q*q*q + b*q*q*q + c*q*q + d*q + e);
                y = (float)LinearFromHToY(y);
                points[x-minX].Y = y;
            }

            g.DrawCurve(pen, points);
        }

        /// <summary>
        /// Draws the curve as the short overload does, plus optional labels. The diameter label
        /// goes just right of and below the curve's end. Each eff entry gives a flow and a
        /// percentage for an efficiency label, placed above the curve at that flow with a short
        /// leader line; entries with 0 efficiency are skipped.
        /// </summary>
        static void DrawBinomial(System.Drawing.Graphics g, Pen pen, int Width, int Height, float a, float b, float c, float d, float e, float q1, float q2, float impSize, PointF[] eff, bool bShowEff, bool bImpsize)
        {
            int x;
            float q;
            float y;

            string str;
            float x1, y1, val;

            Font font;

            Brush blackBrush = null;
            Brush whiteBrush;

            if (a == 0 && b == 0 && c == 0 && d == 0 && e == 0)
            {
                return;
            }

            int maxX, minX;

            minX = (int)LinearFromQToX(q1);
            maxX = (int)LinearFromQToX(q2);

            PointF[] points;
            points = new PointF[maxX - minX + 1];

            for (x = minX; x <= maxX; x++)
            {
                points[x - minX].X = (float)x + (float)Width * 35 / 532;
                q = LinearFromXToQ(x);
                y = (float)(a * q * q * q * q + b * q * q * q + c * q * q + d * q + e);
                y = (float)LinearFromHToY(y);
                points[x - minX].Y = y;
            }

            g.DrawCurve(pen, points);

            blackBrush = new SolidBrush(Color.FromArgb(40, 0, 0));

            if (bImpsize)
            {
                // The diameter is shown with two decimals, unlike the one decimal used on the NPSH
                // chart.
                str = "Ø " + Maths.FormatedString(impSize, 2);
                font = new Font("Arial", (float)((float)(Width * 12) / 532), FontStyle.Bold, GraphicsUnit.Pixel);

                x1 = (float)(LinearFromQToX(q2) + (float)Width * 35 / 532);
                val = (float)(a * q2 * q2 * q2 * q2 + b * q2 * q2 * q2 + c * q2 * q2 + d * q2 + e);
                y1 = (float)LinearFromHToY(val);
                x1 = (float)(x1 + (float)Width * 3 / 532);
                y1 = (float)(y1 + (float)Height * 5 / 283);
                Rectangle rect;
                rect = new Rectangle(
                    (int)(x1),
                    (int)(y1),
                    (int)Maths.GetWidthText(str, font),
                    (int)((float)Height * 15 / 283));

                whiteBrush = new SolidBrush(Color.FromArgb(255, 255, 255, 255));
                g.FillRectangle(whiteBrush, rect);
                g.DrawString(str, font, blackBrush, rect);
            }

            if (bShowEff)
            {
                whiteBrush = new SolidBrush(Color.FromArgb(255, 255, 255, 255));
                font = new Font("Arial", (float)((float)(Width * 11) / 532), FontStyle.Bold, GraphicsUnit.Pixel);

                for (int i = 0; i < eff.Length; i++)
                {
                    float temp;
                    temp = eff[i].X;
                    float temp2;
                    temp2 = eff[i].Y;

                    // Zero efficiency marks a missing value, so no label is drawn for it.
                    if (temp2 == 0)
                    {
                        continue;
                    }

                    x1 = (float)(LinearFromQToX(temp) + (float)Width * 35 / 532);

                    val = (float)(a * temp * temp * temp * temp + b * temp * temp * temp + c * temp * temp + d * temp + e);
                    y1 = (float)LinearFromHToY(val);

                    str = Maths.FormatedString(temp2, 1) + " %";

                    Rectangle rect;
                    rect = new Rectangle(
                        (int)x1,
                        (int)(y1 - (float)Height * 20 / 283),
                        (int)Maths.GetWidthText(str, font),
                        (int)((float)Height * 15 / 283));

                    g.FillRectangle(whiteBrush, rect);

                    g.DrawLine(pen, (float)(x1 + (float)Width * 3 / 532), (float)(y1 - (float)Height * 5 / 283), x1, y1);
                    g.DrawString(str, font, blackBrush, rect);
                }
            }
        }

        /// <summary>
        /// Marks the duty point with a hatched square of side Width*16/532 extending left and down
        /// from the point, draws its top and right edges with the pen, and puts a green dot centred
        /// on the point.
        /// </summary>
        void DrawSpot(System.Drawing.Graphics g, Pen pen, int Width, int Height, sPumpSelector selector)
        {
            float x, y;

            int l;
            float r;
            Brush blackBrush=null;
            Brush greenBrush;

            float Q;
            float H;

            Color c, c1; 

            Q = selector.Q;
            H = selector.H;

            x = (float)(LinearFromQToX(Q) + (float)Width * 35 / 532);
            y = LinearFromHToY(H);

            l = (int)((float)Width * 16 / 532);

            y = (float)(y -1);

            c = Color.FromArgb(0, 230, 230, 230);
            c1 = Color.FromArgb(255, 0, 0, 0);

            blackBrush = new HatchBrush(HatchStyle.ForwardDiagonal, c1, c);
            greenBrush = new SolidBrush(Color.FromArgb(0, 100, 0));

            g.FillRectangle(blackBrush, (int)x - l, (int)y, l, l);
            g.DrawLine(pen, x, y, (float)(x - (float)l), y);
            g.DrawLine(pen, x, y, x, (float)(y + (float)l));

            r = (float)((float)Width * 8 / 532);

            g.FillEllipse(greenBrush, (float)((int)x - r / 2), (float)((int)y - r / 2), (float)r, (float)r);
        }

        /// <summary>
        /// Same marker as DrawSpot, placed at the duty flow and at the point's shaft power divided
        /// by 1000, to match the power axis.
        /// </summary>
        void DrawPowerSpot(System.Drawing.Graphics g, Pen pen, int Width, sPumpSelector selector, float Density)
        {
            float x, y;

            int l;
            float r;
            Brush blackBrush=null;
            Brush greenBrush;

            float Q;
            float H;

            Color c, c1; 

            Q = selector.Q;
            H = (float)(GetPower(selector.Q, selector.H, selector.viscosity, Density)/1000);


            x = (float)(LinearFromQToX(Q) + (float)Width * 35 / 532);
            y = LinearFromHToY(H);

            l = (int)((float)Width * 16 / 532);

            y = (float)(y -1);

            c = Color.FromArgb(0, 230, 230, 230);
            c1 = Color.FromArgb(255, 0, 0, 0);

            blackBrush = new HatchBrush(HatchStyle.ForwardDiagonal, c1, c);
            greenBrush = new SolidBrush(Color.FromArgb(0, 100, 0));


            g.FillRectangle(blackBrush, (int)x - l, (int)y, l, l);
            g.DrawLine(pen, x, y, (float)(x - (float)l), y);
            g.DrawLine(pen, x, y, x, (float)(y + (float)l));

            r = (float)((float)Width * 8 / 532);

            g.FillEllipse(greenBrush, (float)((int)x - r / 2), (float)((int)y - r / 2), (float)r, (float)r);
        }

        /// <summary>
        /// Same marker at the duty point's required NPSH, using float coordinates throughout
        /// instead of rounding x to whole pixels.
        /// </summary>
        void DrawNPSHSpot(System.Drawing.Graphics g, Pen pen, int Width, int Height, sPumpSelector selector)
        {
            float x, y;

            float l;
            float r;
            Brush blackBrush = null;
            Brush greenBrush;

            float Q;
            float H;

            Color c, c1; 

            Q = selector.Q;
            H = GetNPSH(selector.Q, selector.H, selector.viscosity);


            x = (float)(LinearFromQToX(Q) + (float)Width * 35 / 532);
            y = LinearFromHToY(H);

            l = (float)((float)Width * 16 / 532);

            y = (float)(y -1);

            c = Color.FromArgb(0, 230, 230, 230);
            c1 = Color.FromArgb(255, 0, 0, 0);

            blackBrush = new HatchBrush(HatchStyle.ForwardDiagonal, c1, c);
            greenBrush = new SolidBrush(Color.FromArgb(0, 100, 0));


            g.FillRectangle(blackBrush, (float)(x - l), y, l, l);
            g.DrawLine(pen, x, y, (float)(x - l), y);
            g.DrawLine(pen, x, y, x, (float)(y + l));

            r = (float)((float)Width * 8 / 532);

            g.FillEllipse(greenBrush, (float)(x - r / 2), (float)(y - r / 2), (float)r, (float)r);
        }

        /// <summary>
        /// Overlays the pump's area as it is without viscosity. Correction is switched off on the
        /// caller's selector while curve 0 and curve 4 are read, and restored at the end. The
        /// outline runs along curve 0, along the straight line joining the two curve ends, back
        /// along curve 4, and along a vertical line at curve 0's start column.
        /// </summary>
        void DrawWaterCurve(System.Drawing.Graphics g, sPumpSelector selector)
        {
            int i;
            PointF[] points;

            Brush brush = null;
            Pen pen;

            bool tempb;
            tempb = selector.bViscosity;
            selector.bViscosity = false;

            float[]coeff=null;
            float[]coeff2=null;
            float val;
            float x;

            coeff = pumpCurves[0].GetCoeffWithViscosityApplied(selector);
            coeff2 = pumpCurves[4].GetCoeffWithViscosityApplied(selector);

            points = null;

            int xStart0, xEnd0, xStart4, xEnd4;
            int yStart0, yEnd0, yStart4, yEnd4;

            xStart0 = (int)LinearFromQToX(pumpCurves[0].ConvertToViscosQ(selector, 0));
            xEnd0 = (int)LinearFromQToX(pumpCurves[0].ConvertToViscosQ(selector, 4));
            xStart4 = (int)LinearFromQToX(pumpCurves[4].ConvertToViscosQ(selector, 0));
            xEnd4 = (int)LinearFromQToX(pumpCurves[4].ConvertToViscosQ(selector, 4));

            yStart0 = (int)LinearFromHToY(pumpCurves[0].ConvertToViscosH(selector, 0));
            yEnd0 = (int)LinearFromHToY(pumpCurves[0].ConvertToViscosH(selector, 4));
            yStart4 = (int)LinearFromHToY(pumpCurves[4].ConvertToViscosH(selector, 0));
            yEnd4 = (int)LinearFromHToY(pumpCurves[4].ConvertToViscosH(selector, 4));

            float slope, shifting;

            // The end line is written as x = slope·y + shifting, so it can be walked one pixel row
            // at a time from row yEnd0 to row yEnd4.
            slope = (float)(xEnd4 - xEnd0)/(yEnd4 - yEnd0);
            shifting = (float)(xEnd0 - slope*yEnd0);

            int count;
            int n;

            count = 0;

            // The point count is the sum of the four edges' pixel spans, each counted inclusively.
            n = xEnd0 - xStart0 + 1 + xEnd4 - xStart4 + 1 + yEnd4 - yEnd0 + 1 + yStart4 - yStart0 + 1;

            points = new PointF[n];

            // Largest impeller curve
            for(i=xStart0; i<=xEnd0;i++)
            {
                points[count].X = (float)i + (float)Width * 35/532;
                x = LinearFromXToQ(i);
                val = Maths.ComputeNominal(coeff, x);
                val = LinearFromHToY((float)(val));
                points[count].Y = val;
                count++;
            }

            // Line joining the curve ends
            for(i=yEnd0;i<=yEnd4;i++)
            {
                points[count].Y = i;
                points[count].X = (float)(i*slope+shifting + (float)Width * 35/532);
                count++;
            }

            // Smallest impeller curve, backwards
            for(i=xEnd4;i>=xStart4;i--)
            {
                points[count].X = (float)i + (float)Width * 35/532;
                x = LinearFromXToQ(i);
                val = Maths.ComputeNominal(coeff2, x);
                val = LinearFromHToY((float)val);
                points[count].Y = val;
                count++;
            }

            // Shut-off side
            for(i=yStart4;i>=yStart0;i--)
            {
                points[count].Y = i;
                // The left edge is a vertical line at curve 0's start column, from the bottom
                // curve's shut-off row to the top curve's.
                points[count].X = (float)xStart0 + (float)Width * 35/532;
                count++;
            }

            // The fill is semi-transparent (alpha 96), so the curves already drawn remain visible
            // through it. Drawing exceptions are swallowed, so the line after the catch still
            // restores the selector.
            try
            {
                brush = new SolidBrush(Color.FromArgb(96, 0, 0, 128));
                pen = new Pen(Color.FromArgb(96, 0, 0, 0), (float)(1.5 * (float)Width / 532));
                g.FillClosedCurve(brush, points);
                g.DrawClosedCurve(pen, points);
            }
            catch (Exception)
            {
            }
            selector.bViscosity = tempb;
        }

        /// <summary>
        /// Draws one power curve. For each pixel column between q1 and q2 the head comes from
        /// Hcoeff, GetPower turns flow and head into power, and the value is divided by 1000 to
        /// match the axis. Equal start and end flows draw nothing.
        /// </summary>
        void DrawPowerSingle(System.Drawing.Graphics g, Pen pen, int Width, int Height, float[] Hcoeff, float viscosity, float Density, float q1, float q2, float ImpSize, bool bImpSize)
        {
            int x;
            float nominalH;
            float y;
            float temp;

            string str;
            float x1, y1;

            Font font;

            Brush blackBrush = null;
            Brush whiteBrush;

            if (q1 == q2)
            {
                return;
            }

            int maxX, minX;

            minX = (int)LinearFromQToX(q1);
            maxX = (int)LinearFromQToX(q2);

            PointF[] points;
            points = new PointF[maxX - minX + 1];

            // As in DrawPower, the loop starts one column in and copies its first point into slot
            // 0.
            for (x = minX + 1; x <= maxX; x++)
            {
                points[x - minX].X = (float)x + (float)Width * 35 / 532;
                y = LinearFromXToQ(x);
                nominalH = Maths.ComputeNominal(Hcoeff, y);
                temp = GetPower((float)y, nominalH, viscosity, Density);
                points[x - minX].Y = LinearFromHToY((float)(temp / 1000));

                if (x == minX + 1)
                {
                    points[x - minX - 1].X = points[x - minX].X;
                    points[x - minX - 1].Y = points[x - minX].Y;
                }
            }

            g.DrawCurve(pen, points);

            // The diameter label uses the plain ToString of ImpSize rather than the formatted text
            // used elsewhere, and sits right of and above the curve's last point.
            if (bImpSize)
            {
                float temps = ImpSize;
                str = "Ø " + temps.ToString();
                font = new Font("Arial", (float)((float)(Width * 12) / 532), FontStyle.Bold, GraphicsUnit.Pixel);
                blackBrush = new SolidBrush(Color.FromArgb(40, 0, 0));

                x1 = (float)(LinearFromQToX(q2) + (float)Width * 35 / 532);
                y1 = points[points.Length - 1].Y;
                x1 = (float)(x1 + (float)Width * 3 / 532);
                y1 = (float)(y1 - (float)Height * 10 / 238);

                Rectangle rect;
                rect = new Rectangle(
                    (int)(x1),
                    (int)(y1),
                    (int)Maths.GetWidthText(str, font),
                    Width * 15 / 532);

                whiteBrush = new SolidBrush(Color.FromArgb(255, 255, 255, 255));
                g.FillRectangle(whiteBrush, rect);
                g.DrawString(str, font, blackBrush, rect);
            }
        }
	}
}
