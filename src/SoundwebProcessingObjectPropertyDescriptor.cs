/*
 * Adapts one SoundwebProcessingObjectProperty to the PropertyDescriptor model so a property grid
 * can read, write and label it. Its members defer to the wrapped property and ignore the component
 * argument, so the grid's target object does not matter. Both value types come from the state
 * variable's GetValueType and are null while no variable is attached.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using HPRO.SDIG.Storage;
using HPRO.SDIG.AES70.Synthesis;
using Schematic;

namespace RALRAREX.Common
{
    public class SoundwebProcessingObjectPropertyDescriptor : PropertyDescriptor
    {
        private SoundwebProcessingObjectProperty _Property;
        /// <summary>
        /// The ref parameter is only read, and the descriptor's name is the property's display
        /// name.
        /// </summary>
        public SoundwebProcessingObjectPropertyDescriptor(ref SoundwebProcessingObjectProperty prop, Attribute[] attrs) : 
			base(prop.DisplayName, attrs)
        {
            this._Property = prop;
        }

        /// <summary>
        /// Returns true, while ResetValue below leaves the value as it is.
        /// </summary>
        public override bool CanResetValue(object component) { return true; }

        public override Type ComponentType
        {
			get
			{ 
                if (this._Property.StateVariable == null)
                {
                    return null;
                }
                return ((RALRAREX.Common.SoundwebStateVariable)this._Property.StateVariable).GetValueType();
			} 
        }

        public override object GetValue(object component) { return this._Property.Value; }
        
        public override bool IsReadOnly
        {
			get 
			{
				// With no attached variable the entry is treated as editable.
				bool result = false;
				if (this._Property.StateVariable != null)
				{
					result = !this._Property.StateVariable.IsWriteable;
				}
				return result;
			}
        }

        public override Type PropertyType
        {
			get 
			{ 
                if (this._Property == null)
                {
                    return null;
                }
                if (this._Property.StateVariable == null)
                {
                    return null;
                }
                return ((RALRAREX.Common.SoundwebStateVariable)this._Property.StateVariable).GetValueType();
			} 
        }

        public override void ResetValue(object component) { }

        public override void SetValue(object component, object value) { this._Property.Value = value; }

        public override bool ShouldSerializeValue(object component) { return false; }

        public override TypeConverter Converter { get { return this._Property.Converter; } }

        public override string Description { get { return this._Property.Description; } }

        public override string Category { get { return this._Property.Category; } }

        public override string DisplayName { get { return this._Property.DisplayName; } }
    }
}
