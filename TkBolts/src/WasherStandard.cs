/*
 * Holds the washers of one named standard and answers lookups by nominal diameter, either by exact
 * name or by numeric value rounded to 2 decimals. TkBoltCatalog fills one through the name
 * constructor and AddWasher, or through the parameterless constructor followed by ReadFromFile
 * when loading, and bolt standards keep a reference to it. The binary layout is type id, version
 * byte 0, standard name, washer count, then name, diameter, outer diameter and thickness per
 * washer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorviNia;

namespace TkBolts
{
    /// <summary>
    /// Washer entries of one standard, keyed by nominal diameter name.
    /// </summary>
    public class WasherStandard : DorviNia.ITsLoadSave_R1
    {
        protected string            standard;
        protected List<Washer>      listWashers;

        /// <summary>
        /// Leaves listWashers null until ReadFromFile runs.
        /// </summary>
        public WasherStandard()
        {
            listWashers = null;
        }

        public WasherStandard (string nomeStandard)
        {
            standard = nomeStandard;
            listWashers = new List<Washer>();
        }
        public string Nome => standard;

        public void AddWasher(Washer washer)
        {
            listWashers.Add(washer);
        }

        /// <summary>
        /// Exact, case-sensitive match on the diameter name, first in insertion order; null when
        /// none, and a NullReferenceException while listWashers is still null.
        /// </summary>
        public Washer FindWasher (string diamNome)
        {
            foreach (Washer washer in listWashers)
            {
                if (washer.DiametroParaf.nome == diamNome)
                    return washer;
            }
            return null;
        }
        /// <summary>
        /// Compares after rounding both sides to 2 decimals; the first match wins.
        /// </summary>
        public Washer FindWasher (double diam)
        {
            foreach (Washer washer in listWashers)
            {
                // Example: 12.699 and 12.7 both round to 12.70, so a request of 12.699 finds a
                // washer stored at 12.7.
                if (Math.Round (washer.DiametroParaf.diam, 2) == Math.Round (diam, 2))
                    return washer;
            }
            return null;
        }

        public Diametro[] ListDiametros()
        {
            List<Diametro> diametros = new List<Diametro>();

            foreach (Washer washer in listWashers)
            {
                // Duplicates are judged by Diametro's equality through List.Contains; the order
                // follows first appearance.
                if (!diametros.Contains(washer.DiametroParaf))
                    diametros.Add(washer.DiametroParaf);
            }
            return diametros.ToArray();
        }

        /// <summary>
        /// Removes only the last washer with that name.
        /// </summary>
        public void DelDiametro (string diametro)
        {
            for (int i = listWashers.Count - 1; i > -1; i--)
            {
                Washer washer = listWashers[i];
                if (washer.DiametroParaf.nome == diametro)
                {
                    // Only one washer is removed per call; earlier entries with the same name
                    // remain.
                    listWashers.Remove(washer);
                    return;
                }
            }
        }

        public int  GetLoadSaveID()
        {
            // The same id is written first by SaveToFile and checked first by ReadFromFile.
            return (int)TsLoadResult.TsWasherStd;
        }
        public bool SaveToFile (System.IO.BinaryWriter writer)
        {
            try
            {
                writer.Write((int)TsLoadResult.TsWasherStd);
                writer.Write((byte)0);
                writer.Write(standard);
                writer.Write(listWashers.Count);
                foreach (Washer washer in listWashers)
                {
                    writer.Write(washer.DiametroParaf.nome);
                    writer.Write(washer.DiametroParaf.diam);
                    // Outer diameter is written before thickness, the order ReadFromFile reads.
                    writer.Write(washer.Diametro);
                    writer.Write(washer.Altura);
                }
                return true;
            }
            catch
            {
                // A null list or null name throws inside the writer and is reported as false, with
                // partial output left in the stream.
                return false;
            }
        }

        public bool ReadFromFile (System.IO.BinaryReader reader)
        {
            try
            {
                int resulttype = reader.ReadInt32();
                if (resulttype != (int)TsLoadResult.TsWasherStd)
                    return false;

                // Read to keep the stream aligned; no branch depends on the value.
                int version = reader.ReadByte();
                standard = reader.ReadString();
                int nWashers = reader.ReadInt32();
                listWashers = new List<Washer>();
                for (int i = 0; i < nWashers; i++)
                {
                    // Each washer gets a new Diametro built from the file, not one shared with the
                    // catalog's diameter list.
                    Diametro diam = new Diametro(reader.ReadString(), reader.ReadDouble());
                    // Arguments are read left to right: first double goes to the outer diameter,
                    // second to thickness.
                    Washer washer = new Washer(diam, reader.ReadDouble(), reader.ReadDouble());
                    listWashers.Add(washer);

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
