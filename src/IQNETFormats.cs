using System;
using System.Collections;
using HPRO.SDIG.Controls;

namespace RALRAREX.Common
{
	/// <summary>
	/// Class maintains all the mappings for SV  class IDs
	/// </summary>
	/// 
	public class IQNETFormats
	{
		/// <summary>
		/// 10,000 raw units per display unit: 25,000 reads as 2.5.
		/// </summary>
		private const int	DEFAULT_MULTIPLIER = 10000;	// default IQNET scale factor
		private const int	DEFAULT_RANGE = 1000000;	// default IQNET range
		/// <summary>
		/// In raw units: GAINMAX is +10 dB, GAINOUT is -10 dB where the curve turns logarithmic,
		/// and GAINMIN is -100 dB.
		/// </summary>
		private const int	GAINMAX = 100000;
		private const int	GAINMIN = -300000;
		private const int	GAINOUT = -100000;
		private static readonly ArrayList _ControlInfo = null;
		/// <summary>
		/// Count of leading entries with their own converters; the conversion lookups stop there.
		/// </summary>
		private static readonly int _ClassIDsToSearch;
		private static readonly int _NumClassIDs;
		static IQNETFormats()
		{
			_ControlInfo = new ArrayList();
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassCardInputGain, eConverterMethods.dToInputGain, eConverterMethods.lFromInputGain, eDefaultControl.List));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassCM1FreeCycles, eConverterMethods.dToFreeCycles, eConverterMethods.lFromFreeCycles, eDefaultControl.Rotary));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassCompressorThreshold, eConverterMethods.dToScalar, eConverterMethods.lFromScalar, eDefaultControl.Rotary));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassDecibels, eConverterMethods.dToScalar, eConverterMethods.lFromScalar, eDefaultControl.Rotary));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassDecibelsOut, eConverterMethods.dToScalar, eConverterMethods.lFromScalar, eDefaultControl.Rotary));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassDelay, eConverterMethods.dToDelay, eConverterMethods.lFromDelay, eDefaultControl.Edit));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassFilterWidth, eConverterMethods.dToScalar, eConverterMethods.lFromScalar, eDefaultControl.Edit));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassFloat, eConverterMethods.dToFloat, eConverterMethods.lFromFloat, eDefaultControl.Edit));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassFrequency, eConverterMethods.dToLog, eConverterMethods.lFromLog, eDefaultControl.Fader));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassGain, eConverterMethods.dToGain, eConverterMethods.lFromGain, eDefaultControl.Fader));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassLevel, eConverterMethods.dToScalar, eConverterMethods.lFromScalar, eDefaultControl.Fader));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassMatrixGain, eConverterMethods.dToScalar, eConverterMethods.lFromScalar, eDefaultControl.Fader));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassNotch, eConverterMethods.dToScalar, eConverterMethods.lFromScalar, eDefaultControl.Fader));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassPan, eConverterMethods.dToScalar, eConverterMethods.lFromScalar, eDefaultControl.Rotary));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassPercentage, eConverterMethods.dToScalar, eConverterMethods.lFromScalar, eDefaultControl.Rotary));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassPhase, eConverterMethods.dToScalar, eConverterMethods.lFromScalar, eDefaultControl.Edit));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassRatio, eConverterMethods.dToScalar, eConverterMethods.lFromScalar, eDefaultControl.Rotary));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassSpeed, eConverterMethods.dToLog, eConverterMethods.lFromLog, eDefaultControl.Edit));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassTemperature, eConverterMethods.dToTemp, eConverterMethods.lFromTemp, eDefaultControl.Edit));
			// Entries above this line are searched by dSVToDouble and lDoubleToSV. Entries below
			// use the pass-through conversion, which is also the fallback. A class needing another
			// conversion must be added above this line.
			_ClassIDsToSearch = _ControlInfo.Count;
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassByte, eConverterMethods.dToDiscrete, eConverterMethods.lFromDiscrete, eDefaultControl.Edit));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassCrossoverFilter, eConverterMethods.dToDiscrete, eConverterMethods.lFromDiscrete, eDefaultControl.List));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassDiscrete, eConverterMethods.dToDiscrete, eConverterMethods.lFromDiscrete, eDefaultControl.List));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassExpanderRatio, eConverterMethods.dToDiscrete, eConverterMethods.lFromDiscrete, eDefaultControl.List));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassFilterShape, eConverterMethods.dToDiscrete, eConverterMethods.lFromDiscrete, eDefaultControl.List));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassFilterSlope, eConverterMethods.dToDiscrete, eConverterMethods.lFromDiscrete, eDefaultControl.List));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassFreeMemory, eConverterMethods.dToDiscrete, eConverterMethods.lFromDiscrete, eDefaultControl.Edit));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassGate, eConverterMethods.dToDiscrete, eConverterMethods.lFromDiscrete, eDefaultControl.Button));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassIPAddress, eConverterMethods.dToDiscrete, eConverterMethods.lFromDiscrete, eDefaultControl.Edit));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassLong, eConverterMethods.dToDiscrete, eConverterMethods.lFromDiscrete, eDefaultControl.Edit));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassMute, eConverterMethods.dToDiscrete, eConverterMethods.lFromDiscrete, eDefaultControl.Button));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassNoiseType, eConverterMethods.dToDiscrete, eConverterMethods.lFromDiscrete, eDefaultControl.List));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassOnline, eConverterMethods.dToDiscrete, eConverterMethods.lFromDiscrete, eDefaultControl.Button));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassPEQFilter, eConverterMethods.dToDiscrete, eConverterMethods.lFromDiscrete, eDefaultControl.List));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassPolarity, eConverterMethods.dToDiscrete, eConverterMethods.lFromDiscrete, eDefaultControl.Button));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassRangedPercentage, eConverterMethods.dToDiscrete, eConverterMethods.lFromDiscrete, eDefaultControl.Rotary));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassSeconds, eConverterMethods.dToDiscrete, eConverterMethods.lFromDiscrete, eDefaultControl.Rotary));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassSignedByte, eConverterMethods.dToDiscrete, eConverterMethods.lFromDiscrete, eDefaultControl.Edit));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassSignedWord, eConverterMethods.dToDiscrete, eConverterMethods.lFromDiscrete, eDefaultControl.Edit));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassSource, eConverterMethods.dToDiscrete, eConverterMethods.lFromDiscrete, eDefaultControl.List));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassSwitch, eConverterMethods.dToDiscrete, eConverterMethods.lFromDiscrete, eDefaultControl.Button));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassUnsignedLong, eConverterMethods.dToDiscrete, eConverterMethods.lFromDiscrete, eDefaultControl.Edit));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassWord, eConverterMethods.dToDiscrete, eConverterMethods.lFromDiscrete, eDefaultControl.Edit));
			_ControlInfo.Add(new SVInfo(SVClassID.SVClassYesNo, eConverterMethods.dToDiscrete, eConverterMethods.lFromDiscrete, eDefaultControl.Button));
			_NumClassIDs = _ControlInfo.Count;
		}
		public static Double dSVToDouble(long svValue, SVClassID ClassID)
		{
			// The first match wins, so a repeated class ID uses its earliest entry; an unlisted ID
			// returns the raw value.
			for (int i=0; i < _ClassIDsToSearch ;i++)
				if (((SVInfo)_ControlInfo[i]).ClassID == ClassID)
					return ((SVInfo)_ControlInfo[i]).SVToDoubleFn(svValue);
			// The only conversion that I ignore is the dBv because I don't know what the original value was
			// so returing the discrete is the best I can do.
			return dToDiscrete(svValue);
		}
		public static long lDoubleToSV(double dValue, SVClassID ClassID)
		{
			// Same lookup and fallback as dSVToDouble.
			for (int i=0; i< _ClassIDsToSearch; i++)
				if (((SVInfo)_ControlInfo[i]).ClassID == ClassID)
					return ((SVInfo)_ControlInfo[i]).DoubleToSVFn(dValue);
			// The only conversion that I ignore is the dBv because I don't know what the original value was
			// so returing the discrete is the best I can do.
			return lFromDiscrete(dValue);
		}
		/// <summary>
		/// Converts IQNET format of gain value to a double value in a range
		/// of -10dB -> +10dB then beyond -10dB into a logarithmic value
		/// </summary>
		/// <param name="svValue">IQNET formated gain value</param>
		/// <returns></returns>
		public static Double dToGain(long svValue)
		{
			// From -100,000 upward the mapping is linear: -50,000 is -5 dB and 100,000 is +10 dB.
			if (svValue >= GAINOUT) // In the upper part of the range
				return ((double) svValue / (double) DEFAULT_MULTIPLIER);
			else
			{
				// Below GAINOUT, the distance in units of 200,000 is the power of ten: -300,000
				// gives -1, so -10 * 10^1 = -100 dB.
				Double adjustVal = (svValue - GAINOUT)/(Double)(GAINMAX-GAINOUT);
				return (-10.0 * Math.Pow(10.0, Math.Abs(adjustVal)));
			}
		}
		/// <summary>
		/// Converts gain conrols to "IQNET" standard.  
		/// </summary>
		/// <param name="dValue">Value in dB</param>
		/// <returns>IQNET standard with 0 = 0dB and 10,000 = +1dB</returns>
		public static long lFromGain(double dValue)
		{
			Double workingRange;
			long retVal;
		
			// Integer division gives -10, so the log branch applies only below -10 dB.
			if (dValue < GAINOUT/DEFAULT_MULTIPLIER)
			{
				// This workns for ranges where I am dpealing in dB
				workingRange = -Math.Log10(Math.Abs(dValue/-10.0)) * (double)(GAINMAX-GAINOUT);
				retVal = (long)workingRange + GAINOUT;
			}  
			else
				retVal = (long)(dValue * DEFAULT_MULTIPLIER); // To scale back up to range
			return retVal;
		}
		/// <summary>
		/// Converts scalar conrols from "IQNET" standard.  
		/// </summary>
		/// <param name="svValue">IQNET formated value</param>
		/// <returns>Value with 10,000 = 1</returns>
		public static Double dToScalar(long svValue)
		{
			return ((double) svValue / (double) DEFAULT_MULTIPLIER);
		}
		/// <summary>
		/// Converts scalar conrol to "IQNET" standard.  
		/// </summary>
		/// <param name="dValue">Value to convert</param>
		/// <returns>IQNET standard with 0 = 0 and 10,000 = 1</returns>
		public static long lFromScalar(double dValue)
		{
			// Truncates toward zero, so fractions below 1/10,000 are dropped.
			return (long)(dValue * DEFAULT_MULTIPLIER);
		}
		/// <summary>
		/// Discrete value -- return as is
		/// </summary>
		/// <param name="svValue"></param>
		/// <returns></returns>
		public static Double dToDiscrete(long svValue)
		{
			return svValue;
		}
		/// <summary>
		/// Discrete value -- return as is
		/// </summary>
		/// <param name="dValue"></param>
		/// <returns></returns>
		public static long lFromDiscrete(double dValue)
		{
			// Truncates toward zero: 2.9 gives 2 and -2.9 gives -2.
			return (long)dValue;
		}
		/// <summary>
		/// Converts a logarithmic value back to a linear one.   Since the range of the DSPs are
		/// so large the value returned must also be a double otherwise there would be
		/// a lot of information lost.
		/// </summary>
		/// <param name="svValue">Base 10 logarithm scaled by 1,000,000</param>
		/// <returns>Returns 10 raised to svValue / 1,000,000</returns>
		public static Double dToLog(long svValue)
		{
			double tmp;
			// 3,000,000 gives 10^3 = 1000, 0 gives 1, and negative raw values give results between
			// 0 and 1.
			tmp = svValue / 1000000.0;
			return Math.Pow(10, tmp);
		}

		/// <summary>
		/// Converts a value to a log value.
		/// </summary>
		/// <param name="dValue">Value to convert.</param>
		/// <returns></returns>
		public static long lFromLog(double dValue)
		{
			// The sum is computed in long, giving 2,147,483,648, one past the 32-bit range.
			if (dValue <= 0)			// Log base 10 undefined, return out of range value
				return (long)Int32.MaxValue+1;	
			double logResult = Math.Log10(dValue);

			// 1000 gives 3 * 1,000,000 = 3,000,000; the cast truncates any remaining fraction.
			long retVal = (long)(logResult * 1000000);
			return retVal;
		}
		public static Double dToDelay(long svValue)
		{
			// 96,000 raw units give 1000.0, so 96 gives 1.0.
			return ((Double)svValue * 1000.0) / 96000.0;
		}
		public static long lFromDelay(double dValue)
		{
			// Inverse with truncation: 1.5 gives 144.
			return (long)(dValue * 96000.0/1000.0);
		}

		#region Default Device Setup Delegate Conversion Methods
		// The gain is different for the Default Setup
		public static Double dToInputGain(long lVal)
		{
			// Each raw step is 6 units: raw 2 gives 12.
			return lVal * 6.0;
		}
		public static long lFromInputGain(double dVal)
		{
			// Values between steps truncate toward zero: 13 gives 2 and -13 gives -2.
			return (long)(dVal / 6.0);
		}
		public static Double dToFreeCycles(long lVal)
		{
			// 10 raw units per display unit, offset so raw -1000 gives 0 and raw 0 gives 100.
			return ((1000.0 + lVal) / 10.0);
		}
		public static long lFromFreeCycles(double dVal)
		{
			// Inverse: 50 gives 500 - 1000 = -500.
			return (long)(dVal * 10.0) - 1000;
		}
		public static Double dFromFrequency(double dValue)
		{
			// Same scale as lFromLog but not truncated; the input must be positive for a finite
			// result.
			return Math.Log10(dValue) * 1000000.0;
		}
		#endregion
        public static Double dToCrownGain(long svValue)
        {
            // Half-unit steps offset by 100: raw 200 gives 0 and raw 0 gives -100.
            return ((svValue/2.0) - 100.0);
        }
        public static long lFromCrownGain(double dValue)
        {
            return (long)((dValue + 100.0)*2);
        }
        public static Double dToCrownGainLong(long svValue)
        {
            // 128 raw units per display unit, offset by 256: raw 32,768 gives 0.
            return ((Double)svValue / 128.0) - 256.0;
        }
        public static long lFromCrownGainLong(double dValue)
        {
            return (long)((dValue + 256.0) * 128);
        }

        public static Double dToTemp(long svValue)
        {
            // Hundredths: raw 2550 gives 25.5.
            return (Double)svValue / 100.0;
        }
        public static long lFromTemp(double dValue)
        {
            return (long)(dValue * 100.0);
        }

		/// <summary>
		/// Returns the default control for the passed in SVClassID.  If not found
		/// will return an edit box.
		/// </summary>
		/// <param name="ClassID"></param>
		/// <returns></returns>
		public static eDefaultControl eGetDefaultControl(SVClassID ClassID)
		{
			// Searches every entry, including the pass-through ones, unlike the conversion
			// lookups; an unlisted ID gets an edit box.
			for (int i = 0; i < _NumClassIDs ; i++)
				if (((SVInfo)_ControlInfo[i]).ClassID == ClassID)
					return ((SVInfo)_ControlInfo[i])._DefaultControl;
			return eDefaultControl.Edit;
		}

		public static Double dToFloat(long svValue)
		{
			// Fixed point with 2^24 raw units per 1.0: raw 8,388,608 gives 0.5.
			return svValue / 16777216.0;
		}
		public static long lFromFloat(double dValue)
		{
			// Truncates toward zero, so steps finer than 1/16,777,216 are lost.
			return (long)(dValue * 16777216.0);
		}
	}
}
