/*
 * Defines a two-state polarity variable, stored as 0 for Normal and 1 for Inverted with matching
 * display strings, and starts it at Normal. Its nested converter offers the two strings as the
 * only choices in a property editor. ConvertFrom picks its output by the input's type: text gives
 * the enum, an Int32 gives the display text, and the enum gives back the integer.
 */
using System;
using System.ComponentModel;
using HPRO.SDIG.Storage;
using HPRO.SDIG.Networking;

namespace RALRAREX.Common
{
    public class PolarityStateVariable : SoundwebStateVariable
    {
        public enum PolarityIntervalEnum
        {
            Normal,
            Inverted
        }

        /// <summary>
        /// The order must match PolarityIntervalEnum, because the converter maps integers to
        /// entries by position.
        /// </summary>
        private static string[] _StrValues = new string[] { "Normal", "Inverted" };

        public PolarityStateVariable(HPRO.SDIG.Storage.Object parent, UInt16 svID, UInt16 ClassID)
            : base(parent, svID, ClassID)
        {
            DataType = eSvValueTypes.SvType_Integer;
            Min = 0;
            Max = 1;
            // Value and DefaultValue take Min, so a new variable starts at 0, Normal.
            Value = DefaultValue = Min;
            ControlLaw = eSvControlLaw.SvCont;
            UnitType = eSvUnits.None;
            UnitStrings = _StrValues;
        }

        public override Type GetValueType()
        {
            return Type.GetType("System.String");
        }

        public class IntervalConverter : StringConverter
        {
            private SoundwebStateVariable _Parent;

            public IntervalConverter(SoundwebStateVariable parent)
            {
                _Parent = parent;
            }

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Reads the parent's table on each call; the exclusive flag limits editor input to
                // these two entries.
                return new StandardValuesCollection(_Parent.UnitStrings);
            }

            public override object ConvertFrom(
                ITypeDescriptorContext context,
                System.Globalization.CultureInfo culture,
                object value)
            {
                return ConvertFrom(value);
            }

            public object ConvertFrom(object value)
            {
                // The three checks test different types, so at most one of them sets ret. Input of
                // any other type, or an unmatched string or number, returns null.
                object ret = null;

                // from soundweb (this could be messy!)
                if (value is String)
                {
                    // Matching is exact and case-sensitive, so "inverted" returns null.
                    switch (value.ToString())
                    {
                        case "Normal":
                            ret = PolarityIntervalEnum.Normal;
                            break;
                        case "Inverted":
                            ret = PolarityIntervalEnum.Inverted;
                            break;
                        default:
                            break;
                    }
                }

                // to soundweb
                if (value is Int32)
                {
                    // Example: 0 gives UnitStrings[0], "Normal", and -1 gives null.
                    switch ((Int32)value)
                    {
                        case 0:
                            ret = _Parent.UnitStrings[0];
                            break;
                        case 1:
                            ret = _Parent.UnitStrings[1];
                            break;
                        default:
                            break;
                    }
                }

                // back for use elsewhere
                if (value is PolarityIntervalEnum)
                {
                    // Gives a boxed int, not the enum. For example, "Inverted" becomes Inverted,
                    // and Inverted becomes 1, which leads back to "Inverted".
                    switch ((PolarityIntervalEnum)value)
                    {
                        case PolarityIntervalEnum.Normal:
                            ret = 0;
                            break;
                        case PolarityIntervalEnum.Inverted:
                            ret = 1;
                            break;
                        default:
                            break;
                    }
                }

                return ret;
            }
        }
    }
}
