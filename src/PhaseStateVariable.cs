/*
 * Defines a floating-point phase state variable ranged 0 to 180 and starting at 0, with UnitType
 * left as None and Double as its reported value type.
 */
using System;
using HPRO.SDIG.Storage;
using HPRO.SDIG.Networking;

namespace RALRAREX.Common
{
    public class PhaseStateVariable : SoundwebStateVariable
    {
        public PhaseStateVariable(HPRO.SDIG.Storage.Object parent, UInt16 svID, UInt16 ClassID)
            : base(parent, svID, ClassID)
        {
            DataType = eSvValueTypes.SvType_Float;
            Min = 0.0;
            Max = 180.0;
            Value = DefaultValue = 0.0;
            ControlLaw = eSvControlLaw.SvCont;
            UnitType = eSvUnits.None; // No unit for the script file!!
        }

        public override Type GetValueType()
        {
            return Type.GetType("System.Double");
        }
    }
}
