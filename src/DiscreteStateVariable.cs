/*
 * Holds an integer state variable with no units, whose range is the full Int64 span and whose
 * starting value is that range's minimum. The second constructor lets the caller choose the data
 * type, but GetValueType reports System.Int64 either way.
 */
using System;

using HPRO.SDIG.AES70.Synthesis;
using HPRO.SDIG.Networking;
using HPRO.SDIG.Storage;

namespace RALRAREX.Common
{
	public class DiscreteStateVariable : SoundwebStateVariable
	{
		public DiscreteStateVariable (HPRO.SDIG.Storage.Object parent, ushort svID, ushort ClassID) : base (parent, svID, ClassID)
		{
			DataType = eSvValueTypes.Int32;
			Min = Int64.MinValue;
			Max = Int64.MaxValue;
			Value = DefaultValue = Min;
			ControlLaw = eSvControlLaw.None; 
			UnitType = eSvUnits.Unitless;
		}

		public DiscreteStateVariable(HPRO.SDIG.Storage.Object parent, ushort svID, ushort ClassID, eSvValueTypes valueType) : base(parent, svID, ClassID)
		{
			DataType = valueType;
			Min = Int64.MinValue;
			Max = Int64.MaxValue;
			Value = DefaultValue = Min;
			ControlLaw = eSvControlLaw.None; 
			UnitType = eSvUnits.Unitless;
		}

		public override Type GetValueType()
		{
			return Type.GetType("System.Int64");
		}
	}
}
