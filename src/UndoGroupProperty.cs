using System;
using System.Collections.Generic;
using HPRO.SDIG.HProApp;

namespace RALRAREX.Common
{
    /// <summary>
    /// Gathers edits into one group. Nested Start and Finish calls share a single instance through
    /// a reference count.
    /// </summary>
    public class UndoGroupProperty
    {
        static UndoGroupProperty instance = null;
        static int ReferenceCount = 0;

        static internal UndoGroupProperty Instance
        {
            get { return instance; }
        }

        static public void Start()
        {
            // Only the outermost Start creates the instance; nested calls only raise the count.
            if ((ReferenceCount++) == 0)
            {
                if (instance != null)
                    throw new Exception("RALRAREX.Soundweb.UndoGroupProperty not null");
                instance = new UndoGroupProperty();
            }
        }

        /// <summary>
        /// Undo replays the buffers from the last to the first, so a property edited twice in the
        /// group gets back the value it had before the group; redo replays them in list order.
        /// </summary>
        static private void PerformUndo(bool undo, ushort id, object data, object misc)
        {
            List<UndoBuffer> lst = new List<UndoBuffer>(data as List<UndoBuffer>);
            if (undo)
                lst.Reverse();
            foreach (UndoBuffer buf in lst)
            {
                UndoProperty.PerformUndo(undo, id, buf, null);
            }
        }


        static public void Finish()
        {
            // Only the outermost Finish closes the group. If anything was recorded it refreshes the
            // grid and adds the group as one step to the host's undo list, then drops the instance.
            if ((--ReferenceCount) == 0)
            {
                if (Instance.Collection.Count > 0)
                {
                    HProApplication.PropertyGrid.Refresh();
                    HProApplication.UndoList.Add(new UndoCallback(PerformUndo), 0, Instance.Collection, null);
                }
                instance = null;
            }
        }

        List<UndoBuffer> Collection = new List<UndoBuffer>();
        internal void AddBuffer(UndoBuffer buf)
        {
            Collection.Add(buf);
        }
    }
}
