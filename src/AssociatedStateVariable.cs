/*
 * Keeps a reference to one state variable, stored as an IQNet address and an id, and binds it to
 * the live StateVariable looked up through ControlLinkManager. The live object is not serialised,
 * so after loading, AttachStateVariable has to be called to rebind from the stored address and id.
 * When the bound variable reports deletion, the reference clears itself and raises SvDeletedEvent
 * and then the static ConfigurationUpdatedEvent, which all instances share.
 */
using HPRO.SDIG.Controls;
using HPRO.SDIG.Networking;
using HPRO.SDIG.Storage;

namespace RALRAREX.Common
{
    public class AssociatedStateVariable
    {
        public delegate void SvDeletedHandler();
        public event SvDeletedHandler SvDeletedEvent;

        public delegate void ConfigurationUpdatedHandler();
        public static event ConfigurationUpdatedHandler ConfigurationUpdatedEvent;

        private ushort svId;
        private StateVariable stateVariable;

        public HPRO.SDIG.Networking.IQNetAddress IqNetAddress
        {
            get
            {
                return iqNetAddress;
            }

            set
            {
                iqNetAddress = value;
            }
        }
        private IQNetAddress iqNetAddress = new IQNetAddress();

        public ushort SvId
        {
            get
            {
                return svId;
            }

            set
            {
                svId = value;
            }
        }

        /// <summary>
        /// Not serialised; only the address and id persist. The setter moves the change handler
        /// from the old variable to the new one, so each instance listens to at most one variable.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public StateVariable StateVariable
        {
            get
            {
                return stateVariable;
            }
            set
            {
                if (stateVariable != null)
                {
                    stateVariable.SvChanged -= HandleSvChanged;
                }

                stateVariable = value;

                if (stateVariable != null)
                {
                    stateVariable.SvChanged += HandleSvChanged;
                }
            }
        }

        /// <summary>
        /// Stores the new address and id before attaching, because AttachStateVariable reads them.
        /// </summary>
        public void HandleConfigurationChanged(IQNetAddress associatedSvIqNetAddress, ushort associatedSvId)
        {
            IqNetAddress = associatedSvIqNetAddress;
            SvId = associatedSvId;
            AttachStateVariable();
            if (ConfigurationUpdatedEvent != null)
            {
                ConfigurationUpdatedEvent();
            }
        }

        /// <summary>
        /// If there is no manager or no object at the address, the current StateVariable is left
        /// unchanged.
        /// </summary>
        public void AttachStateVariable()
        {
            if (ControlLinkManager.Instance != null)
            {
                HPRO.SDIG.Storage.Object obj = ControlLinkManager.Instance.Object(IqNetAddress);
                if (obj != null)
                {
                    StateVariable = obj.StateVariables[SvId];
                }
            }
        }

        public void DetachStateVariable()
        {
            // Resets the address and id to zero and lets go of the variable, which unhooks its
            // handler.
            iqNetAddress = new IQNetAddress(0, 0, 0);
            svId = 0;
            StateVariable = null;
            if (SvDeletedEvent != null)
            {
                SvDeletedEvent();
            }
            if (ConfigurationUpdatedEvent != null)
            {
                ConfigurationUpdatedEvent();
            }
        }

        /// <summary>
        /// Only deletion is acted on; other change types are ignored.
        /// </summary>
        private void HandleSvChanged(object sender, StateVariable stateVariable, eSvChangeType svChangeType)
        {
            if (svChangeType == eSvChangeType.svcDeleted)
            {
                DetachStateVariable();
            }
        }

		public void FireConfigurationUpdatedEvent()
		{
			if (ConfigurationUpdatedEvent != null)
			{
				ConfigurationUpdatedEvent();
			}
		}
    }
}
