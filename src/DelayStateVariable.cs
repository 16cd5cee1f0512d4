/*
 * Holds a delay as a double in milliseconds, limited to 0 through 80 and starting at 0, and
 * reports System.Double as its value type for the property grid.
 */
using System;

using HPRO.SDIG.AES70.Synthesis;
using HPRO.SDIG.Networking;
using HPRO.SDIG.Storage;

namespace RALRAREX.Common
{
	public class DelayStateVariable : SoundwebStateVariable
	{
		public DelayStateVariable(HPRO.SDIG.Storage.Object parent, ushort svID, ushort ClassID) : base(parent, svID, ClassID)
		{
			DataType = eSvValueTypes.Double;
			Min = 0.0;
			Max = 80.0;
			Value = DefaultValue = 0.0;
			ControlLaw = eSvControlLaw.None; 
			Flags = SVFLAGS.None;
			UnitType = eSvUnits.milliseconds;
		}
		public override Type GetValueType()
		{
			return Type.GetType("System.Double");
		}
	}
}
