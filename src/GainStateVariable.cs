/*
 * Defines a floating-point gain state variable in dB, reported as Double. Its limits pass through
 * IQNETFormats.lDoubleToSV for the gain class before they are stored, while the zero starting
 * value is stored unconverted.
 */
using System;
using HPRO.SDIG.Storage;
using HPRO.SDIG.Networking;

namespace RALRAREX.Common
{
    public class GainStateVariable : SoundwebStateVariable
    {
        public GainStateVariable(HPRO.SDIG.Storage.Object parent, UInt16 svID, UInt16 ClassID)
            : base(parent, svID, ClassID)
        {
            DataType = eSvValueTypes.SvType_Float;

            // Default is:
            // -15 Min, 15 Max, 0 Default, Cont Law
            Min = IQNETFormats.lDoubleToSV(-15.0, SVClassID.SVClassGain);
            Max = IQNETFormats.lDoubleToSV(15.0, SVClassID.SVClassGain);
            Value = DefaultValue = 0.0;

            ControlLaw = eSvControlLaw.SvCont;
            UnitType = eSvUnits.dB;
        }

        public override Type GetValueType()
        {
            return Type.GetType("System.Double");
        }
    }
}
