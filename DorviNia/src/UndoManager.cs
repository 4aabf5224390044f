/*
 * Keeps one undo and redo history for the whole process as two static stacks of cCommand objects.
 * Undo moves the newest command onto the redo stack and ReDo moves it back. Adding a new command
 * clears the redo stack. IUndoAction implementers are wrapped in UndoCommandByInterface, so both
 * kinds share one history.
 */
using System.Collections.Generic;

namespace DorviNia
{
	/// <summary>
	/// Turns an IUndoAction into a cCommand by passing both calls straight through.
	/// </summary>
	class UndoCommandByInterface : cCommand
	{
		private UndoManager.IUndoAction action;
		
		internal UndoCommandByInterface(UndoManager.IUndoAction action)
		{
			this.action = action;
		}
		public void Undo() {
			action.Undo();
		}

		public void ReDo() {
			action.ReDo();
		}
	}

	
	public class UndoManager
	{
		public interface IUndoAction {
			void Undo();
			void ReDo();
		}

		private static readonly List<cCommand> comandosItems = new List<cCommand>();
		private static readonly List<cCommand> reDosItems = new List<cCommand>();

		public static void ClearAll()
		{
			comandosItems.Clear();
			reDosItems.Clear();
		}
		
		/// <summary>
		/// A new command is appended and ends the redo history.
		/// </summary>
		public static void AddUndoComm(cCommand com)
		{
			comandosItems.Add(com);
			reDosItems.Clear();
		}
		
		public static void AddUndoComm(IUndoAction action)
		{
			AddUndoComm(new UndoCommandByInterface(action));
		}

		public static void Undo()
		{
			if (comandosItems.Count > 0) {
				// The last item is the top of the stack, and it is undone before it moves.
				cCommand com = comandosItems[comandosItems.Count - 1];
				com.Undo();
				comandosItems.Remove(com);
				reDosItems.Add(com);
			}
		}

		public static void ReDo()
		{
			if (reDosItems.Count > 0) {
				cCommand com = reDosItems[reDosItems.Count - 1];
				com.ReDo();
				reDosItems.Remove(com);
				comandosItems.Add(com);
			}
		}
	}
}
