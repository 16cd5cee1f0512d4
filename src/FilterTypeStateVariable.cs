/*
 * Defines an integer state variable that picks one of thirteen filter types, from Out to NTM-52,
 * by index 0 to 12, with a display string for each. Two tables exist: the full one, and a shorter
 * one that ends at NTM-36. SwitchStrings swaps between them and moves Max to the last index of the
 * chosen table. The nested converter offers the current table as the only choices in a property
 * editor. Depending on the parent's GonnaGet flag, it turns text or an index into display text, or
 * turns text into the enum.
 */
using System;
using System.ComponentModel;
using HPRO.SDIG.Storage;
using HPRO.SDIG.Networking;

namespace RALRAREX.Common
{
    public class FilterTypeStateVariable : SoundwebStateVariable
    {
        public enum FilterTypeIntervalEnum
        {
            Out,
            But6,
            But12,
            Bess12,
            LR12,
            But18,
            But24,
            Bess24,
            LR24,
            NTM36,
            But48,
            LR48,
            NTM52

        }
        /// <summary>
        /// The full table has one entry per FilterTypeIntervalEnum member, in the same order. The
        /// converter reaches entries by casting enum members to int, so any insertion or reordering
        /// here must be matched in the enum.
        /// </summary>
        private static string[] _DefaultStringValues = new string[] { "Out", "6 But",
            "12 But", "12 Bess", "12 L-R", "18 But", "24 But", "24 Bess", "24 L-R", "NTM-36",
            "48 But", "48 L-R", "NTM-52" };

        /// <summary>
        /// The shorter table is the first ten entries of the full one and leaves out "48 But", "48
        /// L-R" and "NTM-52". Because the prefix is shared, indexes 0 to 9 mean the same type in
        /// both tables.
        /// </summary>
        private static string[] _24dbStringValues = new string[] { "Out", "6 But",
            "12 But", "12 Bess", "12 L-R", "18 But", "24 But", "24 Bess", "24 L-R", "NTM-36" };

        public FilterTypeStateVariable(HPRO.SDIG.Storage.Object parent, UInt16 svID, UInt16 ClassID)
            : base(parent, svID, ClassID)
        {
            DataType = eSvValueTypes.SvType_Integer;
            Min = 0;
            // Thirteen entries give Max = 12. Min and the starting value are both 0, which is Out.
            Max = _DefaultStringValues.GetLength(0) - 1;
            Value = DefaultValue = Min;
            ControlLaw = eSvControlLaw.SvCont;
            UnitType = eSvUnits.None;
            // The full table is the starting one; SwitchStrings can replace it later.
            UnitStrings = _DefaultStringValues;
        }

        public override Type GetValueType()
        {
            // The shown value is a string, while DataType is integer.
            return Type.GetType("System.String");
        }

        /// <summary>
        /// The display table is replaced and Max follows its last index. Min, Value and
        /// DefaultValue keep what the constructor set.
        /// </summary>
        public void SwitchStrings(bool useDefault)
        {
            // For example, SwitchStrings(false) installs the ten-entry table and sets Max to 9,
            // and SwitchStrings(true) restores the thirteen entries and sets Max to 12.
            if (useDefault)
                UnitStrings = _DefaultStringValues;
            else
                UnitStrings = _24dbStringValues;
            Max = UnitStrings.GetLength(0) - 1;
        }

        /// <summary>
        /// Reads _Parent.UnitStrings on every call, so after SwitchStrings the editor's list of
        /// allowed entries grows or shrinks at once.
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
                // When GonnaGet is set, a string or an Int32 becomes display text from the
                // parent's current table. When it is clear, only a string is read and turned into
                // the enum. Any other input type gives null.
                if (_Parent.GonnaGet)
                {
                    if (value is String)
                    {

                        String str = value.ToString();
                        // Each known text is looked up again in the current table at its enum
                        // index, so for indexes 0 to 9 the same text comes back in either table.
                        // "48 But", "48 L-R" and "NTM-52" use indexes 10 to 12, which exist only
                        // in the full table.
                        switch (str)
                        {
                            case "Out":
                                ret = _Parent.UnitStrings[(int)(FilterTypeIntervalEnum.Out)];
                                break;
                            case "6 But":
                                ret = _Parent.UnitStrings[(int)(FilterTypeIntervalEnum.But6)];
                                break;
                            case "12 But":
                                ret = _Parent.UnitStrings[(int)(FilterTypeIntervalEnum.But12)];
                                break;
                            case "12 Bess":
                                ret = _Parent.UnitStrings[(int)(FilterTypeIntervalEnum.Bess12)];
                                break;
                            case "12 L-R":
                                ret = _Parent.UnitStrings[(int)(FilterTypeIntervalEnum.LR12)];
                                break;
                            case "18 But":
                                ret = _Parent.UnitStrings[(int)(FilterTypeIntervalEnum.But18)];
                                break;
                            case "24 But":
                                ret = _Parent.UnitStrings[(int)(FilterTypeIntervalEnum.But24)];
                                break;
                            case "24 Bess":
                                ret = _Parent.UnitStrings[(int)(FilterTypeIntervalEnum.Bess24)];
                                break;
                            case "24 L-R":
                                ret = _Parent.UnitStrings[(int)(FilterTypeIntervalEnum.LR24)];
                                break;
                            case "NTM-36":
                                ret = _Parent.UnitStrings[(int)(FilterTypeIntervalEnum.NTM36)];
                                break;
                            case "48 But":
                                ret = _Parent.UnitStrings[(int)(FilterTypeIntervalEnum.But48)];
                                break;
                            case "48 L-R":
                                ret = _Parent.UnitStrings[(int)(FilterTypeIntervalEnum.LR48)];
                                break;
                            case "NTM-52":
                                ret = _Parent.UnitStrings[(int)(FilterTypeIntervalEnum.NTM52)];
                                break;

                            default:
                                break;
                        }
                    }
                    if (value is Int32)
                    {
                        // Example: 8 gives UnitStrings[8], "24 L-R", in both tables. A number
                        // outside 0 to 12 matches no case and returns null. Indexes 10 to 12 need
                        // the full table to be active.
                        switch ((Int32)value)
                        {
                            case 0:
                                ret = _Parent.UnitStrings[(int)(FilterTypeIntervalEnum.Out)];
                                break;
                            case 1:
                                ret = _Parent.UnitStrings[(int)(FilterTypeIntervalEnum.But6)];
                                break;
                            case 2:
                                ret = _Parent.UnitStrings[(int)(FilterTypeIntervalEnum.But12)];
                                break;
                            case 3:
                                ret = _Parent.UnitStrings[(int)(FilterTypeIntervalEnum.Bess12)];
                                break;
                            case 4:
                                ret = _Parent.UnitStrings[(int)(FilterTypeIntervalEnum.LR12)];
                                break;
                            case 5:
                                ret = _Parent.UnitStrings[(int)(FilterTypeIntervalEnum.But18)];
                                break;
                            case 6:
                                ret = _Parent.UnitStrings[(int)(FilterTypeIntervalEnum.But24)];
                                break;
                            case 7:
                                ret = _Parent.UnitStrings[(int)(FilterTypeIntervalEnum.Bess24)];
                                break;
                            case 8:
                                ret = _Parent.UnitStrings[(int)(FilterTypeIntervalEnum.LR24)];
                                break;
                            case 9:
                                ret = _Parent.UnitStrings[(int)(FilterTypeIntervalEnum.NTM36)];
                                break;
                            case 10:
                                ret = _Parent.UnitStrings[(int)(FilterTypeIntervalEnum.But48)];
                                break;
                            case 11:
                                ret = _Parent.UnitStrings[(int)(FilterTypeIntervalEnum.LR48)];
                                break;
                            case 12:
                                ret = _Parent.UnitStrings[(int)(FilterTypeIntervalEnum.NTM52)];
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

                        // Only exact text from the full list maps to an enum member; for example,
                        // "NTM-36" gives NTM36, which is 9. Any other text gives null, and so does
                        // an Int32. This branch does not read the current table, so it accepts "48
                        // L-R" even while the shorter table is active.
                        switch (value.ToString())
                        {
                            case "Out":
                                ret = FilterTypeStateVariable.FilterTypeIntervalEnum.Out;
                                break;
                            case "6 But":
                                ret = FilterTypeStateVariable.FilterTypeIntervalEnum.But6;
                                break;
                            case "12 But":
                                ret = FilterTypeStateVariable.FilterTypeIntervalEnum.But12;
                                break;
                            case "12 Bess":
                                ret = FilterTypeStateVariable.FilterTypeIntervalEnum.Bess12;
                                break;
                            case "12 L-R":
                                ret = FilterTypeStateVariable.FilterTypeIntervalEnum.LR12;
                                break;
                            case "18 But":
                                ret = FilterTypeStateVariable.FilterTypeIntervalEnum.But18;
                                break;
                            case "24 But":
                                ret = FilterTypeStateVariable.FilterTypeIntervalEnum.But24;
                                break;
                            case "24 Bess":
                                ret = FilterTypeStateVariable.FilterTypeIntervalEnum.Bess24;
                                break;
                            case "24 L-R":
                                ret = FilterTypeStateVariable.FilterTypeIntervalEnum.LR24;
                                break;
                            case "NTM-36":
                                ret = FilterTypeStateVariable.FilterTypeIntervalEnum.NTM36;
                                break;
                            case "48 But":
                                ret = FilterTypeStateVariable.FilterTypeIntervalEnum.But48;
                                break;
                            case "48 L-R":
                                ret = FilterTypeStateVariable.FilterTypeIntervalEnum.LR48;
                                break;
                            case "NTM-52":
                                ret = FilterTypeStateVariable.FilterTypeIntervalEnum.NTM52;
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
