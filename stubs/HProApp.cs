// Stand-in for the host program: the application services of HPRO.SDIG.HProApp (the property
// grid and the undo list).
using System.Collections.Generic;
using System.Windows.Forms;

namespace HPRO.SDIG.HProApp
{
    public interface IHProPropertyGrid
    {
        object SelectedObject { get; set; }
        void Refresh();
    }

    public class HProPropertyGrid : PropertyGrid, IHProPropertyGrid
    {
    }

    public delegate void UndoCallback(bool undo, ushort id, object data, object misc);

    public class UndoList
    {
        private class Step
        {
            public UndoCallback Callback;
            public ushort Id;
            public object Data;
            public object Misc;
        }

        private List<Step> _Steps = new List<Step>();
        private int _Position;

        public int Count
        {
            get { return _Steps.Count; }
        }

        /// <summary>Adds a step; what could have been redone is dropped.</summary>
        public void Add(UndoCallback callback, ushort id, object data, object misc)
        {
            _Steps.RemoveRange(_Position, _Steps.Count - _Position);
            _Steps.Add(new Step { Callback = callback, Id = id, Data = data, Misc = misc });
            _Position = _Steps.Count;
        }

        public void Undo()
        {
            if (_Position == 0)
                return;
            Step step = _Steps[--_Position];
            step.Callback(true, step.Id, step.Data, step.Misc);
        }

        public void Redo()
        {
            if (_Position == _Steps.Count)
                return;
            Step step = _Steps[_Position++];
            step.Callback(false, step.Id, step.Data, step.Misc);
        }
    }

    public static class HProApplication
    {
        public static IHProPropertyGrid PropertyGrid;
        public static UndoList UndoList = new UndoList();
    }
}
