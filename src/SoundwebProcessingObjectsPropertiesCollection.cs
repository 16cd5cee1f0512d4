/*
 * Holds the properties of one processing object and presents them to a property grid as if they
 * were the object's own. GetProperties wraps each entry in a new descriptor, in list order, on
 * every call, and the other type-descriptor members fall back to the default reflection-based
 * answers. Removal detaches the property's state variable and drops its converter; AttachSVs
 * attaches every entry in order.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using HPRO.SDIG.Storage;
using HPRO.SDIG.AES70.Synthesis;
using Schematic;

namespace RALRAREX.Common
{
	public class SoundwebProcessingObjectsPropertiesCollection : CollectionBase, ICustomTypeDescriptor
	{
		public void Add(SoundwebProcessingObjectProperty value)
		{
			this.List.Add(value);
		}

		public void Remove(string name, string category)
		{
			foreach (SoundwebProcessingObjectProperty prop in this.List)
			{
				if ((prop.DisplayName == name) && (prop.Category == category))
				{
					// Returning right after the removal stops the foreach before it moves on over
					// the changed list, which would throw. Only the first match is removed, and no
					// match leaves the list as it is.
					this.List.Remove(prop);
					prop.DetachSV();
					prop.Converter = null;
					return;
				}
			}
		}

		public SoundwebProcessingObjectProperty this[int index]
		{
			get { return (SoundwebProcessingObjectProperty)this.List[index]; }
			set { this.List[index] = value; }
		}

		public void AttachSVs()
		{
			foreach (SoundwebProcessingObjectProperty prop in this.List)
			{
				prop.AttachSV();
			}
		}

		/// <summary>
		/// Passing true makes TypeDescriptor skip this class's own custom descriptor, which would
		/// otherwise call back into these methods.
		/// </summary>
		public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }

		public string GetClassName() { return TypeDescriptor.GetClassName(this, true); }

		public string GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }

		public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }

		public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true);}

		public PropertyDescriptor GetDefaultProperty() { return TypeDescriptor.GetDefaultProperty(this, true); }

		public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }

		public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }

		public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(this, true); }

		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			PropertyDescriptor[] newProps = new PropertyDescriptor[this.Count];
			for (int i = 0; i < this.Count; i++)
			{
				SoundwebProcessingObjectProperty prop = this[i];
				newProps[i] = new SoundwebProcessingObjectPropertyDescriptor(ref prop, attributes);
			}
			return new PropertyDescriptorCollection(newProps);
		}

		public PropertyDescriptorCollection GetProperties() { return GetProperties(null); }

		/// <summary>
		/// The grid's component is this collection, but the descriptors ignore it and go to their
		/// wrapped property.
		/// </summary>
		public object GetPropertyOwner(PropertyDescriptor pd) { return this; }
	}
}
