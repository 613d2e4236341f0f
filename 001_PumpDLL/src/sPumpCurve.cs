/*
 * Stores one pump's curve data: head–flow, NPSH and power points, their fitted coefficients and
 * the best efficiency point. It turns that data into SQL value or assignment text and reads it
 * back from a SQL Server CE reader. It also evaluates head, NPSH, efficiency and power.
 * ComputeCoeff must run after the point arrays are filled, so that Coeff, CoeffPower and NPSHCoeff
 * match the points. The viscosity methods go through ComputeViscosityFactors, which reads
 * Parent.speed and Parent.GetA(), so Parent must be set first; a viscosity of exactly 1 makes
 * every correction factor 1.
 */
using System;
using UtilityDLL;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Globalization;

namespace PumpDLL
{
	public class sPumpCurve
	{
		/// <summary>
		/// Joins ar[min..max] into a comma list using the invariant culture, so decimals always use
		/// a dot. For example, {1.5, 2} over 0..1 gives "1.5, 2", and min greater than max gives an
		/// empty string.
		/// </summary>
		private string SqlInsertCurvesSeries(float[] ar, int min, int max)
		{
			string s;
			s = "";
			for(int j=min;j<=max;j++)
			{
				s = s + ar[j].ToString(CultureInfo.InvariantCulture);
				if(j!=max)
					s = s + ", ";			
			}
			return s;
		}

		/// <summary>
		/// Builds "name=value" pairs by appending the index to field. For example, field "Curve1_H"
		/// with {1.5, 2} gives "Curve1_H0=1.5, Curve1_H1=2".
		/// </summary>
		private string SqlUpdateCurvesSeries(string field, float[] ar, int min, int max)
		{
			string s;
			s = "";
			for(int j=min;j<=max;j++)
			{
				s = s + String.Format(CultureInfo.InvariantCulture, "{0}{1}={2}", field, j, ar[j]);
				if(j!=max)
					s = s + ", ";
			}
			return s;
		}

		/// <summary>
		/// Same list shape as SqlInsertCurvesSeries, but every entry is the literal 0.
		/// </summary>
		private string SqlInsertCurvesSeriesZero(int min, int max)
		{
			string s;
			s = "";
			for(int j=min;j<=max;j++)
			{
				s = s + "0";
				if(j!=max)
					s = s + ", ";			
			}
			return s;
		}

		/// <summary>
		/// Assignment form of the zero list, for example "X0=0, X1=0".
		/// </summary>
		private string SqlUpdateCurvesSeriesZero(string field, int min, int max)
		{
			string s;
			s = "";
			for(int j=min;j<=max;j++)
			{
				s = s + String.Format("{0}{1}=0", field, j);
				if(j!=max)
					s = s + ", ";			
			}
			return s;
		}

		/// <summary>
		/// The sizes fixed here are the ones the SQL, read and ComputeCoeff loops index into: five
		/// points for the head and power curves, ten for NPSH.
		/// </summary>
		public sPumpCurve()
		{
			NPSH = new float[10];
			QNPSH = new float[10];
			NPSHCoeff = new float[10];
			QPower = new float[5];
			Power = new float[5];
			CoeffPower = new float[5];
			Q = new float[5];
			H = new float[5];
			Coeff = new float[5];
		}

		/// <summary>
		/// Produces 70 comma-separated values in a fixed order with no trailing comma. The group of
		/// five zeros sits where SqlUpdateCurves writes the Efficiency columns, so this order must
		/// match the column list of the INSERT it is placed in.
		/// </summary>
		public string SqlInsertCurves()
		{
			string s;
			s = "";
			s = s + String.Format(CultureInfo.InvariantCulture, "{0}, ", ImpSize);
			s = s + SqlInsertCurvesSeries(H, 0, 4) + ", ";
			s = s + SqlInsertCurvesSeries(Q, 0, 4) + ", ";
			s = s + SqlInsertCurvesSeries(QNPSH, 0, 9) + ", ";
			s = s + SqlInsertCurvesSeries(NPSH, 0, 9) + ", ";
			s = s + String.Format(CultureInfo.InvariantCulture, "{0}, ", ImpSizeNPSH);
			s = s + SqlInsertCurvesSeries(NPSHCoeff, 0, 9) + ", ";
			s = s + SqlInsertCurvesSeriesZero(0, 4) + ", ";
			s = s + SqlInsertCurvesSeries(Coeff, 0, 4) + ", ";
			s = s + String.Format(CultureInfo.InvariantCulture, "{0}, ", QBEP);
			s = s + String.Format(CultureInfo.InvariantCulture, "{0}, ", HBEP);
			s = s + String.Format(CultureInfo.InvariantCulture, "{0}, ", BEP);
			s = s + SqlInsertCurvesSeries(QPower, 0, 4) + ", ";
			s = s + SqlInsertCurvesSeries(Power, 0, 4) + ", ";
			s = s + SqlInsertCurvesSeries(CoeffPower, 0, 4);
			return s;
		}

		/// <summary>
		/// Produces the SET list for curve number i, with every column prefixed "Curve{i}_"; for
		/// example, i=2 gives "Curve2_ImpSize=...". The field order mirrors SqlInsertCurves.
		/// </summary>
		public string SqlUpdateCurves(int i)
		{
			string s, p;
			s = null; p = "Curve" + i +"_";
			s = "";
			s = s + String.Format(CultureInfo.InvariantCulture, p + "ImpSize={0}, ", ImpSize);
			s = s + SqlUpdateCurvesSeries(p + "H", H, 0, 4) + ", ";
			s = s + SqlUpdateCurvesSeries(p + "Q", Q, 0, 4) + ", ";
			s = s + SqlUpdateCurvesSeries(p + "QNPSH", QNPSH, 0, 9) + ", ";
			s = s + SqlUpdateCurvesSeries(p + "NPSH", NPSH, 0, 9) + ", ";
			s = s + String.Format(CultureInfo.InvariantCulture, p + "ImpSizeNPSH={0}, ", ImpSizeNPSH);
			s = s + SqlUpdateCurvesSeries(p + "NPSHCoeff", NPSHCoeff, 0, 9) + ", ";
			s = s + SqlUpdateCurvesSeriesZero(p + "Efficiency", 0, 4) + ", ";
			s = s + SqlUpdateCurvesSeries(p + "Coeff", Coeff, 0, 4) + ", ";
			s = s + String.Format(CultureInfo.InvariantCulture, p + "QBEP={0}, ", QBEP);
			s = s + String.Format(CultureInfo.InvariantCulture, p + "HBEP={0}, ",  HBEP);
			s = s + String.Format(CultureInfo.InvariantCulture, p + "BEP={0}, ",  BEP);
			s = s + SqlUpdateCurvesSeries(p + "Qpower", QPower, 0, 4) + ", ";
			s = s + SqlUpdateCurvesSeries(p + "Power", Power, 0, 4) + ", ";
			s = s + SqlUpdateCurvesSeries(p + "CoeffPower", CoeffPower, 0, 4);
			return s;
		}

		/// <summary>
		/// Each scalar column is unboxed as double and then narrowed to float, so a DBNull or
		/// non-double column throws InvalidCastException. The efficiency columns are not read.
		/// </summary>
		public void SqlReadCurves(SqlCeDataReader reader, int i)
		{
			string p;
			p = "Curve" + i +"_";
			ImpSize = (float)(double)reader[p + "ImpSize"];
			SqlQuery.ReadSeries(reader, H, p + "H", 0, 4);
			SqlQuery.ReadSeries(reader, Q, p + "Q", 0, 4);
			SqlQuery.ReadSeries(reader, QNPSH, p + "QNPSH", 0, 9);
			SqlQuery.ReadSeries(reader, NPSH, p + "NPSH", 0, 9);
			ImpSizeNPSH = (float)(double)reader[p + "ImpSizeNPSH"];
			SqlQuery.ReadSeries(reader, NPSHCoeff, p + "NPSHCoeff", 0, 9);
			SqlQuery.ReadSeries(reader, Coeff, p + "Coeff", 0, 4);
			QBEP = (float)(double)reader[p + "QBEP"];
			HBEP = (float)(double)reader[p + "HBEP"];
			BEP = (float)(double)reader[p+"BEP"];
			SqlQuery.ReadSeries(reader, QPower, p + "QPower", 0, 4);
			SqlQuery.ReadSeries(reader, Power, p + "Power", 0, 4);
			SqlQuery.ReadSeries(reader, CoeffPower, p + "CoeffPower", 0, 4);
		}
		
		/*!
		 * @brief	Compute polynomial coefficients of the head, power and NPSH curves
		 */ 
		public void ComputeCoeff()
		{
			PointF [] array = null;
			int j;
			PointF [] npshPoints = null;
			PointF[] usedPoints = null;
			float[] NPSHNCoeff = null;

			array = new PointF[5];
			for( int k=0 ; k<5 ; k++ ) {
				array[k].X = Q[k];
				array[k].Y = H[k];
			}
			// The (Q,H) points go to Maths.SolveEquation, and its result replaces Coeff; the power
			// points do the same for CoeffPower.
			Coeff = Maths.SolveEquation(array);
			
			array = new PointF[5];
			for( int k=0; k<5 ; k++ ) {
				array[k].X = QPower[k];
				array[k].Y = Power[k];
			}
			CoeffPower = Maths.SolveEquation(array);

			// j counts NPSH pairs with at least one nonzero value, but the copy below takes the
			// first j pairs. Used points are therefore expected to come first, with all-zero pairs
			// trailing.
			j=0;
			npshPoints = new PointF[10];
			for( int k=0; k<10; k++ ) {
				npshPoints[k].X = QNPSH[k];
				npshPoints[k].Y = NPSH[k];
				if( QNPSH[k] != 0 || NPSH[k] != 0 )
					j++;
			}
			usedPoints = new PointF[j];
			for( int k=0; k<j; k++ )
				usedPoints[k] = npshPoints[k];

			// Clearing first keeps the unused leading slots at zero. With j=4, the four solved
			// coefficients land in NPSHCoeff[6..9] and slots 0–5 stay 0; with no used points, the
			// whole array stays zero.
			for( int k=0; k<10; k++ )
				NPSHCoeff[k] = 0;

			if( usedPoints.Length != 0 ) {
				NPSHNCoeff = Maths.SolveEquation(usedPoints);
				for( int k=0; k<j; k++ )			
					NPSHCoeff[k + 10 - j] = NPSHNCoeff[k];
			}
		}

		/*!
		 * @brief	Compute viscosity factors
		 * 
		 * @param[in] viscosity	Viscoity of fluides
		 * @param[in] Q Flowrate
		 * 
		 * @return	return a reference of sViscosityFactors
		 */
		public sViscosityFactors ComputeViscosityFactors(float viscosity, float Q)
		{
			sViscosityFactors v_factor;
			float NPSH_BEP;

			// Fills the static form with this curve's BEP data, Parent's speed and A, and the NPSH
			// at QBEP. BEP is stored as a percent, so it is divided by 100 to give the fraction
			// Beff.
			float A = Parent.GetA();
			NPSH_BEP = this.GetNPSH(QBEP);
			v_factor = ComputeViscosityFactors(viscosity, QBEP, HBEP, (float)BEP/100.0f, Q, (float)Parent.speed, NPSH_BEP, A);
			
			return v_factor;
		}

		/*!
		 * @brief	Compute viscous factors
		 * 
		 * @param[in] viscosity	Viscosity
		 * @param[in] QBEP	Flowrate of Best Efficiency Point (BEP)
		 * @param[in] HBEP	Head of Best Efficiency Point (BEP)
		 * @param[in] Beff	Efficiency
		 * @param[in] Q	Flowrate
		 * @param[in] N	Rotational speed
		 * @param[in] NPSH_BEP NPSH Best Efficiency Point (BEP)
		 * @param[in] A  
		 * 
		 * @return	Viscous factors
		 */ 
		static public sViscosityFactors ComputeViscosityFactors(float viscosity, float QBEP, float HBEP, float Beff, float Q, float N, float NPSH_BEP, float A)
		{
			sViscosityFactors factors = null;
			factors = new sViscosityFactors();
			factors.bUncertainity = false;
			factors.bNormalCondition = true;
			float bVf;
			float CQ = 1, CH = 1, Ceff = 1, CNPSH = 1;
			// Exactly 1 returns all factors as 1, with both flags at their defaults, and skips the
			// speed and range checks.
			if( viscosity == 1.0F ) {
				factors.CQ = CQ;
				factors.CH = CH;
				factors.Ceff = Ceff;
				factors.CNPSH = CNPSH;
				return factors;
			}

			float Ns;
			// QBEP is divided by 3600 before the square root. A result above 60 clears
			// bNormalCondition but does not change any factor.
			Ns = (float)(N * Math.Sqrt(QBEP / 3600) / Math.Pow(HBEP, 0.75));
			if(Ns > 60) {
				factors.bNormalCondition = false;
			}

			bVf = (float)(16.5 * ( Math.Sqrt(viscosity) * Math.Pow(HBEP, 0.0625) ) / ( Math.Pow(QBEP, 0.375) * Math.Pow(N, 0.25) ));

			// The flag only marks the result. ConvertToViscos and the ConvertToViscos methods skip
			// scaling when it is set.
			if( bVf >= 40 || viscosity < 1 || viscosity >= 4000 ) {
				factors.bUncertainity = true;
			}

			// Worked example: bVf=10 gives log10 of 1, so CQ=exp(-0.165)≈0.848. CH at Q=QBEP
			// equals CQ, and Ceff=10^(-0.0547·10^0.69)≈0.54. CH moves toward 1 as Q falls below
			// QBEP.
			if( bVf > 1.0 && bVf < 40.0 ) {
				CQ = (float)Math.Exp(-0.165 * Math.Pow(Math.Log10(bVf), 3.15));
				CH = (float)(1 - ( 1 - CQ) * Math.Pow(Q/QBEP, 0.75));
				Ceff = (float)Math.Pow(bVf, (-0.0547 * Math.Pow(bVf, 0.69)));
			} else {
				CQ = CH = 1;
				float invisCost = 1.0f;
				Ceff = (float)((1 - (1 - Beff) * Math.Pow(viscosity / invisCost, 0.07)) / (Beff ));
			}

			// When CH is 1, the (1/CH - 1) term is 0, so CNPSH is 1; CNPSH grows as CH drops below
			// 1.
			CNPSH = (float)(1 + A*(1/CH - 1)*274000 * NPSH_BEP/(Math.Pow(QBEP, 0.667) * Math.Pow(N, 1.33)));

			factors.CQ = CQ;
			factors.CH = CH;
			factors.Ceff = Ceff;
			factors.CNPSH = CNPSH;
	
			return factors;
		}

		/*!
		 * @brief	Convert point to viscosity
		 * 
		 * @param[in] point	Point of the curve (flowrate, head)
		 * @param[in] viscosity	Viscosity of the fluid
		 * 
		 * @return	Transform point with viscosity
		 */ 
		public PointF ConvertToViscos(PointF point, float viscosity)
		{
			
			sViscosityFactors factors = null;
			PointF newPoint;
			newPoint = point;
			
			if(viscosity == 1.0f)
			{
				return newPoint;			
			}

			// Factors are evaluated at the point's own flow, so CH differs from point to point.
			// When the result is uncertain, the point is returned unchanged.
			factors = this.ComputeViscosityFactors(viscosity, point.X);
			if(factors.bUncertainity == false)
			{
				newPoint.X = (float)(newPoint.X * factors.CQ);
				newPoint.Y = (float)(newPoint.Y * factors.CH);
			}
		
			return newPoint;
		}

		public float ConvertToViscosQ(sPumpSelector selector, int index)
		{
			float q;

			sViscosityFactors factors = null;
			// Either a viscosity of 1 or bViscosity false returns the stored value unscaled. The
			// same gate opens each of the selector-based conversions below.
			if( selector.viscosity == 1.0 || selector.bViscosity == false ) {
				q = Q[index];
				return q;
			}
			factors = this.ComputeViscosityFactors(selector.viscosity, Q[index]);
			if(factors.bUncertainity == false)
			{
				q = (float)(Q[index] * factors.CQ);
			}
			else
			{
				q = Q[index];

			}
			return q;
		}
		
		public float ConvertToViscosH(sPumpSelector selector, int index)
		{
			float h;

			sViscosityFactors factors = null;
			if( selector.viscosity == 1.0 || selector.bViscosity == false ) {
				h = H[index];
				return h;
			}

			factors = this.ComputeViscosityFactors(selector.viscosity, Q[index]);
			if(factors.bUncertainity == false)
			{
				h = (float)(H[index] * factors.CH);
			}
			else
			{
				h = H[index];
			}
			return h;
		}


		public float ConvertToViscosEff(sPumpSelector selector, int index)
		{
			float eff;

			sViscosityFactors factors = null;
			if( selector.viscosity == 1.0 || selector.bViscosity == false ) {
				eff = Q[index];
				return eff;
			}
			factors = this.ComputeViscosityFactors(selector.viscosity, Q[index]);
			if(factors.bUncertainity == false)
			{
				eff = (float)(Q[index] * factors.Ceff);
			}
			else
			{
				eff = Q[index];
			}
			return eff;
		}

		/// <summary>
		/// Scales BEP, which is a percent, by Ceff evaluated at QBEP.
		/// </summary>
		public float	ConvertToViscosEff(sPumpSelector selector)
		{
			float eff;
			sViscosityFactors factors = null;
			if( selector.viscosity == 1.0 || selector.bViscosity == false ) {
				eff = BEP;
				return eff;
			}
			factors = this.ComputeViscosityFactors(selector.viscosity, QBEP);
			if( factors.bUncertainity == false ) {
				eff = (float)(BEP * factors.Ceff);
			} else {
				eff = BEP;
			}
			return eff;
		}

		/// <summary>
		/// When viscosity is 1, returns the Coeff field array itself, so a caller that changes the
		/// result changes this curve. Otherwise each (Q,H) point is corrected by ConvertToViscos
		/// and a new array is solved. GetCoeffWithViscosityApplied(float) follows the same steps.
		/// </summary>
		public float[] GetCoeff( float viscosity )
		{
			PointF [] array = null;
			int i;
			if( viscosity == 1.0F ) {
				return Coeff;
			}
	
			array = new PointF[5];
			for( i=0 ; i<5 ; i++ ) {
				array[i].X = Q[i];
				array[i].Y = H[i];

				PointF eq = ConvertToViscos(array[i], viscosity);
				array[i] = eq;
			}
			float[] pCoeff = Maths.SolveEquation(array);
			return pCoeff;
		}

		public float[] GetCoeffWithViscosityApplied(sPumpSelector selector)
		{
			// bViscosity false returns Coeff without looking at selector.viscosity.
			if( selector.bViscosity == false ) {
				return this.Coeff;
			}
			
			return this.GetCoeffWithViscosityApplied(selector.viscosity);
		}

		public float[] GetCoeffWithViscosityApplied( float viscosity )
		{
			PointF [] array = null;
			int i;
			if( viscosity == 1.0F ) {
				return Coeff;
			}
	
			array = new PointF[5];
			for( i=0 ; i<5 ; i++ ) {
				array[i].X = Q[i];
				array[i].Y = H[i];

				PointF eq = ConvertToViscos(array[i], viscosity);
				array[i] = eq;
			}
			float[] pCoeff = Maths.SolveEquation(array);
			return pCoeff;
		}

		public float GetNPSH(float Q)
		{
			// Pumps whose Parent.type is "SEW" report NPSH 1 in every GetNPSH overload.
			if( Parent.type == "SEW" )
				return 1;
			
			return Maths.ComputeNominal(NPSHCoeff, Q);
		}

		public float GetNPSH(float Q, float viscosity)
		{
			float NPSHValue;

			if( Parent.type == "SEW" )
				return 1;

			sPumpSelector selector;
			selector = new sPumpSelector();
			selector.bViscosity = true;
			selector.viscosity = viscosity;

			float Q_viscos;
			Q_viscos = this.ConvertToViscosQ(selector, 4);

			float Q_NPSH = Q;

			float H_viscos;

			H_viscos = this.GetH(Q_NPSH, viscosity);
			float NPSH_BEP = GetNPSH(QBEP);
			sViscosityFactors factors = ComputeViscosityFactors(viscosity, QBEP, HBEP, (float)BEP/100.0f, Q_NPSH, (float)Parent.speed, NPSH_BEP, Parent.GetA());

			float CNPSH= (float)(1 + Parent.GetA() * (1/factors.CH - 1) * 274000 * GetNPSH(QBEP)
				/(Math.Pow(QBEP, 0.667) * Math.Pow(Parent.speed, 1.33)));
			float Q_Norm;
			// The lookup point moves to Q/CQ and the result is scaled by CNPSH. For example, CQ
			// 0.8 and Q 80 read the uncorrected NPSH curve at 100.
			Q_Norm = (float)(Q_NPSH / factors.CQ);
			float Value_Norm = GetNPSH(Q_Norm);
			NPSHValue = (float)(Value_Norm * CNPSH);
			
			return NPSHValue;

		}

		public float GetNPSH(float Q, sPumpSelector selector)
		{
			if( Parent.type == "SEW" )
				return 1;

			float ff;

			if( selector.bViscosity ) {
				ff = GetNPSH(Q, selector.viscosity);
			} else {
				ff = GetNPSH(Q);
			}
			return ff;
		}

		/*!
		 * @brief	Get number of NPSH points
		 * 
		 * @return	Number of NPSH points
		 */ 
		public int GetNumNPSHPoints()
		{
			// Counts the leading points up to the first all-zero pair. With pairs 0–3 filled and
			// pair 4 zero it returns 4; with ten filled pairs it returns 10.
			int n = 10;
			for( int i=0; i<QNPSH.Length; i++ ) {
				if( QNPSH[i] == 0 && NPSH[i] == 0 ) {
					n = i;
					break;
				}
			}
			return n;
		}

		/*!
		 * @brief	Get head
		 * 
		 * @param[in] Q	Flowrate
		 * @param[in] viscosity  Viscosity
		 * 
		 * @return	Head
		 */ 
		public float GetH(float Q, float viscosity)
		{
			float H;
			// This local Coeff hides the field and holds the viscosity-corrected coefficients.
			float[] Coeff = this.GetCoeffWithViscosityApplied(viscosity);
			H = (float)Maths.ComputeNominal(Coeff, Q);
			return H;
		}

		/*!
		 * @brief	Get efficiency
		 * 
		 * @param[in] Q	Flowrate
		 * @param[in] viscosity Viscosity
		 * 
		 * @return	Efficiency
		 */ 
		public float GetEfficiency(float Q, float viscosity)
		{
			sViscosityFactors factors = null;
			float Efficiency;
			float P, Q_Power, H_Power;
			double g = 9.81;
			float Density = 1000;
			float Q_viscos = Q;

			float H = GetH(Q, viscosity);

			factors = this.ComputeViscosityFactors(viscosity, Q_viscos);
			// Flow and head are mapped back to the uncorrected curve by dividing by CQ and CH, so
			// CoeffPower is evaluated where it was fitted.
			Q_Power = (float)(Q_viscos / factors.CQ);
			H_Power = (float)(H / factors.CH);

			P = (float)(Maths.ComputeNominal(CoeffPower, Q_Power) * Density / 1000.0);
			if(P != 0) {
				float E;
				// Divides density·g·(Q/3600)·H by P·1000, then scales by Ceff and turns the result
				// into a percent. Zero shaft power returns 0 instead of dividing.
				E = (float)(Density * g * (Q_Power /3600.0) * H_Power / ( P * 1000.0));

				float aa = (float)(E * factors.Ceff);
				Efficiency = (float) (aa * 100);
			} else {
				Efficiency = 0.0f;
			}

			return Efficiency;
		}

		/*!
		 * @brief	Get power
		 * 
		 * @param[in] Q	Flowrate
		 * 
		 * @return	Power
		 */ 
		public float GetPower(float Q, float viscosity, float Density)
		{
			sViscosityFactors factors = null;
			float Power;
			float P, QV;
			float Q_viscos = Q;
			float tmp2;

			float H = GetH(Q, viscosity);
			factors = this.ComputeViscosityFactors(viscosity, Q_viscos);
			QV = (float)(Q_viscos / factors.CQ);
			// The power-curve value is scaled by Density/1000, so a density of 1000 leaves it
			// unchanged. Multiplying by CQ·CH/Ceff and then by 1000 gives the corrected power in
			// W.
			P = (float)(Maths.ComputeNominal(CoeffPower, QV) * Density / 1000.0);
			tmp2 = (float)(P * factors.CQ * factors.CH / factors.Ceff);
			Power = (float)(tmp2 * 1000);

			return Power;
		}

		public float GetMaxPower(float viscosity, float Density)
		{
			sViscosityFactors factors = null;
			float Q_Max;

			// Evaluates the power curve at the last power point, QPower[4], and scales it by
			// Ceff/CH; the result is in W. GetMinPower does the same at QPower[0].
			Q_Max = QPower[4];

			factors = ComputeViscosityFactors(viscosity, QBEP, HBEP, (float)BEP/100.0f,
				Q_Max, (float)Parent.speed, GetNPSH(QBEP), Parent.GetA());

			float Power;		// KW
			float Power_Max;	// KW
			float QV;
			QV = Q_Max;
			Power_Max = Maths.ComputeNominal(this.CoeffPower, QV);
			Power = (float)(Power_Max * factors.Ceff / factors.CH);
			Power = (float)(Power * 1000);

			return Power;
		}

		public float GetMinPower(float viscosity, float Density)
		{
			sViscosityFactors factors = null;
			float Q_Max;

			Q_Max = QPower[0];

			factors = ComputeViscosityFactors(viscosity, QBEP, HBEP, (float)BEP/100.0f,
				Q_Max, (float)Parent.speed, GetNPSH(QBEP), Parent.GetA());

			float Power;		// KW
			float Power_Max;	// KW
			float QV;
			QV = Q_Max;
			Power_Max = Maths.ComputeNominal(this.CoeffPower, QV);
			Power = (float)(Power_Max * factors.Ceff / factors.CH);
			Power = (float)(Power * 1000);

			return Power;
		}

		public float GetRealMaxPower(float viscosity, float Density)
		{
			sViscosityFactors factors = null;
			float Q_Max;

			float a, b, c, d;
			float Power;

			// The first four power coefficients are multiplied by 4, 3, 2 and 1 and passed to
			// Maths.SolveEquation3. Its result is used as the flow of peak power.
			a = (float)(CoeffPower[0] * 4);
			b = (float)(CoeffPower[1] * 3);
			c = (float)(CoeffPower[2] * 2);
			d = (float)(CoeffPower[3] * 1);
			Q_Max = Maths.SolveEquation3(a, b, c, d);

			// KW
			Power = Maths.ComputeNominal(this.CoeffPower, Q_Max);

			float pp;

			// GetMaxPower returns W; pp is taken in kW to compare with the peak power.
			pp = this.GetMaxPower(viscosity, Density) / 1000;
			// If the power at that flow is below GetMaxPower's value, that value is returned in W,
			// and no correction is applied at Q_Max.
			if( Power < pp ) {
				return (float)(pp * 1000);
			}

			factors = ComputeViscosityFactors(viscosity, QBEP, HBEP, (float)BEP/100.0f,
				Q_Max, (float)Parent.speed, GetNPSH(QBEP), Parent.GetA());

			float Power_Max;	// KW
			float QV;
			QV = Q_Max;
			Power_Max = Maths.ComputeNominal(this.CoeffPower, QV);
			Power = (float)(Power_Max * factors.Ceff / factors.CH);
			Power = (float)(Power * 1000);

			return Power;
		}

		/// <summary>
		/// Five flow and head points of the head curve; Coeff holds what ComputeCoeff solves from
		/// them.
		/// </summary>
		public float [] Q;
		public float [] H;
		public float [] Coeff;
		/// <summary>
		/// QBEP and HBEP are the flow and head at the best efficiency point. BEP is its efficiency
		/// as a percent, divided by 100 wherever a fraction is needed.
		/// </summary>
		public float QBEP;
		public float HBEP;
		public float BEP;
		public float ImpSize;
		/// <summary>
		/// Ten NPSH points, where an all-zero pair ends the used set; NPSHCoeff holds their
		/// coefficients right-aligned.
		/// </summary>
		public float [] QNPSH;
		public float [] NPSH;
		public float ImpSizeNPSH;
		public float [] NPSHCoeff;
		public float [] QPower;
		public float [] Power;
		public float [] CoeffPower;
		/// <summary>
		/// Owning pump. The viscosity and NPSH methods read its speed, GetA() and type, so it must
		/// be set before they are called.
		/// </summary>
		public sPump Parent;
		public int NumCurve;
	};

}
