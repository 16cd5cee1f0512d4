/*
 * Base for schematic processing objects that own a control form and a set of properties backed by
 * state variables. Edit builds the form lazily through the subclass's CreateForm and caches it
 * until its Closed event clears the cache, and DoubleClicked shows that form through the desktop's
 * panel. The property collection is what SelectObject hands to the application's property grid;
 * properties are removed by display name and category, and all of them are removed on Dispose.
 */
using System;
using System.Windows.Forms;

using HPRO.SDIG.Storage;
using HPRO.SDIG.AES70.Synthesis;
using HPRO.SDIG.HProApp;
using HPRO.SDIG.Controls;
using HPRO.SDIG.Networking;
using Schematic;

namespace RALRAREX.Common
{
	public abstract class SoundwebProcessingObject : SchematicObject, UndoObject.IUndoObject
	{
		protected abstract HProControlForm CreateForm();

		private HProControlForm controlForm;
		/// <summary>
		/// Read once when the object is built, so every later grid call goes to the grid that
		/// existed then.
		/// </summary>
		protected IHProPropertyGrid _PropertyGrid = HProApplication.PropertyGrid;
		protected SoundwebProcessingObjectsPropertiesCollection _Properties = new SoundwebProcessingObjectsPropertiesCollection();

		public SoundwebProcessingObject(ushort classId, uint address, VirtualDevice newVirtualDevice) : base(classId, address, newVirtualDevice)
		{
		}

		public SoundwebProcessingObject(SoundwebProcessingObject obj) : base(obj)
		{
			
		}
		
		protected HProControlForm ControlForm
		{
			get { return this.controlForm;	}
			set { this.controlForm = value;	}
		}		

		/// <summary>
		/// Unhooks itself and drops the cached form so the next Edit builds a new one; a second
		/// call finds the field null and returns.
		/// </summary>
		protected void OnFormClosed(object sender, EventArgs e)
		{
			if (this.controlForm == null) { return; }
			this.controlForm.Closed -= new EventHandler(OnFormClosed);
            this.controlForm = null;
		}	
		
		public override FormProxy Edit(FormTypes formType)
		{
			if (this.controlForm == null)
			{
				this.controlForm = this.CreateForm();

				if (this.controlForm == null) {	return null; }

				this.controlForm.Closed += new EventHandler(this.OnFormClosed);
			}
			
			// Each proxy is tagged with the node address, virtual device index and object address,
			// and it always carries HProEdit, whatever formType was passed.
			return new FormProxy(this.controlForm, new FormId(this.Node.Address, this.VirtualDevice.Index, this.Address), new FormsAvailable(1), FormTypes.HProEdit);
		}

		public override void DoubleClicked()
		{
			DisplayPanel dp;
			FormTypes formType;
			formType=(FormTypes)DeskTopCollection.Instance["ControlDisplayMode"];
			FormProxy form = this.Edit(formType);
			// Only a null proxy, which happens when CreateForm returned null, reaches the message
			// box.
			if (form!=null)
			{
				dp = (DisplayPanel)DeskTopCollection.Instance["ShowPanel"];
				dp.Invoke(form);
				return;
			}
			MessageBox.Show("No panel exists for this object");
		}

		public override void SelectObject()
		{
			_PropertyGrid.SelectedObject = _Properties;
		}

//--------------------------------------------------------------------------------------------
		public void AddProperty(SoundwebProcessingObjectProperty property)
		{
			_Properties.Add(property);
		}

//--------------------------------------------------------------------------------------------
		public virtual void AttachSVs(bool addEventHandlers)
		{
			_Properties.AttachSVs();
		}

//--------------------------------------------------------------------------------------------
		public override void Dispose()
		{
			int i;
			// Remove properties
			for(i = _Properties.Count - 1; i >= 0; i--)
			{
				// Walking from the end keeps _Properties[i] in range, since each call removes one
				// entry and detaches its state variable.
				RemoveProperty(_Properties[i].DisplayName, _Properties[i].Category);
			}
			base.Dispose ();
		}

//--------------------------------------------------------------------------------------------
		public void RefreshProperties()
		{
			_PropertyGrid.Refresh();
		}

//--------------------------------------------------------------------------------------------
		public void RemoveProperty(string name, string category)
		{
			_Properties.Remove(name, category);
		}

		public SoundwebProcessingObjectProperty this[int index]
		{
			get	{ return _Properties[index]; }
			set	{ _Properties[index] = value; }
		}
	}
}
