// Stand-in for the host program: the state variable flag bits of HPRO.SDIG.AES70.Synthesis.
namespace HPRO.SDIG.AES70.Synthesis
{
    public class SVFLAGS
    {
        public const ushort None = 0x00;
        public const ushort ReadOnly = 0x01;
        public const ushort VisibleToUser = 0x02;
    }
}
