/*
 * Holds one table entry that pairs a state-variable class ID with a default control kind and two
 * conversion functions, one from raw long to double and one back. The constructor stores the two
 * converter enum choices and then binds SVToDoubleFn and DoubleToSVFn to IQNETFormats static
 * methods, so both delegates are ready as soon as the object exists. IQNETFormats builds its
 * lookup list from these entries and calls the delegates directly.
 */
using System;
using HPRO.SDIG.Controls;

namespace RALRAREX.Common
{
	/// <summary>
	/// SVInfo class maintains information    
	/// </summary>
	public class SVInfo
	{
		public delegate Double ToDouble(long svValue);
		public delegate long ToSV(Double value);
		public SVClassID ClassID;
		public ToDouble SVToDoubleFn;
		public ToSV DoubleToSVFn;
		/// <summary>
		/// These enum values are read only by LoadTheDelegates to pick the delegates.
		/// </summary>
		private eConverterMethods _ToMethod;
		private eConverterMethods _FromMethod;
		public eDefaultControl _DefaultControl;

		public  SVInfo(SVClassID id,
					  eConverterMethods toMethod, eConverterMethods fromMethod, 
					  eDefaultControl ctrl)
		{
			ClassID = id;
			_DefaultControl = ctrl;
			_FromMethod = fromMethod;
			_ToMethod = toMethod;
			// This call must come after _ToMethod and _FromMethod are assigned, because it
			// switches on them.
			LoadTheDelegates();
		}
		private void LoadTheDelegates()
		{
			// Any enum value without a case here falls to dToDiscrete, which passes the raw value
			// through. An "lFrom" value given as the to-method also lands there, so 5 becomes 5.0.
			switch (_ToMethod)
			{
				case eConverterMethods.dToCrownGain:
					SVToDoubleFn = new ToDouble(IQNETFormats.dToCrownGain);
					break;
				case eConverterMethods.dToCrownGainLong:
					SVToDoubleFn = new ToDouble(IQNETFormats.dToCrownGainLong);
					break;
				case eConverterMethods.dToDelay:
					SVToDoubleFn = new ToDouble(IQNETFormats.dToDelay);
					break;
				case eConverterMethods.dToDiscrete:
					SVToDoubleFn = new ToDouble(IQNETFormats.dToDiscrete);
					break;
				case eConverterMethods.dToFloat:
					SVToDoubleFn = new ToDouble(IQNETFormats.dToFloat);
					break;
				case eConverterMethods.dToFreeCycles:
					SVToDoubleFn = new ToDouble(IQNETFormats.dToFreeCycles);
					break;
				case eConverterMethods.dToGain:
					SVToDoubleFn = new ToDouble(IQNETFormats.dToGain);
					break;
				case eConverterMethods.dToInputGain:
					SVToDoubleFn = new ToDouble(IQNETFormats.dToInputGain);
					break;
				case eConverterMethods.dToLog:
					SVToDoubleFn = new ToDouble(IQNETFormats.dToLog);
					break;
				case eConverterMethods.dToScalar:
					SVToDoubleFn = new ToDouble(IQNETFormats.dToScalar);
					break;
				case eConverterMethods.dToTemp:
					SVToDoubleFn = new ToDouble(IQNETFormats.dToTemp);
					break;
				default:	// Default to the generic conversion
					SVToDoubleFn = new ToDouble(IQNETFormats.dToDiscrete);
					break;
			}		
			// The same fallback applies here: unmatched values bind lFromDiscrete, which truncates
			// toward zero, so 2.7 becomes 2.
			switch (_FromMethod)
			{
				case eConverterMethods.lFromCrownGain:
					DoubleToSVFn = new ToSV(IQNETFormats.lFromCrownGain);
					break;
				case eConverterMethods.lFromCrownGainLong:
					DoubleToSVFn = new ToSV(IQNETFormats.lFromCrownGainLong);
					break;
				case eConverterMethods.lFromDelay:
					DoubleToSVFn = new ToSV(IQNETFormats.lFromDelay);
					break;
				case eConverterMethods.lFromDiscrete:
					DoubleToSVFn = new ToSV(IQNETFormats.lFromDiscrete);
					break;
				case eConverterMethods.lFromFloat:
					DoubleToSVFn = new ToSV(IQNETFormats.lFromFloat);
					break;
				case eConverterMethods.lFromFreeCycles:
					DoubleToSVFn = new ToSV(IQNETFormats.lFromFreeCycles);
					break;
				case eConverterMethods.lFromGain:
					DoubleToSVFn = new ToSV(IQNETFormats.lFromGain);
					break;
				case eConverterMethods.lFromInputGain:
					DoubleToSVFn = new ToSV(IQNETFormats.lFromInputGain);
					break;
				case eConverterMethods.lFromLog:
					DoubleToSVFn = new ToSV(IQNETFormats.lFromLog);
					break;
				case eConverterMethods.lFromScalar:
					DoubleToSVFn = new ToSV(IQNETFormats.lFromScalar);
					break;
				case eConverterMethods.lFromTemp:
					DoubleToSVFn = new ToSV(IQNETFormats.lFromTemp);
					break;
				default:	// Default to the generic conversion
					DoubleToSVFn = new ToSV(IQNETFormats.lFromDiscrete);
					break;
			}

		}
	}
}
