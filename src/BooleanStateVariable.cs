/*
 * Holds a two-state value as an Int32 from 0 to 1, reports System.Boolean as its value type, and
 * supplies a nested converter so a property grid can show it as a choice between two labels. The
 * constructor runs after the base class has picked labels from the class ID and replaces them with
 * "False" and "True". IntervalConverter, built with the variable as its parent, offers those
 * labels as its only allowed values.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using HPRO.SDIG.AES70.Synthesis;
using HPRO.SDIG.Networking;
using HPRO.SDIG.Storage;

namespace RALRAREX.Common
{
	public class BooleanStateVariable : SoundwebStateVariable
	{
		public BooleanStateVariable(HPRO.SDIG.Storage.Object parent, ushort svID, ushort ClassID) : base(parent, svID, ClassID)
		{
			DataType = eSvValueTypes.Int32;
			Min = 0;
			Max = 1;
			Value = DefaultValue = Min;
			ControlLaw = eSvControlLaw.None; 
			Flags = SVFLAGS.None;
			UnitType = eSvUnits.Unitless;

			UnitStrings = new string[] {"False", "True"};
		}
		//----------------------------------------------------------------
		public override Type GetValueType()
		{
			return Type.GetType("System.Boolean");
		}

		public enum BooleanIntervalEnum
		{
			False = 0,
			True = 1
		}

		/// <summary>
		/// Both standard-value overrides return true, so the grid offers only the parent's labels
		/// in a drop-down and accepts nothing typed outside them.
		/// </summary>
		public class IntervalConverter : StringConverter
		{
			private SoundwebStateVariable _Parent;
			public IntervalConverter(SoundwebStateVariable parent)
			{
				this._Parent = parent;
			}

			public override bool GetStandardValuesSupported(ITypeDescriptorContext context) 
			{
				return true;
			}

			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}

			public override TypeConverter.StandardValuesCollection 
				GetStandardValues(ITypeDescriptorContext context)
			{
				return new 
					TypeConverter.StandardValuesCollection(this._Parent.UnitStrings);
			}

			public override object ConvertFrom(
				ITypeDescriptorContext context, CultureInfo culture, object value)
			{
				return ConvertFrom(value);
			}

			/// <summary>
			/// Maps by runtime type in three directions: the string "False" or "True" to the enum
			/// member, int 0 or 1 to the parent's label at that index, and an enum member to int 0
			/// or 1. Any other string, number or type leaves the result null.
			/// </summary>
			public object ConvertFrom(object value)
			{
				object result = null;
				if (value is string)
				{
					switch (value.ToString())
					{
						case "False":
						{
							result = BooleanIntervalEnum.False; 
						}
							break;
						case "True":
						{
							result = BooleanIntervalEnum.True; 
						}
							break;
					}
				}
				if (value is int)
				{
					switch ((int)value)
					{
						case 0:
						{
							result = this._Parent.UnitStrings[0];
						}
							break;
						case 1:
						{
							result = this._Parent.UnitStrings[1];
						}
							break;
					}				
				}
				if (value is BooleanIntervalEnum)
				{
					switch ((BooleanIntervalEnum)value)
					{
						case BooleanIntervalEnum.False:
						{
                            result = 0;
						}
							break;
						case BooleanIntervalEnum.True:
						{
                            result = 1;
						}
							break;
					}
				}
				return result;
			}
		}
	}
}
