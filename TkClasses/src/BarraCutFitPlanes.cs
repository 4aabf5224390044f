/*
 * Works out how the cut planes in barra.ListasCorte change a bar's axis and its mesh. FitMeshEixo
 * looks for fitting planes that cross the axis near each end and returns extended end points
 * together with the chosen planes. AplicaPlanosCorte then cuts the mesh with every non-fitting
 * plane and with only those chosen fitting planes. After each cut, CutMeshEixoByPlane trims the
 * shared Geometry axis to match. FitByPlane chooses which orientation of a new fitting plane to
 * pass to barra.CutByPlane. RemoveCutPlane drops a plane that lies on a given one from the list.
 */
using devDept.Eyeshot.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

using devDept.Geometry;
using TsDraft;

namespace TkClasses
{
    public class BarraCutFitPlanes
    {
        TkBarra barra;
        BarraGeometry Geometry;

        internal BarraCutFitPlanes(TkBarra barra)
        {
            this.barra = barra;
            Geometry = barra.Geometry;
        }

        // Ajusta padrão fitting de um perfil quando o mesmo está em obliquo e não conseguimos pegar suas extremidades com clareza... 
        internal void FitMeshEixo(out Point3D startPointAjustado, out Point3D endPointAjustado, out TkPlanoCorte planoFitStart, out TkPlanoCorte planoFitEnd)
        {
            // Returns the adjusted start and end points plus the fitting planes found for each
            // end. An end with no plane gets back the plain Geometry point, without the Dx shift.
            double distLimite = 3000; // Distância máxima (fora do perfil) para verificar um possível plano de fitting, usado meio 'randomico' baseado em testes

            Point3D startPoint = Geometry.StartPoint;
            Point3D endPoint = Geometry.EndPoint;

            // 'Dx' é usado para torcer um perfil ou mover as extremidades do eixo dele
            if (Geometry.Dx1 != 0)
                startPoint = TsGeometry.MovePoint(startPoint, new Vector3D(startPoint, endPoint), Geometry.Dx1);
            // The end shift uses the direction from the already shifted start, which still lies on
            // the same axis line.
            if (Geometry.Dx2 != 0)
                endPoint = TsGeometry.MovePoint(endPoint, new Vector3D(startPoint, endPoint), Geometry.Dx2);
            
            // The clones keep the Dx-shifted ends fixed as references for the midpoint and the
            // nearest-end test, while startPoint and endPoint are replaced inside the loop.
            Point3D startPointClone = (Point3D)startPoint.Clone();
            Point3D endPointClone = (Point3D)endPoint.Clone();

            // Centro do eixo do perfil
            Point3D midPoint = new Point3D((startPointClone.X + endPointClone.X) / 2, (startPointClone.Y + endPointClone.Y) / 2, (startPointClone.Z + endPointClone.Z) / 2);
            
            // The segment is built once from the Dx-shifted axis, so every plane is tested against
            // that axis and not against ends moved earlier in the loop.
            Segment3D segmento = new Segment3D(startPoint, endPoint);

            planoFitStart = null;
            planoFitEnd = null;

            if(barra.ListasCorte != null)
            {
                Point3D intersecao;
                foreach (var item in barra.ListasCorte)
                {
                    if (item.Plano != null && item.Tipo == TkPlanoCorte.eTkTipoPlanoCorte.fitting)
                    {
                        if (segmento.IntersectWith(item.Plano, true, out intersecao)) // Intersecao do eixo do perfil com CADA plano de corte...
                        {
                            // For example, a 2000-long axis accepts intersections up to 20000 from
                            // its midpoint.
                            if (midPoint.DistanceTo(intersecao) < (10 * segmento.Length)) // Limita/filtra os planos de cortes que devem ser verificados: maior número de planos sensíveis = remessas mais demoradas...
                            {
                                // The intersection is given to the nearer end. That end becomes a
                                // point 3000 beyond the plane, moving outward along the axis. When
                                // several planes match the same end, the last one in the list
                                // wins.
                                if (intersecao.DistanceTo(startPointClone) < intersecao.DistanceTo(endPointClone))
                                {
                                    startPoint = TsGeometry.MovePoint(intersecao, new Vector3D(endPoint, startPoint), distLimite);
                                    planoFitStart = item;
                                }
                                else
                                {
                                    endPoint = TsGeometry.MovePoint(intersecao, new Vector3D(startPoint, endPoint), distLimite);
                                    planoFitEnd = item;
                                }
                            }
                        }
                    }

                }
            }

            if (planoFitStart != null)
                startPointAjustado = startPoint;
            else
                startPointAjustado = Geometry.StartPoint;
            
             if (planoFitEnd != null)
                endPointAjustado = endPoint;
            else
                endPointAjustado = Geometry.EndPoint;
        }

        /// <summary>
        /// Se o plano de corte passado cortar o eixo do perfil, define esse intervalo como o novo eixo, ou remove o intervalo.
        /// Útil na hora de desenhar chapas de cortes de barras quando a chapa desse plano de corte for ignorada...
        /// </summary>
        internal void CutMeshEixoByPlane(Plane plano)
        {
            // Uses the real axis ends. The Ajusta calls below change them, so later planes see the
            // axis as already trimmed.
            Segment3D segmento = new Segment3D(Geometry.RealStartPoint, Geometry.RealEndPoint);
            Point3D pto;
            if (segmento.IntersectWith(plano, out pto))
            {
                double dist = Geometry.RealStartPoint.DistanceTo(Geometry.RealEndPoint);
                double dist1 = pto.DistanceTo(Geometry.RealStartPoint);
                double dist2 = pto.DistanceTo(Geometry.RealEndPoint);
                // By the triangle inequality the sum equals the axis length only when the
                // intersection lies on the segment. The 0.1 lets points just past an end pass.
                if (dist1 + dist2 <= (dist + 0.1)) //Sem a tolereancia 0.1 , o bool bateu false em certos casos... :/
                {
                    double sdist1 = plano.DistanceTo(Geometry.RealStartPoint);
                    double sdist2 = plano.DistanceTo(Geometry.RealEndPoint);

                    // Os pontos estão do mesmo lado da normal...
                    if (sdist1 < 0 && sdist2 < 0)
                    {
                        // Ajusta eixo do ponto mais próximo até o plano de corte...
                        if (dist1 < dist2)
                            Geometry.AjustaEixoStartPoint(pto);
                        else
                            Geometry.AjustaEixoEndPoint(pto);
                    }
                    else if (sdist1 > 0 && sdist2 > 0)
                    {
                        // Ajusta eixo do ponto mais distante até o plano de corte...
                        if (dist1 > dist2)
                            Geometry.AjustaEixoStartPoint(pto);
                        else
                            Geometry.AjustaEixoEndPoint(pto);
                    }
                    else // Pontos em lados opostos...
                    {
                        // With the ends on opposite sides, the end on the positive side (or on the
                        // plane) is moved to the intersection. For example, start at +50 and end
                        // at -200 moves the start, which keeps the negative-side part.
                        if (sdist1 >= 0)
                            Geometry.AjustaEixoStartPoint(pto);
                        else
                            Geometry.AjustaEixoEndPoint(pto);
                    }
                }
            }
        }

        internal Mesh AplicaPlanosCorte(Mesh m, TkPlanoCorte planoFitStart, TkPlanoCorte planoFitEnd)
        {
            // Collects the identifiers of planes whose boolean cut threw, so the bar can be marked
            // afterwards.
            List<int> problemID = new List<int>();
           
            if (barra.ListasCorte != null)
            {
               foreach (var item in barra.ListasCorte)
                {
                    // Takes a copy before each cut so that a failed cut rolls the mesh back to its
                    // state before that plane, instead of leaving a partly cut mesh.
                    Mesh m2 = (Mesh)m.Clone();
                    try
                    {
                        if (item.Tipo == TkPlanoCorte.eTkTipoPlanoCorte.fitting)
                        {
                            // A fitting plane is applied only when FitMeshEixo chose it for one of
                            // the ends. Other fitting planes in the list are ignored here.
                            if (item == planoFitStart || item == planoFitEnd) // Este plano, que deve ser ajustado, está na posição que queremos cortar?
                            {
                                m.CutBy(item.Plano);
                                CutMeshEixoByPlane(item.Plano);
                            }
                        }
                        else
                        {
                            m.CutBy(item.Plano);
                            CutMeshEixoByPlane(item.Plano);
                        }
                    }
                    catch
                    {
                        m = m2;
                        problemID.Add(item.Identificador.ID);
                        continue;
                    }
                }

                if (problemID.Count > 0)
                {
                    // Earlier problem identifiers on the bar are kept, and the new ones are added
                    // after them.
                    List<int> list = new List<int>();
                    if (barra.booleanCutProblems != null)
                        list = barra.booleanCutProblems.ToList();
                    list.AddRange(problemID);
                    barra.booleanCutProblems = list.ToArray();
                    // A mesh with any failed cut is drawn in the failure color.
                    m.Color = Preferencias.FailBoltDimensionColor;
                }
            }
            return m;
        }

        internal void RemoveCutPlane(Plane plano)
        {
            // Three points spread 1000 apart span the given plane. A list plane counts as the same
            // one when all three lie within 0.5 of it. Because absolute values are used, the
            // normal's direction does not matter.
            Point3D pto1 = plano.PointAt(new Point2D(0, 0));
            Point3D pto2 = plano.PointAt(new Point2D(1000, 0));
            Point3D pto3 = plano.PointAt(new Point2D(0, 1000));

            List<TkPlanoCorte> list = barra.ListasCorte;
            // The loop goes from the end of the list, and only the first match is removed before
            // returning.
            for (int i = (list.Count - 1); i > -1; i--)
            {
                TkPlanoCorte item = list[i];
                double dist1 = pto1.DistanceTo(item.Plano);
                double dist2 = pto2.DistanceTo(item.Plano);
                double dist3 = pto3.DistanceTo(item.Plano);

                if (Math.Abs(dist1) < 0.5 && Math.Abs(dist2) < 0.5 && Math.Abs(dist3) < 0.5)
                {
                    list.Remove(item);
                    return;
                }
            }
        }

        public int FitByPlane(Plane plano)
        {
            TkPlanoCorte tkPlano = new TkPlanoCorte(plano, TkPlanoCorte.eTkTipoPlanoCorte.fitting, barra);
            return FitByPlane(tkPlano);
        }

        /// <summary>
        /// Returns the ID of the plane that was actually applied, which may be a new object and not
        /// the one passed in.
        /// </summary>
        public int FitByPlane(TkPlanoCorte planoCorte)
        {
            double dist1 = planoCorte.DistanceTo(Geometry.RealStartPoint);
            double dist2 = planoCorte.DistanceTo(Geometry.RealEndPoint);

            Point3D pto1 = planoCorte.PointAt(new Point2D(0, 0));
            // planoAux is built from points of the same plane, with the first in-plane direction
            // reversed (-1000 where RemoveCutPlane uses 1000).
            Point3D pto2 = planoCorte.PointAt(new Point2D(-1000, 0));
            Point3D pto3 = planoCorte.PointAt(new Point2D(0, 1000));
            
            TkPlanoCorte planoAux = new TkPlanoCorte(pto1, pto2, pto3, planoCorte.Tipo, barra);
            // The TeklaID is copied so that either orientation keeps the source identifier.
            planoAux.Identificador.TeklaID = planoCorte.Identificador.TeklaID;

            TkPlanoCorte planoChapa = null;
            if (dist1 <= 0 && dist2 <= 0)
                planoChapa = planoCorte;
            else if (dist1 >= 0 && dist2 >= 0)
                planoChapa = planoAux;
            else
            {
                // With the ends straddling the plane, planoCorte is used only when the end farther
                // from it is on its negative side. For example, dist1 -300 and dist2 50 gives
                // planoCorte, while dist1 -20 and dist2 400 gives planoAux.
                if (planoCorte.DistanceTo(Geometry.RealStartPoint) < 0)
                {
                    if (Math.Abs(dist1) > Math.Abs(dist2))
                        planoChapa = planoCorte;
                    else
                        planoChapa = planoAux;
                }
                else
                {
                    if (Math.Abs(dist2) > Math.Abs(dist1))
                        planoChapa = planoCorte; 
                    else
                        planoChapa = planoAux; 
                }
            }
            barra.CutByPlane(planoChapa);
            return planoChapa.Identificador.ID;
        }
    }
}
