/*
 * Binds one property-grid entry to a state variable, found by IQ address and SV ID, with an
 * optional type converter between the stored value and what the grid shows. State-variable members
 * reach the variable through that association, and AttachSV and DetachSV pass through to it.
 * Writing Value pushes the converted value to the variable and raises an application notification.
 * When the variable belongs to a processing object, the write also re-attaches the owner's
 * variables and refreshes the grid.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using HPRO.SDIG.Storage;
using HPRO.SDIG.AES70.Synthesis;
using Schematic;

namespace RALRAREX.Common
{
	public class SoundwebProcessingObjectProperty
	{
		private string _Category = string.Empty;
		private string _Description = string.Empty;
		private string _DisplayName = string.Empty;
		private AssociatedStateVariable _AStateVariable;
		private TypeConverter _Converter;
		private SoundwebProcessingObject _ParentProcessingObject;

		public SoundwebProcessingObjectProperty(string category, string description, 
											    string displayName, StateVariable sv, SoundwebProcessingObject parentPO)
		{
			this._Category = category;
			this._Description = description;
			this._DisplayName = displayName;

			this._ParentProcessingObject = parentPO;

			this._AStateVariable = new AssociatedStateVariable ();
			// Only the address and ID are kept, not the variable itself; the variable's parent
			// must be a storage Object or this cast throws.
			this._AStateVariable.IqNetAddress = ((HPRO.SDIG.Storage.Object)sv.Parent).IQAddress;
			this._AStateVariable.SvId = sv.ID; 
		}
		
		public string Category	{ get { return this._Category; }	}
		
		public TypeConverter Converter { get { return this._Converter; } set { this._Converter = value; }	 }
		
		public string	Description { get { return this._Description; } }
		
		public string DisplayName { get { return this._DisplayName; } }
		
		public bool ReadOnly { get { return !this._AStateVariable.StateVariable.IsWriteable; } }
		
		public HPRO.SDIG.Storage.StateVariable StateVariable { get { return this._AStateVariable.StateVariable; } }
		
		/// <summary>
		/// The getter reads the VisibleToUser flag, while the setter goes through SetVisibility,
		/// which sets DeveloperIsReadable.
		/// </summary>
		public bool Visible
		{
			get 
			{
				if ((this._AStateVariable.StateVariable.Flags & SVFLAGS.VisibleToUser) > 0)
				{
					return true;
				}
				return false;
			}
			set 
			{ 
				((SoundwebStateVariable)this._AStateVariable.StateVariable).SetVisibility (value); 
			}
		}
		
		public object Value
		{	
			get 
			{
				if (this._AStateVariable.StateVariable == null)
				{
					return null;
				}
				if (this._Converter != null)
				{
					// The static GonnaGet flag, shared by every SoundwebStateVariable, is set true
					// here before converting and false in the setter.
					object temp = this._AStateVariable.StateVariable.Value;
					((RALRAREX.Common.SoundwebStateVariable)this._AStateVariable.StateVariable).GonnaGet = true;
					// TypeConverter.ConvertFrom(object) calls the overridable three-argument form,
					// which IntervalConverter sends to its own mapping, so a Boolean variable
					// holding int 1 reads as "True".
					object result = this._Converter.ConvertFrom(temp);
					return result;
				}
				return this._AStateVariable.StateVariable.Value;
			}
			set 
			{	
				// As in the getter, a property with no attached state variable takes nothing.
				if (this._AStateVariable.StateVariable == null)
				{
					return;
				}
				if (this._Converter != null)
				{	
					((RALRAREX.Common.SoundwebStateVariable)this._AStateVariable.StateVariable).GonnaGet = false;
					object convertedValue = this._Converter.ConvertFrom(value);
					this._AStateVariable.StateVariable.Value = convertedValue;
				}
				else
				{
					this._AStateVariable.StateVariable.Value = value;
				}
				this._AStateVariable.StateVariable.FireAppNotification(this, eSvChangeType.ChangedPropertyGrid);
				if(this._AStateVariable.StateVariable.Parent is SoundwebProcessingObject)
				{
					// The owner given to the constructor re-attaches its variables, while the
					// refresh goes to the variable's parent; the two need not be the same object.
					SoundwebProcessingObject thisPO = (SoundwebProcessingObject)this._AStateVariable.StateVariable.Parent;
					// Refresh SV states
					this._ParentProcessingObject.AttachSVs(true);
					thisPO.RefreshProperties();
				}
			}
		}

		public void AttachSV ()
		{
			this._AStateVariable.AttachStateVariable();
		}

		public void DetachSV ()
		{
			this._AStateVariable.DetachStateVariable();
		}
	}
}
