/*
 * Pins down how Soundweb state variables behave, as seen from outside. The typed subclasses set a
 * range, default, unit and value type. The class id passed to the constructor picks the labels or
 * the unit, and so the value text. Source lists, flipped values and visibility flags are covered.
 * The interval converters turn values into labels and enums, using a GonnaGet switch that all
 * filter variables share. XML import and the ToXml/FromXml round trip are also checked.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using HPRO.SDIG.AES70.Synthesis;
using HPRO.SDIG.Storage;
using RALRAREX.Common;
using Xunit;
using StorageObject = HPRO.SDIG.Storage.Object;

namespace RALRAREX.Common.Tests
{
    public class StateVariableTests
    {
        /// <summary>
        /// Assert.Equal on two objects compares the boxed values, so each expected literal must
        /// have the stored type as well as the value: a long 0 does not equal an int 0.
        /// DefaultValue is checked against the same expected value as Value because a new variable
        /// starts at its default.
        /// </summary>
        static void Check(SoundwebStateVariable sv, object min, object max, object value, eSvUnits unit, Type type)
        {
            Assert.Equal(min, sv.Min);
            Assert.Equal(max, sv.Max);
            Assert.Equal(value, sv.Value);
            Assert.Equal(value, sv.DefaultValue);
            Assert.Equal(unit, sv.UnitType);
            Assert.Equal(type, sv.GetValueType());
        }

        [Fact]
        public void TypedStateVariablesCarryRangeDefaultUnitAndValueType()
        {
            // The constructor also registers each variable in obj under its id. This is why each
            // variable below takes an id of its own.
            TestObject obj = new TestObject(Host.Device(), 0x100);
            // Gain's range is kept in raw long units while its value is a double in dB.
            Check(new GainStateVariable(obj, 1, 106), -135218L, 150000L, 0.0, eSvUnits.dB, typeof(double));
            Check(new DelayStateVariable(obj, 2, 117), 0.0, 80.0, 0.0, eSvUnits.milliseconds, typeof(double));
            Check(new PhaseStateVariable(obj, 3, 127), 0.0, 180.0, 0.0, eSvUnits.None, typeof(double));
            Check(new FrequencyStateVariable(obj, 4, 121), 20.0, 20000.0, 20.0, eSvUnits.Hz, typeof(double));
            Check(new ThresholdStateVariable(obj, 5, 107), -20.0, 20.0, -20.0, eSvUnits.dBSPL, typeof(double));
            Check(new MeterStateVariable(obj, 6, 105), 0, 100, 0, eSvUnits.None, typeof(long));
            // A discrete variable with no other range spans the whole long range, and it starts at
            // its lowest value.
            Check(new DiscreteStateVariable(obj, 7, 105), long.MinValue, long.MaxValue, long.MinValue, eSvUnits.Unitless, typeof(long));
            Check(new BooleanStateVariable(obj, 8, 113), 0, 1, 0, eSvUnits.Unitless, typeof(bool));
            // Mute alone starts at 1 rather than 0, and its value type is string because it is
            // shown by label.
            Check(new MuteStateVariable(obj, 9, 111), 0, 1, 1, eSvUnits.None, typeof(string));
            Check(new PolarityStateVariable(obj, 10, 112), 0, 1, 0, eSvUnits.None, typeof(string));
            Check(new FilterStateVariable(obj, 11, 124), 0, 2, 0, eSvUnits.None, typeof(string));
            FilterTypeStateVariable filterType = new FilterTypeStateVariable(obj, 12, 123);
            Check(filterType, 0, 12, 0, eSvUnits.None, typeof(string));
            // A variable can be found again in obj.StateVariables by its id as the same instance.
            Assert.Same(filterType, obj.StateVariables[12]);
            Assert.Equal(eSvValueTypes.Double, ((SoundwebStateVariable)obj.StateVariables[2]).DataType);
            // The data type is Int32 unless one is passed in. Delay above reports Double.
            Assert.Equal(eSvValueTypes.Int32, new DiscreteStateVariable(obj, 13, 105).DataType);
            Assert.Equal(eSvValueTypes.Double, new DiscreteStateVariable(obj, 14, 105, eSvValueTypes.Double).DataType);
        }

        [Fact]
        public void ClassIdChoosesLabelsOrUnitAndTheTextFollows()
        {
            StorageObject obj = new StorageObject();
            // A plain SoundwebStateVariable gets its labels or unit from the class id alone; the
            // typed subclasses are not needed for this.
            SoundwebStateVariable mute = new SoundwebStateVariable(obj, 1, 111);
            Assert.Equal(new[] { "Unmuted", "Muted" }, mute.UnitStrings);
            Assert.Equal("Muted", mute.ValueToUnitStringAttributed(1, mute.UnitType, null, true));
            // A value past the end of the label list gives empty text, not an error.
            Assert.Equal("", mute.ValueToUnitStringAttributed(2, mute.UnitType, null, true));
            Assert.Equal(1, mute.UnitStringToValueAttributed("Muted", mute.UnitType));
            // Text that matches no label parses to 0, which here is the "Unmuted" value.
            Assert.Equal(0, mute.UnitStringToValueAttributed("Loud", mute.UnitType));
            Assert.Equal(new[] { "Closed", "Open" }, new SoundwebStateVariable(obj, 2, 114).UnitStrings);

            SoundwebStateVariable gain = new SoundwebStateVariable(obj, 3, 106);
            Assert.Null(gain.UnitStrings);
            Assert.Equal(eSvUnits.dB, gain.UnitType);
            // Raw gain is in ten-thousandths of a dB: 25000 shows as 2.50. The last flag adds or
            // drops the unit suffix, and this path writes no plus sign.
            Assert.Equal("2.50 dB", gain.ValueToUnitStringAttributed(25000, gain.UnitType, null, true));
            Assert.Equal("2.50", gain.ValueToUnitStringAttributed(25000, gain.UnitType, null, false));
            Assert.Equal(25000, gain.UnitStringToValueAttributed("2.5 dB", gain.UnitType));

            Assert.Equal(eSvUnits.milliseconds, new SoundwebStateVariable(obj, 4, 117).UnitType);
            Assert.Equal(eSvUnits.Hertz, new SoundwebStateVariable(obj, 5, 118).UnitType);
            Assert.Equal(eSvUnits.frequencyFactor, new SoundwebStateVariable(obj, 6, 125).UnitType);
            Assert.Equal(eSvUnits.tempertureF, new SoundwebStateVariable(obj, 7, 915).UnitType);
            Assert.Equal(eSvUnits.Unitless, new SoundwebStateVariable(obj, 8, 105).UnitType);
        }

        [Fact]
        public void SourceListFlippedValueAndVisibility()
        {
            StorageObject obj = new StorageObject();
            // Min and Max set in the initializer are what GetList counts from.
            SoundwebStateVariable source = new SoundwebStateVariable(obj, 1, 128) { Min = 0, Max = 3 };
            // For class 128 the list has one entry per value from Min to Max: 0..3 gives four.
            // Each entry's Value is the index as text.
            StringData[] list = source.GetList();
            Assert.Equal(4, list.Length);
            Assert.Equal("3", list[3].Value);
            source.UnitStrings = new[] { "Mic", "Line", "CD", "Tape" };
            Assert.Equal("CD", source.GetList()[2].Description);
            // Other class ids such as 105 give no list at all, even with a range set.
            Assert.Empty(new SoundwebStateVariable(obj, 2, 105) { Min = 0, Max = 3 }.GetList());

            // With class id 911 the stored value is mirrored in the range. With Min 0 and Max 100,
            // writing 30 reads back as 70.
            SoundwebStateVariable flipped = new SoundwebStateVariable(obj, 3, 911) { Min = 0, Max = 100 };
            flipped.Value = 30;
            Assert.Equal(70L, flipped.Value);

            source.SetVisibility(true);
            // Checking the whole Flags value shows that SetVisibility sets or clears only
            // VisibleToUser and leaves no other bit set.
            Assert.Equal(SVFLAGS.VisibleToUser, source.Flags);
            source.SetVisibility(false);
            Assert.Equal(SVFLAGS.None, source.Flags);
        }

        [Fact]
        public void IntervalConvertersMapLabelsIndexesAndEnums()
        {
            StorageObject obj = new StorageObject();
            BooleanStateVariable boolean = new BooleanStateVariable(obj, 1, 113);
            // Each converter maps three ways: label text gives the enum member, an integer gives
            // the label, and the enum member gives the integer. Anything it cannot map gives null.
            BooleanStateVariable.IntervalConverter b = new BooleanStateVariable.IntervalConverter(boolean);
            Assert.Equal(BooleanStateVariable.BooleanIntervalEnum.True, b.ConvertFrom("True"));
            Assert.Equal("False", b.ConvertFrom(0));
            Assert.Equal(1, b.ConvertFrom(BooleanStateVariable.BooleanIntervalEnum.True));
            Assert.Null(b.ConvertFrom("Maybe"));
            // The standard values offered to a property grid are the variable's own labels, in
            // order.
            Assert.Equal(boolean.UnitStrings, b.GetStandardValues(null).Cast<string>());

            MuteStateVariable mute = new MuteStateVariable(obj, 2, 111);
            MuteStateVariable.IntervalConverter m = new MuteStateVariable.IntervalConverter(mute);
            Assert.Equal(MuteStateVariable.MuteIntervalEnum.Unmuted, m.ConvertFrom("Unmuted"));
            Assert.Equal("Muted", m.ConvertFrom(1));
            Assert.Equal(1, m.ConvertFrom(MuteStateVariable.MuteIntervalEnum.Muted));
            Assert.Null(m.ConvertFrom(2));

            PolarityStateVariable polarity = new PolarityStateVariable(obj, 3, 112);
            PolarityStateVariable.IntervalConverter p = new PolarityStateVariable.IntervalConverter(polarity);
            Assert.Equal(PolarityStateVariable.PolarityIntervalEnum.Inverted, p.ConvertFrom("Inverted"));
            Assert.Equal("Normal", p.ConvertFrom(0));
            Assert.Equal(0, p.ConvertFrom(PolarityStateVariable.PolarityIntervalEnum.Normal));
            Assert.Null(p.ConvertFrom("Upside down"));
        }

        [Fact]
        public void FilterConvertersTurnWithGonnaGetAndFollowSwitchStrings()
        {
            StorageObject obj = new StorageObject();
            FilterStateVariable filter = new FilterStateVariable(obj, 1, 124);
            FilterStateVariable.IntervalConverter f = new FilterStateVariable.IntervalConverter(filter);
            FilterTypeStateVariable type = new FilterTypeStateVariable(obj, 2, 123);
            FilterTypeStateVariable.IntervalConverter t = new FilterTypeStateVariable.IntervalConverter(type);
            try
            {
                // GonnaGet is shared: setting it on the filter variable makes it true on the
                // filter-type variable too.
                filter.GonnaGet = true;
                Assert.True(type.GonnaGet);
                // While GonnaGet is true, integers map to labels and a known label passes through
                // as text. An index past the range (3 for 0..2) or an unknown label gives null.
                Assert.Equal("48 dB", f.ConvertFrom(2));
                Assert.Equal("24 dB", f.ConvertFrom("24 dB"));
                Assert.Null(f.ConvertFrom(3));
                Assert.Equal("24 But", t.ConvertFrom(6));
                Assert.Equal("NTM-52", t.ConvertFrom("NTM-52"));
                Assert.Null(t.ConvertFrom("96 But"));

                // While GonnaGet is false, the converters go back to mapping label text to enum
                // members, and integers no longer map.
                filter.GonnaGet = false;
                Assert.Equal(FilterStateVariable.FilterIntervalEnum.dB48, f.ConvertFrom("48 dB"));
                Assert.Null(f.ConvertFrom(1));
                Assert.Equal(FilterTypeStateVariable.FilterTypeIntervalEnum.LR24, t.ConvertFrom("24 L-R"));
                Assert.Null(t.ConvertFrom(8));

                // SwitchStrings(false) swaps in a shorter label set of 10 and moves Max with it.
                // Max then converts to the last label of that set. SwitchStrings(true) brings back
                // the 13 labels and Max 12.
                type.SwitchStrings(false);
                Assert.Equal(10, t.GetStandardValues(null).Count);
                type.GonnaGet = true;
                Assert.Equal("NTM-36", t.ConvertFrom(Convert.ToInt32(type.Max)));
                type.SwitchStrings(true);
                Assert.Equal(13, t.GetStandardValues(null).Count);
                Assert.Equal(12, type.Max);
            }
            finally
            {
                // GonnaGet is reset here because it is shared across variables and would otherwise
                // carry into other tests.
                filter.GonnaGet = false;
            }
        }

        static XmlTextReader Reader(string xml)
        {
            XmlTextReader reader = new XmlTextReader(new StringReader(xml));
            // ImportFromXml is handed a reader already sitting on the root SV element.
            reader.MoveToContent();
            return reader;
        }

        [Fact]
        public void ImportFromXmlReadsRangeFlagsGroupAndValueStrings()
        {
            StorageObject obj = new StorageObject();
            SoundwebStateVariable sv = new SoundwebStateVariable(obj, 1, 105);
            // The import reads attributes for name, range, value, default, read-only and group.
            // Each ValueString child becomes a label, in document order.
            sv.ImportFromXml(Reader("<SV Name=\"Input\" Min=\"0\" Max=\"-1\" Value=\"3\" Default=\"1\" ReadOnly=\"true\" Group=\"Inputs\">"
                + "<ValueString Value=\"0\" String=\"Low\"/><ValueString Value=\"1\" String=\"High\"/></SV>"));
            Assert.Equal("Input", sv.Name);
            Assert.Equal(0, sv.Min);
            // A Max of -1 in the XML is read as int.MaxValue.
            Assert.Equal(int.MaxValue, sv.Max);
            Assert.Equal(3, sv.Value);
            Assert.Equal(1, sv.DefaultValue);
            // ReadOnly="true" is turned into IsWriteable being false.
            Assert.False(sv.IsWriteable);
            Assert.Equal("Inputs", sv.Group);
            Assert.Equal(new[] { "Low", "High" }, sv.UnitStrings);

            SoundwebStateVariable mute = new SoundwebStateVariable(obj, 2, 111);
            mute.ImportFromXml(Reader("<SV Name=\"Mute\" Min=\"0\" Max=\"1\" Value=\"1\" Default=\"0\" ReadOnly=\"false\" Group=\"\"/>"));
            // With no ValueString children, the labels that come from class id 111 are kept.
            Assert.Equal(new[] { "Unmuted", "Muted" }, mute.UnitStrings);
            Assert.True(mute.IsWriteable);
            Assert.Equal(1, mute.Max);
        }

        [Fact]
        public void ToXmlAndFromXmlRoundTripValueAndLabels()
        {
            StorageObject obj = new StorageObject();
            // ToXml writes inside an open element, so the test wraps it in an Object element to
            // get a well-formed document.
            SoundwebStateVariable source = new SoundwebStateVariable(obj, 1, 128) { Value = 2, UnitStrings = new[] { "Mic", "Line", "CD" } };
            StringWriter text = new StringWriter();
            XmlTextWriter writer = new XmlTextWriter(text);
            writer.WriteStartElement("Object");
            source.ToXml(writer);
            writer.WriteEndElement();
            writer.Close();

            // The copy has the same id and class id on a new object, and gets both its value and
            // its labels from the XML alone.
            SoundwebStateVariable copy = new SoundwebStateVariable(new StorageObject(), 1, 128);
            copy.FromXml(new XmlTextReader(new StringReader(text.ToString())));
            Assert.Equal(2, copy.Value);
            Assert.Equal(new[] { "Mic", "Line", "CD" }, copy.UnitStrings);
        }
    }
}
