/*
 * Contract for objects that save to and load from binary streams, each giving an integer ID.
 */
namespace DorviNia
{
	using System.IO;
	
	public interface ITsLoadSave_R1
	{
		bool SaveToFile(BinaryWriter writer);
		bool ReadFromFile(BinaryReader reader);
		int GetLoadSaveID();
	}
}
