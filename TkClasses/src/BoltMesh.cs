using System.Collections.Generic;
using System.Linq;
using System.Text;
using devDept.Geometry;
using devDept.Eyeshot.Entities;
using PointV = devDept.Eyeshot.Entities.Point;
using System.Drawing;
using DorviNia;

namespace TkClasses
{
    /// <summary>
    /// Criação do mesh de parafuso
    /// </summary>
    internal class BoltMesh
    {
        #region Propriedades

        private readonly int slices = 12;

        /// <summary>
        /// Primeiro ponto de intersecção do parafuso com as peças parafusadas
        /// </summary>
        private Point3D firstPoint = null;

        /// <summary>
        /// último ponto de intersecção do parafuso com as peças parafusadas
        /// </summary>
        private Point3D secondPoint = null;

        /// <summary>
        ///  Guarda o comprimento do parafuso
        /// </summary>
        private double comprParafuso = 0;

        /// <summary>
        ///  Guarda os pontos iniciais de intersecção do parafuso com as peças nele parafusadadas
        /// </summary>
        private Point3D[] partFirstPoint = null;

        /// <summary>
        ///  Guarda os pontos finais de intersecção do parafuso com as peças nele parafusadadas
        /// </summary>
        private Point3D[] partSecondPoint = null;

        private TkBoltGroup boltGroup;

        /// <summary>
        /// Ponto representa a origem do parafuso na peça o qual o parafuso deve atravessar
        /// </summary>
        private Point3D ptoBase;

        #endregion

        #region Construtor

        internal BoltMesh(TkBoltGroup boltGroup, Point3D ptoBase)
        {
            this.boltGroup = boltGroup;
            this.ptoBase = ptoBase;
            CalculaGeometria();
        }

        #endregion

        #region Métodos

        /// <summary>
        ///     Faz a intersecção de um segment3D asim como um mesh é retornado uma lista de pontos de intersecção e uma lista de triangulos que intersectam
        /// </summary>
        /// <param name="mesh"></param>
        /// <param name="segment"></param>
        /// <param name="tolerance"></param>
        /// <param name="intersectedPoints"></param>
        /// <param name="intersectedTriangles"></param>
        internal static void SegmentMeshIntersection(Mesh mesh, Segment3D segment, double tolerance, out List<Point3D> intersectedPoints, out List<IndexTriangle> intersectedTriangles)
        {
            intersectedPoints = new List<Point3D>();
            intersectedTriangles = new List<IndexTriangle>();

            foreach (IndexTriangle tri in mesh.Triangles)
            {
                // A segment lying in the triangle's plane has no single crossing point, so that
                // triangle is ignored.
                if (segment.IsInPlane(new Plane(mesh.Vertices[tri.V1], mesh.Vertices[tri.V2], mesh.Vertices[tri.V3]), tolerance))
                    continue;

                Point3D intersectionPoint;

                if (segment.IntersectWith(mesh.Vertices[tri.V1], mesh.Vertices[tri.V2], mesh.Vertices[tri.V3], out intersectionPoint))
                {
                    intersectedTriangles.Add(tri);
                    // Neighbouring triangles that share an edge or vertex report the same hit, and
                    // the tolerance merges such hits into one point.
                    AddIfDifferent(intersectedPoints, intersectionPoint, tolerance);
                }
            }
        }

        /// <summary>
        /// Método que acrescenta um ponto na lista caso o ponto na lista seja diferente e seja um dos dois primeiros pontos a ser adicionado
        /// </summary>
        /// <param name="listToCheck"></param>
        /// <param name="pointToAdd"></param>
        /// <param name="tolerance"></param>
        private static void AddIfDifferent(List<Point3D> listToCheck, Point3D pointToAdd, double tolerance)
        {
            int numDif = 0;
            if (listToCheck.Count == 0)
                listToCheck.Add(pointToAdd);
            else
            {
                for (int i = 0; i < listToCheck.Count; i++)
                { if (listToCheck[i].DistanceTo(pointToAdd) <= tolerance) numDif++; }

                if (numDif == 0)
                { listToCheck.Add(pointToAdd); }
            }
        }

        /// <summary>
        /// Baseando-se em um ponto acha o ponto mais proximo e mais distante de um ponto de uma dada lista
        /// </summary>
        /// <param name="list"></param>
        /// <param name="pRef"></param>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        private void FindFirstAndSecondPoint(List<Point3D> list, Point3D pRef, out Point3D p1, out Point3D p2)
        {
            p1 = null;
            p2 = null;

            if (list.Count > 1)
            {
                //encontra o primeiro ponto
                foreach (Point3D p in list)
                {
                    if (p1 == null)
                        p1 = p;
                    else
                    {
                        if (p.DistanceTo(pRef) < p1.DistanceTo(pRef))
                            p1 = p;
                    }
                }
                //procura o ponto de maior distancia do primeiro ponto porem que seja diferente do mesmo
                foreach (Point3D p in list)
                {
                    // This compares references, so a second object with the same coordinates as p1
                    // can still be chosen as p2 at zero distance.
                    if (p == p1) continue;
                    if (p2 == null)
                        p2 = p;
                    else
                    {
                        if (p.DistanceTo(p1) > p2.DistanceTo(p1))
                        { p2 = p; }
                    }
                }
            }
        } // FindFirstAndSecondPoint

        /// <summary>
        /// calcula geometria do parafuso, da origem parafuso saindo perpendicular a peça parafusada
        /// </summary>
        public void CalculaGeometria()
        {
            //distância entre o centro do parafuso e as extremidades da linha de verificação
            double d = 75;

            Point3D point = new Point3D(ptoBase.X, ptoBase.Y, ptoBase.Z);
            Plane referencia = boltGroup.PlanoNormalDaPeca();

            //eixo normal ao plano de refêrencia
            Vector3D eixoZ = (Vector3D)referencia.AxisZ.Clone();

            //segmento que cruza as peças parafusadas
            Segment3D parafuso = new Segment3D(TsGeometry.MovePoint(ptoBase, eixoZ, -d),TsGeometry.MovePoint(ptoBase, eixoZ, d));

            //desloca o ponto point na direção negativa do eixo normal ao plano de referência, na distância correspondente a d
            eixoZ.Normalize();
            // Moves point to the start of the segment, so "nearest to point" means first along the
            // bolt direction. For example, a base at Z=0 with normal +Z gives point at Z=-75.
            point.X -= eixoZ.X * d;
            point.Y -= eixoZ.Y * d;
            point.Z -= eixoZ.Z * d;

            PartesParafusadas partesParafusadas= new PartesParafusadas(boltGroup);
            TkObject[] objs = partesParafusadas.ListPartsEmOrdem;
            

            //antes de recalcular as propriedades de primeiro e ultimo ponto devem ser definidas como nulo
            firstPoint = null;
            secondPoint = null;

            List<Point3D> listPartIntersectionFirstPoint = new List<Point3D>();
            List<Point3D> listPartIntersectionSecondPoint = new List<Point3D>();

            //verifica se cada mesh pertencentes ao parafuso faz intersecção com o segmento
            foreach (TkObject peca in objs)
            {
                // Deleted parts and parts with no mesh add a null entry, so the per-part arrays keep
                // the same indices as the ordered part list.
                Mesh meshPeca = peca.Status.Deleted ? null : peca.GetMesh(true, false);
                if (meshPeca == null) { listPartIntersectionFirstPoint.Add(null); listPartIntersectionSecondPoint.Add(null); continue; }

                List<Point3D> listaPontosIntersec;
                List<IndexTriangle> listaTrianguloIntersec;

                SegmentMeshIntersection(meshPeca, parafuso, 0.01, out listaPontosIntersec, out listaTrianguloIntersec);

                Point3D firstPartIntersecPoint;
                Point3D secondPartIntersecPoint;

                FindFirstAndSecondPoint(listaPontosIntersec, point, out firstPartIntersecPoint, out secondPartIntersecPoint);

                //Adiciona listas que armazena o primeiro e segundo ponto de intersecção em cada peça
                if (firstPartIntersecPoint != null && secondPartIntersecPoint != null)
                {
                    // Parts without both an entry and an exit point store null, so the index in
                    // partFirstPoint matches the index in ListPartsEmOrdem.
                    listPartIntersectionFirstPoint.Add((Point3D)firstPartIntersecPoint.Clone());
                    listPartIntersectionSecondPoint.Add((Point3D)secondPartIntersecPoint.Clone());
                }
                else
                {
                    listPartIntersectionFirstPoint.Add(null);
                    listPartIntersectionSecondPoint.Add(null);
                }

                if (firstPartIntersecPoint != null)
                {
                    // firstPoint keeps the entry closest to the segment start over all parts, and
                    // secondPoint keeps the exit farthest from it. Together they span the whole
                    // bolted stack.
                    if (firstPoint == null)
                        firstPoint = firstPartIntersecPoint;
                    else if (point.DistanceTo(firstPartIntersecPoint) < point.DistanceTo(firstPoint))
                        firstPoint = firstPartIntersecPoint;
                }

                if (secondPartIntersecPoint != null)
                {
                    if (secondPoint == null)
                        secondPoint = secondPartIntersecPoint;
                    else if (point.DistanceTo(secondPartIntersecPoint)> point.DistanceTo(secondPoint))
                        secondPoint = secondPartIntersecPoint;
                }

            }

            //Armazena listas que incluem os pontos de intersecção final e incial em cada peça parafusada
            partFirstPoint = listPartIntersectionFirstPoint.ToArray();
            partSecondPoint = listPartIntersectionSecondPoint.ToArray();

            // A zero length means no bolted stack was found.
            if (firstPoint != null && secondPoint != null)
                comprParafuso = firstPoint.DistanceTo(secondPoint);
            else//Se o comprimento não pôde ser calculado é por que não há peças para ser parafusadad perfeitamente, assim tratar como solda
                comprParafuso = 0;
        } //CalculaGeometria

        #endregion

        #region Properties

        /// <summary>
        /// Retorna o comprimento do parafuso
        /// </summary>
        internal double ComprimentoParafuso
        {
            get { return comprParafuso; }
        }

        internal Point3D PontoMedioFuro()
        {
            // With no intersection, both ends fall back to the bolt origin. The midpoint is then
            // ptoBase, and these fields are changed for later calls.
            if (firstPoint == null)
                firstPoint = (Point3D)ptoBase.Clone();
            if (secondPoint == null)
                secondPoint = (Point3D)ptoBase.Clone();

            Point3D point = new Point3D((firstPoint.X + secondPoint.X) / 2, (firstPoint.Y + secondPoint.Y) / 2, (firstPoint.Z + secondPoint.Z) / 2);
            return point;
        }

        #endregion

        #region Criação do Mesh

        /// <summary>
        /// Criar mesh
        /// </summary>
        /// <returns></returns>
        internal Mesh CreateMesh()
        {
            if (firstPoint == null)
                firstPoint = (Point3D)ptoBase.Clone();
            if (secondPoint == null)
                secondPoint = (Point3D)ptoBase.Clone();

            Mesh mesh = null;
            bool foundBolt = true;
            double diam = boltGroup.Diam;

            if (boltGroup.Config.SoFuro)
            {
                //desloca um pouco os pontos no sentido um do outro, para o cilindro deles sair saindo da peça em cada sentido
                Point3D origin = TsGeometry.MovePoint(firstPoint, new Vector3D(secondPoint, firstPoint), 0.1);
                Point3D end = TsGeometry.MovePoint(secondPoint, new Vector3D(firstPoint, secondPoint), 0.1);

                // Below 0.1 there is no stack worth cutting, so no hole mesh is produced.
                if (firstPoint.DistanceTo(secondPoint) > 0.1)
                {
                    mesh = Mesh.CreateCylinder(diam / 2, origin, end, slices);

                    AddSlottedHoles(ref mesh, diam);
                }
                else
                    return null;
            }
            else
            {
                double compPorca;
                double widthPorca;
                double widthPorcaFora;
                double bodyDiam;
                double depthCabeca;
                double widthCabeca;

                double arruelaCenter = 6;

                TkModel model = TkModel.Current;
                string materialName = boltGroup.Material.MaterialName;

                bool ok = model.Tabelas.BoltCatalogo.GetBoltDimensions(materialName,
                    diam,
                    out compPorca,
                    out widthPorca,
                    out widthPorcaFora,
                    out bodyDiam,
                    out depthCabeca,
                    out widthCabeca);
                // These fallback sizes come only from the nominal diameter, and the bolt is then
                // drawn in the failure colour. For example, with diam 16 the head is 32 across and
                // the washer is 38 across.
                if (!ok)
                {
                    widthPorca = diam;
                    compPorca = 2 * diam;
                    bodyDiam = diam;
                    widthPorcaFora = 2 * diam;
                    depthCabeca = 2 * diam + 6;
                    widthCabeca = 3;
                    foundBolt = false;
                    if (Preferencias.showWarningBoltSizes)
                        DorviNia.cWarnings.Add(new DorviNia.cWarning(
                    TkLanguages.cLanguage.GetString("BoltNotCatalog"),
                    "Material " + materialName + " Diam.:" + diam.ToString()));
                    
                }

                // When a washer is on, its thickness is taken from widthCabeca. When it is off,
                // the thickness is zero.
                double depthAntPorca = widthCabeca;
                double depthPostPorca = widthCabeca;
                int qtPorcaUsada = 1;

                if (!boltGroup.Config.ArruelaAnterior)
                    depthAntPorca = 0;
                if (!boltGroup.Config.ArruelaPosterior)
                    depthPostPorca = 0;
                if (boltGroup.Config.SegundaPorca)
                    qtPorcaUsada = 2;

                //calcula a posição de cada cilindro que existe no parafuso, o pc mais abaixo até o diamtro do parafuso, que é o corpo, da arruela anterior até a posterior

                Vector3D eixoZ = boltGroup.PlanoNormalDaPeca().AxisZ;
                eixoZ.Normalize();

                // This hexagonal part sits before firstPoint, beyond the front washer, with a 0.1
                // gap.
                Point3D porcaIni = TsGeometry.MovePoint(firstPoint, eixoZ, (-widthPorca) - depthAntPorca - 0.1);
                Point3D porcaFim = TsGeometry.MovePoint(firstPoint, eixoZ, -depthAntPorca - 0.1);

                Point3D corpoIni = TsGeometry.MovePoint(porcaFim, eixoZ, 0.1);

                Point3D arruelaAntIni = firstPoint;
                Point3D arruelaAntFim = secondPoint;

                Point3D arruelaPosIni = TsGeometry.MovePoint(secondPoint, eixoZ, depthPostPorca);
                Point3D arruelaPosFim = porcaFim;

                // The shank reaches past the exit face by one diameter per nut, plus the rear
                // washer, plus 6. For example, with diam 16, two nuts and a washer 3 thick, that
                // is 16*2+3+6=41 past secondPoint.
                Point3D corpoFim = TsGeometry.MovePoint(secondPoint, eixoZ, diam * qtPorcaUsada + depthPostPorca + arruelaCenter);

                //cara macho que recebe a chave hexagonal
                Point3D cabecaIni = TsGeometry.MovePoint(arruelaPosIni, eixoZ, 0.1);
                Point3D cabecaFim = TsGeometry.MovePoint(cabecaIni, eixoZ, bodyDiam);

                Point3D porcaIni2 = cabecaFim;
                Point3D porcaFim2 = TsGeometry.MovePoint(porcaIni2, eixoZ, bodyDiam);

                // Six slices give a hexagonal prism, and compPorca/2 is its radius.
                mesh = Mesh.CreateCylinder(compPorca / 2, porcaIni, porcaFim, 6);

                if (boltGroup.Config.ArruelaAnterior)
                {
                    Mesh washerAnt = Mesh.CreateCylinder(depthCabeca / 2, corpoIni, arruelaAntIni, slices);
                    mesh.MergeWith(washerAnt, true, true);
                }

                if (boltGroup.Config.ArruelaPosterior)
                {
                    // This washer spans the whole stack from firstPoint to secondPoint and then on
                    // to the rear washer's end.
                    Mesh washerPost = Mesh.CreateCylinder(depthCabeca / 2, arruelaAntFim, arruelaPosIni, slices);
                    mesh.MergeWith(washerPost, true, true);
                }

                Mesh porcaF = Mesh.CreateCylinder(widthPorcaFora / 2, cabecaIni, cabecaFim, 6); //porca face externa

                mesh.MergeWith(porcaF, true, true);

                Mesh body = Mesh.CreateCylinder(diam / 2, porcaFim, corpoFim, slices);
                mesh.MergeWith(body, true, true);

                if (boltGroup.Config.SegundaPorca)
                {
                    // CreateCylinder takes a radius, so this second nut is two diameters across.
                    Mesh porcaTr = Mesh.CreateCylinder(diam, porcaIni2, porcaFim2, 6); //porca traseira
                    mesh.MergeWith(porcaTr, true, true);
                }
                // Slot solids are merged into the bolt mesh so that they are cut together with it.
                AddSlottedHoles(ref mesh, diam);
            }

            if (foundBolt)
                mesh.Color = Color.Brown;
            else
                mesh.Color = Preferencias.FailBoltDimensionColor;
            mesh.ColorMethod = colorMethodType.byEntity;

            return mesh;
        }//CreateMesh

        /// <summary>
        /// Adiciona orifício slotted no furo original.
        /// </summary>
        /// <param name="original">O furo original circular</param>
        /// <param name="diam">Diâmetro do furo</param>
        private void AddSlottedHoles(ref Mesh original, double diam)
        {
            if (boltGroup.Config.HoleType == ParafusoConfig.BoltHoleTypeEnum.Slotted)
            {
                if (boltGroup.Config.SlottedHoleX > 0)
                {
                    for (int i = 0; i < boltGroup.Config.Hole.Length; i++)
                    {
                        // partSecondPoint always has the same length as partFirstPoint, so one
                        // bound check covers both.
                        if (boltGroup.Config.Hole[i] && i < partFirstPoint.Length && partFirstPoint[i] != null)
                        {
                            original.MergeWith(SlotMesh(diam,
                                boltGroup.Config.SlottedHoleX,
                                partFirstPoint[i],
                                partSecondPoint[i],
                                boltGroup.PlanoNormalDaPeca(), true), true, true);
                        }
                    }
                }
                if (boltGroup.Config.SlottedHoleY > 0)
                {
                    for (int i = 0; i < boltGroup.Config.Hole.Length; i++)
                    {
                        if (boltGroup.Config.Hole[i] && i < partFirstPoint.Length && partFirstPoint[i] != null)
                        {
                            original.MergeWith(SlotMesh(diam,
                                boltGroup.Config.SlottedHoleY,
                                partFirstPoint[i],
                                partSecondPoint[i],
                                boltGroup.PlanoNormalDaPeca(), false), true, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a box tamSlot long and diam wide through the part thickness, with a half-circle
        /// cylinder at each end. The total slot length is then tamSlot+diam.
        /// </summary>
        private Mesh SlotMesh(double diam, double tamSlot, Point3D p1, Point3D p2, Plane plano, bool direcaoX)
        {
            Vector3D eixoHori = plano.AxisX;
            if (!direcaoX) eixoHori = plano.AxisY;
            Point3D[] origens = { TsGeometry.MovePoint(p1, eixoHori, -1 * tamSlot / 2),
                TsGeometry.MovePoint(p1, eixoHori, tamSlot / 2) };
            Point3D[] ends = { TsGeometry.MovePoint(p2, eixoHori, -1 * tamSlot / 2),
                TsGeometry.MovePoint(p2, eixoHori, tamSlot / 2)  };

            double lx = tamSlot;
            double ly = diam;
            if (!direcaoX)
            {
                lx = diam;
                ly = tamSlot;
            }

            Mesh mesh = Mesh.CreateBox(lx, ly, p1.DistanceTo(p2));
            // Centres the box on p1 in the plane before it is moved into the part's frame. The box
            // height runs along AxisZ from p1.
            mesh.Translate(-lx / 2, -ly / 2, 0);
            mesh.TransformBy(new Transformation(p1, plano.AxisX, plano.AxisY, plano.AxisZ));

            for (int i = 0; i < 2; i++)
            {
                Mesh furoSlot = Mesh.CreateCylinder(diam / 2, origens[i], ends[i], slices);
                mesh.MergeWith(furoSlot, true, true);
            }

            return mesh;
        }
        #endregion
    } //classBoltMesh
}//nmClasses
