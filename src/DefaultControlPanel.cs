using System;
using System.Windows.Forms; // For Control
using HPRO.SDIG.Storage;
using HPRO.SDIG.Controls;

namespace RALRAREX.Common
{
	/// <summary>
	/// General Description : This is the base class for all the IQNet Control forms.
	///					It has basic methods that are overriden in the corresponding
	///					device specific override forms for that device.
	/// </summary>
	public class DefaultControlPanel : HProControlForm
	{
		#region Private Variables
		/// <summary>
		/// Null when the parameterless constructor is used; the attach methods then return without
		/// binding.
		/// </summary>
		protected readonly HPRO.SDIG.Storage.Object theObject;
		protected bool _AdvancedCoreSVs;
		/// <summary>
		/// Horizontal spacing between channel copies; it stays 0 unless a derived form sets it.
		/// </summary>
		protected int channelWidth;
		#endregion
		#region Public Properties
		// set to false if you want to hide the sample rate pull down menu and processing delay on Core based products.
		public bool AdvancedCoreSVs 
		{
			get {return _AdvancedCoreSVs;}
			set { _AdvancedCoreSVs = value;}
		}
		#endregion
		public DefaultControlPanel(HPRO.SDIG.Storage.Object obj) 
		{
			theObject = obj;
			_AdvancedCoreSVs = true;
		}
		public DefaultControlPanel()
		{
			_AdvancedCoreSVs = true;
		}
		/// <summary>
		/// Attaches/binds the state variable of an object to theControl passed in 
		/// </summary>
		/// <param name="theControl"> Any Window HProControl </param>
		/// <param name="Index">index of the Object's State Variable collection for the state
		///			variable that should be attached to theControl
		///		</param>
		protected void AttachStateVariable(HProSVControl theControl, ushort Index)
		{
			// Casting to object makes this a reference check that bypasses any == overload the
			// storage types may define.
			if ((object)theObject == null)
				return;
			StateVariableItem item;
			StateVariableItem [] items = new StateVariableItem[1];
			HPRO.SDIG.Storage.StateVariable sv;
			// Index is a position in theObject's state variable collection, and the same number is
			// stored in the item.
			sv = theObject.StateVariables[Index];

			item = new StateVariableItem(theObject, sv.ID, Index);
			item.SV = sv;
			items[0] = item;			
			
			theControl.StateVariableItems = items;
			theControl.Attach();
			theControl.Enabled = true;
			SetControlVisibility(theControl, sv);			
		}
		/// <summary>
		/// Attaches/binds the state variable of an object to theControl passed in 
		///		Assumes that the sv passed in does not have the hidden flag set.
		/// </summary>
		/// <param name="theControl"> Any Window HProControl </param>
		/// <param name="obj">Object that contains the state variable to be attached to theControl
		///				passed in </param>
		/// <param name="inSv">State Variable from obj to be attached to theControl</param>
		protected void AttachStateVariable(HProSVControl theControl, HPRO.SDIG.Storage.Object obj, 
			HPRO.SDIG.Storage.StateVariable inSv)
		{
			// Both must exist; theObject is checked even though the binding itself uses obj.
			if (((object)theObject == null) || ((object)obj == null))
				return;
			StateVariableItem item;
			StateVariableItem [] items = new StateVariableItem[1];
			HPRO.SDIG.Storage.StateVariable sv = null;
			
			// Matches by reference, so inSv binds only if it is the same instance held in obj's
			// collection; otherwise the control is left as it is.
			foreach (HPRO.SDIG.Storage.StateVariable inCollection in obj.StateVariables.Collection)
			{
				if ((object)inCollection == (object)inSv)
				{
					sv = inCollection;
					break;
				}
			}
			if ((object)sv != null)
			{
				item = new StateVariableItem(obj, sv.ID, 0);
				item.SV = sv;
				items[0] = item;			
			
				theControl.StateVariableItems = items;
				theControl.Attach();
				SetControlVisibility(theControl, sv);
			}
		}

		protected void SetControlVisibility(HProSVControl theControl, HPRO.SDIG.Storage.StateVariable sv)
		{
			// A set Hidden flag hides the control; otherwise it is shown, so a control hidden
			// earlier becomes visible again.
			if ((sv.Flags & (ushort)StateVariableFlags.Hidden) == (ushort)StateVariableFlags.Hidden)
				theControl.Visible = false;
			else
				theControl.Visible = true;
		}

		/// <summary>
		/// Sets the form's title.
		/// </summary>
		protected void SetFormText()
		{
			VirtualDevice vd;
			HPRO.SDIG.Storage.Object o = null;
			string objectName;

			// Requires theObject. Its parent is either the virtual device or an object directly
			// under it; any other layout fails the casts.
			if (theObject.Parent is VirtualDevice)
			{
				vd = (VirtualDevice)theObject.Parent;
				objectName = " - " + theObject.Name;
			}
			else
			{
				o = (HPRO.SDIG.Storage.Object)theObject.Parent;
				vd = (VirtualDevice)o.Parent;
				objectName = " - " + o.Name + " - " + theObject.Name;
			}
			HPRO.SDIG.Storage.Node n = (HPRO.SDIG.Storage.Node)vd.Parent;
			// Gives "address - node - object", or "address - node - parent - object" for a nested
			// object.
			Text = n.Address + " - " + n.Name + objectName;

		}

		protected void CopySvControl(string nameOfControlToCopy, ushort svID, int channelNumber)
		{
			string newControlName = CopyControl(nameOfControlToCopy, channelNumber);
			// svID is passed on as the index into theObject's state variable collection.
			AttachStateVariable((HProSVControl)Controls[newControlName], svID);
		}
	
		protected string CopyControl(string nameOfControlToCopy, int channelNumber)
		{
			HPRO.SDIG.Controls.HProControl toCopy = (HPRO.SDIG.Controls.HProControl)Controls[nameOfControlToCopy];
			Type controlType = toCopy.GetType();
			// The control type needs a public parameterless constructor for CreateInstance.
			Control newControl = (Control)controlType.Assembly.CreateInstance(controlType.FullName);
			HProControlHelper.CopySerializableControl(newControl, toCopy);
			// Channel 1 keeps the source position; channel 3 moves right by 2 * channelWidth.
			newControl.Left += (channelNumber-1) * channelWidth;
			string newName = "Channel" + channelNumber;
			// TrimStart removes leading characters found in "Channel1", not the prefix as a whole;
			// "Channel1Gain" copied for channel 3 becomes "Channel3Gain".
			string remainingString = nameOfControlToCopy.TrimStart("Channel1".ToCharArray());
			newControl.Name = newName + remainingString;
			Controls.Add(newControl);
			return newControl.Name;
		}

		protected void RemoveBadChars(ref string str)
		{
			for (int i = 0; i < str.Length; i++)
				if ((str[i] == ' ') || (str[i] == '(') || (str[i] == ')') ||
					(str[i] == '/')	|| (str[i] == '&') || (str[i] == '-'))
				{
					str = str.Remove(i, 1);
					// Step back so the character that slid into position i is checked too; "Out
					// (1/2)" becomes "Out12".
					i--;
				}
		}
	}
}
