// Stand-in for the host program: the schematic objects, panel forms and desktop of Schematic.
using System.Collections.Generic;
using System.Windows.Forms;
using HPRO.SDIG.Networking;
using HPRO.SDIG.Storage;

namespace Schematic
{
    public enum FormTypes { HProEdit }

    public delegate void DisplayPanel(FormProxy form);

    public class FormId
    {
        public ushort Node;
        public byte VirtualDevice;
        public uint Object;

        public FormId(ushort node, byte virtualDevice, uint obj)
        {
            Node = node;
            VirtualDevice = virtualDevice;
            Object = obj;
        }
    }

    public class FormsAvailable
    {
        public int Count;

        public FormsAvailable(int count)
        {
            Count = count;
        }
    }

    public class FormProxy
    {
        public Form Form;
        public FormId Id;
        public FormsAvailable Available;
        public FormTypes Type;

        public FormProxy(Form form, FormId id, FormsAvailable available, FormTypes type)
        {
            Form = form;
            Id = id;
            Available = available;
            Type = type;
        }
    }

    public class DeskTopCollection
    {
        public static DeskTopCollection Instance = new DeskTopCollection();

        private Dictionary<string, object> _Items = new Dictionary<string, object>();

        public object this[string name]
        {
            get { return _Items[name]; }
            set { _Items[name] = value; }
        }
    }

    public class SchematicObject : HPRO.SDIG.Storage.Object
    {
        public VirtualDevice VirtualDevice;

        public SchematicObject(ushort classId, uint address, VirtualDevice vd)
        {
            Parent = VirtualDevice = vd;
            Node = vd.Node;
            Address = address;
            IQAddress = new IQNetAddress(vd.Node.Address, vd.Index, address);
        }

        public SchematicObject(SchematicObject obj)
        {
            Parent = obj.Parent;
            VirtualDevice = obj.VirtualDevice;
            Node = obj.Node;
            Name = obj.Name;
            Address = obj.Address;
            IQAddress = obj.IQAddress;
        }

        public virtual FormProxy Edit(FormTypes formType)
        {
            return null;
        }

        public virtual void DoubleClicked()
        {
        }

        public virtual void SelectObject()
        {
        }
    }
}
