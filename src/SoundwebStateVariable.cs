/*
 * Extends the storage layer's state variable with value labels, a group name, XML import and
 * persistence, and network subscriptions for sensor variables. The constructor sets Int32 defaults
 * and picks labels or units from the class ID. The two unit-string methods translate through those
 * labels when present and fall back to the AES format helpers when not. Attach and detach events
 * drive subscribe and unsubscribe messages, tracked by StateVariableSubscribed, and ToXml and
 * FromXml wrap the base serialisation with the label list, while ImportFromXml reads a separate SV
 * element format.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;

using HPRO.SDIG.AES70.Synthesis;
using HPRO.SDIG.Networking;
using HPRO.SDIG.Storage;

namespace RALRAREX.Common
{
    public class SoundwebStateVariable : StateVariable
    {
        private string[] unitStrings;
        /// <summary>
        /// Static, so GonnaGet reads and writes one flag shared by every instance, not a
        /// per-variable setting.
        /// </summary>
        private static bool _GonnaGet = false;
        
		private bool remove = false;
		private bool stateVariableSubscribed = false;
        protected string _Group;

        [Browsable(false)]
		public bool GonnaGet
		{
			get 
			{
				return _GonnaGet;
			}
			set 
			{
				_GonnaGet = value;
			}
		}

		[Browsable(false)]
		public bool Remove
		{
			get 
			{
				return remove;
			}
			set 
			{
                remove = value;
			}
		}

		[Browsable(false)]
        public bool StateVariableSubscribed
		{
			get 
			{
                return stateVariableSubscribed;
			}
			set 
			{
                stateVariableSubscribed = value;
			}
		}

		[Browsable(false)]
        public string[] UnitStrings
		{
			get 
			{
				return unitStrings;
			}
			set 
			{
				unitStrings = value;
			}
		}
		
		[Browsable(false)]
		public string Group
		{
			get 
			{
				return _Group;
			}
			set 
			{
				_Group = value;
			}
		}

		/// <summary>
		/// Subclass constructors run after this one and overwrite some of these settings, such as
		/// range, data type or labels.
		/// </summary>
		public SoundwebStateVariable(HPRO.SDIG.Storage.Object parent, ushort svID, ushort classID) : base(classID, parent)
		{
			DataType = eSvValueTypes.Int32;
			ControlLaw = eSvControlLaw.None;
			ID = svID;
			Min = Int32.MinValue;
			Max = Int32.MaxValue;
			_Group = "";

			// For the two-state classes the labels are indexed by value: 0 gives the first label and
			// 1 the second.
			switch((SVClassID)classID)
			{
				case SVClassID.SVClassMute:
				{
					this.UnitStrings = new string[] {"Unmuted", "Muted"};
				}
					break;
				case SVClassID.SVClassPolarity:
				{
					this.UnitStrings = new string[] {"Normal", "Inverted"};
				}
					break;
				case SVClassID.SVClassSwitch:
				{
					this.UnitStrings = new string[] {"Off", "On"};
				}
					break;				
				case SVClassID.SVClassGate:
				{
					this.UnitStrings = new string[] {"Closed", "Open"};
				}
					break;
				case SVClassID.SVClassYesNo:
				{
					this.UnitStrings = new string[] {"No", "Yes"};
				}
					break;
				case SVClassID.SVClassFrequency:
				{
					this.UnitType = eSvUnits.dB;
				}
					break;
				case SVClassID.SVClassGain:
				case SVClassID.SVClassDecibels:
				case SVClassID.SVClassFixedPointDecibels:
				case SVClassID.SVClassDecibelsOut:
				case SVClassID.SVClassLevel:
				case SVClassID.SVClassNotch:
				case SVClassID.SVClassMatrixGain:
				case SVClassID.SVClassCardInputGain:
				{
					this.UnitType = eSvUnits.dB;
				}
					break;
				case SVClassID.SVClassDelay:
				case SVClassID.SVClassSpeed:
				case SVClassID.SVClassSeconds:
				{
					this.UnitType = eSvUnits.milliseconds;
				}
					break;
				case SVClassID.SVClassCompressorThreshold:
				{
					this.UnitType = eSvUnits.Hertz;
				}
					break;
				case SVClassID.SVClassFilterWidth:
				{
					this.UnitType = eSvUnits.frequencyFactor;
				}
					break;
				case SVClassID.SVClassTemperature:
				{
					this.UnitType = eSvUnits.tempertureF;
				}
					break;
				default:
				{
					this.UnitType = eSvUnits.Unitless;
				}
					break;
			}

			// Attach and detach events on the base class drive the sensor subscription handlers
			// below.
			base.SvAttached += new SvAttachHandler(HandleSvAttached);
			base.SvDetached += new SvAttachHandler(HandleSvDetached);
		}		
		
		//----------------------------------------------------------------
		public bool Online
		{
			get 
			{
				// The parent must be a storage Object with a node; otherwise the as-cast yields
				// null and the next line throws.
				HPRO.SDIG.Storage.Object obj = this.Parent as HPRO.SDIG.Storage.Object;
				return obj.Node.Online;
			}
		}
		//----------------------------------------------------------------
		public virtual void ImportFromXml(XmlTextReader importXmlTextReader)
		{
			ArrayList valueArray = new ArrayList();
			this.Name = importXmlTextReader.GetAttribute("Name");
            // XmlConvert throws on a missing or non-integer attribute, so Min, Max, Value, Default
            // and ReadOnly must all be present and valid.
            this.Min = XmlConvert.ToInt32(importXmlTextReader.GetAttribute("Min"));
            this.Max = XmlConvert.ToInt32(importXmlTextReader.GetAttribute("Max"));
            // A Max of -1 below Min is read as no upper bound: Min 0 and Max -1 become Max
            // 2147483647. Other inverted ranges are kept as read.
            if ((Convert.ToInt32(Max) < Convert.ToInt32(Min)) && (Convert.ToInt32(Max) == -1))
            {
                Max = Int32.MaxValue;
            }
			this.Value = XmlConvert.ToInt32(importXmlTextReader.GetAttribute("Value"));
			this.DefaultValue = XmlConvert.ToInt32(importXmlTextReader.GetAttribute("Default"));
			// Only a true ReadOnly replaces the flags; false leaves them as they were.
			if (XmlConvert.ToBoolean(importXmlTextReader.GetAttribute("ReadOnly")))
			{
				this.Flags = SVFLAGS.ReadOnly | SVFLAGS.VisibleToUser;
			}
			
			this.Group = importXmlTextReader.GetAttribute("Group");
			
			if (!importXmlTextReader.IsEmptyElement)
			{
				while (importXmlTextReader.Read())
				{
					if (importXmlTextReader.NodeType == XmlNodeType.Element)
					{
						// Labels are collected in document order, so the nth ValueString becomes
						// the label for value n; its Value attribute must still parse as a ushort
						// or the read throws.
						if (importXmlTextReader.Name == "ValueString")
						{
                            int val = XmlConvert.ToUInt16(importXmlTextReader.GetAttribute("Value"));
							string str = importXmlTextReader.GetAttribute("String");
                            valueArray.Add(str);
						}
					}
					else if ((importXmlTextReader.NodeType == XmlNodeType.EndElement) && (importXmlTextReader.Name == "SV"))
					{
                        // Stops at the closing SV element so the reader is left at the end of this
                        // variable.
                        break;
					}
				}
                // With no ValueString children, the labels chosen by the constructor are kept.
                if (valueArray.Count > 0)
                {
                    UnitStrings = (string[])valueArray.ToArray(typeof(string));
                }
			}
		}
		//----------------------------------------------------------------
		public virtual Type GetValueType()
		{
			// Null here; subclasses return the CLR type the property grid should show.
			return null;
		}
		//----------------------------------------------------------------
		public void SetVisibility(bool showSV)
		{
			this.DeveloperIsReadable = showSV;
		}

		public override double UnitStringToValueAttributed(string sVal, eSvUnits unit)
		{
			double result = 0;
			if (unitStrings != null)
			{
				for (int i = 0; i < unitStrings.Length; i ++)
				{
					// The match is exact and case-sensitive, and the first hit wins, so with the
					// mute labels "Muted" gives 1. An unknown label gives 0, the same as the first
					// label.
					if (unitStrings[i] == sVal)
					{
						result = i;
						break;
					}
				}
			}
			else
			{
                result = AESFormats.lStringToSV(sVal, (SVClassID)ClassID);
			}
			return result;
		}

		public override string ValueToUnitStringAttributed(double dVal, eSvUnits unit, string Format, bool AppendAttribute)
		{
			string result = "";
			if (unitStrings != null)
			{
				// Values below 0 or past the last label give an empty string; for 2 labels only 0
				// and 1 map.
				if ((dVal >= 0) && (unitStrings.Length - 1 >= dVal))
				{
					// The cast truncates, so 0.5 shows the first label, while 1.5 with two labels
					// fails the range check and gives an empty string.
					result = unitStrings[(int)dVal];
				}
			}
			else
			{
				// The fractional part is dropped before formatting.
				long lVal = (long)dVal;
				// For the real-time clock, values above Int32.MaxValue are lowered by one before
				// formatting.
				if ((ClassID == (int)SVClassID.SVClassRealTimeClock)&& (lVal > Int32.MaxValue))
				{
					lVal -=1;
				}
				AESFormats.vSVToString (this, out result, lVal, !AppendAttribute, 2);
			}
			return result;
		}

		public override StringData[] GetList()
		{
			// For source selectors the list holds one entry per integer from Min to Max inclusive,
			// each labelled through ValueToUnitStringAttributed and using the same text as its
			// description; Min 1 and Max 4 give four entries.
			if (ClassID == (int)SVClassID.SVClassSource)
			{
				int min = Convert.ToInt32(Min);
				int max = Convert.ToInt32(Max);
				StringData[] arr = new StringData[max - min + 1];
				int index = 0;
				for (int i = min; i <= max; i++)
				{
					string val = ValueToUnitStringAttributed(i, UnitType, UnitStringFormat, true);
					string descr = val;
					arr[index++] = 
						new StringData(val, descr);
				}         
				return arr;
			}
			else
			{
				return base.GetList ();
			}	
		}

		private void HandleSvAttached(object sender, StateVariable sv, int count)
		{
			// Only sensor variables subscribe, and the subscribed flag is set even when offline
			// and no message went out.
			if (this.IsSensor)
			{
				if (this.Online)
				{
					this.SendMultiSvSubscribeMessage ();
				}
				this.StateVariableSubscribed = true;
			}
		}

        public void SendMultiSvSubscribeMessage()
        {
            SUBSCRIBE_DATA[] svSub = new SUBSCRIBE_DATA[1];
            SUBSCRIBE_DATA sub = new SUBSCRIBE_DATA();
            HPRO.SDIG.Storage.Object obj = (HPRO.SDIG.Storage.Object)this.Parent;
            VirtualDevice vd;

            // The owning virtual device is the parent itself, its parent or its grandparent, tried
            // in that order; that device's own parent must be a Node.
            if(obj is VirtualDevice) { vd = (VirtualDevice)obj; }
			else if(obj.Parent is VirtualDevice) { vd = (VirtualDevice)obj.Parent; }
			else { vd = (VirtualDevice)((HPRO.SDIG.Storage.Object)obj.Parent).Parent; }
            
			Node node = (Node)vd.Parent;

            // The subscriber is this machine's node and the destination is the device's node, both
            // at the same virtual device index and object address; the variable subscribes to its
            // own ID on the device.
            sub.SubscriberAddr = new IQNetAddress(node.Messaging.MyNode, vd.Index, obj.Address);
            sub.SubscriberID = this.ID;
            sub.SubscribeeID = this.ID;
            sub.Rate = 100;

            svSub[0] = sub;
            
            IQNetAddress IqDest = new IQNetAddress(node.Address, vd.Index, obj.Address);
            node.Messaging.SendMultiSvSubscribe(svSub, IqDest);
        }

		void HandleSvDetached(object sender, StateVariable sv, int count)
		{
			// Unsubscribes only when the count passed is zero, the variable is a sensor and a
			// subscription was recorded; the flag clears even when offline.
			if ((count == 0) && (this.IsSensor) && (this.StateVariableSubscribed))
			{
				if (this.Online)
				{
					this.SendMultiSvUnsubscribeMessage ();
				}
				this.StateVariableSubscribed = false;
			}
		}

        public void SendMultiSvUnsubscribeMessage()
        {
            // Both slots carry this variable's ID, matching the subscriber and subscribee IDs of
            // the subscribe message.
            ushort[] svUnSub = new ushort[2];

            HPRO.SDIG.Storage.Object obj = (HPRO.SDIG.Storage.Object)this.Parent;
            VirtualDevice vd;

            if (obj is VirtualDevice) { vd = (VirtualDevice)obj; }
			else if (obj.Parent is VirtualDevice) { vd = (VirtualDevice)obj.Parent; }
			else { vd = (VirtualDevice)((HPRO.SDIG.Storage.Object)obj.Parent).Parent; }
            Node node = (Node)vd.Parent;

            svUnSub[0] = this.ID;
            svUnSub[1] = this.ID;

            IQNetAddress myDest = new IQNetAddress(node.Messaging.MyNode, vd.Index, obj.Address);
            IQNetAddress IqDest = new IQNetAddress(node.Address, vd.Index, obj.Address);

            node.Messaging.SendMultiSvUnSubscribe(myDest, svUnSub, IqDest);
        }

		public override void ToXml(XmlTextWriter xmlTextWriter)
		{
			base.ToXml (xmlTextWriter);
            // Labels follow the base XML in a wrapper element; with no labels the wrapper is
            // written empty and FromXml then leaves the labels unchanged.
            xmlTextWriter.WriteStartElement("SoundwebStateVariableValues");
            if (UnitStrings != null)
			{
				foreach (string str in UnitStrings)
				{
					xmlTextWriter.WriteElementString("ValueString", str);
				}
			}
			xmlTextWriter.WriteEndElement();
		}

		public override void FromXml(XmlTextReader xmlTextReader)
		{
			ArrayList strValueArray = new ArrayList();
			base.FromXml (xmlTextReader);
			// Advances one node past where base.FromXml left the reader, which is expected to be
			// the label wrapper element.
			xmlTextReader.Read ();
			if (!xmlTextReader.IsEmptyElement)
			{
				while (xmlTextReader.Read())
				{
					if (xmlTextReader.NodeType == XmlNodeType.Element)
					{
						if (xmlTextReader.Name == "ValueString")
						{
							strValueArray.Add(xmlTextReader.ReadString());
						}
					}
					else if ((xmlTextReader.NodeType == XmlNodeType.EndElement) && (xmlTextReader.Name == "SoundwebStateVariableValues"))
					{
						// Labels are replaced only on reaching the wrapper's end element, in
						// document order.
						UnitStrings = (string[])strValueArray.ToArray(typeof(string));
						break;
					}
				}
			}
		}

		[Browsable(false)]
		public override object Value
		{
			get { return base.Value;}
			set 
			{
                // For this class the stored value is mirrored within the range: with Min 0 and Max
                // 100, an incoming 30 stores 70. The result is a boxed long.
                if (ClassID == (int)SVClassID.SVClassCM1FreeCycles)
                {
                    // Flip value
                    object newVal = Convert.ToInt64(Min) + (Convert.ToInt64(Max) - Convert.ToInt64(value));
                    base.Value = newVal;
                }
                else
                {
                    base.Value = value;
                }
            }
		}
	}
}
