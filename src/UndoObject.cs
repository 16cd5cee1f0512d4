using System.Xml;
using System.Windows.Forms;
using System.IO;

using HPRO.SDIG.HProApp;

namespace RALRAREX.Common
{
	/// <summary>
	/// Holds XML snapshots of one object so a later undo or redo can reload its state through
	/// FromXml.
	/// </summary>
	public class UndoObject
	{
		public interface IUndoObject
		{
			void ToXml(XmlTextWriter w);
			void FromXml(XmlTextReader r);
		}
		public delegate void UndoRedoHandler(bool undo);

		public static event UndoRedoHandler UndoRedoEvent; 

		private IUndoObject _Object;
		private MemoryStream UndoStream = new MemoryStream();
		private MemoryStream RedoStream = new MemoryStream();
 
		/// <summary>
		/// The starting state is captured at once, so the first change undoes to the state the
		/// object had when wrapped.
		/// </summary>
		public UndoObject(IUndoObject obj)
		{	
			_Object = obj;			
			MarkForUndo(UndoStream);
		}
		public UndoObject()
		{
		}

		public void ObjectChanged()
		{	
			// The current state goes into the redo stream, and the step keeps the pair of streams
			// it was made with; the state just taken is what the next change undoes to.
			MarkForUndo(RedoStream);
			CreateUndo();
			UndoStream = RedoStream;
			RedoStream = new MemoryStream();
		}

		private static void PerformUndo(bool undo, ushort id, object data, object misc)
		{
			UndoObject o = data as UndoObject;
			MemoryStream stream = null;

			if (undo)
				stream = o.UndoStream;
			else
				stream = o.RedoStream;

			// ToArray works even after the stream was closed, which MarkForUndo always does, and
			// gives only the bytes written, so a fresh stream over them is needed to read it back.
			MemoryStream newStream = new MemoryStream(stream.ToArray());
			newStream.Position = 0;
			
			XmlTextReader reader = new XmlTextReader(newStream);
			o._Object.FromXml(reader);

			// Refresh Property Grid (if necessary)
			IHProPropertyGrid pg = HProApplication.PropertyGrid; 
			// Only the grid showing this object is refreshed, so other selections are left alone.
			if ((pg != null) && (pg.SelectedObject == o._Object))
			{
				// Refresh the property grid since this object is selected
				pg.Refresh();
			}

			// Copying the event to a local first means an unsubscribe between the null check and
			// the call cannot cause a null call.
			UndoRedoHandler handler = UndoRedoEvent;
			if (handler != null)
				handler(undo);
		}

		private void MarkForUndo(MemoryStream Stream)
		{
			XmlTextWriter writer = new XmlTextWriter(Stream, null);

			_Object.ToXml(writer);

			writer.Close();
			// Closing the stream makes it unusable for further writes; only its buffer is read
			// afterwards.
			Stream.Close();
		}
	
		private void CreateUndo()
		{
			HProApplication.UndoList.Add(new UndoCallback(PerformUndo), 0, MemberwiseClone(), null);
		}
	}
}
