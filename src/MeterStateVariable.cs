/*
 * Defines an integer meter state variable with no unit, ranged 0 to 100 and starting at 0. It
 * reports Int64 as its value type, while its DataType is integer.
 */
using System;
using HPRO.SDIG.Storage;
using HPRO.SDIG.Networking;

namespace RALRAREX.Common
{
    public class MeterStateVariable : SoundwebStateVariable
    {
        public MeterStateVariable(HPRO.SDIG.Storage.Object parent, UInt16 svID, UInt16 ClassID)
            : base(parent, svID, ClassID)
        {
            DataType = eSvValueTypes.SvType_Integer;
            Min = 0;
            Max = 100;
            Value = DefaultValue = Min;
            ControlLaw = eSvControlLaw.SvCont;
            UnitType = eSvUnits.None;
        }

        public override Type GetValueType()
        {
            return Type.GetType("System.Int64");
        }
    }
}
