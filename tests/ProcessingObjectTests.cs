/*
 * Exercises the processing-object side of the library: sensor subscriptions as recorded by the
 * node's Messaging, property-grid reads and writes through converters, and panels built on
 * double-click and handed to the desktop's ShowPanel delegate. It also covers control binding,
 * titles and channel copies on a DefaultControlPanel, and reading the object tag. Host.Device
 * supplies node 7 seen from node 1 with virtual device 3, which is where every expected address
 * comes from.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using HPRO.SDIG.Controls;
using HPRO.SDIG.HProApp;
using HPRO.SDIG.Networking;
using HPRO.SDIG.Storage;
using RALRAREX.Common;
using Schematic;
using Xunit;
using StorageObject = HPRO.SDIG.Storage.Object;

namespace RALRAREX.Common.Tests
{
    public class ProcessingObjectTests
    {
        /// <summary>
        /// Counts Refresh calls so a test can see that the grid was refreshed after a property
        /// write.
        /// </summary>
        public class CountingGrid : HProPropertyGrid
        {
            public int Refreshes;
            public override void Refresh()
            {
                Refreshes++;
                base.Refresh();
            }
        }

        /// <summary>
        /// Opens the panel's protected members to the tests; width becomes channelWidth, the step a
        /// channel copy moves by.
        /// </summary>
        public class TestPanel : DefaultControlPanel
        {
            public TestPanel(StorageObject obj, int width) : base(obj) { channelWidth = width; }
            public void Bind(HProSVControl control, ushort index) { AttachStateVariable(control, index); }
            public void Bind(HProSVControl control, StorageObject obj, StateVariable sv) { AttachStateVariable(control, obj, sv); }
            public void Title() { SetFormText(); }
            public void Copy(string name, ushort svId, int channel) { CopySvControl(name, svId, channel); }
            public string Clean(string text) { RemoveBadChars(ref text); return text; }
        }

        [Fact]
        public void SensorSubscribesOnAttachAndUnsubscribesOnLastDetach()
        {
            VirtualDevice vd = Host.Device();
            TestObject obj = new TestObject(vd, 0x100);
            MeterStateVariable meter = new MeterStateVariable(obj, 5, 105) { IsSensor = true };
            Messaging messaging = vd.Node.Messaging;

            // The first attach of a sensor sends one subscription: the subscriber is this node 1
            // with the device's index 3 and the object's address, and the destination is node 7.
            // Both IDs are the variable's ID 5, and the rate is 100.
            meter.Attach("first control");
            Messaging.Message sent = Assert.Single(messaging.Subscribed);
            SUBSCRIBE_DATA sub = Assert.Single(sent.Subscriptions);
            Assert.Equal(new IQNetAddress(1, 3, 0x100), sub.SubscriberAddr);
            Assert.Equal(5, sub.SubscriberID);
            Assert.Equal(5, sub.SubscribeeID);
            Assert.Equal(100, sub.Rate);
            Assert.Equal(new IQNetAddress(7, 3, 0x100), sent.Destination);

            // With two controls attached, the first detach sends nothing; only the last detach
            // sends the unsubscribe, carrying ID 5 twice and the same two addresses.
            meter.Attach("second control");
            meter.Detach("first control");
            Assert.Empty(messaging.Unsubscribed);
            meter.Detach("second control");
            sent = Assert.Single(messaging.Unsubscribed);
            Assert.Equal(new ushort[] { 5, 5 }, sent.Ids);
            Assert.Equal(new IQNetAddress(1, 3, 0x100), sent.Subscriber);
            Assert.Equal(new IQNetAddress(7, 3, 0x100), sent.Destination);
        }

        [Fact]
        public void OfflineNodesAndPlainValuesSendNothingAndNestedObjectsFindTheirDevice()
        {
            // With the node offline, neither attach nor detach of either variable sends anything.
            VirtualDevice vd = Host.Device(false);
            TestObject obj = new TestObject(vd, 0x100);
            MeterStateVariable meter = new MeterStateVariable(obj, 5, 105) { IsSensor = true };
            MeterStateVariable plain = new MeterStateVariable(obj, 6, 105);
            meter.Attach(this);
            plain.Attach(this);
            meter.Detach(this);
            plain.Detach(this);
            Assert.Empty(vd.Node.Messaging.Subscribed);
            Assert.Empty(vd.Node.Messaging.Unsubscribed);

            vd.Node.Online = true;
            // The band is given only a parent, a node and address 0x101, yet the destination comes
            // out as node 7, device 3, object 0x101, so the virtual device is reached through its
            // parent.
            StorageObject band = new StorageObject { Parent = obj, Node = vd.Node, Address = 0x101 };
            new MeterStateVariable(band, 7, 105) { IsSensor = true }.Attach(this);
            Assert.Equal(new IQNetAddress(7, 3, 0x101), Assert.Single(vd.Node.Messaging.Subscribed).Destination);
        }

        [Fact]
        public void PropertyGridReadsAndWritesThroughConverters()
        {
            CountingGrid grid = new CountingGrid();
            // SelectObject hands its properties to the static HProApplication.PropertyGrid, so the
            // counting grid is installed first.
            HProApplication.PropertyGrid = grid;
            TestObject obj = new TestObject(Host.Device(), 0x300);
            ControlLinkManager.Instance.Add(obj);
            MuteStateVariable mute = new MuteStateVariable(obj, 1, 111);
            FilterTypeStateVariable type = new FilterTypeStateVariable(obj, 2, 123);
            obj.AddProperty(new SoundwebProcessingObjectProperty("Input", "Mutes the input", "Mute", mute, obj) { Converter = new MuteStateVariable.IntervalConverter(mute) });
            obj.AddProperty(new SoundwebProcessingObjectProperty("Input", "Filter type", "Type", type, obj) { Converter = new FilterTypeStateVariable.IntervalConverter(type) });
            obj.AttachSVs(true);
            obj.SelectObject();

            SoundwebProcessingObjectsPropertiesCollection shown = Assert.IsType<SoundwebProcessingObjectsPropertiesCollection>(grid.SelectedObject);
            PropertyDescriptorCollection descriptors = shown.GetProperties(null);
            PropertyDescriptor muteDescriptor = descriptors["Mute"];
            Assert.Equal("Muted", muteDescriptor.GetValue(shown));
            Assert.Equal(typeof(string), muteDescriptor.PropertyType);
            Assert.Equal("Input", muteDescriptor.Category);

            List<eSvChangeType> changes = new List<eSvChangeType>();
            mute.SvChanged += (sender, sv, change) => changes.Add(change);
            int attaches = obj.Attaches, refreshes = grid.Refreshes;
            // One write through the descriptor converts "Unmuted" to 0, raises a single
            // ChangedPropertyGrid change, attaches the object's variables once more and refreshes
            // the grid once.
            muteDescriptor.SetValue(shown, "Unmuted");
            Assert.Equal(0, mute.Value);
            Assert.Equal(eSvChangeType.ChangedPropertyGrid, Assert.Single(changes));
            Assert.Equal(attaches + 1, obj.Attaches);
            Assert.Equal(refreshes + 1, grid.Refreshes);
            // The filter converter maps the text "24 L-R" to 8 and reads 8 back as the same text.
            descriptors["Type"].SetValue(shown, "24 L-R");
            Assert.Equal(8, type.Value);
            Assert.Equal("24 L-R", descriptors["Type"].GetValue(shown));

            // The ReadOnly bit alone makes the descriptor read-only.
            mute.Flags = HPRO.SDIG.AES70.Synthesis.SVFLAGS.ReadOnly;
            Assert.True(muteDescriptor.IsReadOnly);

            // Removal goes by name and category; a descriptor handed out earlier then reads null,
            // and the remaining Type property is at index 0.
            obj.RemoveProperty("Mute", "Input");
            Assert.Null(muteDescriptor.GetValue(shown));
            SoundwebProcessingObjectProperty typeProperty = obj[0];
            // Dispose empties the collection the grid holds and leaves the remaining property with
            // no state variable.
            obj.Dispose();
            Assert.Empty(shown);
            Assert.Null(typeProperty.StateVariable);
        }

        [Fact]
        public void DoubleClickShowsOnePanelUntilItClosesAndEditGivesNullWithoutOne()
        {
            TestObject obj = new TestObject(Host.Device(), 0x100);
            List<FormProxy> shown = new List<FormProxy>();
            DeskTopCollection.Instance["ControlDisplayMode"] = FormTypes.HProEdit;
            DeskTopCollection.Instance["ShowPanel"] = new DisplayPanel(p => { shown.Add(p); p.Form.Show(); });

            // A second double-click while the panel is open builds no new form and passes the same
            // one to ShowPanel; the proxy's Id names the object by its address 0x100.
            obj.DoubleClicked();
            obj.DoubleClicked();
            Assert.Equal(1, obj.FormsMade);
            Assert.Same(shown[0].Form, shown[1].Form);
            Assert.Equal(0x100u, shown[0].Id.Object);
            // Closing the panel lets the next double-click build a fresh one.
            shown[0].Form.Close();
            obj.DoubleClicked();
            Assert.Equal(2, obj.FormsMade);
            Assert.NotSame(shown[0].Form, shown[2].Form);
            shown[2].Form.Close();

            // When CreateForm gives null, Edit gives null instead of a proxy.
            obj.MakeForm = () => null;
            Assert.Null(obj.Edit(FormTypes.HProEdit));
        }

        [Fact]
        public void PanelBindsControlsHidesHiddenValuesTitlesAndCopiesChannels()
        {
            TestObject obj = new TestObject(Host.Device(), 0x100) { Name = "Gain 1" };
            GainStateVariable gain = new GainStateVariable(obj, 0, 106);
            // Hidden is 0x04 in StateVariableFlags; a control bound to this variable ends up
            // hidden.
            MuteStateVariable mute = new MuteStateVariable(obj, 1, 111) { Flags = (ushort)StateVariableFlags.Hidden };
            GainStateVariable gain2 = new GainStateVariable(obj, 2, 106) { Value = 25000 };
            TestPanel panel = new TestPanel(obj, 120);
            HProSpinner fader = new HProSpinner { Name = "Channel1Gain", Location = new Point(10, 20), Size = new Size(40, 100) };
            HProTextBox muteBox = new HProTextBox();
            panel.Controls.Add(fader);
            panel.Controls.Add(muteBox);
            panel.Show();

            // Binding by a number looks the variable up by ID in the panel's object; value 0 reads
            // "0.00 dB", and 25000 below reads "2.50 dB".
            panel.Bind(fader, 0);
            Assert.Same(gain, fader.StateVariableItems[0].SV);
            Assert.Equal("0.00 dB", fader.Text);
            Assert.True(fader.Visible);
            panel.Bind(muteBox, obj, mute);
            Assert.Same(mute, muteBox.StateVariableItems[0].SV);
            Assert.Equal("Muted", muteBox.Text);
            Assert.False(muteBox.Visible);
            // This variable belongs to an unrelated object with no node or parent; the test only
            // requires that binding it does not throw.
            panel.Bind(new HProTextBox(), obj, new GainStateVariable(new StorageObject(), 9, 106));

            // The title joins node address, node name and object name with " - "; the band panel
            // below adds its own name after its parent's title.
            panel.Title();
            Assert.Equal("7 - Stage - Gain 1", panel.Text);
            // Copying channel 1's control to channel 3 turns the 1 in the name into 3 and moves x
            // by (3 - 1) × 120, from 10 to 250, while y stays 20. The copy binds to the variable
            // with ID 2, whose value is 25000.
            panel.Copy("Channel1Gain", 2, 3);
            HProSpinner copy = Assert.IsType<HProSpinner>(panel.Controls["Channel3Gain"]);
            Assert.Equal(new Point(250, 20), copy.Location);
            Assert.Same(gain2, copy.StateVariableItems[0].SV);
            Assert.Equal("2.50 dB", copy.Text);
            // Spaces, parentheses and the slash are stripped.
            Assert.Equal("Out12", panel.Clean("Out (1/2)"));
            panel.Close();

            TestPanel bandPanel = new TestPanel(new StorageObject { Parent = obj, Name = "Band 1" }, 0);
            bandPanel.Title();
            Assert.Equal("7 - Stage - Gain 1 - Band 1", bandPanel.Text);
        }

        [Fact]
        public void ObjectTagIsReadByReflection()
        {
            // Its ClassID 81 is the same class ID TestObject passes to its base constructor.
            SoundwebObjectAttribute tag = (SoundwebObjectAttribute)Attribute.GetCustomAttribute(typeof(TestObject), typeof(SoundwebObjectAttribute));
            Assert.Equal("Test Gain", tag.Name);
            Assert.Equal(81, tag.ClassID);
            Assert.Equal("Gains", tag.Group);
        }
    }
}
