/*
 * Groups the bolts of one named standard with the nut and washer standards they pair with, and
 * looks bolts up by diameter name or by rounded numeric diameter. TkBoltCatalog creates and fills
 * these through AddBolt. SaveToFile and ReadFromFile write and read one standard as a tagged,
 * versioned binary record. Reading resolves the nut and washer standards by name through
 * TkBoltCatalog.current, which must point at the catalog being loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorviNia;

namespace TkBolts
{
    public class BoltStandard : DorviNia.ITsLoadSave_R1
    {
        protected string            standard;
        protected List<Bolt>        listBolts;
        protected NutStandard       nutStandard;
        protected WasherStandard    washerStandard;

        /// <summary>
        /// Leaves listBolts null, so AddBolt and the lookups need ReadFromFile or CopyListBolts to
        /// create the list first.
        /// </summary>
        public BoltStandard ()
        {
            listBolts = null;
            nutStandard = null;
            washerStandard = null;
        }
        public BoltStandard (string nomeStandard, NutStandard nutStandard, WasherStandard washerStandard)
        {
            standard = nomeStandard;
            this.nutStandard = nutStandard;
            this.washerStandard = washerStandard;
            listBolts = new List<Bolt>();
        }
        /// <summary>
        /// Replaces this standard's bolts with copies of copyFrom's bolts; each copy shares its
        /// Diametro with its source bolt.
        /// </summary>
        public void CopyListBolts (BoltStandard copyFrom)
        {
            listBolts = new List<Bolt>();
            foreach (Bolt bolt in copyFrom.listBolts)
                listBolts.Add(bolt.GetCopy());
        }

        /// <summary>
        /// The copy keeps the same nut and washer standard objects; only the bolt list and its
        /// bolts are new.
        /// </summary>
        public BoltStandard GetCopy (string standardNewName)
        {
            BoltStandard    copia = new BoltStandard (standardNewName, nutStandard, washerStandard);
            foreach (Bolt bolt in listBolts)
                copia.AddBolt (bolt.GetCopy());

            return copia;
        }
        public string   Standard        => standard;
        public NutStandard   NStandard  => nutStandard;
        public WasherStandard WStandard => washerStandard;

        public void  AddBolt (Bolt bolt)
        {
            listBolts.Add(bolt);
        }

        public bool ContainsDiam (string diametro)
        {
            foreach (Bolt bolt in listBolts)
            {
                if (bolt.BoltDiametro.nome == diametro)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Diametro has no Equals override, so Contains compares references. Bolts that share a
        /// catalog Diametro give one entry, while bolts read by ReadFromFile each hold their own
        /// instance.
        /// </summary>
        public Diametro[] ListDiametros()
        {
            List<Diametro>  diams = new List<Diametro>();

            foreach (Bolt bolt in listBolts)
            {
                if (!diams.Contains(bolt.BoltDiametro))
                    diams.Add(bolt.BoltDiametro);
            }
            return diams.ToArray();
        }

        public Bolt FindBolt (string diamNome)
        {
            foreach (Bolt bolt in listBolts)
            {
                if (bolt.BoltDiametro.nome == diamNome)
                    return bolt;
            }
            return null;
        }
        /// <summary>
        /// Compares values rounded to two decimals, so 12.704 finds a bolt stored as 12.7 but 12.71
        /// does not; the first match wins.
        /// </summary>
        public Bolt FindBolt (double diam)
        {
            foreach (Bolt bolt in listBolts)
            {
                if (Math.Round(bolt.BoltDiametro.diam, 2) == Math.Round (diam, 2))
                    return bolt;
            }
            return null;
        }

        /// <summary>
        /// Walks from the end and removes only the last bolt with that name, then stops; an unknown
        /// name changes nothing.
        /// </summary>
        public void DelBolt (string diametro)
        {
            for (int i=listBolts.Count - 1; i>-1; i--)
            {
                Bolt bolt = listBolts[i];
                if (bolt.BoltDiametro.nome == diametro)
                {
                    listBolts.Remove(bolt);
                    return;
                }
            }
        }

        public int  GetLoadSaveID()
        {
            return (int)LoadSave.IDObjectEnum.TsBoltStd;
        }
        /// <summary>
        /// Layout: type tag, version byte 1, standard name, nut and washer standard names and bolt
        /// count. Each bolt then adds its diameter name and value, head diameter, head height and
        /// thread. A null nut or washer standard throws inside the try and yields false.
        /// </summary>
        public bool SaveToFile (System.IO.BinaryWriter writer)
        {
            try
            {
                writer.Write((int)LoadSave.IDObjectEnum.TsBoltStd);
                writer.Write((byte)1);
                writer.Write(standard);
                writer.Write(NStandard.Nome);
                writer.Write(WStandard.Nome);
                writer.Write(listBolts.Count);
                foreach (Bolt bolt in listBolts)
                {
                    writer.Write(bolt.BoltDiametro.nome);
                    writer.Write(bolt.BoltDiametro.diam);
                    writer.Write(bolt.HeadDiam);
                    writer.Write(bolt.HeadAlt);
                    writer.Write(bolt.Thread);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        public bool ReadFromFile (System.IO.BinaryReader reader)
        {
            try
            {
                int resulttype = reader.ReadInt32();
                if (resulttype != (int)LoadSave.IDObjectEnum.TsBoltStd)
                    return false;

                int version = reader.ReadByte();
                standard = reader.ReadString();
                // An unknown name leaves the field null. The catalog loads nut and washer
                // standards before bolt standards so these lookups can succeed.
                nutStandard = TkBoltCatalog.current.FindNutStandard(reader.ReadString());
                washerStandard = TkBoltCatalog.current.FindWasherStandard(reader.ReadString());
                int     nBolts = reader.ReadInt32();
                listBolts = new List<Bolt>();

                for (int i=0; i<nBolts; i++)
                {
                    Diametro    diam = new Diametro (reader.ReadString(), reader.ReadDouble());
                    double      headDiam = reader.ReadDouble();
                    double      headAlt = reader.ReadDouble();
                    double      thread = 0.0;

                    // Version 0 records carry no thread value, so those bolts get 0.0.
                    if (version > 0)
                        thread = reader.ReadDouble();

                    Bolt        bolt = new Bolt (diam, headDiam, headAlt, thread);
                    listBolts.Add(bolt);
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
