// Stand-in for the host program: the WinForms controls of HPRO.SDIG.Controls and the
// ControlLinkManager that finds the objects the host made by their address.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using HPRO.SDIG.Networking;
using HPRO.SDIG.Storage;

namespace HPRO.SDIG.Controls
{
    public class HProControlForm : Form
    {
    }

    public class HProControl : Control
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawString(Text, Font, Brushes.Black, 0, 0);
            base.OnPaint(e);
        }
    }

    public class HProSVControl : HProControl
    {
        public StateVariableItem[] StateVariableItems;

        /// <summary>Attaches to each item's state variable and shows its value text.</summary>
        public void Attach()
        {
            foreach (StateVariableItem item in StateVariableItems)
            {
                item.SV.Attach(this);
                Text = item.SV.ValueToUnitStringAttributed(Convert.ToDouble(item.SV.Value), item.SV.UnitType, item.SV.UnitStringFormat, true);
            }
        }
    }

    public class HProLabel : HProControl
    {
    }

    public class HProComboBox : HProSVControl
    {
    }

    public class HProSpinner : HProSVControl
    {
    }

    public class HProTextBox : HProSVControl
    {
    }

    public class StateVariableItem
    {
        public HPRO.SDIG.Storage.Object Object;
        public ushort SvId;
        public ushort Index;
        public StateVariable SV;

        public StateVariableItem(HPRO.SDIG.Storage.Object obj, ushort svId, ushort index)
        {
            Object = obj;
            SvId = svId;
            Index = index;
        }
    }

    public static class HProControlHelper
    {
        public static void CopySerializableControl(Control to, HProControl from)
        {
            to.Size = from.Size;
            to.Location = from.Location;
            to.Text = from.Text;
        }
    }

    public class ControlLinkManager
    {
        public static ControlLinkManager Instance = new ControlLinkManager();

        private List<HPRO.SDIG.Storage.Object> _Objects = new List<HPRO.SDIG.Storage.Object>();

        /// <summary>The host registers each object it makes.</summary>
        public void Add(HPRO.SDIG.Storage.Object obj)
        {
            _Objects.Add(obj);
        }

        public HPRO.SDIG.Storage.Object Object(IQNetAddress address)
        {
            return _Objects.FindLast(o => address.Equals(o.IQAddress));
        }
    }
}
