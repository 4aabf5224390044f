/*
 * Holds a named washer standard as a list of washers, found by bolt diameter name or by diameter
 * rounded to two decimals, and stores it in a binary stream. SaveToFile and ReadFromFile must keep
 * the same field order: type id, version byte, standard name, count, then per washer the diameter
 * name, diameter value, Diametro and Altura.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace TkBolts
{
	public class WasherStandard : DorviNia.ITsLoadSave_R1
	{
		protected string standard;
		protected List<Washer> listWashers;

		public WasherStandard()
		{
			// With a null list, members that walk it throw until ReadFromFile assigns one.
			listWashers = null;
		}

		public WasherStandard(string nomeStandard)
		{
			standard = nomeStandard;
			listWashers = new List<Washer>();
		}

		public string Nome
		{
			get { return standard; }
		}

		public void AddWasher(Washer washer)
		{
			listWashers.Add(washer);
		}

		public Washer FindWasher(string diamNome)
		{
			foreach(Washer w in listWashers)
			{
				if(w.DiametroParaf.nome == diamNome)
					return w;
			}

			return null;
		}

		public Washer FindWasher(double diam)
		{
			foreach(Washer w in listWashers)
			{
				// Both sides are rounded to two decimals, so 12.004 and 12.0 both become 12.00 and
				// match; the first match wins.
				if(Math.Round(w.DiametroParaf.diam, 2) == Math.Round(diam, 2))
					return w;
			}

			return null;
		}
		
		public Diametro[] ListDiametros()
		{
			List<Diametro> diams = new List<Diametro>();
			
			foreach(Washer w in listWashers)
			{
				if(!diams.Contains(w.DiametroParaf))
					diams.Add(w.DiametroParaf);
			}
			
			return diams.ToArray();
		}

		public void DelDiametro(string diametro)
		{
			// The scan runs from the end and returns after one removal, so only the last washer
			// with that name is removed.
			for(int i = listWashers.Count - 1; i > -1; i--)
			{
				Washer w = listWashers[i];
				
				if(w.DiametroParaf.nome == diametro)
				{
					listWashers.Remove(w);
					return;
				}
			}
		}
		
		//************************ Ler e gravar arquivo

		private const int LoadSaveId = 36;

		public int GetLoadSaveID()
		{
			return LoadSaveId;
		}

		public bool SaveToFile(BinaryWriter writer)
		{
			try
			{
				writer.Write(LoadSaveId); //indentificador do tipo de objeto
				writer.Write((byte)0); //versao do formato
				
				writer.Write(standard);
				writer.Write(listWashers.Count);
				
				foreach(Washer w in listWashers)
				{
					writer.Write(w.DiametroParaf.nome);
					writer.Write(w.DiametroParaf.diam);
					writer.Write(w.Diametro);
					writer.Write(w.Altura);
				}

				return true;
			}
			catch
			{
				return false;
			}
		}

		public bool ReadFromFile(BinaryReader reader)
		{
			try
			{
				if(reader.ReadInt32() != LoadSaveId) //indentificador do tipo de objeto
					return false;

				// The version is read to move past it, but not checked.
				int versao = reader.ReadByte(); //versao do formato

				standard = reader.ReadString();

				int numWashers = reader.ReadInt32();
				listWashers = new List<Washer>();
	
				for(int i = 0; i < numWashers; i++)
				{
					Diametro diam = new Diametro(reader.ReadString(), reader.ReadDouble());
					// The two doubles are read in the order SaveToFile writes Diametro and Altura.
					Washer w = new Washer(diam, reader.ReadDouble(), reader.ReadDouble());
					listWashers.Add(w);
				}
				
				return true;
			}
			catch
			{
				return false;
			}
		}
	}
}
