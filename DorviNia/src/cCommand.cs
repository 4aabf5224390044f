/*
 * Undo and redo operations that UndoManager stores and replays.
 */
namespace DorviNia
{
	public interface cCommand
	{
		void Undo();
		void ReDo();
	}
}
