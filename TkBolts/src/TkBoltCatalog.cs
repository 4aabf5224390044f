/*
 * Maintains a catalog of named diameters and of nut, washer and bolt standards that refer to them,
 * with lookups by name and combined dimension queries. Entries are added bottom-up. A nut, washer
 * or bolt is accepted only when its Diametro and its standard already exist, and a bolt standard
 * only when its nut and washer standards exist. Deletions refuse to remove anything a bolt
 * standard still uses. The whole catalog is saved and loaded as one binary record in an order that
 * lets nested bolt standards resolve their nut and washer standards by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DorviNia;
using TkLanguages;

namespace TkBolts
{
    public class TkBoltCatalog : DorviNia.ITsLoadSave_R1
    {
        /// <summary>
        /// Each list stays null until its first Add call or ReadFromFile creates it; the Find, List
        /// and Del methods iterate the lists directly and need them to exist.
        /// </summary>
        private List<Diametro>              listDiametros   = null;
        private List<BoltStandard>          listBoltStandards = null;
        private List<NutStandard>           listNutStandards = null;
        private List<WasherStandard>        listWasherStandards = null;

        /// <summary>
        /// With the default true the built-in tables are loaded; passing false leaves every list
        /// null until Add calls or ReadFromFile create them.
        /// </summary>
        public TkBoltCatalog(bool CriaDefaultData = true)
        {
            if (CriaDefaultData)
                 LeBoltCatalogo();
        }
        /// <summary>
        /// Without a file name the user is asked for one through LoadSaveUtil; when no name comes
        /// back nothing is saved.
        /// </summary>
        public void SalvaTabela (string fname = null)
        {
            bool    OK = false;

            if (fname == null)
                fname = DorviNia.LoadSaveUtil.AskSaveFileName("Save Bolt Catalog", "tab");

            // OK holds the negation of Save's result, so the localized problem message appears
            // only when Save returns false.
            if (fname != null)
                OK =  !DorviNia.LoadSave.Save (this, fname);

            if (OK)
                DorviNia.TsShowDialog.Message(cLanguage.GetString("TabBoltFileProb"), null);
        }

        /// <summary>
        /// Fills the built-in tables. The order matters: diameters come first because AddNut,
        /// AddWasher and AddBolt look each one up by name and return false without adding when it
        /// is missing. Nut and washer standards come next because AddBoltStandard requires them.
        /// </summary>
        private void LeBoltCatalogo()
        {
            // The first group is named by fractions, the second by whole numbers equal to their
            // values; later tables refer to these names.
            AddDiametro("3/8", 9.5);
            AddDiametro("1/2", 12.7);
            AddDiametro("5/8", 15.88);
            AddDiametro("3/4", 19.05);
            AddDiametro("7/8", 22.23);
            AddDiametro("1", 25.4);
            AddDiametro("1.1/8", 28.58);
            AddDiametro("1.1/4", 31.75);
            AddDiametro("1.3/8", 34.95);
            AddDiametro("1.1/2", 38.1);
            AddDiametro("10", 10);
            AddDiametro("12", 12);
            AddDiametro("16", 16);
            AddDiametro("20", 20);
            AddDiametro("22", 22);
            AddDiametro("24", 24);
            AddDiametro("27", 27);
            AddDiametro("30", 30);
            AddDiametro("33", 33);
            AddDiametro("36", 36);

            // AddNut takes height then outer diameter, so the "3/8" HEX nut gets Altura 9.52 and
            // Diametro 15.88.
            AddNutStandard ("HEX");
            AddNut ("HEX", "3/8", 9.52, 15.88);
            AddNut ("HEX", "1/2", 11.11, 22.23);
            AddNut ("HEX", "5/8", 14.29, 26.99);
            AddNut ("HEX", "3/4", 15.08, 33.34);
            AddNut ("HEX", "7/8", 19.05, 38.1);
            AddNut ("HEX", "1", 22.23, 44.45);
            AddNut ("HEX", "1.1/8", 25.4, 49.21);
            AddNut ("HEX", "1.1/4", 26.99, 55.56);
            AddNut ("HEX", "1.3/8", 30.16, 60.33);
            AddNut ("HEX", "1.1/2", 33.34, 66.68);

            AddNutStandard ("HEAVY");
            AddNut ("HEAVY", "3/8", 9.52, 20.63);
            AddNut ("HEAVY", "1/2", 12.7, 25.4);
            AddNut ("HEAVY", "5/8", 15.88, 31.75);
            AddNut ("HEAVY", "3/4", 19.05, 36.51);
            AddNut ("HEAVY", "7/8", 21.16, 42.86);
            AddNut ("HEAVY", "1", 25.4, 47.63);
            AddNut ("HEAVY", "1.1/8", 28.58, 52.39);
            AddNut ("HEAVY", "1.1/4", 31.75, 58.74);
            AddNut ("HEAVY", "1.3/8", 34.92, 53.5);
            AddNut ("HEAVY", "1.1/2", 38.1, 69.85);

            AddNutStandard ("HEAVY_M");
            AddNut ("HEAVY_M", "10", 10, 19.0);
            AddNut ("HEAVY_M", "12", 12, 21.9);
            AddNut ("HEAVY_M", "16", 16, 31.2);
            AddNut ("HEAVY_M", "20", 20, 39.3);
            AddNut ("HEAVY_M", "22", 22, 41.6);
            AddNut ("HEAVY_M", "24", 24, 47.3);
            AddNut ("HEAVY_M", "27", 27, 53.1);
            AddNut ("HEAVY_M", "30", 30, 57.7);
            AddNut ("HEAVY_M", "33", 33, 57.7);
            AddNut ("HEAVY_M", "36", 36, 69.3);

            AddWasherStandard ("STANDARD");
            // AddWasher takes outer diameter then thickness, so the "3/8" STANDARD washer gets
            // Diametro 16.03 and Altura 4.76.
            AddWasher ("STANDARD", "3/8", 16.03, 4.76);
            AddWasher ("STANDARD", "1/2", 25.4, 4.76);
            AddWasher ("STANDARD", "5/8", 26.99, 4.76);
            AddWasher ("STANDARD", "3/4", 33.34, 4.76);
            AddWasher ("STANDARD", "7/8", 38.1, 4.76);
            AddWasher ("STANDARD", "1", 44.45, 4.76);
            AddWasher ("STANDARD", "1.1/8", 49.21, 4.76);
            AddWasher ("STANDARD", "1.1/4", 55.56, 4.76);
            AddWasher ("STANDARD", "1.3/8", 60.33, 4.76);
            AddWasher ("STANDARD", "1.1/2", 66.68, 4.76);

            AddWasherStandard("STANDARD_M");
            AddWasher("STANDARD_M", "10", 19, 4.6);
            AddWasher("STANDARD_M", "12", 24, 4.6);
            AddWasher("STANDARD_M", "16", 34, 4.6);
            AddWasher("STANDARD_M", "20", 42, 4.6);
            AddWasher("STANDARD_M", "22", 44, 4.6);
            AddWasher("STANDARD_M", "24", 50, 4.6);
            AddWasher("STANDARD_M", "27", 56, 4.6);
            AddWasher("STANDARD_M", "30", 60, 4.6);
            AddWasher("STANDARD_M", "33", 66, 4.6);
            AddWasher("STANDARD_M", "36", 72, 4.6);

            // Each bolt standard names its nut and washer standards, which must already exist.
            // AddBolt takes head diameter, head height and thread, so the "1/2" A325N bolt gets
            // HeadDiam 25.4, HeadAlt 7.94 and Thread 25.
            AddBoltStandard("A325N", "HEAVY", "STANDARD");
            AddBolt("A325N", "1/2", 25.4, 7.94, 25);
            AddBolt("A325N", "5/8", 31.75, 9.52, 32);
            AddBolt("A325N", "3/4", 36.51, 11.91, 35);
            AddBolt("A325N", "7/8", 42.86, 13.49, 38);
            AddBolt("A325N", "1", 47.63, 15.08, 45);
            AddBolt("A325N", "1.1/8", 52.39, 15.08, 51);
            AddBolt("A325N", "1.1/4", 58.74, 19.84, 51);
            AddBolt("A325N", "1.3/8", 63.50, 21.43, 57);
            AddBolt("A325N", "1.1/2", 69.85, 25.4, 57);

            AddBoltStandard("A325", "HEAVY", "STANDARD");
            AddBolt("A325", "1/2", 25.4, 7.94, 25);
            AddBolt("A325", "5/8", 31.75, 9.52, 32);
            AddBolt("A325", "3/4", 36.51, 11.91, 35);
            AddBolt("A325", "7/8", 42.86, 13.49, 38);
            AddBolt("A325", "1", 47.63, 15.08, 45);
            AddBolt("A325", "1.1/8", 52.39, 15.08, 51);
            AddBolt("A325", "1.1/4", 58.74, 19.84, 51);
            AddBolt("A325", "1.3/8", 63.50, 21.43, 57);
            AddBolt("A325", "1.1/2", 69.85, 25.4, 57);

            AddBoltStandard("A490", "HEAVY", "STANDARD");
            AddBolt("A490", "1/2", 25.4, 7.94, 25);
            AddBolt("A490", "5/8", 31.75, 9.52, 32);
            AddBolt("A490", "3/4", 36.51, 11.91, 35);
            AddBolt("A490", "7/8", 42.86, 13.49, 38);
            AddBolt("A490", "1", 47.63, 15.08, 45);
            AddBolt("A490", "1.1/8", 52.39, 15.08, 51);
            AddBolt("A490", "1.1/4", 58.74, 19.84, 51);
            AddBolt("A490", "1.3/8", 63.50, 21.43, 57);
            AddBolt("A490", "1.1/2", 69.85, 25.4, 57);

            AddBoltStandard("A307", "HEX", "STANDARD");
            AddBolt("A307", "3/8", 15.88, 6.35, 25);
            AddBolt("A307", "1/2", 22.23, 9.52, 32);
            AddBolt("A307", "5/8", 26.99, 11.11, 38);
            AddBolt("A307", "3/4", 33.34, 12.7, 44);
            AddBolt("A307", "7/8", 38.1, 14.29, 51);
            AddBolt("A307", "1", 44.45, 17.46, 57);
            AddBolt("A307", "1.1/8", 49.21, 19.05, 64);
            AddBolt("A307", "1.1/4", 55.56, 22.23, 70);
            AddBolt("A307", "1.3/8", 60.33, 23.81, 76);
            AddBolt("A307", "1.1/2", 66.60, 25.4, 83);

            AddBoltStandard("CLASSE8.8", "HEAVY_M", "STANDARD_M");
            AddBolt("CLASSE8.8", "10", 17, 6.5, 26);
            AddBolt("CLASSE8.8", "12", 19, 7.5, 30);
            AddBolt("CLASSE8.8", "16", 27, 10.75, 38);
            AddBolt("CLASSE8.8", "20", 34, 13.4, 46);
            AddBolt("CLASSE8.8", "22", 36, 14.9, 50);
            AddBolt("CLASSE8.8", "24", 41, 15.9, 54);
            AddBolt("CLASSE8.8", "27", 46, 17.9, 60);
            AddBolt("CLASSE8.8", "30", 50, 19.75, 66);
            AddBolt("CLASSE8.8", "33", 50, 21, 72);
            AddBolt("CLASSE8.8", "36", 60, 23.55, 78);
        }
        /// <summary>
        /// Set by ReadFromFile so that BoltStandard.ReadFromFile can resolve nut and washer
        /// standard names against the catalog being loaded.
        /// </summary>
        internal static TkBoltCatalog   current = null;

        /// <summary>
        /// Names are not checked for duplicates; FindDiametro returns the first entry with a given
        /// name.
        /// </summary>
        public void AddDiametro (string diamNome, double diam)
        {
            if (listDiametros == null)
                listDiametros = new List<Diametro>();

            listDiametros.Add(new Diametro(diamNome, diam));
        }
        /// <summary>
        /// Returns true when the name is unknown or the entry was removed. Returns false while any
        /// bolt, nut or washer standard still has an entry with that name.
        /// </summary>
        public bool DelDiametro (string diamNome)
        {
            Diametro    diam = FindDiametro(diamNome);

            if (diam == null)
                return true;

            foreach (BoltStandard boltStd in listBoltStandards)
            {
                Bolt    bolt = boltStd.FindBolt(diamNome);
                if (bolt != null)
                    return false;
            }
            foreach (NutStandard nutStd in listNutStandards)
            {
                Nut     nut = nutStd.FindNut(diamNome);
                if (nut != null)
                    return false;
            }
            foreach (WasherStandard washerStd in listWasherStandards)
            {
                Washer  washer = washerStd.FindWasher(diamNome);
                if (washer != null)
                    return false;
            }
            listDiametros.Remove(diam);
            return true;
        }

        /// <summary>
        /// Linear search by name that returns null when absent. The returned instance is the one
        /// shared by nuts, washers and bolts added through the catalog.
        /// </summary>
        internal Diametro FindDiametro (string diametroNome)
        {
            foreach (Diametro diam in listDiametros)
            {
                if (diam.nome == diametroNome)
                    return diam;
            }
            return null;
        }

        /// <summary>
        /// Porcas
        /// </summary>
        public void AddNutStandard (string nomeNutStandard)
        {
            if (listNutStandards == null)
                listNutStandards = new List<NutStandard>();

            listNutStandards.Add(new NutStandard(nomeNutStandard));
        }
        /// <summary>
        /// First standard whose name matches, or null. BoltStandard.ReadFromFile reaches this
        /// through current while the catalog is loading.
        /// </summary>
        public NutStandard FindNutStandard (string nomeStandard)
        {
            foreach (NutStandard nutStd in listNutStandards)
            {
                if (nutStd.Nome == nomeStandard)
                    return nutStd;
            }
            return null;
        }
        /// <summary>
        /// Returns false without adding anything when either the diameter name or the nut standard
        /// name is unknown; the new Nut shares the catalog's Diametro.
        /// </summary>
        public bool AddNut (string nutStandard, string diametro, double altNut, double diamExterno)
        {
            Diametro diam = FindDiametro (diametro);
            if (diam != null)
            {
                NutStandard nutstd = FindNutStandard (nutStandard);
                if (nutstd != null)
                {
                    nutstd.AddNut (new Nut (diam, altNut, diamExterno));
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Refuses when any bolt standard that uses this nut standard has a bolt with that diameter
        /// name. An unknown nut standard also counts as success and returns true.
        /// </summary>
        public bool DelNut (string nutStandard, string diametro)
        {
            NutStandard nutstd = FindNutStandard (nutStandard);
            if (nutstd != null)
            {
                foreach (BoltStandard boltStd in listBoltStandards)
                {
                    if (boltStd.NStandard.Nome == nutStandard)
                    {
                        if (boltStd.ContainsDiam(diametro))
                            return false;
                    }
                }
                nutstd.DelDiametro (diametro);
                return true;
            }
            else
                return true;
        }
        /// <summary>
        /// Refuses while any bolt standard refers to this nut standard by name; an unknown name
        /// returns true.
        /// </summary>
        public bool DelNutStandard (string nutStandard)
        {
            NutStandard nutstd = FindNutStandard (nutStandard);
            if (nutstd != null)
            {
                foreach (BoltStandard boltStd in listBoltStandards)
                {
                    if (boltStd.NStandard.Nome == nutStandard)
                        return false;
                }
                listNutStandards.Remove(nutstd);
                return true;
            }
            else
                return true;
        }

        /// <summary>
        /// Arruelas
        /// </summary>
        public void AddWasherStandard (string nomeWasherStandard)
        {
            if (listWasherStandards == null)
                listWasherStandards = new List<WasherStandard>();

            WasherStandard washer = new WasherStandard (nomeWasherStandard);
            listWasherStandards.Add(washer);
        }
        /// <summary>
        /// Same rule as FindNutStandard: first match by name, else null.
        /// </summary>
        public WasherStandard   FindWasherStandard (string nomeWStandard)
        {
            foreach (WasherStandard washerStd in listWasherStandards)
            {
                if (washerStd.Nome == nomeWStandard)
                    return washerStd;
            }
            return null;
        }
        /// <summary>
        /// Passes outer diameter then thickness, which matches the Washer constructor's order.
        /// Returns false when the diameter or the washer standard is unknown.
        /// </summary>
        public bool AddWasher (string washerStandard, string diametro, double diamexterno, double espessura)
        {
            Diametro diam = FindDiametro (diametro);
            if (diam != null)
            {
                WasherStandard washerstd = FindWasherStandard (washerStandard);
                if (washerstd != null)
                {
                    washerstd.AddWasher(new Washer (diam, diamexterno, espessura));
                    return true;
                }
                else
                    return false;
            }
            else
                return false;

        }

        /// <summary>
        /// Mirrors DelNut for washers: refused when a bolt standard using this washer standard has
        /// a bolt of that diameter name; an unknown standard returns true.
        /// </summary>
        public bool DelWasher (string washerStandard, string diametro)
        {
            WasherStandard washerstd = FindWasherStandard (washerStandard);
            if (washerstd != null)
            {
                foreach (BoltStandard boltStd in listBoltStandards)
                {
                    if (boltStd.WStandard.Nome == washerStandard)
                    {
                        if (boltStd.ContainsDiam(diametro))
                            return false;
                    }
                }
                washerstd.DelDiametro (diametro);
                return true;
            }
            else
                return true;
        }
        /// <summary>
        /// Mirrors DelNutStandard: blocked while any bolt standard uses this washer standard, true
        /// for an unknown name.
        /// </summary>
        public bool DelWasherStandard (string washerStandard)
        {
            WasherStandard washerstd = FindWasherStandard (washerStandard);
            if (washerstd != null)
            {
                foreach (BoltStandard boltStd in listBoltStandards)
                {
                    if (boltStd.WStandard.Nome == washerStandard)
                        return false;
                }
                listWasherStandards.Remove(washerstd);
                return true;
            }
            else
                return true;
        }

        /// <summary>
        /// Both the nut and the washer standard must be found, otherwise nothing is added and false
        /// is returned. When copyBoltsFrom names an existing standard, its bolts are copied in; an
        /// unknown or empty copyBoltsFrom gives an empty standard. Names are not checked for
        /// duplicates.
        /// </summary>
        public bool AddBoltStandard (string boltStandard, string nutStandard, string washerStandard, string copyBoltsFrom = null)
        {
            // Created before the lookups so FindBoltStandard can iterate it when copyBoltsFrom is
            // given.
            if (listBoltStandards == null)
                listBoltStandards = new List<BoltStandard>();

            NutStandard     nutStd = FindNutStandard (nutStandard);
            WasherStandard  washerStd = FindWasherStandard (washerStandard);
            BoltStandard    existent = null;

            if (!string.IsNullOrEmpty (copyBoltsFrom))
                existent = FindBoltStandard (copyBoltsFrom);

            if (nutStd != null && washerStd != null)
            {
                BoltStandard    boltstd = new BoltStandard (boltStandard, nutStd, washerStd);
                if (existent != null)
                    boltstd.CopyListBolts (existent);

                listBoltStandards.Add(boltstd);
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// First standard whose name matches, else null.
        /// </summary>
        public BoltStandard FindBoltStandard (string boltStandard)
        {
            foreach (BoltStandard boltStd in listBoltStandards)
            {
                if (boltStd.Standard == boltStandard)
                    return boltStd;
            }
            return null;
        }
        /// <summary>
        /// Adds only when both names resolve. The bolt shares the catalog's Diametro instance,
        /// which lets BoltStandard.ListDiametros merge entries by reference.
        /// </summary>
        public bool AddBolt (string boltStandard, string diametro, double diamExt, double altBolt, double thread)
        {
            BoltStandard    boltStd = FindBoltStandard(boltStandard);
            Diametro        diam = FindDiametro(diametro);

            if (boltStd != null && diam != null)
            {
                boltStd.AddBolt (new Bolt (diam, diamExt, altBolt, thread));
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Looks up the numeric value behind a diameter name within one bolt standard; for example,
        /// ("A325", "3/4") gives 19.05. diam stays 0.0 when the standard or the bolt is missing.
        /// </summary>
        public bool GetDiametroBolt (string boltStandard, string boltDiametro, out double diam)
        {
            diam = 0.0;
            BoltStandard boltStd = FindBoltStandard (boltStandard);
            if (boltStd != null)
            {
                Bolt    bolt = boltStd.FindBolt(boltDiametro);
                if (bolt != null)
                {
                    diam = bolt.BoltDiametro.diam;
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Does nothing when the standard is unknown.
        /// </summary>
        public void DelBolt (string boltStandard, string diametro)
        {
            BoltStandard boltStd = FindBoltStandard(boltStandard);
            if (boltStd != null)
                boltStd.DelBolt(diametro);
        }
        /// <summary>
        /// A new array over the catalog's own Diametro objects, in insertion order.
        /// </summary>
        public Diametro[] ListDiametros()
        {
            return listDiametros.ToArray();
        }
        /// <summary>
        /// Returns null, not an empty array, for an unknown standard; the nut and washer versions
        /// below behave the same way.
        /// </summary>
        public Diametro[] ListDiametrosBoltStandard (string boltStandard)
        {
            BoltStandard boltStd = FindBoltStandard (boltStandard);
            if (boltStd != null)
                return boltStd.ListDiametros();
            else
                return null;
        }
        public Diametro[] ListDiametrosNutStandard (string nutStandard)
        {
            NutStandard nutStd = FindNutStandard (nutStandard);
            if (nutStd != null)
                return nutStd.ListDiametros();
            else
                return null;
        }
        public Diametro[] ListDiametrosWasherStandard (string washerStandard)
        {
            WasherStandard washerStd = FindWasherStandard (washerStandard);
            if (washerStd != null)
                return washerStd.ListDiametros();
            else
                return null;
        }
        /// <summary>
        /// Names come back in insertion order, so index 0 is DefaultBoltStandard.
        /// </summary>
        public string[] ListBoltStandards()
        {
            string[] names = new string[listBoltStandards.Count];
            for (int i=0; i<listBoltStandards.Count; i++)
            {
                BoltStandard boltStd = listBoltStandards[i];
                names[i] = boltStd.Standard;
            }
            return names;
        }
        public string[] ListWasherStandards()
        {
            string[]    names = new string[listWasherStandards.Count];

            for (int i = 0; i < listWasherStandards.Count; i++)
            {
                WasherStandard washerStd = listWasherStandards[i];
                names[i] = washerStd.Nome;
            }
            return names;
        }

        public string[] ListNutStandards()
        {
            string[]    names = new string[listNutStandards.Count];
            for (int i = 0; i < listNutStandards.Count; i++)
            {
                NutStandard nutStd = listNutStandards[i];
                names[i] = nutStd.Nome;
            }
            return names;
        }
        public Washer FindWasher (string washerStandard, string diametro)
        {
            WasherStandard wstd = FindWasherStandard (washerStandard);
            if (wstd != null)
            {
                return wstd.FindWasher(diametro);
            }
            else
                return null;
        }

        public Nut FindNut (string nutStandard, string diametro)
        {
            NutStandard nutstd = FindNutStandard (nutStandard);
            if (nutstd != null)
                return nutstd.FindNut (diametro);
            else
                return null;
        }

        public Bolt FindBolt (string boltStandard, string diametro)
        {
            BoltStandard boltStd = FindBoltStandard (boltStandard);
            if (boltStd != null)
                return boltStd.FindBolt (diametro);
            else
                return null;
        }

        public bool ExisteBoltStandard (string standard)
        {
            return (FindBoltStandard(standard) != null);
        }
        /// <summary>
        /// The first bolt standard added or loaded, which is "A325N" with the built-in data; an
        /// empty list makes the indexer throw.
        /// </summary>
        public string DefaultBoltStandard { get { return listBoltStandards[0].Standard; } }

        /// <summary>
        /// Fills head, nut and washer sizes for a numeric bolt diameter, which FindBolt matches
        /// after rounding to two decimals. For example, "A325" with 19.05 takes HeadDiam 36.51 and
        /// HeadAlt 11.91 from the "3/4" bolt. Outputs start at 0.0, and the method returns false at
        /// the first missing piece, so head values may already be set when the nut or washer is not
        /// found.
        /// </summary>
        public bool GetBoltDimensions (string standard, double diam, out double HeadDiam, out double HeadAlt, out double NutDiam, out double NutAlt,
                                       out double WasherDiam, out double WasherAlt)
        {
            HeadDiam = 0.0;
            HeadAlt = 0.0;
            NutDiam = 0.0;
            NutAlt = 0.0;
            WasherDiam = 0.0;
            WasherAlt = 0.0;
            BoltStandard boltStd = FindBoltStandard(standard);
            if (boltStd == null)
                return false;

            Bolt    bolt = boltStd.FindBolt (diam);
            if (bolt == null)
                return false;

            HeadDiam = bolt.HeadDiam;
            HeadAlt = bolt.HeadAlt;

            // The nut and washer come from the standards this bolt standard was created with,
            // searched by the same numeric diameter.
            NutStandard nutStd = boltStd.NStandard;
            Nut     nut = nutStd.FindNut(diam);
            if (nut != null)
            {
                NutDiam = nut.Diametro;
                NutAlt = nut.Altura;
            }
            else
                return false;

            WasherStandard  washerStd = boltStd.WStandard;
            Washer  washer = washerStd.FindWasher (diam);
            if (washer != null)
            {
                WasherDiam = washer.Diametro;
                WasherAlt = washer.Altura;
            }
            else
                return false;

            return true;
        }

        /// <summary>
        /// The same tag SaveToFile writes first and ReadFromFile checks.
        /// </summary>
        public int GetLoadSaveID()
        {
            return (int)LoadSave.IDObjectEnum.TsBoltsCatalog;
        }
        /// <summary>
        /// Writes the type tag, version byte 0 and the diameters as name and value pairs, then the
        /// washer, nut and bolt standards, each preceded by its count. Bolt standards come last
        /// because reading them resolves nut and washer standard names. A child that returns false
        /// stops the write partway, and any exception returns false.
        /// </summary>
        public bool SaveToFile (System.IO.BinaryWriter writer)
        {
            try
            {
                writer.Write((int)LoadSave.IDObjectEnum.TsBoltsCatalog);
                writer.Write((byte)0);
                writer.Write(listDiametros.Count);

                foreach (Diametro diam in listDiametros)
                {
                    writer.Write(diam.nome);
                    writer.Write(diam.diam);
                }

                writer.Write(listWasherStandards.Count);
                foreach (WasherStandard washerStd in listWasherStandards)
                {
                    if (!washerStd.SaveToFile(writer))
                        return false;
                }
                writer.Write(listNutStandards.Count);
                foreach (NutStandard nutStd in listNutStandards)
                {
                    if (!nutStd.SaveToFile(writer))
                        return false;
                }

                writer.Write(listBoltStandards.Count);
                foreach (BoltStandard boltStd in listBoltStandards)
                {
                    if (!boltStd.SaveToFile(writer))
                        return false;
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Points current at this catalog for the whole read so nested BoltStandard records can
        /// look up their nut and washer standards. current goes back to the previous catalog only
        /// when an exception is caught, and it stays on this catalog after any return.
        /// </summary>
        public bool ReadFromFile (System.IO.BinaryReader reader)
        {
            TkBoltCatalog   old = current;
            current = this;
            try
            {
                int resulttype = reader.ReadInt32();
                if (resulttype != (int)LoadSave.IDObjectEnum.TsBoltsCatalog)
                    return false;

                int version = reader.ReadByte();
                int nDiam = reader.ReadInt32();

                // Each list is replaced as its section is read, so a failure partway leaves the
                // earlier sections already replaced.
                listDiametros = new List<Diametro>();

                for (int i=0; i<nDiam; i++)
                {
                    Diametro diam = new Diametro(reader.ReadString(), reader.ReadDouble());
                    listDiametros.Add(diam);
                }
                int nWasher = reader.ReadInt32();
                listWasherStandards = new List<WasherStandard>();

                for (int i = 0; i < nWasher; i++)
                {
                    WasherStandard  washerStd = new WasherStandard();

                    if (!washerStd.ReadFromFile(reader))
                        return false;

                    listWasherStandards.Add(washerStd);
                }

                // Nuts are loaded here, after washers and before bolts, so the lookups that bolt
                // standards make through current can find both.
                int nNut = reader.ReadInt32();
                listNutStandards = new List<NutStandard>();
                for (int i = 0; i < nNut; i++)
                {
                    NutStandard nutStd = new NutStandard();
                    if (!nutStd.ReadFromFile(reader))
                        return false;
                    listNutStandards.Add(nutStd);
                }

                int nBolt = reader.ReadInt32();
                listBoltStandards = new List<BoltStandard>();
                for (int i = 0; i < nBolt; i++)
                {
                    // Uses the parameterless constructor; ReadFromFile fills every field.
                    BoltStandard boltStd = new BoltStandard();
                    if (!boltStd.ReadFromFile(reader))
                        return false;

                    listBoltStandards.Add(boltStd);
                }

                return true;
            }
            catch
            {
                current = old;
                return false;
            }
        }
    }
}
