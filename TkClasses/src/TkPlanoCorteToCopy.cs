using devDept.Eyeshot.Entities;
using devDept.Geometry;
using TkWelds;

namespace TkClasses
{
    class TkPlanoCorteToCopy : TkPlanoCorte
    {
        TkPlanoCorte planoCorte;
        Point3D novoPtoRefCorte;


        internal TkPlanoCorteToCopy(TkPlanoCorte tkpc, TkCopy tipoCopy) 
        {   // cria um novo plano de corte no tipo (TkPlanoCorteCopy) que permite localizar a peça possivelmente a ser cortada.
            // The source part is taken from tkpc before copying, so the reference point is the
            // centre of the original section and is then copied by the same operation as the
            // plane.
            planoCorte = (TkPlanoCorte)tipoCopy.GetCopy(tkpc);
            Point3D pto = CalcCurrentRefPoint(tkpc);
            novoPtoRefCorte = (Point3D)tipoCopy.GetCopy(pto);
        }
                                                         
        /// <summary>
        /// Returns the plain average of every vertex of every LinearPath in the part's mesh
        /// sectioned by the plane, or null when the mesh is missing or fewer than two vertices are
        /// found.
        /// </summary>
        private Point3D CalcCurrentRefPoint(TkPlanoCorte tkpc)
        {   // calcula a média dos pontos do corte
            Mesh pecaMesh = tkpc.peca.GetMesh(true, false);
            Somatorio c = new Somatorio();  // cálculo da medial dos pontos do plano
            if (pecaMesh != null)
            {
                // Sectioned with a tolerance of 0.1; curves that are not LinearPath are skipped
                // and do not count.
                ICurve[] s = pecaMesh.Section(tkpc.Plano, 0.1);
                int cont = 0;
                foreach (ICurve curva in s)
                {
                    if (curva is LinearPath seção)
                    {
                        foreach (Point3D ponto in seção.Vertices)
                        {   // somatório dos pontos
                            cont++;
                            SomaPonto(ponto, ref c);
                        }
                    }
                }
                // With a single vertex, or none, there is no average and null is returned, which
                // later makes FindPecaToCut find nothing.
                if (cont > 1)
                { // cálculo da média em x, y e z
                    // Example: vertices (0,0,0) and (10,20,0) give (5,10,0).
                    return new Point3D(c.x / cont, c.y / cont, c.z / cont);
                }
            }
            return null;
        }


        /// <summary>
        /// Cuts with the copied plane, not with this object; both outputs stay null when no bar is
        /// found.
        /// </summary>
        internal bool TryToCutSomePart(Mesh[] AllMeshes, out TkPlanoCorte planoCorteExecutado, out TkPeca partModified)
        {   // corta a primeira peça encontrada
            planoCorteExecutado = null;
            partModified = null;
            if (FindPecaToCut(AllMeshes, out TkPeca pecaToCut))// Encontra a peça
            {
                pecaToCut.CutByPlane(planoCorte);             
                planoCorteExecutado = planoCorte;
                partModified = pecaToCut;
                return true;
              
            }
            return false;
        }

        private bool FindPecaToCut(Mesh[] AllMeshes, out TkPeca pecaToCut)
        {
            pecaToCut = null;

            // A null reference point means no section was found on the source part, so nothing is
            // cut.
            if (novoPtoRefCorte != null)
            { // cria um quadrado de 100x100 mm para verificar as peças em contato com ele
                // CreateBox makes a 100 x 100 x 100 solid, not a flat square, with one corner at
                // the origin.
                Mesh quadrado = Mesh.CreateBox(100, 100, 100);
                // Moving by the vector from the origin puts the box's corner, not its centre, at
                // the reference point.
                quadrado.Translate(new Vector3D(Point3D.Origin, novoPtoRefCorte));

                Mesh[] meshsToClash = MeshClash.MeshClashesWith(quadrado, AllMeshes, 0.1);

                foreach (Mesh m in meshsToClash)
                {   // pega a primeira peça encontrada
                    // Only a TkBarra can be chosen; the first in the clash order wins, even if
                    // several bars touch the box.
                    if (m.EntityData is TkBarra pecacerta)
                    {
                        pecaToCut = pecacerta;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// ref is needed because Somatorio is a struct; passed by value the sums would be lost.
        /// </summary>
        private static void SomaPonto(Point3D p, ref Somatorio c)
        {
            c.x += p.X;
            c.y += p.Y;
            c.z += p.Z;
        }

        private struct Somatorio
        {
            public double x;
            public double y;
            public double z;
        }
    }
}
