// Stand-in for the host program: the storage model of HPRO.SDIG.Storage (objects, nodes, state
// variables). It keeps plain state and raises its events; the device link is not rebuilt.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using HPRO.SDIG.AES70.Synthesis;
using HPRO.SDIG.Networking;

namespace HPRO.SDIG.Storage
{
    public enum eSvValueTypes { Int32, Double, SvType_Integer, SvType_Float }

    public enum eSvControlLaw { None, SvCont }

    public enum eSvUnits { None, Unitless, dB, dBSPL, Hz, Hertz, milliseconds, frequencyFactor, tempertureF }

    public enum eSvChangeType { svcDeleted, ChangedPropertyGrid }

    public enum StateVariableFlags : ushort { Hidden = 0x04 }

    public delegate void SvChangedHandler(object sender, StateVariable sv, eSvChangeType type);

    public delegate void SvAttachHandler(object sender, StateVariable sv, int count);

    public class StringData
    {
        public string Value;
        public string Description;

        public StringData(string value, string description)
        {
            Value = value;
            Description = description;
        }
    }

    public class StateVariableCollection
    {
        private List<StateVariable> _List = new List<StateVariable>();

        public StateVariable this[ushort id]
        {
            get { return _List.Find(sv => sv.ID == id); }
        }

        public IEnumerable<StateVariable> Collection
        {
            get { return _List; }
        }

        internal void Add(StateVariable sv)
        {
            _List.Add(sv);
        }
    }

    public class Object
    {
        public object Parent;
        public string Name;
        public uint Address;
        public IQNetAddress IQAddress;
        public Node Node;
        public StateVariableCollection StateVariables = new StateVariableCollection();

        public virtual void Dispose()
        {
        }

        public void ToXml(XmlTextWriter writer)
        {
            writer.WriteStartElement("Object");
            foreach (StateVariable sv in StateVariables.Collection)
            {
                sv.ToXml(writer);
            }
            writer.WriteEndElement();
        }

        public void FromXml(XmlTextReader reader)
        {
            reader.MoveToContent();
            foreach (StateVariable sv in StateVariables.Collection)
            {
                sv.FromXml(reader);
            }
        }
    }

    public class VirtualDevice : Object
    {
        public byte Index;

        public VirtualDevice(Node node, byte index)
        {
            Parent = Node = node;
            Index = index;
        }
    }

    public class Node
    {
        public ushort Address;
        public string Name;
        public bool Online;
        public Messaging Messaging = new Messaging();
    }

    /// <summary>Records what it was asked to send instead of sending it.</summary>
    public class Messaging
    {
        public class Message
        {
            public SUBSCRIBE_DATA[] Subscriptions;
            public IQNetAddress Subscriber;
            public ushort[] Ids;
            public IQNetAddress Destination;
        }

        public ushort MyNode;
        public List<Message> Subscribed = new List<Message>();
        public List<Message> Unsubscribed = new List<Message>();

        public void SendMultiSvSubscribe(SUBSCRIBE_DATA[] subscriptions, IQNetAddress dest)
        {
            Subscribed.Add(new Message { Subscriptions = subscriptions, Destination = dest });
        }

        public void SendMultiSvUnSubscribe(IQNetAddress subscriber, ushort[] ids, IQNetAddress dest)
        {
            Unsubscribed.Add(new Message { Subscriber = subscriber, Ids = ids, Destination = dest });
        }
    }

    public class StateVariable
    {
        public ushort ID;
        public ushort ClassID;
        public object Parent;
        public string Name;
        public eSvValueTypes DataType;
        public eSvControlLaw ControlLaw;
        public eSvUnits UnitType;
        public string UnitStringFormat;
        public object Min;
        public object Max;
        public object DefaultValue;
        public ushort Flags;
        public bool IsSensor;
        private object _Value;
        private List<object> _Attached = new List<object>();

        public event SvChangedHandler SvChanged;
        public event SvAttachHandler SvAttached;
        public event SvAttachHandler SvDetached;

        public StateVariable(ushort classID, Object parent)
        {
            ClassID = classID;
            Parent = parent;
            parent.StateVariables.Add(this);
        }

        public virtual object Value
        {
            get { return _Value; }
            set { _Value = value is Enum ? Convert.ToInt32(value) : value; }
        }

        public bool IsWriteable
        {
            get { return (Flags & SVFLAGS.ReadOnly) == 0; }
        }

        public bool DeveloperIsReadable
        {
            get { return (Flags & SVFLAGS.VisibleToUser) != 0; }
            set { Flags = (ushort)(value ? Flags | SVFLAGS.VisibleToUser : Flags & ~SVFLAGS.VisibleToUser); }
        }

        public void FireAppNotification(object sender, eSvChangeType type)
        {
            if (SvChanged != null)
                SvChanged(sender, this, type);
        }

        public void Attach(object control)
        {
            _Attached.Add(control);
            if (SvAttached != null)
                SvAttached(control, this, _Attached.Count);
        }

        public void Detach(object control)
        {
            if (_Attached.Remove(control) && SvDetached != null)
                SvDetached(control, this, _Attached.Count);
        }

        public virtual double UnitStringToValueAttributed(string sVal, eSvUnits unit)
        {
            return Convert.ToDouble(sVal, CultureInfo.InvariantCulture);
        }

        public virtual string ValueToUnitStringAttributed(double dVal, eSvUnits unit, string format, bool appendAttribute)
        {
            return dVal.ToString(format, CultureInfo.InvariantCulture);
        }

        public virtual StringData[] GetList()
        {
            return new StringData[0];
        }

        public virtual void ToXml(XmlTextWriter writer)
        {
            writer.WriteStartElement("StateVariable");
            writer.WriteAttributeString("ID", XmlConvert.ToString(ID));
            if (_Value != null)
            {
                writer.WriteAttributeString("Type", _Value.GetType().FullName);
                writer.WriteAttributeString("Value", Convert.ToString(_Value, CultureInfo.InvariantCulture));
            }
            writer.WriteEndElement();
        }

        public virtual void FromXml(XmlTextReader reader)
        {
            while (reader.Read() && !(reader.NodeType == XmlNodeType.Element && reader.Name == "StateVariable"))
            {
            }
            string type = reader.GetAttribute("Type");
            _Value = type == null ? null : Convert.ChangeType(reader.GetAttribute("Value"), Type.GetType(type), CultureInfo.InvariantCulture);
        }
    }
}
