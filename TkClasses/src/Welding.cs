using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TkWelds;
using DorviNia;

namespace TkClasses
{
    /// <summary>
    /// Diversos métodos relativos à criação de soldas.
    /// </summary>
    public static class Welding
    {
        /// <summary>
        /// Calcular a partir de uma malha quais são as duas primeiras partes que caracterizam a solda.
        /// </summary>
        /// <param name="weldMesh">Malha que vai localizar as duas primeiras TkPeca que colidem com ela.</param>
        /// <param name="part1">TkPeca achado.</param>
        /// <param name="part2">TkPeca achado.</param>
        /// <returns>Retorna true se encontrar as duas.</returns>
        public static bool FindPartsToWeld(Mesh weldMesh, out TkPeca part1, out TkPeca part2)
        {
            part1 = null;
            part2 = null;

            // Parts are checked in model list order, so when more than two clash, the first two
            // found are returned.
            List<TkObject> tks = TkModel.Current.TkObjects.GetListTkObject;
            if (weldMesh == null) return false;
            int cnt = 0;
            foreach (var tk in tks)
            {
                if (TkObjectClashesWithWeldMesh(weldMesh, tk))
                {
                    if (cnt == 0)
                    {
                        // The cast is valid because TkObjectClashesWithWeldMesh returns true only
                        // for TkPeca.
                        part1 = (TkPeca)tk;
                        cnt++;
                    }
                    else
                    {
                        part2 = (TkPeca)tk;
                        return true;
                    }
                }
            }
            return false;
        }
        private static bool TkObjectClashesWithWeldMesh(Mesh weldMesh, TkObject tk)
        {
            if (tk is TkPeca tkp)
            {
                Mesh mesh = tkp.GetMesh(true, false);
                if (mesh != null)
                {
                    // A 0.1 clash tolerance lets parts that only touch the weld mesh still count
                    // as clashing.
                    if (MeshClash.AreClashing(weldMesh, mesh, 0.1)) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Cria as soldas entre duas parts tkp1 e tkp2. Caso coloque na cena, é com as propriedades da soldas padrões.
        /// </summary>
        /// <param name="part1">TkPart que receberá a solda.</param>
        /// <param name="part2">TkPart que receberá a solda.</param>
        /// <returns>Retorna as soldas criadas.</returns>
        public static List<TkSolda> CreatePolygonalWelds(TkPeca part1, TkPeca part2)
        {
            Mesh mesh1 = part1.GetMesh(true, false);
            Mesh mesh2 = part2.GetMesh(true, false);

            if (mesh1 != null && mesh2 != null)
            {
                CreateWelds cWelds = new CreateWelds(mesh1, mesh2);
                LineCollection weldLines = new LineCollection(cWelds.Welds);
                // With automatic side choice, parallel lines 0.1 apart (two faces of the same
                // plate edge) are removed so only one weld is made per edge.
                if (TkSoldaDefault.EscolherLadoAutomaticamente)
                    weldLines.RemoveParalelasAtDistance(CreateWelds.MinimumLength, 0.1);

                return CreateListSoldas(weldLines, part1.Identificador.ID, part2.Identificador.ID);
            }
            else return new List<TkSolda>();
        }
        private static List<TkSolda> CreateListSoldas(LineCollection weldLines, int part1_ID, int part2_ID)
        {
            List<TkSolda> list = new List<TkSolda>();
            foreach (Line line in weldLines)
                list.Add(TkSoldaDefault.CreateSoldaDefault(part1_ID, part2_ID, line));

            return list;
        }

        /// <summary>
        /// Seleciona todas as soldas das partes que estão selecionadas. Aparecem na tela e são enviadas para o TkSystem.SelectedWeld. Se tiver uma seleção de solda prévia, é cancelada.
        /// </summary>
        /// <param name="vp">Deve sempre ser TkModel.Current.Mdl.</param>
        public static void SelectWeldsOfSelectedParts(Model vp)
        {
            TkSolda[] soldas = GetSoldasOfSelectedParts(vp);
            // An empty result can also mean the selected parts have no welds, though the message
            // speaks only of no selection.
            if (soldas.Length == 0)
            {
                DorviNia.TsShowDialog.Message("No parts selected.", null);
            }
            else
            {
                Entity[] redrawn = Redraw(vp, soldas.ToList<TkSolda>());

                // The previous selection is cleared and only the newly drawn weld meshes end up
                // selected.
                vp.Entities.ClearSelection();
                foreach (var item in redrawn)
                    item.Selected = true;
                vp.Invalidate();
            }
        }
        /// <summary>
        /// Retorna as soldas pertencentes às partes que estão selecionadas.
        /// </summary>
        /// <returns>Lista com as soldas.</returns>
        public static TkSolda[] GetSoldasOfSelectedParts(Model vp)
        {
            var pecas = GetPecasSelecionadas(vp);
            var listSoldas = new List<TkSolda>();
            foreach (var item in pecas)
                listSoldas.AddRange(SoldasNaoListadasDaPeca(item, listSoldas));
            return listSoldas.ToArray();
        }
        private static List<TkSolda> SoldasNaoListadasDaPeca(TkPeca tkp, List<TkSolda> listaAtual)
        {
            var list = new List<TkSolda>();
            var weldsPart = TkModel.Current.Welds.WeldsFromPart(tkp);
            foreach (var item in weldsPart)
            {
                if (!listaAtual.Contains(item))
                    list.Add(item);
            }
            return list;
        }
        private static List<TkPeca> GetPecasSelecionadas(Model vp)
        {
            List<TkPeca> pecas = new List<TkPeca>();
            foreach (var item in vp.Entities)
            {
                if (item.Selected && item.EntityData is TkPeca peca)
                {
                    if (!pecas.Contains(peca)) pecas.Add(peca);
                }
            }
            return pecas;
        }

        /// <summary>
        /// Apaga da cena as soldas listadas e recria com os parâmetros atuais. É utilizado toda vez que estiver com desenho errado da solda e queira atualizar.
        /// </summary>
        /// <param name="listSoldas"> A lista com as soldas a serem reconstituídas.</param>
        /// <returns>As novas entidades de solda.</returns>
        public static Entity[] Redraw(Model vp, List<TkSolda> listSoldas)
        {
            // Old weld entities are removed before the new meshes are added so a weld is never
            // drawn twice.
            DeleteSoldasInViewPort(listSoldas, vp);
            var listEntitysSoldas = ListMeshesFromSoldas(listSoldas);
            vp.Entities.AddRange(listEntitysSoldas);
            vp.Invalidate();
            return listEntitysSoldas.ToArray();
        }
        private static void DeleteSoldasInViewPort(List<TkSolda> listSoldas, Model vp)
        {
            // The loop runs backward so RemoveAt does not skip entities.
            for (int i = vp.Entities.Count - 1; i > -1; i--)
            {
                var ent = vp.Entities[i];
                if (ent.EntityData is TkSolda solda)
                {
                    if (listSoldas.Contains(solda))
                        vp.Entities.RemoveAt(i);
                }
            }
        }
        private static List<Entity> ListMeshesFromSoldas(List<TkSolda> listSoldas)
        {
            var list = new List<Entity>();
            foreach (var item in listSoldas)
            {
                // Welds whose mesh cannot be built are left out, so the returned array can be
                // shorter than listSoldas.
                Mesh m = WeldMesh.GetMeshWelds(item, true);
                if (m != null) list.Add(m);
            }
            return list;
        }
    }
}
