/*
 * Defines a floating-point threshold state variable with unit dBSPL, ranged -20 to 20. It starts
 * at the minimum of -20 and reports Double as its value type.
 */
using System;
using HPRO.SDIG.Storage;
using HPRO.SDIG.Networking;

namespace RALRAREX.Common
{
    public class ThresholdStateVariable : SoundwebStateVariable
    {
        public ThresholdStateVariable(HPRO.SDIG.Storage.Object parent, UInt16 svID, UInt16 ClassID)
            : base(parent, svID, ClassID)
        {
            DataType = eSvValueTypes.SvType_Float;
            Min = -20.0;
            Max = 20.0;
            Value = DefaultValue = Min;
            ControlLaw = eSvControlLaw.SvCont;
            UnitType = eSvUnits.dBSPL;
        }

        public override Type GetValueType()
        {
            return Type.GetType("System.Double");
        }

    }
}
