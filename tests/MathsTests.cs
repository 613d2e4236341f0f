/*
 * Checks the static Maths helpers against hand-worked values: inverting a 2×2 matrix, fitting
 * polynomials through points and evaluating them, solving a cubic, and counting spline
 * coefficients. It also checks log-axis scaling, where SetScaling fills shared static state that
 * the later To/From conversions read, so SetScaling must run first. The last checks cover number
 * parsing and formatting.
 */
using System;
using System.Drawing;
using System.Linq;
using PumpDLL;
using Xunit;

// P17 maths.
public class MathsTests
{
    [Fact]
    public void MatrixInverseAndPolynomialFit()
    {
        // The matrix [[4,7],[2,6]] has determinant 4·6 − 7·2 = 10, so its inverse is
        // [6,−7,−2,4]/10. Rounding to four places absorbs float error.
        float[] matrix = { 4, 7, 2, 6 };
        float[] inverse = Maths.InvertMatrix(matrix, 2);
        Assert.Equal(new[] { 0.6f, -0.7f, -0.2f, 0.4f }, inverse.Select(v => (float)Math.Round(v, 4)).ToArray());

        // These three points lie on y = 3x² − x + 1 (1→3, 2→11, 3→25), so the fit must reproduce
        // every Y exactly.
        PointF[] points = { new PointF(1, 3), new PointF(2, 11), new PointF(3, 25) };
        float[] coeff = Maths.SolveEquation(points);
        foreach (PointF point in points)
            Assert.Equal(point.Y, Maths.ComputeNominal(coeff, point.X), 3);
        // x³ + x - 2 has the one real root 1.
        Assert.Equal(1, Maths.SolveEquation3(1, 0, 1, -2), 3);
        Assert.Equal(2, Maths.GetSplineCoeff(points, 0).Length);
    }

    [Fact]
    public void TwoPointFitFromFlowZeroIsALine()
    {
        // The line through (0,2) and (100,6) has slope 4/100 = 0.04 and intercept 2, returned
        // highest power first.
        float[] coeff = Maths.SolveEquation(new[] { new PointF(0, 2), new PointF(100, 6) });
        Assert.Equal(new[] { 0.04f, 2f }, coeff.Select(v => (float)Math.Round(v, 4)).ToArray());
        // An empty curve, every flow 0, gives the identity.
        Assert.Equal(new[] { 1f, 0, 0, 1 }, Maths.InvertMatrix(new float[] { 0, 1, 0, 1 }, 2));
    }

    [Fact]
    public void LogScalingAndTextRules()
    {
        // The asserted points put Q=10 at x=280 and Q=100 at x=520, so one decade of Q spans 240
        // pixels. H=10 sits at y=480 and H=100 at y=20, so H grows upward. √1000, the geometric
        // mean of 10 and 100, lands halfway at y=250.
        Maths.SetScaling(10, 720, 460, 100, 1000, 40, 20);
        Assert.Equal(40 + 240, Maths.FromQToX(10), 2);
        Assert.Equal(20 + 460, Maths.FromHToY(10), 2);
        Assert.Equal(20 + 230, Maths.FromHToY((float)Math.Sqrt(1000)), 2);
        Assert.Equal(100, Maths.FromXToQ(40 + 480), 1);
        Assert.Equal(100, Maths.FromYToH(20), 1);

        Assert.True(Maths.IsInt("42"));
        Assert.False(Maths.IsInt("4.2"));
        Assert.True(Maths.IsFloat("4.2"));
        Assert.False(Maths.IsFloat("-"));
        // Trailing zeros are dropped and at most two decimals are kept: 3 gives "3", and 1/3 gives
        // "0.33".
        Assert.Equal("3", Maths.FormatedString(3, 2));
        Assert.Equal("2.5", Maths.FormatedString(2.5f, 2));
        Assert.Equal("0.33", Maths.FormatedString(1 / 3f, 2));
    }
}
