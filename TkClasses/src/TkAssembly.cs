/*
 * Groups a main part and secondary parts, kept as ids in a TkAssemblyPartsCollection, into one
 * model object. Each member part points back through its Assembly.AssemblyID, and lookups accept
 * only parts whose link still matches this assembly's ID. Weld methods forward to the model's
 * Welds store and do nothing when the assembly has no model. GetListParts resolves the ids and
 * groups the parts by mark into AssemblyPart rows, which Peso sums and GetLM prints as a padded
 * text table. Explode and UnExplode clear and restore the links, and SaveToFile and ReadFromFile
 * keep the ids in a versioned binary record ahead of the base data.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.IO;
using TkLanguages;
using DorviNia;

namespace TkClasses
{
    public class TkAssembly: TkObject
    {
        /// <summary>
        /// Holds the main part id and the secondary part ids. MainPartID and PartsID read through
        /// it, and ReadFromFile writes into it directly.
        /// </summary>
        public TkAssemblyPartsCollection PartsCollection;          
        #region AssemblyPart
        /// <summary>
        /// One row of the parts list, made of the parts that share a mark. The first entry in
        /// listMarks supplies dimension, profile and material, and the number of entries gives the
        /// quantity.
        /// </summary>
        public class AssemblyPart
        {
            public string mark;
            public List<TkObject> listMarks;
            public AssemblyPart(TkObject tk)
            {
                this.mark = tk.Mark;
                // An unmarked part takes its ID's text as its mark. In GetListParts each unmarked
                // secondary part therefore gets its own row, because its empty Mark never equals
                // such a mark.
                if (mark == "") mark = tk.Identificador.ID.ToString();
                this.listMarks = new List<TkObject> { tk };
            }
            public string Dimensao
            {
                get
                {
                    // Only the first part is measured, so every part in a row is treated as the
                    // same size. A plate's gross width and height are rounded to no decimals, e.g.
                    // 250.4 by 100 gives "250X100". The N formats add culture group separators, so
                    // 1500 prints as "1,500" in an English culture.
                    TkObject tk = this.listMarks[0];
                
                    if (tk is TkBarra)
                    {
                        TkBarra barra = tk as TkBarra;
                        return barra.ComprimentoReal.ToString("N2");
                    }
                    else if (tk is TkContourPlate)
                    {
                        TkContourPlate chp = tk as TkContourPlate;
                        double w, h;
                        chp.PlateGeometry.GrossArea(out w, out h);
                        return w.ToString("N0") + "X" + h.ToString("N0");
                    }
                    return "";
                }
            }
            public double Peso
            {
                get
                {
                    // Row weight is the first part's weight times the number of parts, e.g. a bar
                    // weighing 12.5 in a row of four gives 50. Types other than bar and plate
                    // weigh 0.
                    TkObject tk = this.listMarks[0];
                    if (tk is TkBarra)
                    {
                        TkBarra barra = tk as TkBarra;
                        return barra.Peso * this.listMarks.Count;
                    }
                    else if (tk is TkContourPlate)
                    {
                        TkContourPlate chp = tk as TkContourPlate;
                        return chp.Peso* this.listMarks.Count;
                    }
                    return 0;
                }
            }  
            
            public string Bitola
            {
                get
                {
                    // Types other than bar and plate give an empty string, which GetLM then pads
                    // like any other value.
                    TkObject tk = this.listMarks[0];
                    if (tk is TkBarra)
                    {
                        TkBarra barra = tk as TkBarra;
                        return barra.Bitola;
                    }
                    else if (tk is TkContourPlate)
                    {
                        TkContourPlate chp = tk as TkContourPlate;
                        return chp.Bitola;
                    }
                    return "";
                }
            }      
            public string Material
            {
                get
                {
                    // Unlike the other properties there is no type test here, so the Material of
                    // any TkObject is read.
                    TkObject tk = this.listMarks[0];
                    return tk.Material.MaterialName;
                }
            }                   
        }
        #endregion

        //-----------------------------------------------------------------
        public TkAssembly(string nome, TkObject MainPart, TkObject[] Parts) : base(nome, "")
        {
            // Only the main part is linked here, by writing this assembly's ID into it. The
            // secondary parts go to the collection as given.
            MainPart.Assembly.AssemblyID = this.Identificador.ID;
            this.PartsCollection = new TkAssemblyPartsCollection(this, MainPart, Parts);
        }

        //-----------------------------------------------------------------
        public TkAssembly() :base("Assembly", "") 
        {
            // The collection must exist even when empty, because ReadFromFile writes the loaded
            // ids straight into it.
            this.PartsCollection = new TkAssemblyPartsCollection(this);
        }

        //-----------------------------------------------------------------
        public override void Select()
        {
            // Parts that are no longer in the model are skipped. Unlike GetMainPart, this does not
            // check the AssemblyID link.
            TkObject tk = base.model.TkObjects.FindID(this.PartsCollection.MainPartID);
            if (tk != null) tk.Select();
            int[] ids = this.PartsCollection.PartsID;
            foreach (int id in ids)
            {
                tk = base.model.TkObjects.FindID(id);
                if (tk != null) tk.Select();
            }
        }

        //-----------------------------------------------------------------
        public override Entity[] EntitiesToDraw(TkView view)
        {
            // The assembly has no geometry of its own, so it returns an empty array and nothing is
            // drawn for it.
            return new Entity[0];
        } 
              
        //-----------------------------------------------------------------
        public void DelWeld(Int32 part1, Int32 part2)
        {
            // Each weld method does nothing without a model. This one removes the welds between
            // the two given part ids.
            if (this.model != null)
            {
                this.model.Welds.Remove(part1, part2);
            }
        }

        //-----------------------------------------------------------------
        public void DelAllWelds()
        {
            if (this.model != null)
            {
                // Removes every weld that the Welds store associates with this assembly.
                this.model.Welds.Remove(this);
            }
        }
        //-----------------------------------------------------------------
        public void DelWelds(Int32 part)
        {
            if (this.model != null)
            {
                // Removes the welds that involve the given part id.
                this.model.Welds.Remove(part);
            }
        }

        //-----------------------------------------------------------------
        public TkSolda[] ListaSoldas()
        {
            // Returns null, not an empty array, when there is no model, so callers must check for
            // null. GetPecasSoldadasEm and FindSolda return empty arrays instead.
            if (this.model != null) return this.model.Welds.WeldsFromAssembly(this);
            else return null;
        }

        //-----------------------------------------------------------------
        public TkSolda AddWeld(Int32 weldMainPart, Int32 weldSecnPart, Int32 teklaID = 0, Plane weldPlane = null)
        {
            // The new weld stores the given TeklaID value (0 when omitted) and the optional plane
            // before Insert adds it. Null is returned when there is no model.
            if (this.model != null)
            {
                TkSolda solda = new TkSolda(weldMainPart, weldSecnPart, weldPlane);
                solda.Identificador.TeklaID = teklaID;
                solda.Insert();
                return solda;
            }
            return null;
        }

        //----------------------------------------------------------------
        public TkPeca[] GetPecasSoldadasEm(TkPeca peca)
        {
            // Gives the parts welded directly to peca. GetTodasPecasSoldadas follows these links
            // repeatedly.
            if (this.model != null) return this.model.Welds.PartsWeldedWith(peca);
            else return new TkPeca[0];
        }

        //----------------------------------------------------------------
        public TkSolda[] FindSolda(TkPeca peca1, TkPeca peca2)
        {
            // Both parts must be non-null. Otherwise, or without a model, an empty array is
            // returned.
            if (this.model != null && peca1 != null && peca2 != null) return this.model.Welds.FindWelds(peca1.Identificador.ID, peca2.Identificador.ID);
            else return new TkSolda[0];
        }

        //----------------------------------------------------------------
        public TkPeca[] GetTodasPecasSoldadas(TkPeca peca)
        {
            // Breadth-first walk over the weld links. Each round adds the current frontier to
            // lPecas and gathers, as the next frontier, the neighbours not yet in lPecas, stopping
            // when a round finds none. With A welded only to B, the call for A adds B, then
            // reaches A through B and adds it, so the result is B, A. A part with no welds gives
            // an empty array.
            List<TkPeca> lPecas = new List<TkPeca>();
            if (this.model != null)
            {
                TkPeca[] array = this.GetPecasSoldadasEm(peca);
                while (array.Length != 0)
                {
                    List<TkPeca> list2 = new List<TkPeca>();
                    for (Int32 i = 0; i < array.Length; i++)
                    {
                        lPecas.Add(array[i]);
                        TkPeca[] pecasSoldasEm = this.GetPecasSoldadasEm(array[i]);
                        for (Int32 j = 0; j < pecasSoldasEm.Length; j++)
                        {
                            if (!lPecas.Contains(pecasSoldasEm[j])) list2.Add(pecasSoldasEm[j]);
                        }
                    }
                    array = list2.ToArray();
                }
            }
            return lPecas.ToArray();
        }        
        //------------------------------------------------------------------
        public Int32 MainPartID
        {
            get { return PartsCollection.MainPartID; }
                
        }
        //------------------------------------------------------------------
        public Int32[] PartsID
        {
            get { return PartsCollection.PartsID; }
            
        }       
        //------------------------------------------------------------------
        public TkObject GetMainPart()
        {
            // Returns the main part only while it still points back to this assembly. After
            // Explode, or when the id is missing from the model, null is returned. The model is
            // not checked, so it must be set.
            TkObject tkMain = this.model.TkObjects.FindID(this.MainPartID);
            if (tkMain != null && tkMain.Assembly != null && tkMain.Assembly.AssemblyID == this.Identificador.ID)
            return tkMain;
        
            return null;
        }
        //--------------------------------------------------------------
        public void RemovePeca(TkObject tk)
        {
            // Removing the main part dissolves the whole assembly through Explode. Any other part
            // is dropped from the collection and its welds are deleted.
            if (tk.Identificador.ID == this.MainPartID) this.Explode();
            else
            {
                this.PartsCollection.RemovePart(tk);
                this.DelWelds(tk.Identificador.ID);
            }
        }
        //--------------------------------------------------------------
        public void Explode()
        {
            // Nothing happens if the main part is not found or is no longer linked. Explode itself
            // does not clear MainPartID or PartsID, and UnExplode reads those ids to relink the
            // same parts.
            TkObject tkMain = this.GetMainPart();
            if (tkMain == null) return;
            // Setting AssemblyID to 0 breaks the link that GetMainPart and FindSecundaryParts
            // test, so the parts no longer resolve as members.
            tkMain.Assembly.AssemblyID = 0;
            List<TkObject> listaParts = this.PartsCollection.GetSecondaryParts();
            foreach (TkObject tk in listaParts) tk.Assembly.AssemblyID = 0;
            // The welds are taken out of the model here. The overload UnExplode(TkSolda[])
            // reinserts whatever welds the caller kept, for example from ListaSoldas.
            if (this.model != null) this.model.Welds.Remove(this);
            this.Remove();           
        }

        //------------------------------------------------------------------
        internal void UnExplode()
        {
            // Reverses Explode: the parts are linked back, then the assembly is inserted again.
            // The main part must be found. The parts are found by their ids, as Explode cleared
            // the assembly ids that GetMainPart and GetSecondaryParts check.
            TkObject tkMain = this.model.TkObjects.FindID(this.MainPartID);
            tkMain.Assembly.AssemblyID = this.Identificador.ID;
            foreach (int id in this.PartsID)
            {
                TkObject tk = this.model.TkObjects.FindID(id);
                // Secondary parts missing from the model are skipped.
                if (tk != null) tk.Assembly.AssemblyID = this.Identificador.ID;
            }
            this.Insert();
        }
        //------------------------------------------------------------------
        internal void UnExplode(TkSolda[] listOldSoldas)
        {
            // The saved welds are reinserted only after the assembly and its links are back in the
            // model.
            this.UnExplode();
            foreach (TkSolda solda in listOldSoldas)
            {
                solda.Insert();
                if (solda.Identificador.TeklaID > 0) this.model.TkObjects.DelDeletedTeklaObject(solda.Identificador.TeklaID);
            }
        }
        //------------------------------------------------------------------
        public Double Peso
        {
            get
            {
                // Sums the row weights. The result is 0 when there is no model or the main part is
                // missing, since GetListParts then returns an empty list.
                List<AssemblyPart> parts = GetListParts();
                Double peso = 0;
                foreach (AssemblyPart assPart in parts) peso += assPart.Peso;

                return peso;
            }
        }
        
        //------------------------------------------------------------------
        private List<TkObject> FindSecundaryParts()
        {
            
            // Resolves PartsID against the model and keeps only parts still linked to this
            // assembly, so exploded or reassigned parts drop out. The model must be set.
            List<TkObject> list = new List<TkObject>();
            for (int i = 0; i < this.PartsID.Length; i++)
            {
                TkObject tk = this.model.TkObjects.FindID(this.PartsID[i]);
                if (tk != null && tk.Assembly.AssemblyID == this.Identificador.ID) list.Add(tk);
            }
            return list;
        }

        //------------------------------------------------------------------
        public List<AssemblyPart> GetListParts()
        {
            #region original            
            // The main part is always the first row. Each secondary part joins the row with its
            // mark, including the main part's row, or starts a new row. E.g. main part M1 with
            // secondaries P1, P1 and P2 gives rows M1×1, P1×2 and P2×1.
            if (this.model != null)
            {
                List<AssemblyPart> listAssParts = new List<AssemblyPart>();

                // If the main part id does not resolve, a warning carrying the assembly ID is
                // added and the method falls through to the empty list.
                TkObject tkMain = this.model.TkObjects.FindID(this.MainPartID);
                if (tkMain != null)
                {
                    AssemblyPart assPartMain = new AssemblyPart(tkMain);
                    listAssParts.Add(assPartMain);
                    List<TkObject> secPArts = this.FindSecundaryParts();
                    foreach (TkObject tk in secPArts)
                    {
                        if (tk != null)
                        {
                            Boolean exists = false;
                            foreach (AssemblyPart ass in listAssParts)
                            {
                                if (ass.mark == tk.Mark)
                                {
                                    ass.listMarks.Add(tk);
                                    exists = true;
                                }
                            }
                            if (!exists)
                            {
                                AssemblyPart assPart = new AssemblyPart(tk);
                                listAssParts.Add(assPart);
                            }
                        }
                    }               
                    return listAssParts;
                }
                else cWarnings.Add(new cWarning(new string[] { "Assembly Erro Interno", "Main part not found", "Assembly ID :" + this.Identificador.ID.ToString() }));
            }
               #endregion
            return new List<AssemblyPart>();
        }
        //------------------------------------------------------------------
        public List<String> GetLM()
        {
            List<AssemblyPart> parts = GetListParts();
            // Minimum column widths, each widened below to the longest value of its column across
            // all rows.
            Int32 lmMarca = 8;
            Int32 lmNome = 10;
            Int32 lmQuant = 4;
            Int32 lmBitola = 15;
            Int32 lmPeso = 10;

            foreach (AssemblyPart assPart in parts)
            {
                TkObject tk = assPart.listMarks[0];
                if (assPart.mark.Length > lmMarca) lmMarca = assPart.mark.Length;
                if (tk.Nome.Length > lmNome) lmNome = tk.Nome.Length;
                string s = assPart.listMarks.Count.ToString();
                if (s.Length > lmQuant) lmQuant = s.Length;
                if (assPart.Bitola.Length > lmBitola) lmBitola = assPart.Bitola.Length;
                // Weight is measured in the same N2 format it is printed in, so the width fits the
                // printed text.
                s = assPart.Peso.ToString("N2");
                if (s.Length > lmPeso) lmPeso = s.Length;
            }
            List<String> listaRetorno = new List<String>();

            // Headers come from the language resources, so their text depends on the active
            // language.
            String hMarca = TkLanguages.cLanguage.GetString("LMMarca");
            String hNome = TkLanguages.cLanguage.GetString("LMNome");
            String hQuant = TkLanguages.cLanguage.GetString("LMQuant");
            String hBitola = TkLanguages.cLanguage.GetString("LMBitola");
            String hPeso = TkLanguages.cLanguage.GetString("LMPeso");

            // Header cells are padded to the column widths and joined by single spaces. The dashed
            // line added under the header has the same length.
            String cab = hMarca.PadRight(lmMarca) + " " + hNome.PadRight(lmNome) + " " + hQuant.PadRight(lmQuant) + " " + hBitola.PadRight(lmBitola) + " " + hPeso.PadRight(lmPeso);

            String lin = "";
            for (Int32 i = 0; i < cab.Length; i++) lin += "-";
            listaRetorno.Add(cab);
            listaRetorno.Add(lin);
            foreach (AssemblyPart assPart in parts)
            {
                String lApart = "";
                TkObject tk = assPart.listMarks[0];
                lApart += assPart.mark.PadRight(lmMarca) + " ";
                lApart += tk.Nome.PadRight(lmNome) + " ";
                String s = assPart.listMarks.Count.ToString();
                // Quantity and weight are right-aligned with PadLeft, while the text columns are
                // left-aligned. E.g. with width 4, a count of 2 prints as "   2".
                lApart += s.PadLeft(lmQuant) + " ";
                lApart += assPart.Bitola.PadRight(lmBitola) + " ";
                s = assPart.Peso.ToString("N2");
                lApart += s.PadLeft(lmPeso);
                listaRetorno.Add(lApart);
            }
            return listaRetorno;
        }
        //------------------------------------------------------------------
        public override Int32 GetLoadSaveID()
        {
            // Type id that SaveToFile writes first and ReadFromFile checks first.
            return 3;
        }

        //-------------------------------------------------------------------
        public override Boolean SaveToFile(BinaryWriter writer)
        {
            try
            {
                writer.Write(GetLoadSaveID()); //ID tipo objecto
                // Version 2 layout is type id, version byte, main part id, part count, the part
                // ids, then the base object's data. Welds are not part of it.
                writer.Write((Byte)2);
                writer.Write(this.MainPartID);
                writer.Write(this.PartsID.Length);
                foreach (Int32 pid in this.PartsID) writer.Write(pid);
                

                return base.SaveToFile(writer);
            }
            catch
            {
                return false;
            }
        }

        //-------------------------------------------------------------------
        public override Boolean ReadFromFile(BinaryReader reader)
        {
            try
            {
                // A record of another type is rejected before anything else is read.
                if (reader.ReadInt32() != this.GetLoadSaveID()) return false;
                Int32 version = (Int32)reader.ReadByte();
                

                this.PartsCollection.MainPartID = reader.ReadInt32();
                Int32 total = reader.ReadInt32();
                Int32[] array = new Int32[total];
                for (Int32 i = 0; i < total; i++)
                {
                    array[i] = reader.ReadInt32();
                }
                this.PartsCollection.PartsID = array;
                // In versions 0 and 1 the welds follow the part ids as a count and then one entry
                // per weld. In version 0 an entry is three ints (two part ids and a TeklaID
                // value); in version 1 it is a full TkSolda record. Each weld is inserted as soon
                // as it is read.
                if (version < 2)
                {
                    Int32 count = reader.ReadInt32();
                    for (Int32 j = 0; j < count; j++)
                    {
                        if (version == 0)
                        {
                            TkSolda solda = new TkSolda(reader.ReadInt32(), reader.ReadInt32(), (devDept.Geometry.Plane)null);
                            solda.Identificador.TeklaID = reader.ReadInt32();
                            solda.Insert();
                        }
                        else
                        {
                            TkSolda solda = new TkSolda(0, 0, (devDept.Geometry.Plane)null);
                            if (!solda.ReadFromFile(reader)) return false;
                            solda.Insert();
                        }
                    }
                }
                // Base data follows the assembly fields, so reading must keep the same order as
                // writing.
                return base.ReadFromFile(reader);
            }
            catch
            {
                // Any exception gives false, and whatever ids and welds were already loaded stay
                // in place.
                return false;
            }
           
        }
    }
}
