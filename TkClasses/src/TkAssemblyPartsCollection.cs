/*
 * Records which TkObjects belong to a TkAssembly by ID: one main part ID plus an array of
 * secondary IDs. IDs are resolved to objects only on demand, through
 * assembly.Model.TkObjects.FindID. Membership is kept on both sides. Adding or promoting a part
 * sets its Assembly.AssemblyID to the assembly's ID, and removing sets it to 0. Lookups keep only
 * objects whose AssemblyID still equals this assembly's ID, so a part claimed by another assembly
 * drops out silently.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorviNia;
using TkClasses;
using devDept.Geometry;
using devDept.Eyeshot.Entities;

namespace TkClasses
{
    public class TkAssemblyPartsCollection
    {
        /// <summary>
        /// Zero means no main part. ChangeMainPart does not move a zero into the secondary list.
        /// </summary>
        private int mainPartId;
        private int[] PartsId;
        TkAssembly assembly;

        public TkAssemblyPartsCollection(TkAssembly assembly)
        {
            this.assembly = assembly;
            mainPartId = 0;
            PartsId = new int[] { };
        }

        /// <summary>
        /// Null entries in Parts are skipped, and duplicates are kept as given. mainPart must be
        /// non-null, and its AssemblyID is not set here, unlike the secondaries.
        /// </summary>
        public TkAssemblyPartsCollection(TkAssembly assembly, TkObject mainPart, TkObject[] Parts)
        {
            this.assembly = assembly;
            this.mainPartId = mainPart.Identificador.ID;
            List<int> lista = new List<int>();
            foreach (TkObject tkObject in Parts)
            {
                if (tkObject != null)
                {
                    tkObject.Assembly.AssemblyID = assembly.Identificador.ID;
                    lista.Add(tkObject.Identificador.ID);
                }
            }
            PartsID = lista.ToArray();
        }

        public int MainPartID
        {
            get { return mainPartId; }
            set { mainPartId = value; }
        }
        public int[] PartsID
        {
            // The getter returns a copy, so callers cannot change the stored array through it. The
            // setter stores the array it is given.
            get { return (int[])PartsId.Clone(); }
            set { PartsId = value; }
        }
        /// <summary>
        /// Checks the main part and the secondaries. ContainsPart checks the secondaries only.
        /// </summary>
        internal bool ContemId(int id)
        {
            if (id == this.MainPartID) return true;
            if (this.PartsId.Contains(id)) return true;
            return false;

        }
        /// <summary>
        /// The main part is not included. IDs that do not resolve, or objects linked to another
        /// assembly, are skipped, so the list can be shorter than PartsID.
        /// </summary>
        public List<TkObject> GetSecondaryParts()
        {
            List<TkObject> lista = new List<TkObject>();
            for (int i = 0; i < PartsId.Length; i++)
            {
                TkObject tk = assembly.Model.TkObjects.FindID(PartsId[i]);
                if (IsPartOk(tk)) lista.Add(tk);
            }
            return lista;
        }
        /// <summary>
        /// The main part comes first, then the secondaries. Only TkPeca instances pass CheckValid,
        /// so a non-TkPeca secondary appears in GetSecondaryParts but not here.
        /// </summary>
        public List<TkPeca> GetAllParts()
        {
            List<TkPeca> lista = new List<TkPeca>();
            TkPeca p;
            

            if (CheckValid(mainPartId, out p)) lista.Add(p);

            foreach (int id in this.PartsID)
            {
                if (CheckValid(id, out p))lista.Add(p);
            }
            return lista;
        }

        private bool IsPartOk(TkObject part)
        {
            return (part != null && part.Assembly != null && part.Assembly.AssemblyID == assembly.Identificador.ID);
        }

        /// <summary>
        /// The main part ID is never touched here. Passing an object that is not in the list still
        /// sets its AssemblyID to 0.
        /// </summary>
        public void RemovePart(TkObject tk)
        {
            List<int> partsID = new List<int>();
            foreach (int id in PartsId)
            {
                if (id != tk.Identificador.ID) partsID.Add(id);
            }
            PartsId = partsID.ToArray();
            tk.Assembly.AssemblyID = 0;
        }

        /// <summary>
        /// Example: main 5 with parts [7,9]. ChangeMainPart on object 9 gives main 9 and parts
        /// [7,5]. The old main part is added to the list but its AssemblyID is not rewritten.
        /// </summary>
        public void ChangeMainPart(TkObject tk)
        {
            //confere caso seja a mesma do assembly
            if (tk.Identificador.ID == mainPartId) return;
            int oldmainpartid = this.MainPartID;
            List<int> lista = PartsId.ToList();
            if (lista.Contains(tk.Identificador.ID)) lista.Remove(tk.Identificador.ID);
            if (oldmainpartid != 0) lista.Add(oldmainpartid);
            mainPartId = tk.Identificador.ID;
            tk.Assembly.AssemblyID = assembly.Identificador.ID;
            PartsId= lista.ToArray();
        }

        public bool ContainsPart(int partID)
        {
            return (PartsId.Contains(partID));
            
        }

        /// <summary>
        /// IDs already present are not added again. Every entry's AssemblyID is still set, so
        /// entries must be non-null.
        /// </summary>
        public void AddPecas(params TkObject[] pecas)
        {
            List<int> lista = PartsId.ToList();
            for (int i = 0; i < pecas.Length; i++)
            {
                TkObject peca = pecas[i];
                peca.Assembly.AssemblyID = assembly.Identificador.ID;
                if (!lista.Contains(peca.Identificador.ID))lista.Add(peca.Identificador.ID);
            }
            PartsId= lista.ToArray();
        }

        bool CheckValid(int id, out TkPeca peca)
        {
            TkObject tk = assembly.Model.TkObjects.FindID( id);
            TkPeca p = tk as TkPeca;
            if (p != null && IsPartOk(p))
            {
                peca = p;
                return true;
            }
            peca = null;
            return false;
        }
    }
}
