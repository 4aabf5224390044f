/*
 * Compares model objects geometrically through the meshes returned by GetMesh: mirror symmetry
 * across a plane, vertex-wise identity, clashing, vertical extent, and a bar's length measured on
 * its mesh. The vertex comparisons require equal vertex counts and then search, for each vertex of
 * the first mesh, for any vertex of the second within a tolerance. A null mesh gives false, or 0
 * for the length.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Linq;
using TkWelds;

namespace TkClasses
{
    public static class TkObjectUtil
    {
        /// <summary>
        /// Reflects each vertex of tk1 across planoSimetria and looks for a vertex of tk2 closer
        /// than tolerancia (strict less-than). The search covers every pair of vertices, and one
        /// vertex of tk2 may serve several vertices of tk1. It returns false at the first vertex
        /// with no partner.
        /// </summary>
        public static bool SaoSimetricos(TkObject tk1, TkObject tk2, Plane planoSimetria, double tolerancia = 0.1)
        {            
            Mesh m1 = tk1.GetMesh(true, false);
            Mesh m2 = tk2.GetMesh(true, false);

            if ((m1 != null) && (m2 != null))
            {
                Point3D[] v1 = m1.Vertices;
                Point3D[] v2 = m2.Vertices;
                // Equal counts are only a quick first check; the loop below still decides the
                // result.
                if (v1.Length == v2.Length) //se não tem a mesma quantidade de vértices já não são iguais
                    //todos os vertices de m são imagens espelhadas de  algum vertice do outro
                {
                    for (int i = 0; i < v1.Length; i++)
                    {
                        bool pontoComCorrespondente = false;
                        Point3D imgReflexao = planoSimetria.Reflect(v1[i]);
                        for (int j = 0; j < v2.Length; j++)
                        {
                            double dist = imgReflexao.DistanceTo(v2[j]);
                            if (dist < tolerancia)
                            {
                                pontoComCorrespondente = true;
                                break;
                            }
                        }
                        if (!pontoComCorrespondente)
                            return false;
                    }//for
                    return true;
                }
                else //nao tem a mesma quantidade de vertices                
                    return false;
            }
            else//uma das meshs é null
                return false;
        }

        //vê se as 2 meshs são sao idênticas
        public static bool MeshSaoIdenticos(TkObject tk1, TkObject tk2, double tolerancia = 0.1)
        {
            Mesh m1 = tk1.GetMesh(true, false);
            Mesh m2 = tk2.GetMesh(true, false);

            if ((m1 != null) && (m2 != null))
            {
                Point3D[] v1 = m1.Vertices;
                Point3D[] v2 = m2.Vertices;
                if (v1.Length == v2.Length) //se não tem a mesma quantidade de vértices já não são iguais
                {
                    for (int i = 0; i < v1.Length; i++)
                    {
                        bool pontoComCorrespondente = false;
                        Point3D imgReflexao = v1[i]; 
                        for (int j = 0; j < v2.Length; j++)
                        {
                            double dist = imgReflexao.DistanceTo(v2[j]);
                            if (dist < tolerancia)
                            {
                                pontoComCorrespondente = true;
                                break;
                            }
                        }
                        if (!pontoComCorrespondente)
                            return false;
                    }//for
                    return true;
                }
                else //nao tem a mesma quantidade de vertices                
                    return false;
            }
            else//uma das meshs é null
                return false;
        }

        public static bool Colidem(TkObject tk1, TkObject tk2)
        {
            // These calls pass true as the second GetMesh argument, while the other helpers pass
            // false; the clash test uses a tolerance of 0.1.
            Mesh m1 = tk1.GetMesh(true, true);
            Mesh m2 = tk2.GetMesh(true, true);


            return MeshClash.AreClashing(m1,m2 ,0.1);
        }

        //derive a BoundingBox for the individual entity,
        //calculates the min and max points of a all meshs, ao close
        public static bool CalcTopBottomPoints(TkObject tk, out double top, out double bottom)
        {
            top = 0;
            bottom = 0;

            Mesh entity = tk.GetMesh(true, false);

            if ((entity != null) && (entity.IsValid()))
            {
                entity.ComputeEdges();
                Point3D[] pV = entity.Vertices;
               
                // The first vertex seeds both values, so the result does not depend on the initial
                // 0 when every Z is positive or every Z is negative.
                bool ehPrimeiro = true;
                for (int i = 0; i < pV.Length; i++)
                {
                    if (ehPrimeiro)
                    {
                        ehPrimeiro = false;
                        top = pV[i].Z;
                        bottom = pV[i].Z;
                    }
                    else
                    {
                        if (pV[i].Z > top)
                            top = pV[i].Z;

                        if (pV[i].Z < bottom)
                            bottom = pV[i].Z;
                    }
                }
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Projects every mesh vertex onto the segment from the bar's real start point to its real
        /// end point, keeps the smallest and largest projected parameters, and returns the distance
        /// between the points at those parameters. The result measures the mesh's extent along the
        /// bar axis, not the axis itself. A null or invalid mesh, or a start point equal to the end
        /// point, gives 0.
        /// </summary>
        public static double CalcComprimentoRealBarra(TkBarra barra)
        {
            //calcula utilizando o ponto real da malha
            Mesh entity = barra.GetMesh(true, false);

            double max = 0;
            double min = 0;

            if ((entity != null) && (entity.IsValid()))
            {
                entity.ComputeEdges();
                Point3D[] pV = entity.Vertices;

                bool ehPrimeiro = true;

                Segment3D seg = new Segment3D(barra.Geometry.RealStartPoint, barra.Geometry.RealEndPoint);
                if (!seg.IsPoint)
                {
                    for (int i = 0; i < pV.Length; i++)
                    {
                        if (ehPrimeiro)
                        {
                            ehPrimeiro = false;
                            max = seg.Project(pV[i]);
                            min = seg.Project(pV[i]);
                        }
                        else
                        {
                            double temp = seg.Project(pV[i]);
                            max = Math.Max(max, temp);
                            min = Math.Min(min, temp);
                        }
                    }

                    // Converting both parameters back to points and measuring the distance between
                    // them yields a length in model units, whatever scale Project uses for its
                    // parameters.
                    Point3D p1 = seg.PointAt(min);
                    Point3D p2 = seg.PointAt(max);
                    return p1.DistanceTo(p2);
                }
                else
                    return 0;
            }
            else
                return 0;
        }

        
    }
}
