/*
 * Records, during one copy operation, which copied object corresponds to each original, and
 * translates original IDs into copy IDs. Reset must be called first: it sets the TkCopy used by
 * GetPointCopy and clears every map. The Registra methods fill the maps as parts, bolts and macros
 * are copied, and a part also brings its boolean-part and cut-plane ID pairs. NewID and GetNewID
 * then look an ID up across all maps, using 0 for anything unmapped.
 */
using System.Collections.Generic;
using devDept.Geometry;

namespace TkClasses
{
    public class CopyInfo
    {
        /// <summary>
        /// Parts are keyed by object, the other maps by integer ID.
        /// </summary>
        Dictionary<TkPeca, TkPeca> dictionaryPecas = new Dictionary<TkPeca, TkPeca>();
        Dictionary<int, int> dictionaryBolts = new Dictionary<int, int>();
        Dictionary<int, int> dictionaryBoolean = new Dictionary<int, int>();
        Dictionary<int, int> dictionaryCutFit = new Dictionary<int, int>();
        Dictionary<int, int> dictionaryMacros = new Dictionary<int, int>();

        /// <summary>
        /// Null until Reset is called; GetPointCopy needs it set.
        /// </summary>
        TkCopy tipoCopy = null;

        public CopyInfo()
        {
        }
        public void Reset(TkCopy currentTipoCopy)
        {
            tipoCopy = currentTipoCopy;
            dictionaryPecas.Clear();
            dictionaryBolts.Clear();
            dictionaryBoolean.Clear();
            dictionaryCutFit.Clear();
            dictionaryMacros.Clear();
        }


        public Point3D GetPointCopy(Point3D original)
        {
            return tipoCopy.GetCopy(original);
        }

        public void RegistraCopiaPecas(TkPeca original, TkPeca copia)
        {
            // Dictionary.Add throws ArgumentException if this original was already registered
            // since the last Reset; the same holds for the other Registra methods and for repeated
            // boolean or cut-plane IDs.
            dictionaryPecas.Add(original, copia);
            RegistraBooleansCopiados(original);
            RegistraCutFitCopiados(original);
        }

        private void RegistraBooleansCopiados(TkPeca peca)
        {
            // A null map is skipped, adding nothing.
            if (peca.dictionaryBooleanPartsCopied != null)
            {
                foreach (var booleanPair in peca.dictionaryBooleanPartsCopied)
                {
                    dictionaryBoolean.Add(booleanPair.Key, booleanPair.Value);
                }
            }
        }

        private void RegistraCutFitCopiados(TkPeca peca)
        {
            if (peca.dictionaryCutPlanesCopied != null)
            {
                foreach (var cutpair in peca.dictionaryCutPlanesCopied)
                {
                    dictionaryCutFit.Add(cutpair.Key, cutpair.Value);
                }
            }            
        }

        public void RegistraCopiaBolt(TkBoltGroup original, TkBoltGroup copia)
        {            
            dictionaryBolts.Add(original.Identificador.ID, copia.Identificador.ID);
        }

        public void RegistraCopiaMacro(TkMacro original, TkMacro copia)
        {
            dictionaryMacros.Add(original.Identificador.ID, copia.Identificador.ID);
        }

        public bool FindCopiedPart(TkPeca original, out TkPeca copia)
        {
            if (dictionaryPecas.TryGetValue(original, out copia))
                return true;
            copia = null;
            return false;
        }

        public bool FindCopiedPart(int originalID, out int copiaID)
        {
            // Resolved through the current model, so the ID must belong to a TkPeca there; an ID
            // of any other object type returns false with copiaID 0.
            TkObject objOriginal = TkModel.Current.TkObjects.FindID(originalID);
            TkPeca original;
            if ((original = objOriginal as TkPeca) != null)
            {
                TkPeca copia;
                if (FindCopiedPart(original, out copia))
                {
                    copiaID = copia.Identificador.ID;
                    return true;
                }
            }
            copiaID = 0;
            return false;
        }

        public bool FindCopiedBolt(int original, out int copia)
        {
            if (dictionaryBolts.TryGetValue(original, out copia))
                return true;
            copia = 0;
            return false;
        }

        public bool FindCopiedBoolean(int original, out int copia)
        {
            if (dictionaryBoolean.TryGetValue(original, out copia))
                return true;
            copia = 0;
            return false;
        }

        public bool FindCopiedCutFit(int original, out int copia)
        {
            if (dictionaryCutFit.TryGetValue(original, out copia))
                return true;
            copia = 0;
            return false;
        }

        public bool FindCopiedMacro(int original, out int copia)
        {
            if (dictionaryMacros.TryGetValue(original, out copia))
                return true;
            copia = 0;
            return false;
        }

        public bool NewID(int[] ids, out int[] novoIDs)
        {
            novoIDs = new int[ids.Length];
            int nFailed = 0;

            for(int i = 0; i < ids.Length; i++)
            {
                // A zero ID passes through as zero and is not counted as a failure.
                if (ids[i] == 0)
                    novoIDs[i] = 0;
                else
                {
                    if (!NewID(ids[i], out novoIDs[i]))
                    {
                        novoIDs[i] = 0;
                        nFailed++;
                    }
                }

            }
            // True only when every nonzero ID was mapped: {5, 0, 9} with 9 unmapped gives {copy of
            // 5, 0, 0} and false.
            return nFailed == 0;
        }


        /// <summary>
        /// Maps are searched in the order part, bolt, boolean, cut-fit, macro; the first hit wins,
        /// so an ID present in two maps resolves to the earlier one.
        /// </summary>
        public bool NewID(int id, out int novoID)
        {
            if (FindCopiedPart(id, out novoID))
                return true;
            if (FindCopiedBolt(id, out novoID))
                return true;
            if (FindCopiedBoolean(id, out novoID))
                return true;
            if (FindCopiedCutFit(id, out novoID))
                return true;
            if (FindCopiedMacro(id, out novoID))
                return true;
            novoID = 0;
            return false;
        }

        public int GetNewID(int original)
        {
            int copia;
            if (NewID(original, out copia))
                return copia;
            else return 0;
        }

        /// <summary>
        /// Unlike NewID(int[]), unmapped entries silently become 0 and no failure is reported.
        /// </summary>
        public int[] GetNewID(int[] original)
        {
            var copias = new int[original.Length];
            for (int i = 0; i < original.Length; i++)
            {
                copias[i] = GetNewID(original[i]);
            }
            return copias;
        }

    }
}
