/*
 * Converts Soundweb state-variable values between their raw integer form and the text shown to
 * users, in both directions. lStringToSV parses text into a raw value, and vSVToString formats a
 * raw value into text. Each has an overload taking a SoundwebStateVariable that first handles the
 * control's unit strings, binary or percentage range, and otherwise falls back to the overload
 * keyed by SVClassID. IQNETFormats does the double-to-raw scaling for numeric classes. Readings
 * such as minus infinity, notch, out and infinite ratio are fixed sentinel raw values that both
 * directions test for.
 */
using System;
using System.Collections.Generic;

using HPRO.SDIG.Storage;

namespace RALRAREX.Common
{
	public class AESFormats
	{
		private const char INF_SYMBOL = '∞';
		private const char MICRO_SYMBOL = 'µ';
		private const char DEG_SYMBOL = 'º';
		/// <summary>
		/// Passed as nDecimalPlaces to ask for each class's own auto format instead of a fixed
		/// count of decimals.
		/// </summary>
		private const int DP_AUTO = -1;
		/// <summary>
		/// Raw pan value for full right. Full left is 0 and centre is half of this, 5000.
		/// </summary>
		private const int DEFAULT_MULTIPLIER = 10000;
		/// <summary>
		/// Indexes into the two-label arrays: index 0 is the off label and index 1 the on label, so
		/// the arrays built in the static constructor must keep that order.
		/// </summary>
		private const int VALUE_OFF = 0;
		private const int VALUE_ON = 1;
		/// <summary>
		/// Raw compressor threshold that stands for infinity; parsing and formatting both test for
		/// exactly this value.
		/// </summary>
		private const int COMPRESSORTHRESHOLD_MAX = 200000;


		public const double SPEED_OF_SOUND = 343.3125265564512;
		public const double INCHES_PER_METRE = 39.37007874;
		public const double FEET_PER_METRE = 3.2808398949999997;

		/// <summary>
		/// strMinusInf is both the gain text shown for minus infinity and a pattern the parser
		/// looks for.
		/// </summary>
		static string strInf = Convert.ToString(INF_SYMBOL);
		static string strMinusInf = "-" + Convert.ToString(INF_SYMBOL);
		static string strRatioInf = Convert.ToString(INF_SYMBOL) + " : 1";
		static string strus = " " + Convert.ToString(MICRO_SYMBOL) + "s";
		static string strDegrees = " " + Convert.ToString(DEG_SYMBOL);
		static string strDegreesC = Convert.ToString(DEG_SYMBOL) + "C";

		static string strNotch = "Notch";
		/// <summary>
		/// Unit suffixes begin with a space so they can be appended straight after the number, e.g.
		/// "-6.00" + " dB".
		/// </summary>
		static string strdB = " dB";
		static string strdBu = " dBu";
		static string strHz = " Hz";
		static string strkHz = " kHz";
		static string strOct = " Oct";
		static string strPercent = "%";
		static string strs = " s";
		static string strms = " ms";
		static string strRatio = " : 1";
		static string strOut = "out";

		/// <summary>
		/// Label tables indexed by raw value, filled by the static constructor before any method of
		/// the class can run.
		/// </summary>
		static string[] strAttackRelease = null;
		static string[] strPolarity = null;
		static string[] strMute = null;
		static string[] strSwitch = null;
		static string[] strGate = null;
		static string[] strYesNo = null;
		static string[] strOnline = null;

		static long _Speedms = IQNETFormats.lDoubleToSV(0.1, SVClassID.SVClassSpeed);
		static long _Speeds = IQNETFormats.lDoubleToSV(100.0, SVClassID.SVClassSpeed);

		/// <summary>
		/// Ratio sentinel for infinity: one raw step above the value for 20 : 1. vSVToString shows
		/// exactly this value as ∞.
		/// </summary>
		static long _RatioInf = IQNETFormats.lDoubleToSV(20.0, SVClassID.SVClassRatio) + 1;
		/// <summary>
		/// Gain sentinel for minus infinity is the raw value of -80 dB, so a parsed "-80" formats
		/// back as -∞.
		/// </summary>
		static long _GainLow = IQNETFormats.lDoubleToSV(-80.0, SVClassID.SVClassGain);


		/// <summary>
		/// The position in each array is its raw value, so "Muted" is 1 and "Online" is 2.
		/// </summary>
		static AESFormats()
		{
			strAttackRelease = new string[4] { "Fast", "Medium", "Slow", "Dual" };
			strPolarity = new string[2] { "Normal", "Inverted" };
			strMute = new string[2] { "Unmuted", "Muted" };
			strSwitch = new string[2] { "Off", "On" };
			strGate = new string[2] { "Closed", "Open" };
			strYesNo = new string[2] { "No", "Yes" };
			strOnline = new string[3] { "Offline", "Pending", "Online" };
		}

		/// <summary>
		/// Parses text for a specific control. With unit strings it returns the raw index whose
		/// label matches. Binary controls always give 0, and percentage maps 0-100 onto the
		/// control's Min..Max. Anything else goes to the class-based overload.
		/// </summary>
		public static long lStringToSV(string strAES, SoundwebStateVariable cControl)
		{
			long lSVOUT;

			if (cControl.UnitStrings != null && cControl.UnitStrings.GetLength(0) > 0)
			{
				// First pass, case-sensitive: returns the first raw value whose label appears
				// inside the input, e.g. "Slow attack" finds "Slow". Labels are indexed by raw
				// value, so UnitStrings must cover Min..Max.
				for (lSVOUT = (int)cControl.Min; lSVOUT <= (int)cControl.Max; lSVOUT++)
				{
					if (strAES.Contains(cControl.UnitStrings[lSVOUT]))
					{
						return lSVOUT;
					}
				}

				string str;

				str = strAES;
				str = str.ToLower();

				// Second pass, case-insensitive: picks the label that contains the input and has
				// the highest share of its length. "med" in "Medium" scores 3/6 = 0.5. A tie keeps
				// the earlier index, and no match at all returns Min.
				double max_similarity = 0;
				long max_index = (int)cControl.Min;

				for (lSVOUT = (int)cControl.Min; lSVOUT <= (int)cControl.Max; lSVOUT++)
				{
					string Candidate;
					double similarity;

					Candidate = cControl.UnitStrings[lSVOUT];
					Candidate = Candidate.ToLower();

					if (Candidate.Contains(str))
					{
						similarity = (double)str.Length / (double)Candidate.Length;
						if (similarity > max_similarity)
						{
							max_similarity = similarity;
							max_index = lSVOUT;
						}
					}
				}
				return max_index;
			}

			if (cControl.ClassID == (int)SVClassID.SVClassBinary)
			{
				return 0;
			}

			if (cControl.ClassID == (int)SVClassID.SVClassPercentage)
			{
				double dIN;
				
				dIN = Convert.ToDouble(strAES.Replace(strPercent, ""));
				// Rounds to the nearest raw step. With Min 0 and Max 255, "50%" gives 50*255/100 =
				// 127.5, plus 0.5, truncated to 128.
				lSVOUT = (int)cControl.Min + (long)((dIN * ((int)cControl.Max - (int)cControl.Min)) / 100.0 + 0.5);
			}
			else
			{
				lSVOUT = lStringToSV(strAES, (SVClassID)cControl.ClassID);
			}

			return lSVOUT;
		}

		/// <summary>
		/// Parses text for a value class. The numeric part is found first. The class then decides
		/// how sentinels, units and labels apply before IQNETFormats turns the number into a raw
		/// value.
		/// </summary>
		public static long lStringToSV(string strValue, SVClassID ClassID)
		{
			long lSVOUT = 0;

			// Most formats benefit from the numeric part being extracted
			string strTemp = strValue.ToLower();
			double dValue = 0.0;

			// Words that stand for infinity, out or notch, and dotted IP addresses, skip the digit
			// parse, so the special cases below keep a numeric value of 0.
			if (strTemp.Contains("∞") || strTemp.Contains(strOut) || strTemp.Contains("notch") || strTemp.Contains("inf") || (ClassID == SVClassID.SVClassIPAddress))
			{
				dValue = 0.0;
			}
			else
			{
				int nLength = strValue.Length;

				// Walks backwards so removing a character does not shift the indexes still to
				// visit; "-12.5 dB" leaves "-12.5".
				for (int i = nLength - 1; i >= 0; i--)
				{
					char cTest = strValue[i];
					if (!char.IsDigit(cTest) && (cTest != '-') && (cTest != '.'))
					{
						// This isn't a digit, dash or full stop so remove it.
						strTemp = strTemp.Remove(i, 1);
					}
				}

				// Input with no digits keeps dValue at 0, which the label classes then read as
				// off.
				if (strTemp != "")
				{
					dValue = Convert.ToDouble(strTemp);
				}
			}

			// A lowercase k anywhere scales by a thousand, so "2.5 kHz" gives 2500.
			if (strValue.Contains("k"))
			{
				dValue *= 1000.0;
			}

			switch (ClassID)
			{
				case SVClassID.SVClassGain:
					// The lowercase text still holds the words here because the digit strip was
					// skipped for them.
					if (strTemp.Contains("-inf") || strTemp.Contains(strMinusInf))
					{
						lSVOUT = _GainLow;
					}
					else
					{
						lSVOUT = IQNETFormats.lDoubleToSV(dValue, ClassID);
					}
					break;

				case SVClassID.SVClassDecibelsOut:
					if (strTemp.Contains(strOut))
					{
						lSVOUT = DECIBELS_OUT();
					}
					else
					{
						lSVOUT = IQNETFormats.lDoubleToSV(dValue, ClassID);
					}
					break;

				case SVClassID.SVClassNotch:
					if (strTemp.Contains("notch"))
					{
						lSVOUT = NOTCH_LOW();
					}
					else
					{
						lSVOUT = IQNETFormats.lDoubleToSV(dValue, ClassID);
					}
					break;

				// Label classes accept the on label or any nonzero number; see TO_BINARY.
				case SVClassID.SVClassSwitch:
					lSVOUT = TO_BINARY(strSwitch, strValue, dValue);
					break;

				case SVClassID.SVClassPolarity:
					lSVOUT = TO_BINARY(strPolarity, strValue, dValue);
					break;

				case SVClassID.SVClassMute:
					lSVOUT = TO_BINARY(strMute, strValue, dValue);
					break;

				case SVClassID.SVClassGate:
					lSVOUT = TO_BINARY(strGate, strValue, dValue);
					break;

				case SVClassID.SVClassYesNo:
					lSVOUT = TO_BINARY(strYesNo, strValue, dValue);
					break;

				case SVClassID.SVClassOnline:
					// "Online" is the third label, past the on-label that TO_BINARY knows.
					lSVOUT = strValue.Contains(strOnline[2]) ? 2 : TO_BINARY(strOnline, strValue, dValue);
					break;

				// Pan is parsed as a 0-to-1 fraction: "20L" gives 0.5 - 20/200 = 0.4 and "20R"
				// gives 0.6. A bare "L" or "R" gives the end stop, and text with neither letter
				// gives centre.
				case SVClassID.SVClassPan:
					if (strValue.Contains("L") || strValue.Contains("l"))
					{
						if (strValue.Length == 1)
						{
							lSVOUT = 0;
						}
						else
						{
							lSVOUT = IQNETFormats.lDoubleToSV(0.5 - (dValue / 200.0), ClassID);
						}
					}
					else if (strValue.Contains("R") || strValue.Contains("r"))
					{
						if (strValue.Length == 1)
						{
							lSVOUT = DEFAULT_MULTIPLIER;
						}
						else
						{
							lSVOUT = IQNETFormats.lDoubleToSV(0.5 + (dValue / 200.0), ClassID);
						}
					}
					else
					{
						lSVOUT = DEFAULT_MULTIPLIER / 2;
					}
					break;

				// Delay and speed are held in milliseconds: "500 us" becomes 0.5 and "2 s" becomes
				// 2000. The m test comes before the s test, so "ms" is left as it is.
				case SVClassID.SVClassDelay:
				case SVClassID.SVClassSpeed:
					if (strValue.Contains(strus) || strValue.Contains("u") || strValue.Contains("U"))
					{
						dValue /= 1000.0;
					}
					else if (strValue.Contains("m") || strValue.Contains("M"))
					{
						// Do nothing
					}
					else if (strValue.Contains("s") || strValue.Contains("S"))
					{
						dValue *= 1000.0;
					}
					lSVOUT = IQNETFormats.lDoubleToSV(dValue, ClassID);
					break;

				case SVClassID.SVClassIPAddress:
					// Packs the four octets into one integer; see ulStringToIP.
					lSVOUT = (int)ulStringToIP(strValue);
					break;

				case SVClassID.SVClassPercentage:
					// The class-based percentage passes a fraction, so "50%" becomes 0.5.
					lSVOUT = IQNETFormats.lDoubleToSV(dValue / 100.0, ClassID);
					break;

				case SVClassID.SVClassRealTimeClock:
					lSVOUT = 0;
					break;

				case SVClassID.SVClassRatio:
					if (strTemp.Contains("inf") || strTemp.Contains(strInf))
					{
						lSVOUT = _RatioInf;
					}
					else
					{
						lSVOUT = IQNETFormats.lDoubleToSV(dValue, ClassID);
					}
					break;

				case SVClassID.SVClassCompressorThreshold:
					if (strTemp.Contains("inf") || strTemp.Contains(strInf))
					{
						lSVOUT = COMPRESSORTHRESHOLD_MAX;
					}
					else
					{
						lSVOUT = IQNETFormats.lDoubleToSV(dValue, ClassID);
					}
					break;

				case SVClassID.SVClassSeconds:
					int nMins = 0;
					int nSecs = 0;
					string str;

					str = strValue;

					// "2m30", "2M30" and "2:30" all give 150 seconds, and so do "2m 30" and
					// "2m 30s".
					if (str.Contains("M") || str.Contains("m") || str.Contains(":"))
					{
						int i = 0;
						bool done = false;

						while (!done)
						{
							if ((str[i] == 'M') || (str[i] == 'm') || (str[i] == ':'))
							{
								break;
							}
							i++;
						}
						nMins = Convert.ToInt32(str.Substring(0, i));
						str = str.Substring(i + 1);
					}
					// Only the digits count, so "2m", "2mins" and "2m 30s" read as they are shown.
					nSecs = Convert.ToInt32("0" + new string(Array.FindAll(str.ToCharArray(), char.IsDigit)));

					lSVOUT = nMins * 60 + nSecs;
					break;

				case SVClassID.SVClassByte:
				case SVClassID.SVClassSignedByte:
				case SVClassID.SVClassSignedWord:
				case SVClassID.SVClassWord:
				case SVClassID.SVClassLong:
				case SVClassID.SVClassUnsignedLong:
				case SVClassID.SVClassFreeMemory:
					// Integer classes read the whole text with no unit stripping. Unsigned long
					// goes through UInt32 so values above Int32.MaxValue still parse, and they are
					// then stored as their int bit pattern.
					lSVOUT = (ClassID == SVClassID.SVClassUnsignedLong) ? (int)Convert.ToUInt32(strValue) : Convert.ToInt32(strValue);
					break;

				case SVClassID.SVClassHex:
				case SVClassID.SVClassHex8:
					// Read as hex, with or without the 0x shown.
					lSVOUT = (int)Convert.ToUInt32(strValue, 16);
					break;

				default:
					lSVOUT = IQNETFormats.lDoubleToSV(dValue, ClassID);
					break;
			}

			return lSVOUT;
		}

		/// <summary>
		/// Formats a raw value for a value class. bShort drops the unit and, where a class has
		/// them, uses shorter forms. nDecimalPlaces is either DP_AUTO or a fixed count passed on to
		/// FORMAT_VALUE.
		/// </summary>
		public static void vSVToString(long svValue, SVClassID ClassID, bool bShort, out string strAES, int nDecimalPlaces)
		{
			strAES = "";

			switch (ClassID)
			{
				case SVClassID.SVClassGain:
					// Only the exact sentinel shows as -∞. Any other value is signed, e.g. "+6.00
					// dB".
					if (svValue == _GainLow)
					{
						strAES = strMinusInf;

						if (!bShort) { strAES += strdB; }
					}
					else
					{
						strAES = STANDARD_FORMAT2_PLUS(strdB, svValue, ClassID, bShort, strAES, nDecimalPlaces);
					}
					break;

				case SVClassID.SVClassNotch:
					if (svValue == NOTCH_LOW())
					{
						strAES = strNotch;
					}
					else
					{
						strAES = STANDARD_FORMAT2_PLUS(strdB, svValue, ClassID, bShort, strAES, nDecimalPlaces);
					}
					break;

				case SVClassID.SVClassDecibels:
				case SVClassID.SVClassCardInputGain:
					strAES = STANDARD_FORMAT2_PLUS(strdB, svValue, ClassID, bShort, strAES, nDecimalPlaces);
					break;

				case SVClassID.SVClassDecibelsOut:
					if (svValue == DECIBELS_OUT())
					{
						strAES = strOut;
					}
					else
					{
						strAES = STANDARD_FORMAT2_PLUS(strdB, svValue, ClassID, bShort, strAES, nDecimalPlaces);
					}
					break;

				case SVClassID.SVClassLevel:
					strAES = STANDARD_FORMAT2_PLUS(strdBu, svValue, ClassID, bShort, strAES, nDecimalPlaces);
					break;

				case SVClassID.SVClassPercentage:
					strAES = MUL_FORMAT2(strPercent, 100.0, strAES, svValue, ClassID, nDecimalPlaces, bShort);
					break;

				case SVClassID.SVClassRatio:
					if (svValue == _RatioInf)
					{
						if (bShort)
						{
							strAES = strInf;
						}
						else
						{
							strAES = strRatioInf;
						}
					}
					else
					{
						strAES = STANDARD_FORMAT2(strRatio, strAES, svValue, ClassID, nDecimalPlaces, bShort);
					}
					break;

				case SVClassID.SVClassFrequency:
					double dFrequency;
					dFrequency = IQNETFormats.dSVToDouble(svValue, ClassID);
					// Frequency always uses automatic places and ignores the caller's setting.
					// The number after the comma is a field width, and F shows two decimals, so 12500
					// shows as "12.50k".
					nDecimalPlaces = DP_AUTO;

					if (dFrequency >= 1000)
					{
						if (dFrequency >= 10000)
						{
							strAES = FORMAT_VALUE("{0,1:F}", dFrequency / 1000, nDecimalPlaces);
						}
						else
						{
							strAES = FORMAT_VALUE("{0,2:F}", dFrequency / 1000, nDecimalPlaces);
						}
						if (bShort)
						{
							strAES = strAES + "k";
						}
						else
						{
							strAES = strAES + strkHz;
						}
					}
					else
					{
						if (dFrequency >= 100)
						{
							strAES = FORMAT_VALUE("{0,0:F}", dFrequency, nDecimalPlaces);
						}
						else
						{
							strAES = FORMAT_VALUE("{0,1:F}", dFrequency, nDecimalPlaces);
						}
						if (!bShort)
						{
							strAES = strAES + strHz;
						}
					}
					break;

				case SVClassID.SVClassDelay:
					strAES = STANDARD_FORMAT3(strms, strAES, svValue, ClassID, nDecimalPlaces, bShort);
					break;

				case SVClassID.SVClassFilterWidth:
					strAES = STANDARD_FORMAT2(strOct, strAES, svValue, ClassID, nDecimalPlaces, bShort);
					break;

				case SVClassID.SVClassPhase:
					strAES = STANDARD_FORMAT2(strDegrees, strAES, svValue, ClassID, nDecimalPlaces, bShort);
					break;

				case SVClassID.SVClassDiscrete:
					strAES = string.Format("{0}", svValue);
					break;

				case SVClassID.SVClassPolarity:
					// The label classes index their tables directly, so a raw value outside 0-1
					// (0-2 for Online) throws IndexOutOfRangeException.
					strAES = strPolarity[svValue];
					break;

				case SVClassID.SVClassMute:
					strAES = strMute[svValue];
					break;

				case SVClassID.SVClassSwitch:
					strAES = strSwitch[svValue];
					break;

				case SVClassID.SVClassGate:
					strAES = strGate[svValue];
					break;

				case SVClassID.SVClassYesNo:
					strAES = strYesNo[svValue];
					break;

				case SVClassID.SVClassOnline:
					strAES = strOnline[svValue];
					break;

				// Centre is exactly half of DEFAULT_MULTIPLIER. Other values show their distance
				// from centre on a 0-100 scale with a side letter, so a fraction of 0.4 shows as
				// "20.00L".
				case SVClassID.SVClassPan:
					if (svValue == DEFAULT_MULTIPLIER / 2)
					{
						if (bShort)
						{
							strAES = "C";
						}
						else
						{
							strAES = "Centre";
						}
					}
					else if (svValue < DEFAULT_MULTIPLIER / 2)
					{
						if (bShort && (svValue == 0))
						{
							strAES = "L";
						}
						else
						{
							strAES = FORMAT_VALUE("{0,2:F}", (0.5 - IQNETFormats.dSVToDouble(svValue, ClassID)) * 200, nDecimalPlaces);
							strAES = strAES + "L";
						}
					}
					else
					{
						if (bShort && (svValue == DEFAULT_MULTIPLIER))
						{
							strAES = "R";
						}
						else
						{
							strAES = FORMAT_VALUE("{0,2:F}", (IQNETFormats.dSVToDouble(svValue, ClassID) - 0.5) * 200, nDecimalPlaces);
							strAES = strAES + "R";
						}
					}
					break;

				case SVClassID.SVClassCompressorThreshold:
					if (svValue == COMPRESSORTHRESHOLD_MAX)
					{
						strAES = strInf;
						if (!bShort) { strAES += strdBu; }
					}
					else
					{
						strAES = STANDARD_FORMAT2(strdBu, strAES, svValue, ClassID, nDecimalPlaces, bShort);
					}
					break;

				// Speed picks its unit by size in milliseconds. Below 0.1 it shows µs (0.05 gives
				// "50.00 µs"), below 100 it shows ms, and otherwise seconds (250 gives "0.25 s").
				case SVClassID.SVClassSpeed:
					double dSpeed;
					dSpeed = IQNETFormats.dSVToDouble(svValue, ClassID);
					if (dSpeed < 0.1)
					{
						dSpeed *= 1000.0;
						strAES = FORMAT_VALUE("{0,2:F}", dSpeed, nDecimalPlaces);
						strAES = strAES + strus;
					}
					else if (dSpeed < 100.0)
					{
						strAES = FORMAT_VALUE("{0,2:F}", dSpeed, nDecimalPlaces);
						strAES = strAES + strms;
					}
					else
					{
						dSpeed = dSpeed / 1000.0;
						strAES = FORMAT_VALUE("{0,2:F}", dSpeed, nDecimalPlaces);
						strAES = strAES + strs;
					}
					break;

				// The raw value is a count of seconds. 150 shows short as "150s" and long as "2m
				// 30s"; 120 shows as "2m" and "2mins"; 60 long shows as "1min"; 45 shows as "45s"
				// and "45secs".
				case SVClassID.SVClassSeconds:
					long lMinutes;
					long lSeconds;

					lMinutes = svValue / 60;
					lSeconds = svValue % 60;

					if (bShort)
					{
						if (lMinutes == 0)
						{
							strAES = string.Format("{0}s", lSeconds);
						}
						else if (lSeconds == 0)
						{
							strAES = string.Format("{0}m", lMinutes);
						}
						else
						{
							strAES = string.Format("{0}s", (lMinutes * 60) + lSeconds);
						}
					}
					else
					{
						if (lMinutes > 0)
						{
							if (lSeconds > 0)
							{
								strAES = string.Format("{0}m {1}s", lMinutes, lSeconds);
							}
							else if (lMinutes == 1)
							{
								strAES = string.Format("{0}min", lMinutes);
							}
							else
							{
								strAES = string.Format("{0}mins", lMinutes);
							}
						}
						else
						{
							strAES = string.Format("{0}secs", lSeconds);
						}
					}
					break;

				case SVClassID.SVClassFloat:
					double dValue;
					dValue = IQNETFormats.dSVToDouble(svValue, ClassID);
					// Float uses a field width of four with the default two decimals and ignores
					// nDecimalPlaces.
					strAES = string.Format("{0,4:F}", dValue);
					break;

				case SVClassID.SVClassByte:
				case SVClassID.SVClassWord:
				case SVClassID.SVClassUnsignedLong:
					// Unsigned classes reinterpret the low 32 bits, so they never show a minus
					// sign.
					strAES = string.Format("{0}", (uint)svValue);
					break;

				case SVClassID.SVClassHex:
					strAES = string.Format("0x{0:X}", (uint)svValue);
					break;

				case SVClassID.SVClassHex8:
					strAES = string.Format("0x{0:X8}", (uint)svValue);
					break;

				case SVClassID.SVClassSignedByte:
				case SVClassID.SVClassSignedWord:
				case SVClassID.SVClassLong:
					strAES = string.Format("{0}", (int)svValue);
					break;

				case SVClassID.SVClassIPAddress:
					// The first octet is the high byte, as ulStringToIP places it.
					strAES = string.Format("{0}.{1}.{2}.{3}", (byte)((svValue >> 24) & 0xFF), (byte)((svValue >> 16) & 0xFF), (byte)((svValue >> 8) & 0xFF), (byte)((svValue >> 0) & 0xFF));
					break;

				// The raw value is seconds since the Unix epoch, shown in local time with the
				// current culture's full date and time pattern "F". The epoch has an unspecified
				// kind, which ToLocalTime treats as UTC.
				case SVClassID.SVClassRealTimeClock:
					long lTicksSinceLinuxEpoch;
					DateTime DATETIME_LINUX_EPOCH;
					DateTime convertedDateTimeUTC;
					DateTime convertedDateTimeLocal;

					lTicksSinceLinuxEpoch = svValue * TimeSpan.TicksPerSecond;
					DATETIME_LINUX_EPOCH = new DateTime(1970, 1, 1);
					convertedDateTimeUTC = DATETIME_LINUX_EPOCH.AddTicks(lTicksSinceLinuxEpoch);
					convertedDateTimeLocal = convertedDateTimeUTC.ToLocalTime();
					strAES = convertedDateTimeLocal.ToString("F");
					break;

				case SVClassID.SVClassCM1FreeCycles:
					strAES = STANDARD_FORMAT1(strPercent, strAES, svValue, ClassID, nDecimalPlaces, bShort);
					break;

				case SVClassID.SVClassFreeMemory:
					// Shifting by 10 divides by 1024, so 2048 shows as "2KB".
					strAES = string.Format("{0}KB", svValue >> 10);
					break;

				case SVClassID.SVClassTemperature:
					strAES = STANDARD_FORMAT2(strDegreesC, strAES, svValue, ClassID, nDecimalPlaces, bShort);
					break;

				default:
					strAES = string.Format("{0}", svValue);
					break;
			}
		}

		/// <summary>
		/// Formats a raw value for a specific control. Binary controls show their stored Value and
		/// unit strings show the label. Percentage is scaled from Min..Max, and everything else
		/// goes to the class-based overload.
		/// </summary>
		public static void vSVToString(SoundwebStateVariable cControl, out string strAES, long svValue, bool bShort, int nDecimalPlaces) 
		{
			strAES = "";
			if (cControl.ClassID == (int)SVClassID.SVClassBinary)
			{
				if (cControl.Value != null)
				{
					strAES = cControl.Value.ToString();
				}
				else
				{
					strAES = "<Unknown>";
				}
			}
			else if (cControl.UnitStrings != null && cControl.UnitStrings.GetLength(0) > 0)
			{
				// Clamps into Min..Max first, then checks against the table length, since a Max
				// past the last label would otherwise index out of range.
				svValue = RANGE(svValue, (int)cControl.Min, (int)cControl.Max);

				if (svValue < cControl.UnitStrings.GetLength(0))
				{
					strAES = cControl.UnitStrings[svValue];
				}
				else
				{
					strAES = "<Illegal>";
				}
			}
			else if (cControl.ClassID == (int)SVClassID.SVClassPercentage)
			{
				if (bShort)
				{
					// Reverse of the percentage parse. With Min 0 and Max 255, raw 128 gives
					// 12800/255 = 50.2, plus 0.5, truncated to 50.
					strAES = string.Format("{0}", (int)((((svValue - (int)cControl.Min) * 100.0) / ((int)cControl.Max - (int)cControl.Min)) + 0.5));
				}
				else
				{
					strAES = string.Format("{0}%", (int)((((svValue - (int)cControl.Min) * 100.0) / ((int)cControl.Max - (int)cControl.Min)) + 0.5));
				}
			}
			else
			{
				vSVToString(svValue, (SVClassID)cControl.ClassID, bShort, out strAES, nDecimalPlaces);
			}
		}

		private static int BOOST_LOW() { return -150000; }

		/// <summary>
		/// Fixed-decimal formatting: 2 builds "{0:F2}", so 3.14159 gives "3.14". The doubled braces
		/// are escapes that come out as single ones.
		/// </summary>
		private static string CUSTOM_FORMAT(double VAL, int nDecimalPlaces)
		{
			string strAES;

			string strFormat;

			// Builds a format such as "{0:F2}" with the requested number of decimal places.
			strFormat = string.Format("{{0:F{0}}}", nDecimalPlaces);
			strAES = string.Format(strFormat, VAL);

			return strAES;
		}

		/// <summary>
		/// Raw value that stands for "out" in the DecibelsOut class, in both directions.
		/// </summary>
		private static int DECIBELS_OUT()
		{
			return 0;
		}

		/// <summary>
		/// Uses the class's auto format when DP_AUTO is passed and fixed decimals otherwise. The
		/// formatting helpers below all go through here.
		/// </summary>
		private static string FORMAT_VALUE(string AUTO, double VAL, int nDecimalPlaces)
		{
			string strAES;

			if (nDecimalPlaces == DP_AUTO)
			{
				strAES = string.Format(AUTO, VAL);
			}
			else
			{
				strAES = CUSTOM_FORMAT(VAL, nDecimalPlaces);
			}

			return strAES;
		}

		/// <summary>
		/// Scales before formatting, so with MUL 100 a fraction of 0.5 shows as "50.00%".
		/// </summary>
		private static string MUL_FORMAT2(string EXT, double MUL, string strAES, long svValue, SVClassID ClassID, int nDecimalPlaces, bool bShort)
		{
			string strOUT;

			double dValue = IQNETFormats.dSVToDouble(svValue, ClassID);
			strOUT = FORMAT_VALUE("{0,2:F}", dValue * MUL, nDecimalPlaces);
			if (!bShort)
			{
				strOUT = strOUT + strAES + EXT;
			}

			return strOUT;
		}

		/// <summary>
		/// Notch sentinel one step below BOOST_LOW, i.e. -150001. It is parsed from any text
		/// containing "notch" and formats back as "Notch".
		/// </summary>
		private static int NOTCH_LOW()
		{
			return BOOST_LOW() - 1;
		}

		/// <summary>
		/// Clamps X into MIN..MAX inclusive.
		/// </summary>
		private static long RANGE(long X, long MIN, long MAX)
		{
			if (X < MIN)
			{
				return MIN;
			}
			else if (X > MAX)
			{
				return MAX;
			}
			else
			{
				return X;
			}
		}

		/// <summary>
		/// The STANDARD_FORMAT helpers differ only in the auto format's field width (1 to 4) and,
		/// for the _PLUS ones, a leading + on values above zero; zero and negatives get no +. The
		/// long form appends strAES and then EXT.
		/// </summary>
		private static string STANDARD_FORMAT1(string EXT, string strAES, long svValue, SVClassID ClassID, int nDecimalPlaces, bool bShort)
		{
			string strOUT;

			double dValue = IQNETFormats.dSVToDouble(svValue, ClassID);

			strOUT = FORMAT_VALUE("{0,1:F}", dValue, nDecimalPlaces);

			if (!bShort)
			{
				strOUT = strOUT + strAES + EXT;
			}

			return strOUT;
		}

		private static string STANDARD_FORMAT1_PLUS(string EXT, string strAES, int svValue, SVClassID ClassID, int nDecimalPlaces, bool bShort)
		{
			string strOUT;

			double dValue = IQNETFormats.dSVToDouble(svValue, ClassID);

			if (dValue > 0)
			{
				strOUT = FORMAT_VALUE("+{0,1:F}", dValue, nDecimalPlaces);
			}
			else
			{
				strOUT = FORMAT_VALUE("{0,1:F}", dValue, nDecimalPlaces);
			}

			if (!bShort)
			{
				strAES = strAES + EXT;
				strOUT = strOUT + strAES;
			}

			return strOUT;
		}

		private static string STANDARD_FORMAT2(string EXT, string strAES, long svValue, SVClassID ClassID, int nDecimalPlaces, bool bShort)
		{
			string strOUT;

			double dValue = IQNETFormats.dSVToDouble(svValue, ClassID);

			strOUT = FORMAT_VALUE("{0,2:F}", dValue, nDecimalPlaces);

			if (!bShort)
			{
				strOUT = strOUT + strAES + EXT;
			}

			return strOUT;
		}

		/// <summary>
		/// Gain 6 dB gives "+6.00 dB" long and "+6.00" short; 0 gives "0.00".
		/// </summary>
		private static string STANDARD_FORMAT2_PLUS(string EXT, long svValue, SVClassID ClassID, bool bShort, string strAES, int nDecimalPlaces)
		{
			string strOUT;

			double dValue = IQNETFormats.dSVToDouble(svValue, ClassID);

			if (dValue > 0.0)
			{
				strOUT = FORMAT_VALUE("+{0,2:F}", dValue, nDecimalPlaces);
			}
			else
			{
				strOUT = FORMAT_VALUE("{0,2:F}", dValue, nDecimalPlaces);
			}

			if (!bShort)
			{
				strOUT = strOUT + strAES + EXT;
			}

			return strOUT;
		}

		private static string STANDARD_FORMAT3(string EXT, string strAES, long svValue, SVClassID ClassID, int nDecimalPlaces, bool bShort)
		{
			string strOUT;

			double dValue = IQNETFormats.dSVToDouble(svValue, ClassID);

			strOUT = FORMAT_VALUE("{0,3:F}", dValue, nDecimalPlaces);

			if (!bShort)
			{
				strOUT = strOUT + strAES + EXT;
			}

			return strOUT;
		}

		private static string STANDARD_FORMAT3_PLUS(string EXT, int svValue, SVClassID ClassID, bool bShort, string strAES, int nDecimalPlaces)
		{
			string strOUT;

			double dValue = IQNETFormats.dSVToDouble(svValue, ClassID);

			if (dValue > 0.0)
			{
				strOUT = FORMAT_VALUE("+{0,3:F}", dValue, nDecimalPlaces);
			}
			else
			{
				strOUT = FORMAT_VALUE("{0,3:F}", dValue, nDecimalPlaces);
			}

			if (!bShort)
			{
				strOUT = strOUT + strAES + EXT;
			}

			return strOUT;
		}

		private static string STANDARD_FORMAT4(string EXT, int svValue, SVClassID ClassID, bool bShort, string strAES, int nDecimalPlaces)
		{
			string strOUT;

			double dValue = IQNETFormats.dSVToDouble(svValue, ClassID);

			strOUT = FORMAT_VALUE("{0,4:F}", dValue, nDecimalPlaces);

			if (!bShort)
			{
				strOUT = strOUT + strAES + EXT;
			}

			return strOUT;
		}

		/// <summary>
		/// Returns VALUE_ON or VALUE_OFF, the indexes into the label tables.
		/// </summary>
		private static int TO_BINARY(string[] str, string strValue, double dValue)
		{
			// Matching the on-label wins, and so does any nonzero number; the match is
			// case-sensitive, so "Unmuted" does not contain "Muted" and reads as off.
			if (strValue.Contains(Convert.ToString(str[VALUE_ON])) || (dValue != 0.0))
			{
				return VALUE_ON;
			}

			return VALUE_OFF;
		}

		private static uint ulStringToIP(string strIP)
		{
			uint svOUT = 0;

			for (int i = 0; i < 4; i++)
			{
				string strByte;

				int nDotIndex = strIP.IndexOf('.');

				if (nDotIndex != -1)
				{
					strByte = strIP.Substring(0, nDotIndex);
					strIP = strIP.Substring(nDotIndex + 1);
				}
				else
				{
					strByte = strIP;
				}

				int nByte = Convert.ToInt32(strByte);
				if (nByte > 255)
				{
					nByte = 255;
				}

				svOUT = (svOUT << 8) + (uint)nByte;
			}

			return svOUT;
		}
	}
}
