// Stand-in for the host program: the network address and subscription record of HPRO.SDIG.Networking.
namespace HPRO.SDIG.Networking
{
    public class IQNetAddress
    {
        public ushort Node;
        public byte VirtualDevice;
        public uint Object;

        public IQNetAddress()
        {
        }

        public IQNetAddress(ushort node, byte virtualDevice, uint obj)
        {
            Node = node;
            VirtualDevice = virtualDevice;
            Object = obj;
        }

        public override bool Equals(object other)
        {
            IQNetAddress a = other as IQNetAddress;
            return a != null && a.Node == Node && a.VirtualDevice == VirtualDevice && a.Object == Object;
        }

        public override int GetHashCode()
        {
            return (int)(Node ^ (VirtualDevice << 16) ^ Object);
        }
    }

    public class SUBSCRIBE_DATA
    {
        public IQNetAddress SubscriberAddr;
        public ushort SubscriberID;
        public ushort SubscribeeID;
        public ushort Rate;
    }
}
