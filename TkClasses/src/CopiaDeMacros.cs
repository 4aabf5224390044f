/*
 * Picks, from the chosen macros, those whose every component object is among the selected parts.
 * GetMacrosToBeCopied builds an instance, runs DoWork and returns the collected list; the model's
 * object list is read once, at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TkClasses
{
    class CopiaDeMacros
    {
        List<TkMacro> listSelectedMacros;
        List<TkObject> listPecasSelecionadas;
        List<TkMacro> listMacrosToBeCopied = new List<TkMacro>();
        List<TkObject> listAllObjects = null;

        private CopiaDeMacros(List<TkMacro> listSelectedMacros, List<TkObject> listPecasSelecionadas)
        {
            this.listSelectedMacros = listSelectedMacros;
            this.listPecasSelecionadas = listPecasSelecionadas;
            listAllObjects = TkModel.Current.TkObjects.GetListTkObject;
        }

        internal static List<TkMacro> GetMacrosToBeCopied(List<TkMacro> listSelectedMacros, List<TkObject> listPecasSelecionadas)
        {
            CopiaDeMacros macrosToCopy = new CopiaDeMacros(listSelectedMacros, listPecasSelecionadas);
            macrosToCopy.DoWork();
            return macrosToCopy.listMacrosToBeCopied;
        }

        private void DoWork()
        {
            foreach (var macro in listSelectedMacros)
            {
                var allParts = FindAllPartsFromMacro(macro);

                TkObject[] listSelectedParts = FindSelectedPartsFromMacro(allParts);
                // A macro qualifies only when the counts match: 3 components with 2 selected are
                // skipped, and a macro with no components (0 == 0) is kept.
                if (allParts.Length == listSelectedParts.Length)
                    listMacrosToBeCopied.Add(macro);
            }
        }

        private TkObject[] FindAllPartsFromMacro(TkMacro macro)
        {
            var allParts = new List<TkObject>();
            foreach (var tk in listAllObjects)
            {
                // Membership is decided by Status.Componente being equal to the macro's ID.
                if (tk.Status.Componente == macro.Identificador.ID)
                {
                    allParts.Add(tk);
                }
            }
            return allParts.ToArray();
        }

        private TkObject[] FindSelectedPartsFromMacro(TkObject[] allParts)
        {
            var listSelectedParts = new List<TkObject>();
            foreach (var tk in allParts)
            {
                if (listPecasSelecionadas.Contains(tk))
                    listSelectedParts.Add(tk);
            }
            return listSelectedParts.ToArray();
        }

    }
}
