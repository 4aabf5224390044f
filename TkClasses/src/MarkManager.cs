using System.Collections.Generic;

namespace TkClasses
{
    /// <summary>
    /// Numbers the model: every part whose mark is empty or out of date (PartIsMarked false) gets
    /// the prefix of its part series and the next free number from the series' start number, and
    /// every assembly whose mark is empty or whose main part's assembly series needs checking gets
    /// the same from that assembly series. Marks that are up to date are kept and stay taken.
    /// </summary>
    public static class MarkManager
    {
        public static void Numera(TkModel model)
        {
            List<TkPeca> pecas = new List<TkPeca>();
            List<TkAssembly> assemblies = new List<TkAssembly>();
            HashSet<string> marcasPecas = new HashSet<string>();
            HashSet<string> marcasAssemblies = new HashSet<string>();

            foreach (TkObject tk in model.TkObjects.GetListTkObject)
            {
                if (tk is TkPeca peca)
                {
                    if (peca.PartIsMarked)
                        marcasPecas.Add(peca.Mark);
                    else
                        pecas.Add(peca);
                }
                else if (tk is TkAssembly ass)
                {
                    TkPeca principal = ass.GetMainPart() as TkPeca;
                    if (principal == null)
                        continue;
                    if (ass.Mark != "" && !principal.AssemblyNumber.NeedToBeChecked)
                        marcasAssemblies.Add(ass.Mark);
                    else
                        assemblies.Add(ass);
                }
            }

            foreach (TkPeca peca in pecas)
                peca.Mark = ProximaMarca(peca.PartNumber, marcasPecas);

            foreach (TkAssembly ass in assemblies)
            {
                TkPeca principal = (TkPeca)ass.GetMainPart();
                ass.Mark = ProximaMarca(principal.AssemblyNumber, marcasAssemblies);
                principal.AssemblyNumber.NeedToBeChecked = false;
            }
        }

        //prefixo e o primeiro número da série ainda não usado; a marca passa a ser usada
        private static string ProximaMarca(TkNumberingSeries serie, HashSet<string> usadas)
        {
            int numero = serie.StartNumber;
            while (usadas.Contains(serie.Prefix + numero))
                numero++;
            string marca = serie.Prefix + numero;
            usadas.Add(marca);
            return marca;
        }
    }
}
