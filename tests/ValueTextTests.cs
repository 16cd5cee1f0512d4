/*
 * Converts raw state-variable values to and from text for each class id, and for state variables
 * whose labels, range or class change the result. The cases cover units and suffixes, special
 * words such as "inf", short forms, decimal places, label matching, and the fallback converters
 * and default controls.
 */
using RALRAREX.Common;
using Xunit;
using StorageObject = HPRO.SDIG.Storage.Object;

namespace RALRAREX.Common.Tests
{
    public class ValueTextTests
    {
        static string Text(long raw, SVClassID id)
        {
            string s;
            // Passing -1 as the last argument leaves the decimal places at their default, which is
            // two in the cases below. The false flag asks for the full form rather than the short
            // one.
            AESFormats.vSVToString(raw, id, false, out s, -1);
            return s;
        }

        [Fact]
        public void ValueTextByClassIdRoundTrips()
        {
            // Gain text carries a sign. Raw 25000 is +2.50 dB, in ten-thousandths of a dB.
            Assert.Equal("+2.50 dB", Text(25000, SVClassID.SVClassGain));
            Assert.Equal(25000, AESFormats.lStringToSV("2.5 dB", SVClassID.SVClassGain));
            // "-inf" parses to a floor value that reads as -80 dB as a number but prints as "-∞
            // dB".
            long floor = AESFormats.lStringToSV("-inf", SVClassID.SVClassGain);
            Assert.Equal(-80.0, IQNETFormats.dSVToDouble(floor, SVClassID.SVClassGain), 2);
            Assert.Equal("-∞ dB", Text(floor, SVClassID.SVClassGain));

            // Seconds, milliseconds and microseconds all parse to the same raw delay, and it is
            // always shown in milliseconds.
            long delay = AESFormats.lStringToSV("1.5 s", SVClassID.SVClassDelay);
            Assert.Equal(delay, AESFormats.lStringToSV("1500 ms", SVClassID.SVClassDelay));
            Assert.Equal(delay, AESFormats.lStringToSV("1500000 us", SVClassID.SVClassDelay));
            Assert.Equal("1500.00 ms", Text(delay, SVClassID.SVClassDelay));

            long pan = AESFormats.lStringToSV("20L", SVClassID.SVClassPan);
            Assert.Equal("20.00L", Text(pan, SVClassID.SVClassPan));
            // Pan runs from raw 0 to 10000. "R" is 10000 and 5000 is the centre.
            Assert.Equal("Centre", Text(5000, SVClassID.SVClassPan));

            long ip = AESFormats.lStringToSV("192.168.1.10", SVClassID.SVClassIPAddress);
            Assert.Equal("192.168.1.10", Text(ip, SVClassID.SVClassIPAddress));

            // Seconds accept a minutes part: "2m30" is 2×60+30 = 150.
            Assert.Equal(150, AESFormats.lStringToSV("2m30", SVClassID.SVClassSeconds));
            Assert.Equal("2m 30s", Text(150, SVClassID.SVClassSeconds));
            Assert.Equal(150, AESFormats.lStringToSV("2m 30s", SVClassID.SVClassSeconds));
            Assert.Equal(120, AESFormats.lStringToSV("2mins", SVClassID.SVClassSeconds));

            Assert.Equal(26, AESFormats.lStringToSV(Text(26, SVClassID.SVClassHex), SVClassID.SVClassHex));
            string places;
            // An explicit place count changes only the digits after the point.
            AESFormats.vSVToString(delay, SVClassID.SVClassDelay, false, out places, 1);
            Assert.Equal("1500.0 ms", places);
        }
    
        [Fact]
        public void ValueTextByStateVariableUsesLabelsPercentRangeAndBinaryClass()
        {
            StorageObject obj = new StorageObject();
            string s;
            MuteStateVariable mute = new MuteStateVariable(obj, 1, 111);
            Assert.Equal(1, AESFormats.lStringToSV("Muted", mute));
            Assert.Equal(0, AESFormats.lStringToSV("Unmuted", mute));
            // Given a state variable, the mute labels are used for the text. Here raw 5 still
            // yields "Muted".
            AESFormats.vSVToString(mute, out s, 5, false, 2);
            Assert.Equal("Muted", s);

            SoundwebStateVariable percent = new SoundwebStateVariable(obj, 2, (ushort)SVClassID.SVClassPercentage) { Min = 0, Max = 200 };
            // Percentage text is a share of the range: 25% of Max 200 is 50. The % sign is
            // optional.
            Assert.Equal(50, AESFormats.lStringToSV("25", percent));
            Assert.Equal(50, AESFormats.lStringToSV("25%", percent));
            AESFormats.vSVToString(percent, out s, 50, false, 2);
            Assert.Equal("25%", s);

            SoundwebStateVariable binary = new SoundwebStateVariable(obj, 3, (ushort)SVClassID.SVClassBinary) { Value = 1 };
            // For the binary class, parsing "1" gives 0. The text follows the variable's Value
            // rather than the raw argument: Value 1 shows "1", and a null Value shows "<Unknown>".
            Assert.Equal(0, AESFormats.lStringToSV("1", binary));
            AESFormats.vSVToString(binary, out s, 0, false, 2);
            Assert.Equal("1", s);
            binary.Value = null;
            AESFormats.vSVToString(binary, out s, 0, false, 2);
            Assert.Equal("<Unknown>", s);
        }

        [Fact]
        public void LabelTextMatchesExactlyFirstThenByClosestLength()
        {
            SoundwebStateVariable speed = new SoundwebStateVariable(new StorageObject(), 1, (ushort)SVClassID.SVClassSource)
            {
                Min = 0, Max = 3, UnitStrings = new string[] { "Fast", "Medium", "Slow", "Dual" }
            };
            // Text that is not an exact label still picks the nearest one: "Medium ms" gives
            // Medium and "lo" gives Slow. Text that matches no label gives 0.
            Assert.Equal(1, AESFormats.lStringToSV("Medium ms", speed));
            Assert.Equal(2, AESFormats.lStringToSV("lo", speed));
            Assert.Equal(0, AESFormats.lStringToSV("none", speed));
            string s;
            speed.UnitStrings = new string[] { "Fast", "Medium" };
            AESFormats.vSVToString(speed, out s, 3, false, 2);
            // A value with no label, here 3 with only two labels, is shown as "<Illegal>".
            Assert.Equal("<Illegal>", s);
        }

        [Fact]
        public void SpecialWordsAndShortFormsPickTheirOwnValues()
        {
            string s;
            // A "k" suffix multiplies by 1000, so "1.2k" is 1200 Hz.
            Assert.Equal(1200.0, IQNETFormats.dSVToDouble(AESFormats.lStringToSV("1.2k", SVClassID.SVClassFrequency), SVClassID.SVClassFrequency), 1);
            long ratio = AESFormats.lStringToSV("inf", SVClassID.SVClassRatio);
            Assert.Equal("∞ : 1", Text(ratio, SVClassID.SVClassRatio));
            Assert.Equal("Notch", Text(AESFormats.lStringToSV("notch", SVClassID.SVClassNotch), SVClassID.SVClassNotch));
            Assert.Equal(1, AESFormats.lStringToSV("On", SVClassID.SVClassSwitch));
            Assert.Equal(0, AESFormats.lStringToSV("Off", SVClassID.SVClassSwitch));
            Assert.Equal(10000, AESFormats.lStringToSV("R", SVClassID.SVClassPan));
            // With the short-form flag true, pan centre prints as "C" and 90 seconds as "90s". In
            // the full form, a whole number of minutes prints as "2mins".
            AESFormats.vSVToString(5000, SVClassID.SVClassPan, true, out s, -1);
            Assert.Equal("C", s);
            AESFormats.vSVToString(90, SVClassID.SVClassSeconds, true, out s, -1);
            Assert.Equal("90s", s);
            Assert.Equal("2mins", Text(120, SVClassID.SVClassSeconds));
        }

        [Fact]
        public void ConvertersFallBackToPassThroughAndEditBox()
        {
            // Classes with no numeric scale pass the raw value through. Turning a double into a
            // raw value for an unknown class drops the fraction: 7.9 becomes 7.
            Assert.Equal(12345.0, IQNETFormats.dSVToDouble(12345, SVClassID.SVClassMute));
            Assert.Equal(7, IQNETFormats.lDoubleToSV(7.9, SVClassID.SVClassUnknown));
            Assert.Equal(-80.0, IQNETFormats.dSVToDouble(IQNETFormats.lDoubleToSV(-80.0, SVClassID.SVClassGain), SVClassID.SVClassGain), 2);
            // Gain gets a fader, mute a button, and anything unknown an edit box.
            Assert.Equal(eDefaultControl.Fader, IQNETFormats.eGetDefaultControl(SVClassID.SVClassGain));
            Assert.Equal(eDefaultControl.Button, IQNETFormats.eGetDefaultControl(SVClassID.SVClassMute));
            Assert.Equal(eDefaultControl.Edit, IQNETFormats.eGetDefaultControl(SVClassID.SVClassUnknown));
            // The methods take effect in the order they are passed. With lFromGain as the
            // to-double function and dToGain as the to-raw function, no gain scaling happens:
            // 25000 gives 25000.0 and 2.5 gives 2.
            SVInfo swapped = new SVInfo(SVClassID.SVClassGain, eConverterMethods.lFromGain, eConverterMethods.dToGain, eDefaultControl.Fader);
            Assert.Equal(25000.0, swapped.SVToDoubleFn(25000));
            Assert.Equal(2, swapped.DoubleToSVFn(2.5));
        }
}
}
