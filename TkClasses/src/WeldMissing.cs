using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using TkWelds;

namespace TkClasses
{
    /// <summary>
    /// Provides a facility for determining the welds that are supposed to exist on a part
    /// </summary>
    public class WeldMissing
    {
        /// <summary>
        /// Gets or sets the minimum distance between a weld line in the peca and an existing parallel weld line
        /// for the weld line to be considered missing
        /// </summary>
        public static double MinDistanceBetweenLines { get; set; }= 35;

        /// <summary>
        /// Gets or sets if we only want to search for the welds at the same assembly
        /// </summary>
        public static bool AtTheSameAssemblyOnly { get; set; }= true;


        private TkPeca peca;
        private WeldMissing(TkPeca peca)
        {
            this.peca = peca;
        }

        /// <summary>
        /// Retrieves a list of weld lines that seem to be missing in the peca
        /// </summary>
        /// <param name="peca"></param>
        /// <returns></returns>
        public static WeldLineMissing[] FindMissingWeldLines(TkPeca peca)
        {
            WeldMissing finder = new WeldMissing(peca);
            return finder.MissingWeldLines();
        }

        /// <summary>
        /// Structure that represents a found missing weld line
        /// </summary>
        public class WeldLineMissing
        {
            /// <summary>
            /// weld line - not in the same place as a <see cref="TkSolda"/>
            /// </summary>
            public Line WeldLine;

            /// <summary>
            /// ID of the other <see cref="TkPeca"/>
            /// </summary>
            public int OtherPartID;
        }

        /// <summary>
        /// For each adjacent part, every weld line that CreateWelds expects between the two meshes
        /// is reported unless an existing weld on that pair matches it within 0.1, is collinear
        /// with it within 0.1, or has a parallel line no farther than MinDistanceBetweenLines. An
        /// invalid main mesh or no adjacent parts gives an empty array.
        /// </summary>
        private WeldLineMissing[] MissingWeldLines()
        {
            // Obter as linhas da peça principal
            Mesh mainMesh = peca.GetMesh(true, false);
            if (mainMesh == null || !mainMesh.IsValid())
                return new WeldLineMissing[0];

            // obter as outras peças adjacentes a esta, no mesmo assemblage ou totas
            TkPeca[] otherParts = GetpecasAdjacentes(mainMesh);

            // start doing it
            List<WeldLineMissing> listMissedWeldLines = new List<WeldLineMissing>();

            //Ver cada peca adjacente
            if (otherParts.Length>0)
            {
                // Obter as welds feitas até ao momento
                TkSolda[] AllWelds = TkModel.Current.Welds.WeldsFromPart(peca);

                // Welds are looked up per part pair, so a weld to a different part never hides a
                // line expected against this one.
                foreach (TkPeca otherPart in otherParts)
                {
                    // Obter as welds
                    LineCollection currentWeldsInPart = GetWeldsForOtherPart(otherPart, AllWelds);

                    //Obter a nova
                    Mesh otherMesh = otherPart.GetMesh(true, false);
                    // A part whose mesh is null or invalid is skipped, so its expected welds are
                    // never reported.
                    if (otherMesh == null || !otherMesh.IsValid())
                        continue;
                    CreateWelds weldsCreator = new CreateWelds(mainMesh, otherMesh);
                    LineCollection allExpectedWeldLines = new LineCollection(weldsCreator.Welds);

                    //Ver qualquer soldas perdidas
                    foreach (Line expectedLine in allExpectedWeldLines)
                    {//para cada uma destas
                        if (currentWeldsInPart.ContainsLine(expectedLine, 0.1))
                        {
                        }
                        else
                        {//esta esta nas currentwelds? se não encontra-se?
                            // Only reached when no exact match exists; a collinear existing weld
                            // counts as covering the expected line even if it is shorter or offset
                            // along it.
                            LineCollection weldsExistentes = currentWeldsInPart.Colineares(expectedLine, 0.1);

                            if (weldsExistentes.Count == 0)
                            { // nao encontrou linha parecida
                              // Procura no mesh da peça alguma linha com proximidade
                                double menorDist = 0;
                                LineCollection closests = currentWeldsInPart.ClosestParallelsLines(expectedLine,out menorDist, 0.1);
                                // With MinDistanceBetweenLines at 35, a parallel weld 20 away
                                // covers the line and one 40 away does not; with no parallel line
                                // at all it is always reported.
                                if (closests.Count == 0 || menorDist > MinDistanceBetweenLines)
                                {
                                    AddWeldMissing(expectedLine, otherPart,ref listMissedWeldLines);
                                }

                            }
                        }
                    }
                }
            }
            return listMissedWeldLines.ToArray();
        }

        private void AddWeldMissing(Line missed, TkPeca tkp, ref List<WeldLineMissing> listMissedWeldLines)
        {
            listMissedWeldLines.Add(new WeldLineMissing()
            {
                WeldLine=missed,
                OtherPartID=tkp.Identificador.ID
            });
        }

        /// <summary>
        /// Collects the lines of every weld that names the given part as main or secondary part.
        /// </summary>
        private LineCollection GetWeldsForOtherPart(TkPeca outra, TkSolda[] AllWelds)
        {
            LineCollection currentWeldsInPart = new LineCollection();
            foreach (TkSolda s in AllWelds)
            {
                if (SoldaContainsPart(s, outra))
                    currentWeldsInPart.AddRange(WeldMesh.GetWeldedLines(s));
            }
            return currentWeldsInPart;
        }
        private bool SoldaContainsPart(TkSolda s, TkPeca part)
        {
            int id = part.Identificador.ID;
            return s.WeldMainPart == id || s.WeldSecnPart == id;
        }

        /// <summary>
        /// Obtain a <see cref="LineCollection"/> from all the welds in the peca
        /// </summary>
        /// <returns></returns>
        private LineCollection FindAllWeldedLines()
        {
            // Obter as welds feitas até ao momento
            TkSolda[] AllWelds = TkModel.Current.Welds.WeldsFromPart(peca);
            LineCollection currentWelds = new LineCollection();
            foreach (TkSolda s in AllWelds)
            {
                LineCollection currentWeldsInPart = WeldMesh.GetWeldedLines(s);
                currentWelds.AddRange(currentWeldsInPart);
            }

            return currentWelds;
        }

        private bool ExisteWeldLine(Line weldLine, Line[] weldsExistentes)
        {
            foreach (Line l in weldsExistentes)
            {
                if (AreEquals(weldLine, l, 0.1))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Obter as linhas da peça secundária
        /// </summary>
        /// <returns></returns>
        private TkPeca[] GetpecasAdjacentes(Mesh pecaMesh)
        {
            // Obter as adjacentes a esta
            // dilatar o mesh da peca principal
            Mesh inflathedMesh = CalcInflatedMesh(pecaMesh, CreateWelds.Tolerance * 1.2, 0.1);
            if (inflathedMesh == null)
                return new TkPeca[0];

            // Edges are built here when absent, before the clash tests run against the inflated
            // mesh.
            if (inflathedMesh.Edges == null)
                inflathedMesh.ComputeEdges();

            //a fazer os testes clash entre esta peca e as restantes
            List<TkPeca> otherParts = new List<TkPeca>();

            // Pegar nas outras peças
            List<TkObject> list;

            // With the assembly-only setting, a part with no assembly yields no neighbours at all,
            // so nothing is reported missing.
            if (AtTheSameAssemblyOnly)
            {   // no mesmo assembly
                TkAssembly asm = peca.Assembly.GetAssembly();
                if (asm != null)
                    list = asm.PartsCollection.GetSecondaryParts();
                else
                    return new TkPeca[0];
            }
            else //todas as peças 
                list = TkModel.Current.TkObjects.GetListTkObject;

            foreach (TkObject tko in list)
            {
                // The part itself is skipped, since it would always clash with its own inflated
                // mesh.
                if (tko == peca) continue; // não me interessa aqui as welds comuns a esta peca
                if (tko is TkPeca)
                {
                    TkPeca tkp = (TkPeca)tko;
                    Mesh msh = tkp.GetMesh(true, false);
                    if (msh != null)
                    {
                        if (Clash(inflathedMesh, msh, 0.1))
                            otherParts.Add(tkp);
                    }
                }
            }
            return otherParts.ToArray();
        }

        /// <summary>
        /// Check if the 2 meshes are welded, if there is something to be welded between them
        /// </summary>
        /// <param name="m1"></param>
        /// <param name="m2"></param>
        /// <param name="tolerance"></param>
        /// <returns></returns>
        public static bool Clash(Mesh m1, Mesh m2, double tolerance= 0.1)
        {
            return MeshClash.AreClashing(m1, m2, tolerance);
        }

        /// <summary>
        /// Cria um mesh resultado de todas as faces do mesh que vão ser desviadas de InflateDist
        /// </summary>
        /// <param name="mainMesh"></param>
        /// <param name="InflateDist"></param>
        /// <param name="tol"></param>
        /// <returns></returns>
        public static Mesh CalcInflatedMesh(Mesh mainMesh, double InflateDist, double tol = 0.1)
        {
            // ver todos os planos do mainMesh
            // para cada plano mover cada um dos pontos
            List<Plane> lsPlanos = new List<Plane>();
            // Triangles lying in the same plane within 0.1 share one entry, so each face plane is
            // kept once.
            for (int i = 0; i < mainMesh.Triangles.Length; i++)
            {
                IndexTriangle tri = mainMesh.Triangles[i];
                Plane plano = new Plane(mainMesh.Vertices[tri.V1],
                                        mainMesh.Vertices[tri.V2],
                                        mainMesh.Vertices[tri.V3]);
                if (ListaContainsPlano(lsPlanos,plano))
                    continue;
                lsPlanos.Add(plano);
            }

            // criar um novo mesh clone do original, ver todos os pontos
            // do mesh clonado
            Mesh mesh=(Mesh)mainMesh.Clone();

            // Every vertex within tol of a plane is pushed along that plane's normal by
            // InflateDist, once per matching plane; a corner vertex on three face planes moves
            // along all three normals.
            for (int i = 0; i < mesh.Vertices.Length; i++)
            {
                Point3D p = mesh.Vertices[i];
                // ver se o ponto é relativamente perto a algum plano
                foreach (Plane plano in lsPlanos)
                {
                    if (Math.Abs(p.DistanceTo(plano)) < tol)
                    { // este ponto está neste plano,
                      // movê-lo "em frente" ao plano um bocado
                      // obter a componente no sentido do plano
                        Vector3D direito = (Vector3D)plano.AxisZ.Clone();
                        direito.Normalize();
                        p.TransformBy(new Translation(direito * InflateDist));
                    }
                }
            }

            //Criar o novo mesh
            Mesh result = new Mesh(mesh.Vertices.ToList(), mesh.Triangles.ToList());

            return result;
        }

         private static bool ListaContainsPlano(List<Plane> listFaces, Plane plano)
        {
            foreach (Plane p in listFaces)
            {
                if (TsGeometry.PlanosCoincidentes(p, plano, 0.1))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Checks if 2 lines are equal
        /// </summary>
        /// <param name="l1"></param>
        /// <param name="l2"></param>
        /// <param name="tolerance"></param>
        /// <returns></returns>
        internal static bool AreEquals(Line l1, Line l2, double tolerance)
        {
            // Lines are equal if their lengths differ by no more than the tolerance and their
            // endpoints match in either direction, so a reversed line counts as equal.
            if (Math.Abs(l1.Length() - l2.Length()) > tolerance)
                return false; // "diferentes" comprimentos

            if (l1.StartPoint.DistanceTo(l2.StartPoint) < tolerance)
            {
                if (l1.EndPoint.DistanceTo(l2.EndPoint) < tolerance)
                    return true;
            }
            else
            if (l1.StartPoint.DistanceTo(l2.EndPoint) < tolerance)
            {
                if (l1.EndPoint.DistanceTo(l2.StartPoint) < tolerance)
                    return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Named weld settings, one per name; adding a name that already exists replaces the earlier
    /// entry.
    /// </summary>
    public class WeldConfigList:ILoadSaveClass
    {
        // guardar os nomes destas configurações
        private Dictionary<string, TkSolda> listWeldConfig;
        //Guardar as soldas configuradas

        public WeldConfigList()
        {
            listWeldConfig = new Dictionary<string, TkSolda>();
        }

        public int Count {
            get
            {
                return listWeldConfig.Count;
            }
        }

        /// <summary>
        /// Add a weld config with the given name
        /// </summary>
        /// <param name="name"></param>
        /// <param name="solda"></param>
        public void Add(string name, TkSolda solda)
        {
            // Null or empty names are ignored.
            if (!string.IsNullOrEmpty(name))
            {
                if (listWeldConfig.ContainsKey(name))
                    listWeldConfig.Remove(name);
                listWeldConfig.Add(name, solda);
            }
        }

        /// <summary>
        /// Deletes the weld config with the given name
        /// </summary>
        /// <param name="name"></param>
        public void Delete(string name)
        {
            if (listWeldConfig.ContainsKey(name))
                listWeldConfig.Remove(name);
        }

        /// <summary>
        /// Obtains an array of all the names
        /// </summary>
        /// <returns></returns>
        public string[] GetWeldConfigNames()
        {
            string[] names=new string[listWeldConfig.Count];
            int i = 0;
            foreach (KeyValuePair<string, TkSolda> pair in listWeldConfig)
            {
                names[i++] =pair.Key;
            }
            return names;
        }

        public TkSolda FindSoldaName(string name)
        {
            TkSolda t;
            if (listWeldConfig.TryGetValue(name, out t))
                return t;
            return null;
        }

        #region ILoadSaveClass

        public bool LoadFromFile(string fileName)
        {
            return LoadSaveClass.LoadFromFile(fileName, this);
        }

        public bool SaveToFile(string fileName)
        {
            return LoadSaveClass.SaveToFile(fileName, this);
        }

        private static readonly string assinatura = "yu74";

        /// <summary>
        /// Layout: signature string, one version byte, config count, then each name followed by its
        /// weld data. Load reads the same order, so any change must be mirrored there.
        /// </summary>
        public bool Save(System.IO.BinaryWriter writer)
        {
            try
            {
                //1. Guardar a assinatura do ficheiro
                writer.Write(assinatura);
                //2. Guardar a versão
                byte versao = 0x00;
                writer.Write(versao);
                //3. Guardar a quantidade de welds configs
                writer.Write(listWeldConfig.Count);

                foreach (var c in listWeldConfig)
                {
                    //guardar a string
                    writer.Write(c.Key);
                    TkSolda s = c.Value;
                    //guardar a solda
                    if (!s.SaveToFile(writer))
                        return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool Load(System.IO.BinaryReader reader)
        {
            try
            {
                //Assinatura
                string ass = reader.ReadString();
                // A wrong signature stops loading before anything is added.
                if (ass != assinatura)
                    return false;
                //Versão
                byte b = reader.ReadByte();
                //quantidade de welds configs
                int cont = reader.ReadInt32();
                //ler uma a uma

                for (int i = 0; i < cont; i++)
                {
                    //guardar a string
                    string n = reader.ReadString();
                    //guardar a solda
                    TkSolda s=new TkSolda (0,0,(devDept.Geometry.Plane)null);
                    // Load adds to the existing entries without clearing them, and a duplicate
                    // name throws; the exception is caught and Load returns false, leaving the
                    // entries read so far in place.
                    if (!s.ReadFromFile(reader))
                        return false;
                    listWeldConfig.Add(n,s);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion ILoadSaveClass
    }

    /// <summary>
    /// Structure that hanndles a weld polygon of a <see cref="TkSolda"/>
    /// </summary>
    public class WeldPolygon
    {
        private List<Point3D> listPoints;
        public WeldPolygon()
        {
            listPoints = new List<Point3D>();
        }

        /// <summary>
        /// Points are cloned, so later moves on this polygon leave the caller's list untouched.
        /// </summary>
        public WeldPolygon(List<Point3D> listPtos):this()
        {
            foreach (Point3D p in listPtos)
                listPoints.Add((Point3D)p.Clone());
        }

        public Point3D[] Points
        {
            get
            {
                return listPoints.ToArray();
            }
        }

        /// <summary>
        /// Joins consecutive points into an open chain with no closing segment; fewer than two
        /// points gives an empty collection. Three points give two lines.
        /// </summary>
        public LineCollection GetPolygonLines()
        {
            LineCollection liLines = new LineCollection();
            if (listPoints.Count>1)
            {
                Point3D p1 = (Point3D)listPoints[0].Clone();
                for (int i = 1; i < listPoints.Count; i++)
                {
                    Point3D p2= (Point3D)listPoints[i].Clone();
                    liLines.Add(new Line(p1, p2));
                    p1 = (Point3D)p2.Clone();
                }
            }
            return liLines;
        }
        public WeldPolygon GetCopy()
        {
            return new WeldPolygon(listPoints);
        }

        public void Move(double dx, double dy, double dz)
        {
            foreach (Point3D p in listPoints)
                p.TransformBy(new Translation(dx,dy,dz));
        }

        /// <summary>
        /// The angle is taken in degrees; 90 becomes about 1.5708 radians.
        /// </summary>
        public void Rotate(double angGraus, Vector3D vector, Point3D origem)
        {
            double angRadians = angGraus * Math.PI / 180.0;
            foreach (Point3D p in listPoints)
                p.TransformBy(new Rotation(angRadians , vector, origem));
        }

        /// <summary>
        /// Mirror swaps in a new point list, while Move and Rotate transform the stored points in
        /// place.
        /// </summary>
        public void Mirror(Plane planoMirror)
        {
            List<Point3D> newPoints=new List<Point3D>();
            foreach (Point3D p in listPoints)
                newPoints.Add(planoMirror.Reflect(p));
            listPoints = newPoints;
        }
        #region ILoadSaveClass
        public bool Save(System.IO.BinaryWriter writer)
        {
            try
            {
                // guardar a quantidade de pontos
                writer.Write(listPoints.Count);
                foreach (Point3D p in listPoints)
                {
                    if (!DorviNia.LoadSave.SavePoint3D(writer, p))
                        return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Points are appended to any already held, so loading into a non-empty polygon keeps the
        /// earlier points.
        /// </summary>
        public bool Load(System.IO.BinaryReader reader)
        {
            try
            {
                // ler a quantidade de pontos
                int cont = reader.ReadInt32();
                for (int i = 0; i < cont; i++)
                {
                    Point3D p = null;
                    if (!DorviNia.LoadSave.ReadPoint3D(reader,  out p))
                        return false;
                    listPoints.Add(p);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion ILoadSaveClass
    }
}
