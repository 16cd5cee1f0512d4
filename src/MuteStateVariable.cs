/*
 * Defines a two-state mute variable, stored as 0 for Unmuted and 1 for Muted with matching display
 * strings, and starts it muted. Its nested converter offers the two strings as the only choices in
 * a property editor. ConvertFrom picks its output by the input's type: text gives the enum, an
 * Int32 gives the display text, and the enum gives back the integer.
 */
using System;
using System.ComponentModel;
using HPRO.SDIG.Storage;
using HPRO.SDIG.Networking;

namespace RALRAREX.Common
{
    public class MuteStateVariable : SoundwebStateVariable
    {
        public enum MuteIntervalEnum
        {
            Unmuted,
            Muted
        }

        /// <summary>
        /// The order must match MuteIntervalEnum, because the converter maps integers to entries by
        /// position.
        /// </summary>
        private static string[] _StrValues = new string[] { "Unmuted", "Muted" };

        public MuteStateVariable(HPRO.SDIG.Storage.Object parent, UInt16 svID, UInt16 ClassID)
            : base(parent, svID, ClassID)
        {
            DataType = eSvValueTypes.SvType_Integer;
            Min = 0;
            Max = 1;
            // Value and DefaultValue take Max, so a new mute starts at 1, Muted.
            Value = DefaultValue = Max;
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
                    // Matching is exact and case-sensitive, so "muted" returns null.
                    switch (value.ToString())
                    {
                        case "Unmuted":
                            ret = MuteIntervalEnum.Unmuted;
                            break;
                        case "Muted":
                            ret = MuteIntervalEnum.Muted;
                            break;
                        default:
                            break;
                    }
                }

                // to soundweb
                if (value is Int32)
                {
                    // Example: 1 gives UnitStrings[1], "Muted", and 2 gives null.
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
                if (value is MuteIntervalEnum)
                {
                    // Gives a boxed int, not the enum. For example, "Muted" becomes Muted, and
                    // Muted becomes 1, which leads back to "Muted".
                    switch ((MuteIntervalEnum)value)
                    {
                        case MuteIntervalEnum.Unmuted:
                            ret = 0;
                            break;
                        case MuteIntervalEnum.Muted:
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
