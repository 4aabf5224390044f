/*
 * Holds the nuts of one named standard and answers lookups by nominal diameter, either by exact
 * name or by numeric value rounded to 2 decimals. TkBoltCatalog builds one per standard through
 * the name constructor and AddNut, or through the parameterless constructor followed by
 * ReadFromFile when loading. SaveToFile and ReadFromFile share one layout: type id, version byte,
 * standard name, nut count, then name, diameter, height and outer diameter for each nut.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorviNia;

namespace TkBolts
{
    /// <summary>
    /// Nut entries of one standard, keyed by nominal diameter name.
    /// </summary>
    public class NutStandard : DorviNia.ITsLoadSave_R1
    {
        protected string    standard;
        protected List<Nut> listNuts;
        /// <summary>
        /// Leaves listNuts null until ReadFromFile runs.
        /// </summary>
        public NutStandard ()
        {
            listNuts = null;
        }

        public NutStandard (string nomeStandard)
        {
            standard = nomeStandard;
            listNuts = new List<Nut>();
        }

        public string Nome => standard;

        public void AddNut (Nut nut)
        {
            listNuts.Add(nut);
        }

        /// <summary>
        /// Exact, case-sensitive match on the diameter name; the first nut in insertion order wins,
        /// and null means none was found.
        /// </summary>
        public Nut FindNut (string diamNome)
        {
            foreach (Nut nut in listNuts)
            {
                if (nut.DiametroParaf.nome == diamNome)
                    return nut;
            }
            return null;
        }
        /// <summary>
        /// Compares after rounding both sides to 2 decimals; the first match wins.
        /// </summary>
        public Nut FindNut (double diam)
        {
            foreach (Nut nut in listNuts)
            {
                // Example: a request of 19.049 rounds to 19.05 and matches a nut stored at 19.05.
                if (Math.Round (nut.DiametroParaf.diam, 2) == Math.Round (diam, 2))
                    return nut;
            }
            return null;
        }

        public Diametro[]   ListDiametros ()
        {
            List<Diametro> diametros = new List<Diametro>();

            foreach (Nut nut in listNuts)
            {
                // List.Contains uses Diametro's equality, and the result keeps the order in which
                // diameters first appear.
                if (!diametros.Contains (nut.DiametroParaf))
                    diametros.Add (nut.DiametroParaf);
            }
            return diametros.ToArray();
        }

        /// <summary>
        /// Removes only the last nut with that name.
        /// </summary>
        public void     DelDiametro (string diametro)
        {
            // Walking from the end and returning after one removal leaves earlier duplicates in
            // place; no match changes nothing.
            for (int i = listNuts.Count - 1; i > -1; i--)
            {
                Nut     nut = listNuts[i];
                if (nut.DiametroParaf.nome == diametro)
                {
                    listNuts.Remove (nut);
                    return;
                }
            }
        }

        public int  GetLoadSaveID()
        {
            return (int)LoadSave.IDObjectEnum.TsNutStd;
        }
        public bool SaveToFile (System.IO.BinaryWriter writer)
        {
            try
            {
                writer.Write((int)LoadSave.IDObjectEnum.TsNutStd);
                writer.Write ((byte)0);
                writer.Write (standard);
                writer.Write(listNuts.Count);
                foreach (Nut nut in listNuts)
                {
                    writer.Write (nut.DiametroParaf.nome);
                    writer.Write(nut.DiametroParaf.diam);
                    // Height is written before outer diameter, matching the constructor order used
                    // in ReadFromFile.
                    writer.Write(nut.Altura);
                    writer.Write(nut.Diametro);
                }
                return true;
            }
            catch
            {
                // Any write exception, such as a null list or null name, becomes false; bytes
                // already written stay in the stream.
                return false;
            }
        }
        public bool ReadFromFile (System.IO.BinaryReader reader)
        {
            try
            {
                int resulttype = reader.ReadInt32();
                // A type mismatch returns before any field is changed.
                if (resulttype != (int)LoadSave.IDObjectEnum.TsNutStd)
                    return false;

                // The version byte is read to keep the stream aligned; no branch depends on its
                // value.
                int version = reader.ReadByte();
                standard = reader.ReadString();
                int nNuts = reader.ReadInt32();
                // An exception past this point leaves the new name and a partly filled list in
                // place.
                listNuts = new List<Nut>();
                for (int i=0; i<nNuts; i++)
                {
                    Diametro    diam = new Diametro (reader.ReadString(), reader.ReadDouble());
                    // C# evaluates arguments left to right, so the first double read is the height
                    // and the second the outer diameter.
                    Nut         nut = new Nut (diam, reader.ReadDouble(), reader.ReadDouble());
                    listNuts.Add(nut);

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
