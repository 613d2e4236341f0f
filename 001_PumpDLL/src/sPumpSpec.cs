/*
 * Holds one pump's evaluated results against a pumping specification: best efficiency values,
 * head, NPSH and power figures, fitted coefficient arrays and defect flags. It has no behavior;
 * fields stay zero, false or null until assigned.
 */
namespace PumpDLL
{
	/*!
	 *
	 * sPumpSpec
	 *
	 * Pumping specification
	 *
	 * Created: 2010.6.30
	 */
	public class sPumpSpec
	{
		public sPumpSpec()
		{
		}

		public float tx;
		public float ty;
		public float value;
		public float QBEP;
		public float BEP;
		public float ImpSize;
		public float NPSH;
		public float Efficiency;
		public float Qmin;
		public float Qmax;
		public float ShutOffHead;
		public float HEnd;
		public float[] Coeff;
		public float[] Pcoeff;
		public float NPSH_BEP;
		public float HBEP;
		public float HMax;
		public float Power;
		public bool bRed;
		public bool DefectNPSH;
		public bool DefectAllowableRegion;
		public bool DefectPreferedRegion;
		public bool DefectFreelanceQH;
		public bool DefectNotHExcessive5;

	};

}
