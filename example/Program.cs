// Starts the library the way the host program does when it loads a device plug-in: it sets up
// the host (on the stand-in in stubs/), takes one small device object as a plug-in hands it in,
// selects it into the property grid and opens its panel.
using System;
using System.Drawing;
using System.Windows.Forms;
using HPRO.SDIG.Controls;
using HPRO.SDIG.HProApp;
using HPRO.SDIG.Storage;
using RALRAREX.Common;
using Schematic;

namespace Example
{
    /// <summary>The plug-in's device object: a channel strip with four state variables.</summary>
    [SoundwebObject(Name = "Channel Strip", ClassID = 81, Group = "Example")]
    public class ChannelStrip : SoundwebProcessingObject
    {
        /// <summary>
        /// The second constructor argument below is each variable's ID, the number that index-based
        /// binding and channel copies look a variable up by; all four are bound on the panel.
        /// </summary>
        public readonly GainStateVariable Gain;
        public readonly MuteStateVariable Mute;
        public readonly FilterTypeStateVariable FilterType;
        public readonly DelayStateVariable Delay;

        /// <summary>
        /// The 81 given to the base matches ClassID in the SoundwebObject tag; the address becomes
        /// the object part of its network address, 0x100 under node 1 and virtual device 3 here.
        /// </summary>
        public ChannelStrip(VirtualDevice vd, uint address) : base(81, address, vd)
        {
            // Name must be set before the panel calls SetFormText, which puts it last in the
            // title, giving "1 - Example node - Channel Strip".
            Name = "Channel Strip";
            Gain = new GainStateVariable(this, 0, 106);
            Mute = new MuteStateVariable(this, 1, 111);
            FilterType = new FilterTypeStateVariable(this, 2, 123);
            Delay = new DelayStateVariable(this, 3, 117);
            // Only Mute and FilterType get grid properties. Each converter turns the stored number
            // into text and back, so the grid shows "Muted" and a write of "Unmuted" stores 0.
            // Gain and Delay are reachable only on the panel.
            AddProperty(new SoundwebProcessingObjectProperty("Channel", "Mutes the channel", "Mute", Mute, this) { Converter = new MuteStateVariable.IntervalConverter(Mute) });
            AddProperty(new SoundwebProcessingObjectProperty("Channel", "High-pass filter type", "Filter", FilterType, this) { Converter = new FilterTypeStateVariable.IntervalConverter(FilterType) });
        }

        /// <summary>
        /// DoubleClicked calls this only when no panel for the strip is open; while one is open the
        /// same form goes to ShowPanel again, and a new one is built once it closes.
        /// </summary>
        protected override HProControlForm CreateForm()
        {
            return new ChannelStripPanel(this);
        }
    }

    /// <summary>The plug-in's panel: bound controls, placed by the layout manager once shown.</summary>
    public class ChannelStripPanel : DefaultControlPanel
    {
        public ChannelStripPanel(ChannelStrip strip) : base(strip)
        {
            // Each label comes just before the control it names; with the tie flag set below, the
            // layout moves a label into the next column together with that control rather than
            // leaving it alone at a column's foot.
            Control[] controls =
            {
                new HProLabel { Text = "Gain", Size = new Size(80, 20) },
                Bound(new HProSpinner(), strip.Gain),
                new HProLabel { Text = "Mute", Size = new Size(80, 20) },
                Bound(new HProTextBox(), strip.Mute),
                new HProLabel { Text = "Filter", Size = new Size(80, 20) },
                Bound(new HProComboBox(), strip.FilterType),
                new HProLabel { Text = "Delay", Size = new Size(80, 20) },
                Bound(new HProTextBox(), strip.Delay),
            };
            // TabIndex follows the array order, the same numbering LayoutTests gives its controls
            // before laying them out.
            for (int i = 0; i < controls.Length; i++)
                controls[i].TabIndex = i;
            Controls.AddRange(controls);
            SetFormText();
            // Layout waits for Shown because controls only count as visible once their form is
            // shown; before that, every child's Visible reads false.
            Shown += delegate
            {
                LayoutManager layout = new LayoutManager(this);
                // Columns with spacing 5 put the first control at (5, 5) and each next one 5
                // pixels below the previous; true is the tie flag.
                layout.SetMainWindowRules(eControlOrder.Columns, eControlPlacement.Skewed, 5, true);
                layout.MaxWindowSize = new Point(400, 300);
                layout.AdjustWindow();
            };
        }

        /// <summary>
        /// Sizes the control, then attaches it to sv of the panel's object; attaching sets its text
        /// from the current value and hides it if the variable carries the Hidden flag.
        /// </summary>
        private HProSVControl Bound(HProSVControl control, StateVariable sv)
        {
            control.Size = new Size(80, 24);
            AttachStateVariable(control, theObject, sv);
            return control;
        }
    }

    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            // Node address 1 and virtual device index 3 become the first two parts of the address
            // of every object under vd.
            Node node = new Node { Address = 1, Name = "Example node", Online = true };
            VirtualDevice vd = new VirtualDevice(node, 3);

            Form main = new Form { Text = "Example host", Size = new Size(360, 420) };
            HProPropertyGrid grid = new HProPropertyGrid { Dock = DockStyle.Fill };
            main.Controls.Add(grid);
            // SelectObject puts its properties into this static grid, so the grid has to be set
            // before the strip is selected.
            HProApplication.PropertyGrid = grid;
            // DoubleClicked hands the panel to the ShowPanel delegate in a FormProxy; both desktop
            // entries are set before the Shown handler below calls it, in the same order the tests
            // use.
            DeskTopCollection.Instance["ControlDisplayMode"] = FormTypes.HProEdit;
            DeskTopCollection.Instance["ShowPanel"] = new DisplayPanel(proxy =>
            {
                proxy.Form.StartPosition = FormStartPosition.Manual;
                // The panel opens against the main window's right edge and is owned by it, so it
                // stays above the main window.
                proxy.Form.Location = new Point(main.Right, main.Top);
                proxy.Form.Show(main);
            });

            ChannelStrip strip = new ChannelStrip(vd, 0x100);
            // Registering lets lookups by address through ControlLinkManager find the strip, the
            // way AssociatedStateVariable binds to a variable.
            ControlLinkManager.Instance.Add(strip);
            // Attaches the strip's state variables with event handlers before the strip is
            // selected, the order the property-grid test also follows.
            strip.AttachSVs(true);
            // Selection and the panel wait until main is shown, because the panel is placed from
            // main's bounds and shown with main as its owner.
            main.Shown += delegate
            {
                strip.SelectObject();
                strip.DoubleClicked();
            };
            Application.Run(main);
        }
    }
}
