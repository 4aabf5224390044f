/*
 * Copies the welds of part1 onto part2 by matching edges, all from the constructor. Each weld line
 * of part1 is compared with the edges of part2's mesh. A matching edge is probed for the two parts
 * that meet there, and when part2 is one of them the weld is copied with part2 and the other part,
 * moved onto the edge, inserted and kept for WeldsCreated. A message is shown when not every weld
 * was copied.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System.Collections.Generic;
using System.Linq;
using TkWelds;

namespace TkClasses
{
    /// <summary>
    /// Classe que copia as soldas da peça 1 para a peça 2.
    /// </summary>
    public class WeldCopy
    {
        private TkPeca part1;
        private TkPeca part2;
        private Mesh meshPart1;
        private Mesh meshPart2;
        private List<TkSolda> listSoldasCriadas = new List<TkSolda>();

        /// <summary>
        /// Cria a classe e realiza a cópia.
        /// </summary>
        /// <param name="part1">objeto TkPeca que será copiado.</param>
        /// <param name="part2">objeto TkPeca que receberá as soldas.</param>
        public WeldCopy(TkPeca part1, TkPeca part2)
        {
            this.part1 = part1;
            this.part2 = part2;
            meshPart1 = part1.GetMesh(true, false);
            meshPart2 = part2.GetMesh(true, false);
            DoCopy();
        }
        /// <summary>
        /// Retorna os objetos criados.
        /// </summary>
        public TkSolda[] WeldsCreated
        {
            get { return listSoldasCriadas.ToArray(); }
        }
        private void DoCopy()
        {
            // If a part or its mesh is missing, nothing is copied and no message is shown.
            if (!Verifica()) return;
            var soldasPart1 = TkModel.Current.Welds.WeldsFromPart(part1);
            MeshData mesh2 = new MeshData(meshPart2);
            LineCollection linesPart2 = mesh2.Edges;
            foreach (TkSolda solda in soldasPart1)
            {
                var lines = WeldMesh.GetWeldedLines(solda);
                bool copiada = false;
                foreach (Line line in lines)
                {
                    if (copiada) break;
                    // Edges are scanned from last to first, so when several edges match, the last
                    // one in the list whose probe finds part2 is used.
                    for (int i = linesPart2.Count - 1; i > -1; i--)
                    {
                        var line2 = linesPart2[i];
                        if (SameLine(line2, line))
                        {
                            // The probe is a cylinder of radius CreateWelds.Tolerance along the
                            // edge; the first two parts in model order that clash with it are
                            // returned.
                            var middle = Mesh.CreateCylinder(CreateWelds.Tolerance, line2.StartPoint, line2.EndPoint, 8);
                            if (Welding.FindPartsToWeld(middle, out TkPeca part2achou, out TkPeca part2copy))
                            {
                                TkPeca peca = null;
                                // If part2 is one of the two found parts, the other becomes the
                                // secondary part; otherwise peca stays null and the next edge is
                                // tried.
                                if (part2achou == part2)
                                    peca = part2copy;
                                if (part2copy == part2)
                                    peca = part2achou;

                                if (peca != null)
                                {
                                    var novaSolda = solda.GetCopy(part2.Identificador.ID, peca.Identificador.ID);
                                    // The copy is only translated, from the source line's midpoint
                                    // to the edge's midpoint: midpoints (0,0,0) and (100,0,50)
                                    // move it by (100,0,50).
                                    Vector3D delta = new Vector3D(line.MidPoint, line2.MidPoint);
                                    novaSolda.Move(delta.X, delta.Y, delta.Z);
                                    novaSolda.Insert();
                                    listSoldasCriadas.Add(novaSolda);
                                    // Removing the used edge keeps a later weld from landing on
                                    // the same edge.
                                    linesPart2.RemoveAt(i);
                                    copiada = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            // Counts welds created against source welds; each source weld adds at most one copy.
            if (listSoldasCriadas.Count != soldasPart1.Length)
            {
                DorviNia.TsShowDialog.Message("It was not possible to copy all welds", "Attention");
            }
        }
        /// <summary>
        /// Compares the difference between end distances, not the distances themselves. For l1
        /// (0,0,0)-(10,0,0) and l2 (0,5,0)-(10,5,0), both distances are 5 and the difference is 0,
        /// so a parallel offset line of equal length counts as the same. The second test covers
        /// reversed direction.
        /// </summary>
        internal static bool SameLine(Line l1, Line l2)
        {
            // verificar se tem o mesmo tamanho
            if (System.Math.Abs(l1.Length() - l2.Length()) > 0.1) return false;

            //verificar as distâncias entre as extremidades
            if (System.Math.Abs(l1.StartPoint.DistanceTo(l2.StartPoint)
                              - l1.EndPoint.DistanceTo(l2.EndPoint)) < 0.1) return true;

            if (System.Math.Abs(l1.StartPoint.DistanceTo(l2.EndPoint)
                              - l1.EndPoint.DistanceTo(l2.StartPoint)) < 0.1) return true;
            return false;
        }

        private bool Verifica()
        {
            return part1 != null && part2 != null && meshPart1 != null && meshPart2 != null;
        }
    }
}
