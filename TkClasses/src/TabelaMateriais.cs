/*
 * Keeps a catalog of TkMaterial objects keyed by each one's Material name, optionally seeded from
 * TkMaterial.GetListDefault. Callers can look materials up, add or replace them, remove them, and
 * read them by position. Persistence goes through ITsLoadSave_R1. SaveToFile writes an ID, a
 * version byte, a count and then each material. ReadFromFile checks the same ID, reads the count
 * and passes each material through Add, so a loaded name that is already present replaces the
 * stored entry. SalvaTabela wraps saving with a file-name prompt and a failure message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

using DorviNia;

using TkClasses;

namespace TkClasses
{
    public class TabelaMateriais : ITsLoadSave_R1
    {
        /// <summary>
        /// Result of Add: a new key was inserted, an existing key got a new object, or the input
        /// was null.
        /// </summary>
        public enum eTipoAdd { IncluiuNovo, AtualizouExistente, Erro};
        /// <summary>
        /// Keyed by TkMaterial.Material with the default string comparer, so lookups are
        /// case-sensitive.
        /// </summary>
        Dictionary<string, TkMaterial>  dicMateriais;

        public TabelaMateriais( bool ListaDefault = true )
        {
            dicMateriais = new Dictionary<string, TkMaterial>();

            if (ListaDefault)
            {
                List<TkMaterial> lst = TkMaterial.GetListDefault();

                // Dictionary.Add throws if two default materials share the same Material name.
                foreach (TkMaterial mat in lst)
                    dicMateriais.Add(mat.Material, mat);
            }
        }

        public void SalvaTabela(string fname = null)
        {
            bool ok = false;

            // When no name is passed, the user is asked for one; a null answer skips saving
            // entirely.
            if (fname == null)
                fname = LoadSaveUtil.AskSaveFileName("Save Materials Catalog", "tab");

            // ok is set when LoadSave.Save returns false, and in that case the not-saved message
            // below is shown.
            if (fname != null)
                ok = !LoadSave.Save(this, fname);

            if (ok)
                TsShowDialog.Message(TkLanguages.cLanguage.GetString("TabNotSaved"));
        }

        public TkMaterial GetFirst()
        {
            // Returns the first entry in dictionary enumeration order, which is not sorted by
            // name.
            if (dicMateriais.Count > 0)
                return dicMateriais.ElementAt(0).Value;
            else
                return null;
        }

        public TkMaterial FindMaterial(string material)
        {
            TkMaterial mat = null;

            // A null name returns null here instead of reaching TryGetValue, which throws on a
            // null key.
            if (material != null && 
                dicMateriais.TryGetValue(material, out mat) )
                return mat;
            else
                return null;
        }

        public eTipoAdd Add(TkMaterial mat)
        {

            if (mat == null)
                return eTipoAdd.Erro;
            else if (dicMateriais.ContainsKey(mat.Material))
            {
                // Replaces the stored object with the new instance under the same key, so earlier
                // references to the old object no longer match the table.
                dicMateriais.Remove(mat.Material);
                dicMateriais.Add(mat.Material, mat);

                return eTipoAdd.AtualizouExistente;
            }
            else
            {
                dicMateriais.Add(mat.Material, mat);

                return eTipoAdd.IncluiuNovo;
            }
        }

        public void Remove(TkMaterial mat)
        {
            if (mat != null)
                dicMateriais.Remove(mat.Material);
        }

        public TkMaterial GetIndex(int index)
        {
            // Valid positions are 0 to Count-1; anything else returns null. ElementAt walks the
            // dictionary up to the index, so looping GetIndex over every position costs quadratic
            // time.
            if (index > -1 && index < dicMateriais.Count)
            {
                return dicMateriais.ElementAt(index).Value;
            }
            else
                return null;
        }

        public int Count
        {
            get
            {
                return dicMateriais.Count;
            }
        }

        public TkMaterial [] GetMateriais()
        {
            List<TkMaterial> lst = new List<TkMaterial>();

            // Builds a new array on each call, in the same enumeration order used by GetIndex and
            // GetFirst.
            foreach (var pair in dicMateriais)
            {
                lst.Add( pair.Value );
            }

            return lst.ToArray();
        }

        #region ITsLoadSave

        public int GetLoadSaveID()
        {
            // Tag written first by SaveToFile; ReadFromFile rejects a stream whose first int
            // differs.
            return 34;
        }

        public bool SaveToFile(BinaryWriter writer)
        {
            try
            {
                writer.Write(GetLoadSaveID());
                
                // Version byte, always 0 here; ReadFromFile reads it into ver but nothing branches
                // on it.
                writer.Write((byte)0);

                writer.Write(dicMateriais.Count);

                foreach (var pair in dicMateriais)
                {
                    TkMaterial curMat = pair.Value;

                    // Stops at the first material that fails. Whatever has already been written
                    // stays in the stream.
                    if (!curMat.SaveToFile(writer))
                        return false;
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
                // A mismatched tag returns false before anything is read into the table.
                if (reader.ReadInt32() != this.GetLoadSaveID())
                    return false;

                int ver = (int)reader.ReadByte();

                int cont = reader.ReadInt32();

                // Loaded entries merge into the current dictionary. A table built with
                // ListaDefault keeps defaults absent from the file, and same-named ones are
                // replaced.
                for (int i = 0; i < cont; i++)
                {
                    TkMaterial materNew = new TkMaterial();
                    
                    // On failure partway through, the materials read before the failure remain in
                    // the table.
                    if (!materNew.ReadFromFile(reader))
                        return false;
                    
                    this.Add(materNew);
                }


                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion
    }


}
