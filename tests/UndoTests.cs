/*
 * Checks the undo list. Property edits are grouped with UndoGroupProperty Start and Finish and
 * recorded with UndoProperty.Store. Object edits are recorded as snapshots by
 * UndoObject.ObjectChanged. Undo restores the before values and redo the after values, without
 * adding steps. Each test uses a new application undo list.
 */
using HPRO.SDIG.HProApp;
using HPRO.SDIG.Storage;
using RALRAREX.Common;
using Xunit;

namespace RALRAREX.Common.Tests
{
    public class UndoTests
    {
        /// <summary>A plug-in property whose every edit is one undo group.</summary>
        public class Fader
        {
            private double _Level;
            public double Level
            {
                get { return _Level; }
                set
                {
                    // Each write opens its own group. Inside a group the caller has already
                    // started, it joins that group instead of making a step of its own.
                    UndoGroupProperty.Start();
                    UndoProperty.Store(this, "Level", _Level, value);
                    _Level = value;
                    UndoGroupProperty.Finish();
                }
            }
        }

        /// <summary>
        /// xUnit builds a new instance for each test, so this swaps in a new grid and undo list and
        /// each test's counts start at 0.
        /// </summary>
        public UndoTests()
        {
            HProApplication.PropertyGrid = new HProPropertyGrid();
            HProApplication.UndoList = new UndoList();
        }

        [Fact]
        public void GroupedEditsAreOneStepUndoneToTheirBeforeValues()
        {
            Fader a = new Fader(), b = new Fader();
            // The outer Start makes all three setter writes one step.
            UndoGroupProperty.Start();
            a.Level = 1;
            a.Level = 2;
            b.Level = 5;
            UndoGroupProperty.Finish();
            Assert.Equal(1, HProApplication.UndoList.Count);

            HProApplication.UndoList.Undo();
            // Undo goes back to the value from before the group: a had two writes, but it returns
            // to 0, not 1.
            Assert.Equal(0.0, a.Level);
            Assert.Equal(0.0, b.Level);
            HProApplication.UndoList.Redo();
            Assert.Equal(2.0, a.Level);
            Assert.Equal(5.0, b.Level);
            // The writes made by undo and redo were not recorded as new steps.
            Assert.Equal(1, HProApplication.UndoList.Count);
        }

        [Fact]
        public void UnchangedEditsAndEditsOutsideAGroupRecordNothing()
        {
            Fader a = new Fader();
            // Writing the value a field already holds records nothing.
            a.Level = 0;
            // Store called outside any Start and Finish group is not kept.
            UndoProperty.Store(a, "Level", 1.0, 2.0);
            Assert.Equal(0, HProApplication.UndoList.Count);
            a.Level = 3;
            a.Level = 4;
            HProApplication.UndoList.Undo();
            HProApplication.UndoList.Undo();
            Assert.Equal(0.0, a.Level);
        }

        [Fact]
        public void ObjectSnapshotsAreRestoredByUndoAndRedo()
        {
            TestObject obj = new TestObject(Host.Device(), 0x100);
            GainStateVariable gain = new GainStateVariable(obj, 1, 106);
            MuteStateVariable mute = new MuteStateVariable(obj, 2, 111);
            // The snapshot taken here is the before state: gain 0, mute 1. Each ObjectChanged
            // records one step from the last snapshot to the current values.
            UndoObject undo = new UndoObject(obj);
            gain.Value = 5.0;
            mute.Value = 0;
            undo.ObjectChanged();
            Assert.Equal(1, HProApplication.UndoList.Count);

            bool? seen = null;
            UndoObject.UndoRedoHandler handler = u => seen = u;
            // The static event passes true on undo and false on redo.
            UndoObject.UndoRedoEvent += handler;
            try
            {
                HProApplication.UndoList.Undo();
                Assert.Equal(0.0, gain.Value);
                Assert.Equal(1, mute.Value);
                Assert.Equal(true, seen);
                HProApplication.UndoList.Redo();
                Assert.Equal(5.0, gain.Value);
                Assert.Equal(0, mute.Value);
                Assert.Equal(false, seen);
            }
            finally
            {
                // The handler is taken off in finally because the event is static and would
                // otherwise outlive this test.
                UndoObject.UndoRedoEvent -= handler;
            }

            // A second change is a step of its own, undone to the state after the first.
            gain.Value = 7.0;
            undo.ObjectChanged();
            HProApplication.UndoList.Undo();
            Assert.Equal(5.0, gain.Value);
            HProApplication.UndoList.Undo();
            Assert.Equal(0.0, gain.Value);
            HProApplication.UndoList.Redo();
            HProApplication.UndoList.Redo();
            Assert.Equal(7.0, gain.Value);
        }
    }
}
