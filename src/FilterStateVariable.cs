/*
 * Defines an integer state variable with three choices: Out, 24 dB and 48 dB. They are stored as
 * indexes 0 to 2 and shown through a table of display strings. The constructor sets the table
 * first and derives Max from its length, so the range and the strings stay in step. The nested
 * converter offers that table as the only values a property editor may pick. Its ConvertFrom turns
 * text or an index into the display string when the parent's GonnaGet flag is set, and turns text
 * into the enum when it is clear.
 */
using System;
using System.ComponentModel;
using HPRO.SDIG.Storage;
using HPRO.SDIG.Networking;

namespace RALRAREX.Common
{
    public class FilterStateVariable : SoundwebStateVariable
    {
        public enum FilterIntervalEnum
        {
            Out,
            dB24,
            dB48
        }

        /// <summary>
        /// Display text is listed in enum order: position 1 holds "24 dB" because
        /// FilterIntervalEnum.dB24 is 1. The converter reads this table through enum casts, so the
        /// two must keep the same order.
        /// </summary>
        private static string[] _StrValues = new string[] { "Out", "24 dB", "48 dB" };

        public FilterStateVariable(HPRO.SDIG.Storage.Object parent, UInt16 svID, UInt16 ClassID)
            : base(parent, svID, ClassID)
        {
            this.UnitStrings = _StrValues;
            DataType = eSvValueTypes.SvType_Integer;
            Min = 0;
            // With three strings, Max becomes 2, so the valid range is 0 to 2, and the starting
            // value of Min (0) means Out.
            Max = this.UnitStrings.Length - 1;
            Value = DefaultValue = Min;
            ControlLaw = eSvControlLaw.SvCont;
            UnitType = eSvUnits.None;
        }

        public override Type GetValueType()
        {
            // The shown value is a string while DataType stays integer.
            return Type.GetType("System.String");
        }

        /// <summary>
        /// Reads UnitStrings from the parent on each call and marks the list exclusive, so an
        /// editor accepts only those entries.
        /// </summary>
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
                object ret = null;
                // The flag picks the direction. When it is set, a string or an Int32 index becomes
                // the parent's display string. When it is clear, only a string is read and turned
                // into the enum. Any other input, or an unmatched string or number, leaves ret
                // null.
                if (_Parent.GonnaGet)
                {
                    if (value is String)
                    {
                        switch (value.ToString())
                        {
                            case "Out":
                                ret = _Parent.UnitStrings[(int)(FilterIntervalEnum.Out)];
                                break;
                            case "24 dB":
                                ret = _Parent.UnitStrings[(int)(FilterIntervalEnum.dB24)];
                                break;
                            case "48 dB":
                                ret = _Parent.UnitStrings[(int)(FilterIntervalEnum.dB48)];
                                break;
                            default:
                                break;
                        }
                    }
                    // For example, 1 maps to UnitStrings[1], "24 dB". Numbers outside 0 to 2
                    // return null.
                    if (value is Int32)
                    {
                        switch ((Int32)value)
                        {
                            case 0:
                                ret = _Parent.UnitStrings[(int)(FilterIntervalEnum.Out)];
                                break;
                            case 1:
                                ret = _Parent.UnitStrings[(int)(FilterIntervalEnum.dB24)];
                                break;
                            case 2:
                                ret = _Parent.UnitStrings[(int)(FilterIntervalEnum.dB48)];
                                break;
                            default:
                                break;
                        }
                    }

                    return ret;
                }
                else
                {
                    // Gonna Set...
                    if (value is String)
                    {
                        // Matching is exact and case-sensitive, so "24 db" gives null. An Int32 is
                        // not handled in this branch and also gives null.
                        switch (value.ToString())
                        {
                            case "Out":
                                ret = FilterStateVariable.FilterIntervalEnum.Out;
                                break;
                            case "24 dB":
                                ret = FilterStateVariable.FilterIntervalEnum.dB24;
                                break;
                            case "48 dB":
                                ret = FilterStateVariable.FilterIntervalEnum.dB48;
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
}
