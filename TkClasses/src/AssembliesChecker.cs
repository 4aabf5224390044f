/*
 * Checks and repairs the TkAssembly objects in the current model. The constructor snapshots every
 * assembly into AllAssemblies, and the Find methods scan that snapshot. Each method takes an
 * assembly's components as its main part, if present, followed by its secondary parts.
 * CompleteCheckUp must delete the assemblies with no components first and re-read the snapshot.
 * Only then does it give each remaining assembly without a main part the first component as its
 * main part. FindAssemblyWithWrongParts only reports and changes nothing.
 */
using System.Collections.Generic;

namespace TkClasses
{
    public class AssembliesChecker
    {
        /// <summary>
        /// Taken at construction and refreshed only by ExcluirEmptyAssemblies, so other changes to
        /// the model leave it stale.
        /// </summary>
        public List<TkAssembly> AllAssemblies { get; private set; }
        public AssembliesChecker()
        {
            AllAssemblies = FindAllAssemblies();
        }
        public static void CompleteCheckUp()
        {
            AssembliesChecker checker = new AssembliesChecker();
            checker.ExcluirEmptyAssemblies();
            checker.FixAssembliesWithoutMainPart();
        }
        /// <summary>
        /// Keeps only the TkAssembly objects, in the model list's order.
        /// </summary>
        private List<TkAssembly> FindAllAssemblies()
        {
            List<TkAssembly> lista = new List<TkAssembly>();
            List<TkObject> todosTkOb = TkModel.Current.TkObjects.GetListTkObject;
            foreach (TkObject tkob in todosTkOb)
            {
                if (tkob is TkAssembly ass)
                    lista.Add(ass);
            }
            return lista;
        }
        /// <summary>
        /// The main part comes first, so componentes[0] is the main part when there is one. With no
        /// main part and secondaries [A, B], the result is [A, B].
        /// </summary>
        private List<TkObject> GetComponentes(TkAssembly tka)
        {
            List<TkObject> componentes = new List<TkObject>();
            TkObject mainPart = tka.GetMainPart();
            if (mainPart != null)
                componentes.Add(mainPart);
            componentes.AddRange(tka.PartsCollection.GetSecondaryParts());
            return componentes;
        }
        public List<TkAssembly> FindEmptyAssemblies()
        {
            List<TkAssembly> lista = new List<TkAssembly>();
            foreach (var tka in AllAssemblies)
            {
                List<TkObject> componentes = GetComponentes(tka);
                // Zero means no main part and no secondary parts.
                if (componentes.Count == 0)
                    lista.Add(tka);
            }
            return lista;
        }
        public List<TkAssembly> FindAssemblyWithWrongParts()
        {
            List<TkAssembly> listaRetorno = new List<TkAssembly>();
            foreach (var tka in AllAssemblies)
            {
                if (ExistWrongPart(tka))
                    listaRetorno.Add(tka);
            }
            return listaRetorno;
        }
        /// <summary>
        /// Returns true at the first component whose owning AssemblyID differs from this assembly's
        /// ID. This covers parts listed here but tied to another assembly.
        /// </summary>
        private bool ExistWrongPart(TkAssembly tka)
        {
            List<TkObject> componentes = GetComponentes(tka);
            foreach (var part in componentes)
            {
                if (part.Assembly.AssemblyID != tka.Identificador.ID)
                    return true;
            }
            return false;
        }
        public List<TkAssembly> FindAssemblyWithotMainPart()
        {
            List<TkAssembly> listaRetorno = new List<TkAssembly>();
            foreach (var tka in AllAssemblies)
            {
                if (tka.GetMainPart() == null)
                    listaRetorno.Add(tka);
            }
            return listaRetorno;
        }
        public void ExcluirEmptyAssemblies()
        {
            List<TkAssembly> listaExcluir = FindEmptyAssemblies();
            TkModel.Current.TkObjects.Delete(listaExcluir);
            // Re-read so later Find calls do not include the deleted assemblies.
            AllAssemblies = FindAllAssemblies();
        }
        public void FixAssembliesWithoutMainPart()
        {
            List<TkAssembly> listaFaltaPrincipal = FindAssemblyWithotMainPart();
            foreach (var tka in listaFaltaPrincipal)
            {
                List<TkObject> componentes = GetComponentes(tka);
                // Once ExcluirEmptyAssemblies has run, each assembly reaching here has at least
                // one secondary part. When this method is called alone, empty assemblies are
                // skipped.
                if (componentes.Count > 0)
                {
                    // The main part is missing here, so this is the first secondary part in
                    // GetSecondaryParts order.
                    TkObject newMainPart = componentes[0];
                    tka.PartsCollection.ChangeMainPart(newMainPart);
                }
            }
        }//Fim FixAssembliesWithoutMainPart
    }//Fim classe
}
