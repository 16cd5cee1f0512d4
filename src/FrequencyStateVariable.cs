/*
 * Defines a floating-point state variable for a frequency in hertz. It ranges from 20 to 20000,
 * starts at the minimum of 20, and reports Double as its value type.
 */
using System;
using HPRO.SDIG.Storage;
using HPRO.SDIG.Networking;

namespace RALRAREX.Common
{
    public class FrequencyStateVariable : SoundwebStateVariable
    {
        public FrequencyStateVariable(HPRO.SDIG.Storage.Object parent, UInt16 svID, UInt16 ClassID)
            : base(parent, svID, ClassID)
        {
            DataType = eSvValueTypes.SvType_Float;
            Min = 20.0;
            Max = 20000.0;
            Value = DefaultValue = Min;
            ControlLaw = eSvControlLaw.SvCont;
            UnitType = eSvUnits.Hz;
        }

        public override Type GetValueType()
        {
            return Type.GetType("System.Double");
        }

    }
}
