using System;
using HPRO.SDIG.Controls;
using HPRO.SDIG.Storage;
using RALRAREX.Common;
using Xunit;

// The host's singletons (grid, desktop, undo list) are shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RALRAREX.Common.Tests
{
    /// <summary>A device object as a plug-in hands it to the host.</summary>
    [SoundwebObject(Name = "Test Gain", ClassID = 81, Group = "Gains")]
    public class TestObject : SoundwebProcessingObject
    {
        public Func<HProControlForm> MakeForm = () => new HProControlForm();
        public int FormsMade;
        public int Attaches;

        public TestObject(VirtualDevice vd, uint address) : base(81, address, vd)
        {
        }

        public override void AttachSVs(bool addEventHandlers)
        {
            Attaches++;
            base.AttachSVs(addEventHandlers);
        }

        protected override HProControlForm CreateForm()
        {
            FormsMade++;
            return MakeForm();
        }
    }

    public static class Host
    {
        /// <summary>An online node 7 ("Stage") seen from node 1, with virtual device 3.</summary>
        public static VirtualDevice Device(bool online = true)
        {
            Node node = new Node { Address = 7, Name = "Stage", Online = online };
            node.Messaging.MyNode = 1;
            return new VirtualDevice(node, 3);
        }
    }
}
