/*
 * Records property changes as before-and-after pairs and replays them by reflection for undo and
 * redo. Store builds an UndoBuffer and hands it to the open UndoGroupProperty instance, so changes
 * are kept only between that group's Start and Finish. PerformUndo writes Before or After back
 * through the named property and then refreshes the property grid. A static flag set during the
 * replay makes Store ignore the changes that the replay itself causes.
 */
using System;
using HPRO.SDIG.HProApp;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms.Design;

namespace RALRAREX.Common
{
    internal class UndoBuffer
    {
        public object Host;
        public String Property;
        public object Before;
        public object After;

        public UndoBuffer()
        { }
    }

    public class UndoProperty
    {
        private static bool InInvocation = false;

        static internal void PerformUndo(bool undo, ushort id, object data, object misc)
        {
            UndoBuffer buf = data as UndoBuffer;
            if (buf != null)
            {
                Type t = buf.Host.GetType();
                PropertyInfo prop = t.GetProperty(buf.Property);
                // The property is found by name on the host's runtime type. A read-only property
                // stops the replay with an exception before the flag is set.
                if (!prop.CanWrite)
                    throw new Exception("Cannot undo property change. Property nor writable");

                object[] value = new object[1];

                if (undo)
                    value[0] = buf.Before;
                else
                    value[0] = buf.After;

                String[] names = { "value" };
                InInvocation = true;
                try
                {
                    t.InvokeMember(
                        buf.Property, /* Name Of The Property we want to set */
                        BindingFlags.SetProperty,
                        null,
                        buf.Host, /* Our host object */
                        value,
                        null,
                        null,
                        names
                        );
                }
                catch (Exception e)
                {
                    // A failing setter is reported to the user and not rethrown, so the flag is
                    // still cleared and the grid still refreshed.
                    MessageBox.Show("Could not invoke property\n\n" + e.Message, "Undo Property Error");
                }
                InInvocation = false;
                IHProPropertyGrid g = HProApplication.PropertyGrid;
                if (g != null)
                    g.Refresh();
            }
        }

        static public void Store(object Host, String Property, object Before, object After)
        {
            if (InInvocation)
                return;
            // object.Equals treats two nulls as equal and compares boxed values by value, so
            // writing 0 over 0 records nothing.
            if (object.Equals(Before, After))
                return;

            UndoBuffer buf = new UndoBuffer();
            buf.Host = Host;
            buf.Property = Property;
            buf.Before = Before;
            buf.After = After;

            // When no group is open, the buffer is dropped.
            if (UndoGroupProperty.Instance != null)
                UndoGroupProperty.Instance.AddBuffer(buf);
        }

        static public void Store(ITypeDescriptorContext context, object Before, object After)
        {
            // Takes the edited object and its property name from the editor's context.
            Store(context.Instance, context.PropertyDescriptor.Name, Before, After);
        }
    }
}
