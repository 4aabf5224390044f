using System.Collections.Generic;
using System.Drawing;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using TkWelds;

namespace TkClasses
{
    /// <summary>
    /// Calcula a malha de uma solda a partir de vários parâmetros de entrada da solda.
    /// </summary>
    public class WeldMesh
    {
        /// <summary>
        /// Raio da malha que vai virar o cilindro que representa a solda.
        /// </summary>
        public static double Radius { get; set; } = 4;

        /// <summary>
        /// Cor das malhas criadas que veem da solda da Tekla.
        /// </summary>
        public static Color CorTeklaWeld { get; set; } = Color.Gray;

        /// <summary>
        /// Cor das malhas criadas com origem na solda Zalnovan.
        /// </summary>
        public static Color CorTorriNorWeld { get; set; } = Color.LightGray;

        private TkSolda solda;
        private TkPeca mainPart = null;
        private TkPeca scndPart = null;
        private Mesh mainMesh = null;
        private Mesh scndMesh = null;
        private Solid mainSolid = null;
        private Solid scndSolid = null;
        private bool PartsFound = false;

        private List<Mesh> listMeshes = new List<Mesh>();
        private bool SubtractParts = true;

        private WeldMesh(TkSolda solda, bool SubtractParts = true)
        {
            this.solda = solda;
            this.SubtractParts = SubtractParts;
        }

        /// <summary>
        /// Cria uma malha a partir de uma solda.
        /// </summary>
        /// <param name="solda">A solda a ser convertida.</param>
        /// <param name="SubParts">Verificar se a malha da solda deve se subtrair das partes em contato.</param>
        /// <returns>Retorna a malha da solda.</returns>
        public static Mesh GetMeshWelds(TkSolda solda, bool SubParts = true)
        {
            WeldMesh wm = new WeldMesh(solda, SubParts);
            wm.CheckParts();
            wm.CreateMesh();
            // All meshes after the first are merged into the first, so the result is that first
            // mesh; null when nothing valid was built.
            var arr = wm.listMeshes.ToArray();
            if (arr.Length != 0)
            {
                Mesh mesh = arr[0];
                for (int i = 1; i < arr.Length; i++)
                    mesh.MergeWith(arr[i], true, true);

                return mesh;
            }
            return null;
        }

        /// <summary>
        /// Retorna as linhas que necessitam de solda em um objeto TkSolda.
        /// </summary>
        /// <param name="solda">A solda a ser estudada.</param>
        /// <returns>Retorna as linhas que deveriam ter solda.</returns>
        public static LineCollection GetWeldedLines(TkSolda solda)
        {
            WeldMesh wm = new WeldMesh(solda);
            wm.CheckParts();
            return wm.WeldLines();
        }
        private LineCollection WeldLines()
        {
            // Polygon welds use their stored lines and never search the part meshes.
            if (solda.WeldTipology == TkSolda.WeldTipologyEnum.Polygon) return solda.Polygon.GetPolygonLines();

            var linhas = FindWeldLines();
            // Without a weld plane, or for a weld all around, every contact line is used;
            // otherwise only the line closest to the plane origin is kept.
            if (solda.WeldPlane == null || solda.TeklaData.AroundWeld)
                return linhas;

            Line plnLine = null;
            double minDist = double.MaxValue;
            foreach (Line item in linhas)
            {
                Segment3D s3d = new Segment3D(item.StartPoint, item.EndPoint);
                double dist = solda.WeldPlane.Origin.DistanceTo(s3d);
                if (dist < minDist)
                {
                    plnLine = item;
                    minDist = dist;
                }
            }

            LineCollection list = new LineCollection();
            if (plnLine != null)
                list.Add(plnLine);
            return list;
        }

        private void CreateMesh()
        {
            var weldLines = WeldLines();
            if (weldLines.Count == 0)
            {
                // With no weld lines, a 10x10x10 box marks the weld, moved to the plane origin
                // when there is one, so the weld can still be seen and selected.
                var boxMesh = Mesh.CreateBox(10, 10, 10);
                if (solda.WeldPlane != null)
                {
                    boxMesh.Translate(new Vector3D(Point3D.Origin, solda.WeldPlane.Origin));
                }
                AddNewMesh(boxMesh);
                return;
            }
            foreach (Line item in weldLines)
            {
                AddNewWeld(item.StartPoint, item.EndPoint);
            }
        }
        private void AddNewWeld(Point3D p0, Point3D p1)
        {
            Mesh cyliMesh = Mesh.CreateCylinder(Radius, p0, p1, 8);
            if (SubtractParts)
            {
                var solidWeld = cyliMesh.ConvertToSolid();
                // A null part solid makes Difference fail or return nothing, and Subtrai then
                // keeps the uncut cylinder.
                solidWeld = Subtrai(solidWeld, mainSolid);
                solidWeld = Subtrai(solidWeld, scndSolid);
                cyliMesh = solidWeld.ConvertToMesh(true);
            }
            AddNewMesh(cyliMesh);
        }
        private void AddNewMesh(Mesh m)
        {
            if (m != null && m.IsValid())
            {
                // A positive TeklaID picks the Tekla colour; every other weld gets the Zalnovan
                // colour.
                if (solda.Identificador.TeklaID > 0)
                    m.Color = CorTeklaWeld;
                else
                    m.Color = CorTorriNorWeld;

                m.ColorMethod = colorMethodType.byLayer;
                // EntityData links the mesh back to its weld; DeleteSoldasInViewPort and the
                // selection code rely on it.
                m.EntityData = solda;
                listMeshes.Add(m);
            }
        }

        private Solid Subtrai(Solid s1, Solid s2)
        {
            try
            {
                // Any error, or an empty result, keeps the weld solid uncut instead of losing it.
                var subt = Solid.Difference(s1, s2, 0);
                if (subt != null && subt.Length > 0)
                    return subt[0];
                return s1;
            }
            catch
            {
                return s1;
            }
        }

        private void CheckParts()
        {
            mainPart = FindID(solda.WeldMainPart);
            scndPart = FindID(solda.WeldSecnPart);
            GetMeshSolid(mainPart, out mainMesh, out mainSolid);
            GetMeshSolid(scndPart, out scndMesh, out scndSolid);
            // PartsFound is set here but is not read in this class; FindWeldLines checks the
            // meshes directly.
            PartsFound = (mainPart != null) && (scndPart != null);
        }
        private void GetMeshSolid(TkPeca tkp, out Mesh mesh, out Solid solid)
        {
            mesh = null;
            solid = null;
            if (tkp != null)
            {
                mesh = tkp.GetMesh(true, false);
                if (mesh != null) solid = mesh.ConvertToSolid();
            }
        }
        private TkPeca FindID(int id)
        {
            var model = TkModel.Current;
            var tk = model.TkObjects.FindID(id);
            if (tk != null && tk is TkPeca peca)
                return peca;
            return null;
        }
        private LineCollection FindWeldLines()
        {
            if (mainMesh != null && scndMesh != null)
            {
                CreateWelds cw = new CreateWelds(mainMesh, scndMesh);
                return cw.Welds;
            }

            return new LineCollection();
        }
    }
}
