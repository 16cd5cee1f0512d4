/*
 * Checks that an AssociatedStateVariable finds its state variable by object address and SV ID,
 * looking the object up among those registered with ControlLinkManager. When that variable reports
 * deletion, the AssociatedStateVariable lets go of it and clears its ID.
 * HandleConfigurationChanged then binds it again, but only to an address that was registered.
 * Deletion raises the instance SvDeletedEvent once and the static ConfigurationUpdatedEvent, and a
 * successful rebind raises the static event again.
 */
using HPRO.SDIG.Controls;
using HPRO.SDIG.Networking;
using HPRO.SDIG.Storage;
using RALRAREX.Common;
using Xunit;

namespace RALRAREX.Common.Tests
{
    public class AssociatedStateVariableTests
    {
        [Fact]
        public void BindsByAddressReleasesOnDeleteAndRebinds()
        {
            VirtualDevice vd = Host.Device();
            TestObject first = new TestObject(vd, 0x100);
            TestObject second = new TestObject(vd, 0x200);
            GainStateVariable gain = new GainStateVariable(first, 1, 106);
            GainStateVariable other = new GainStateVariable(second, 4, 106);
            ControlLinkManager.Instance.Add(first);
            ControlLinkManager.Instance.Add(second);

            AssociatedStateVariable asv = new AssociatedStateVariable { IqNetAddress = first.IQAddress, SvId = 1 };
            asv.AttachStateVariable();
            Assert.Same(gain, asv.StateVariable);

            int deleted = 0, updated = 0;
            asv.SvDeletedEvent += () => deleted++;
            AssociatedStateVariable.ConfigurationUpdatedHandler onUpdate = () => updated++;
            // The event is static, so the handler is removed in finally to keep this count from
            // leaking into other tests.
            AssociatedStateVariable.ConfigurationUpdatedEvent += onUpdate;
            try
            {
                gain.FireAppNotification(this, eSvChangeType.svcDeleted);
                Assert.Null(asv.StateVariable);
                Assert.Equal(0, asv.SvId);
                Assert.Equal(1, deleted);
                Assert.Equal(1, updated);
                // Once released, a repeat deletion notice from the old variable raises nothing.
                gain.FireAppNotification(this, eSvChangeType.svcDeleted);
                Assert.Equal(1, deleted);

                asv.HandleConfigurationChanged(second.IQAddress, 4);
                Assert.Same(other, asv.StateVariable);
                Assert.Equal(2, updated);
                // An address that no object was registered under leaves the current binding as it
                // was.
                asv.HandleConfigurationChanged(new IQNetAddress(9, 9, 9), 4);
                Assert.Same(other, asv.StateVariable);
            }
            finally
            {
                AssociatedStateVariable.ConfigurationUpdatedEvent -= onUpdate;
            }
            asv.HandleConfigurationChanged(first.IQAddress, 1);
            Assert.Same(gain, asv.StateVariable);
            asv.FireConfigurationUpdatedEvent();
        }
    }
}
