/*
 * Numeric helpers for pump curves and for the chart's coordinate mapping. SolveEquation fits a
 * polynomial through points by building a Vandermonde matrix and inverting it with InvertMatrix.
 * ComputeNominal and ComputeNominal5 evaluate polynomials with the same highest-power-first
 * coefficient order. SetScaling stores a static origin and log scale factors that FromQToX,
 * FromHToY, their inverses and Add200Points all read, so it must run before any conversion, and
 * each conversion uses the most recent call. The rest covers number formatting, text measuring,
 * parse checks, a cubic root and spline tangents.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PumpDLL
{
    public class Maths
    {
        /// <summary>
        /// Gauss-Jordan inverse of an n x n matrix stored row by row, with row r and column c at
        /// r*n + c. b starts as the identity and receives every row operation applied to matrix, so
        /// matrix is overwritten in place. Zero pivots are skipped rather than searched for, apart
        /// from the single row swap below.
        /// </summary>
        public static float[] InvertMatrix(float[] matrix, int n)
        {
            float[] b = null;

            b = new float[matrix.Length];

            for (int i = 0; i < matrix.Length; i++) b[i] = 0;

            for (int k = 0; k < n; k++) b[k * n + k] = 1;

            bool found = false;
            // If every row is zero outside the last column (which holds the ones), the identity is
            // returned without any elimination.
            for (int k = 0; k < n; k++)
            {
                for (int j = 0; j < n - 1; j++)
                {
                    if (matrix[k * n + j] != 0) found = true;
                }
                if (found) break;
            }

            if (found == false) return b;

            // When the top-left pivot is zero, rows 0 and n-1 are swapped in both arrays. The
            // Vandermonde matrices from SolveEquation hit this case when the first point has x =
            // 0.
            if (matrix[0] == 0)
            {
                for (int k = 0; k < n; k++)
                {
                    float temp = matrix[k];
                    matrix[k] = matrix[(n - 1) * n + k];
                    matrix[(n - 1) * n + k] = temp;

                    temp = b[k];
                    b[k] = b[(n - 1) * n + k];
                    b[(n - 1) * n + k] = temp;
                }
            }

            // For each pivot i and every other row j, row i is first divided by its diagonal,
            // which is a no-op once that entry is 1. Then yy, row j's entry in column i, times row
            // i is subtracted from row j, clearing column i outside the pivot row.
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    if (j != i)
                    {
                        float uu = matrix[i + i * n];
                        float yy = matrix[i + j * n];
                        for (int k = 0; k < n; k++)
                        {
                            if (uu != 0)
                            {
                                matrix[i * n + k] = (float)(matrix[i * n + k] / uu);
                                b[i * n + k] = (float)(b[i * n + k] / uu);
                            }
                        }

                        float s = -yy;
                        if (uu == 0) s = 0;
                        for (int k = 0; k < n; k++)
                        {
                            matrix[j * n + k] = (float)(matrix[j * n + k] + s * matrix[i * n + k]);
                            b[j * n + k] = (float)(b[j * n + k] + s * b[i * n + k]);
                        }
                    }
                }
            }

            // The final scaling by each remaining diagonal covers rows never normalised, such as n
            // = 1, where the j loop is empty. A zero diagonal sets xx to 0, so that row of the
            // result becomes zeros.
            for (int i = 0; i < n; i++)
            {
                float xx = (float)(1 / matrix[i * n + i]);
                if (matrix[i * n + i] == 0) xx = (float)0;
                for (int k = 0; k < n; k++)
                {
                    b[i * n + k] = (float)(b[i * n + k] * xx);
                }
            }

            return b;
        }

        /// <summary>
        /// Fits the polynomial of degree n-1 through n points and returns its coefficients highest
        /// power first. Row i of v holds x_i^(n-1) down to x_i^0, and r is the inverse of v times
        /// the Y values. Example: (0, 1) and (1, 3) give [2, 1], that is H = 2x + 1. The X values
        /// must be distinct for v to be invertible.
        /// </summary>
        public static float[] SolveEquation(PointF[] points)
        {
            int i, j, k, n;
            float[] r = null;
            float[] v = null, c = null;

            n = points.Length;
            v = new float[n * n];

            for (i = 0; i < n; i++)
                for (k = 0; k < n; k++)
                {
                    float x = points[i].X;
                    v[i * n + k] = (float)Math.Pow(x, n - 1 - k);
                }

            c = InvertMatrix(v, n);

            r = new float[n];


            for (k = 0; k < n; k++)
            {
                r[k] = 0;
                for (i = 0; i < n; i++)
                {
                    r[k] += (float)((double)c[k * n + i] * (double)points[i].Y);
                }
            }


            return r;
        }

        /// <summary>
        /// Scaling state shared by every conversion and set only in SetScaling, which leaves
        /// CURVE_X and CURVE_Y at 0.
        /// </summary>
        static int x0, y0;
        static float CurveH0;
        static float CurveTQ, CurveTH;

        static int CURVE_X, CURVE_Y, CURVE_XMAX, CURVE_YMAX;

        // Set scaling for the conversion points

        public static void SetScaling(float minH, int Width, int Height, float HMax, float QMax, int x0, int y0)
        {
            Maths.x0 = x0;
            Maths.y0 = y0;

            CurveH0 = minH;
            CURVE_X = 0;
            CURVE_Y = 0;
            CURVE_XMAX = Width;
            CURVE_YMAX = Height;

            // CurveTQ makes ln(Q)·CurveTQ/ln 2 equal Width·ln Q/ln QMax, so Q = 1 lands on the
            // left edge and QMax on the right. Example: QMax 1000 and Width 720 put Q = 10 at x0 +
            // 240.
            CurveTQ = (float)(Math.Log(2) * CURVE_XMAX / Math.Log(QMax));
            // The same mapping for head, relative to minH: minH maps to the bottom edge (y0 +
            // Height) and HMax to y0. Screen y grows downward, hence the minus sign in FromHToY.
            CurveTH = (float)(Math.Log(2) * CURVE_YMAX / Math.Log(HMax / CurveH0));
        }

        public static float FromHToY(float H)
        {
            float y;
            double t;

            t = Math.Log(H / CurveH0) * CurveTH / Math.Log(2);
            y = (float)(-t + CURVE_Y + CURVE_YMAX + y0);

            return y;
        }

        public static float FromQToX(float Q)
        {
            double t;
            float x;

            // Q = 0 has no logarithm, so it maps to the left edge; flows between 0 and 1 give a
            // negative t and are clamped to the same edge.
            if (Q == 0)
            {
                x = CURVE_X + x0;
            }
            else
            {
                t = Math.Log(Q) * CurveTQ / Math.Log(2);

                if (t < 0) t = 0; // For small prints. Pump 0-5 for example

                x = (float)(t + CURVE_X + x0);
            }

            return x;
        }

        /// <summary>
        /// Inverse of FromHToY: it measures up from the bottom edge and returns H0·(HMax/H0) raised
        /// to that fraction of the height.
        /// </summary>
        public static float FromYToH(int Y)
        {
            float yy;
            float t;
            float H;

            Y -= y0;

            yy = CURVE_Y - Y + CURVE_YMAX;
            t = yy;
            H = (float)(Math.Pow(2, t / CurveTH) * CurveH0);

            return H;
        }

        /// <summary>
        /// Inverse of FromQToX: it returns QMax raised to the fraction of the width from x0, so x0
        /// gives 1 and x0 + Width gives QMax. The clamp for flows below 1 is not undone.
        /// </summary>
        public static float FromXToQ(int X)
        {
            float Q;
            float xx;
            float t;

            X -= x0;

            xx = X - CURVE_X;
            t = xx;
            Q = (float)Math.Pow(2, t / CurveTQ);

            return Q;
        }

        /// <summary>
        /// Whole values print with plain ToString, and others use a custom format with up to n
        /// optional decimals. For example, n = 2 turns 3.14159 into "3.14" and 2.5 into "2.5". Both
        /// paths follow the current culture.
        /// </summary>
        public static string FormatedString(float r, int n)
        {
            string s = null;

            if (Math.Floor((double)r) == r)
            {
                return r.ToString();
            }
            s = "{0:0.";
            for (int i = 0; i < n; i++)
                s += "#";
            s += "}";
            return string.Format(s, r);
        }

        /// <summary>
        /// Returns the pixel width from TextRenderer.MeasureText, which the chart uses to centre
        /// flow labels and right-align head labels.
        /// </summary>
        public static float GetWidthText(string s, Font font)
        {
            float width;

            Size size = TextRenderer.MeasureText(s, font);
            width = size.Width;
            return width;
        }

        public static bool IsZeroArray(float[] ar)
        {
            for (int i = 0; i < ar.Length; i++)
                if (ar[i] != 0) return false;

            return true;
        }

        /// <summary>
        /// Evaluates a polynomial with coefficients highest power first, the order SolveEquation
        /// returns. Walking back from the last coefficient, each step multiplies by the next power
        /// of x. Example: c = {2, 1} at x = 3 gives 1 + 2·3 = 7; an empty array gives 0.
        /// </summary>
        public static float ComputeNominal(float[] c, float x)
        {
            float Q, H;
            int n;

            Q = 1;
            H = 0;

            for (n = c.Length - 1; n >= 0; n--)
            {
                H += (Q * c[n]);
                Q *= x;
            }

            return H;

        }

        /// <summary>
        /// Same result as ComputeNominal for exactly five coefficients, with c1 on x^4 and c5 as
        /// the constant.
        /// </summary>
        public static float ComputeNominal5(float c1, float c2, float c3, float c4, float c5, float x)
        {
            float H;

            H = (float)(c1 * x * x * x * x + c2 * x * x * x + c3 * x * x
                    + c4 * x + c5);
            return H;

        }


        /// <summary>
        /// Places head H between two quartic curves at flow Q, with coefficients x^4 first. The
        /// result is 0 on the min curve, 1 on the max curve, and outside 0 to 1 beyond them.
        /// Example: Hmin 10, Hmax 20 and H 15 give 0.5.
        /// </summary>
        public static float GetT(float Q, float H, float[] min, float[] max)
        {

            float q2 = Q * Q;
            float q3 = q2 * Q;
            float q4 = q3 * Q;
            float Hmin = (float)(min[0] * q4 + min[1] * q3 + min[2] * q2 + min[3] * Q + min[4]);
            float Hmax = (float)(max[0] * q4 + max[1] * q3 + max[2] * q2 + max[3] * Q + max[4]);
            float t = (float)((H - Hmin) / (Hmax - Hmin));

            return t;

        }

        /// <summary>
        /// Writes 200 evenly spaced screen points of the straight segment from (Q1, H1) to (Q2,
        /// H2), both ends included, into points starting at index n. points needs n + 200 slots,
        /// and because n is passed by value the caller must advance its own index. The segment is
        /// straight in flow and head units, so it bends on the log chart, and the scaling must
        /// already be set.
        /// </summary>
        public static void Add200Points(float H1, float Q1, float H2, float Q2, PointF[] points, int n)
        {
            int j, i;
            float t, t2, a, b;
            float x, x2, y, y2;
            float du, db;

            du = Q1 - Q2;
            db = H1 - H2;

            // The axis with the larger span is the one stepped through. For example, Q 100 to 110
            // with H 50 to 10 steps through head instead of solving a steep slope in flow.
            if (Math.Abs(du) >= Math.Abs(db))   // horizontal line ha=kq*qa+qb
            {
                a = (float)db / du;
                b = (float)(H1 - a * Q1);
                for (j = 0; j < 200; j++)
                {
                    t = (float)j / (200 - 1);
                    x = (float)(Q1 * (1 - t) + Q2 * t);
                    y = (float)(a * x + b);
                    points[n].X = FromQToX(x);
                    points[n].Y = FromHToY(y);
                    n++;
                }

            }
            else  // vertical inverse line qa=kh*ha+hb
            {
                a = du / db;
                b = (float)(Q1 - a * H1);
                for (i = 0; i < 200; i++)
                {
                    t2 = (float)i / (200 - 1);
                    y2 = (float)(H1 * (1 - t2) + H2 * t2);
                    x2 = (float)(a * y2 + b);
                    points[n].X = FromQToX(x2);
                    points[n].Y = FromHToY(y2);
                    n++;
                }
            }
        }

        /// <summary>
        /// True when int.Parse accepts s under the current culture; null, malformed and
        /// out-of-range input throw and give false.
        /// </summary>
        public static bool IsInt(string s)
        {
            bool b = true;

            try
            {
                int.Parse(s);
            }
            catch (Exception)
            {
                b = false;
            }

            return b;
        }

        public static bool IsFloat(string s)
        {
            bool b = true;

            try
            {
                // Any value float.Parse accepts counts as valid.
                float.Parse(s);
            }
            catch (Exception)
            {
                b = false;
            }

            return b;
        }

        // Others

        public static float SolveEquation3(double a, double b, double c, double d)
        {
            double x0;
            float x;
            x0 = 0;


            double x1, A, B, C;

            // One real root of a·x³ + b·x² + c·x + d by Cardano's method: A is minus the
            // discriminant, and C - B is the cube-root argument. Example: x³ - 1 (a = 1, d = -1)
            // gives A = 27, C = 0.5 and B = -0.5, so x1 = 1 and the result is 1.
            A = 27 * a * a * d * d + (4 * b * b * b - 18 * a * b * c) * d + 4 * a * c * c * c - b * b * c * c;
            C = Math.Sqrt(A) / (6 * Math.Sqrt(3) * a * a);
            B = (27 * a * a * d - 9 * a * b * c + 2 * b * b * b) / (54 * a * a * a);
            // Math.Pow returns NaN for a negative base with a fractional exponent, so the cube
            // root is taken of the absolute value and the sign restored.
            x1 = Math.Sign(C - B) * Math.Pow(Math.Abs(C - B), 1.0 / 3);

            // Subtracts the matching second cube-root term, (3ac - b²)/(9a²·x1), and undoes the
            // shift by b/(3a).
            x0 = x1 - (3 * a * c - b * b) / (9 * a * a * x1) - b / (3 * a);

            x = (float)x0;
            return x;
        }

        //-------------------------------------------------------
        // Copy array of floats
        //-------------------------------------------------------

        public static void CopyArray(float[] dest, float[] src)
        {
            // dest must be at least as long as src; only src.Length entries are copied.
            for (int i = 0; i < src.Length; i++)
            {
                dest[i] = src[i];
            }
        }


        //-------------------------------------------------------
        // Interpolation by spline et get coefficients
        //-------------------------------------------------------

        public static SplineCoeff[] GetSplineCoeff(PointF[] ar, float c)
        {
            int j;
            SplineCoeff[] p = null;

            // Builds one tangent pair per interval, so n points give n - 1 entries, and only Y
            // differences are used. m0 and m1 are the tangents at the interval's start and end,
            // each half the Y difference across the neighbouring points scaled by c. The outer
            // ends of the first and last intervals use one-sided differences instead. At least
            // three points are needed, since the first interval reads ar[2].
            p = new SplineCoeff[ar.Length - 1];

            for (j = 0; j < p.Length; j++)
            {
                p[j] = new SplineCoeff();
                if (j == 0)
                {
                    p[j].m0 = (float)(c * (ar[j + 1].Y - ar[j].Y) / 2.0);
                    p[j].m1 = (float)(c * (ar[j + 2].Y - ar[j].Y) / 2.0);
                }
                else if (j == p.Length - 1)
                {
                    p[j].m0 = (float)(c * (ar[j + 1].Y - ar[j - 1].Y) / 2.0);
                    p[j].m1 = (float)(c * (ar[j + 1].Y - ar[j].Y) / 2.0);
                }
                else
                {
                    p[j].m0 = (float)(c * (ar[j + 1].Y - ar[j - 1].Y) / 2.0);
                    p[j].m1 = (float)(c * (ar[j + 2].Y - ar[j].Y) / 2.0);
                }
            }

            return p;
        }


    }


}
