/*
 * Models a group of bolts laid out on a bar geometry between a start and an end point, tied to the
 * parts it bolts through a list of integer IDs. Every bolt position comes from
 * CalcCoordenadasParafusos, which reads the coordinate strings either as a grid (Array) or as
 * index-paired lists (XYList) and places them on the plane normal to the group's own plane.
 * Drawing, snapping, meshing, view tests and the search for bolted parts all start from that list
 * of positions. Property setters, transforms and part-list edits flag the bolted parts' part
 * numbers for re-checking through NeedToCheckMarks. SaveToFile and ReadFromFile share one fixed
 * field order that both must keep.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using DorviNia;

namespace TkClasses
{
    public class TkBoltGroup : TkObject
    {
        /// <summary>
        /// Holds the start and end points, rotation and offsets; CopyDados, CopyDadosFrom and
        /// ReadFromFile replace it with a new instance rather than editing it.
        /// </summary>
        public BarraGeometry Geometry = null;
        public ParafusoConfig Config = new ParafusoConfig();
        /// <summary>
        /// Default diameter, overwritten by TkParaf.Diam in the point-based constructors; the
        /// parameterless constructor keeps it until ReadFromFile reads a version 1 or later record.
        /// </summary>
        protected double diam = 19.05;

        /// <summary>
        /// Array combines every X value with every Y value into a grid, while XYList pairs the two
        /// lists by index.
        /// </summary>
        public enum BoltFormEnum { Array = 0, XYList = 1 };

        protected BoltFormEnum forma = BoltFormEnum.Array;
        protected string coordX = "90";
        protected string coordY = "0";
        /// <summary>
        /// Only part IDs are stored, and each use looks them up again through
        /// model.TkObjects.FindID, so IDs that no longer resolve are skipped instead of failing.
        /// </summary>
        protected List<int> boltedParts = new List<int>();

        /// <summary>
        /// The array is copied into a new list, so later changes to the caller's array do not reach
        /// the group.
        /// </summary>
        public TkBoltGroup(Point3D startPoint, Point3D endPoint, int[] boltedParts)
            : base("BOLT", "0")
        {
            Geometry = new BarraGeometry(this, startPoint, endPoint);
            this.boltedParts = boltedParts.ToList();
            NeedToCheckMarks();
            InicializaDiamMaterial();
        }

        /// <summary>
        /// Stores each part's Identificador.ID in the order given; the parts themselves are not
        /// kept.
        /// </summary>
        public TkBoltGroup(Point3D startPoint, Point3D endPoint, TkObject[] parts)
            : base("BOLT", "0")
        {
            Geometry = new BarraGeometry(this, startPoint, endPoint);
            foreach (TkObject tk in parts) boltedParts.Add(tk.Identificador.ID);
            NeedToCheckMarks();
            InicializaDiamMaterial();
        }
        /// <summary>
        /// Flags only the bolted parts that still resolve and are TkPeca; other IDs are skipped
        /// without error.
        /// </summary>
        public virtual void NeedToCheckMarks()
        {
            foreach (int part in boltedParts)
            {
                TkObject tkPart = model.TkObjects.FindID(part);
                if (tkPart != null && tkPart is TkPeca tkp)
                {
                    tkp.PartNumber.NeedToBeChecked = true;
                }
            }
        }

        // Construtor utilizado para apenas ler do arquivo
        public TkBoltGroup() : base("BOLT", "0")
        {
            // Starts with a zero-length geometry at the origin that ReadFromFile replaces, and
            // skips InicializaDiamMaterial, so diameter and material come only from the file.
            Geometry = new BarraGeometry(this, Point3D.Origin, Point3D.Origin);
        }
        /// <summary>
        /// Assigning the current value does nothing; only a real change flags the bolted parts.
        /// </summary>
        public BoltFormEnum Forma
        {
            get { return forma; }
            set
            {
                if (value != forma)
                {
                    forma = value;
                    NeedToCheckMarks();
                }
            }
        }
        public string CoordX
        {
            get { return coordX; }
            set
            {
                if (value != coordX)
                {
                    coordX = value;
                    NeedToCheckMarks();
                }
            }
        }
        public string CoordY
        {
            get
            {
                return coordY;
            }
            set
            {
                if (value != coordY)
                {
                    coordY = value;
                    NeedToCheckMarks();
                }
            }
        }

        /// <summary>
        /// Takes the diameter from TkParaf.Diam; the material is set only when a current model
        /// exists and its tables find a material for TkParaf.Qualidade, otherwise it stays as it
        /// was.
        /// </summary>
        private void InicializaDiamMaterial()
        {
            diam = TkParaf.Diam;
            TkModel model = TkModel.Current;
            if (model != null)
            {
                TkMaterial mat = model.Tabelas.FindMaterial(TkParaf.Qualidade);
                if (mat != null) Material.SetMaterial(mat);
            }
        }

        public override Entity[] EntitiesToDraw(TkView view)
        {
            // Bolt groups are hidden entirely in views where showParafusos is off.
            if (!view.ConfigView.showParafusos) return new Entity[0];
            else
                return base.EntitiesToDraw(view);
        }

        /// <summary>
        /// In Array form, a list that is empty or does not start at 0 is parsed again with "0 " in
        /// front, so the first row sits on the origin, and Y is centred on the middle of its range:
        /// if X parses to [0, 90] and Y to [0, 60], yMedio is 30 and the bolts land at (0,-30),
        /// (0,30), (90,-30), (90,30) in the normal plane. XYList form uses no centring and ignores
        /// extra entries in the longer list.
        /// </summary>
        protected List<Point3D> CalcCoordenadasParafusos()
        {
            double[] arrX, arrY;
            Plane planoBase = PlanoNormalDaPeca();
            List<Point3D> listaOrig = new List<Point3D>();
            switch (forma)
            {
                case BoltFormEnum.Array:
                    arrX = StringUtil.LeStringCoord(coordX, true);
                    if (arrX.Length == 0 || arrX[0] != 0) arrX = StringUtil.LeStringCoord("0 " + coordX, true);
                    arrY = StringUtil.LeStringCoord(coordY, true);
                    if (arrY.Length == 0 || arrY[0] != 0) arrY = StringUtil.LeStringCoord("0 " + coordY, true);
                    double yMedio = (arrY.Min() + arrY.Max()) / 2.0;
                    for (int x = 0; x < arrX.Length; x++)
                    {
                        for (int y = 0; y < arrY.Length; y++)
                        {
                            Point3D ptOrig = planoBase.PointAt(new Point2D(arrX[x], arrY[y] - yMedio));
                            listaOrig.Add(ptOrig);
                        }
                    }
                    break;
                case BoltFormEnum.XYList:
                    listaOrig = new List<Point3D>();
                    arrX = StringUtil.LeStringCoord(coordX, false);
                    arrY = StringUtil.LeStringCoord(coordY, false);
                    int minLen = Math.Min(arrX.Length, arrY.Length);
                    for (int t = 0; t < minLen; t++)
                    {
                        Point3D ptOrig = planoBase.PointAt(new Point2D(arrX[t], arrY[t]));
                        listaOrig.Add(ptOrig);
                    }
                    break;
            }
            return listaOrig;
        }

        /// <summary>
        /// Recomputed on every read, so it always matches the current coordinate strings and
        /// geometry.
        /// </summary>
        public Point3D[] OsnapPoints
        {
            get
            {
                List<Point3D> coordParafusos = CalcCoordenadasParafusos();
                return coordParafusos.ToArray();
            }
        }

        /// <summary>
        /// Line mode draws each bolt as a circle of radius diam/2 on the normal plane; EntityData
        /// points back to this group for picking.
        /// </summary>
        public override Entity[] DrawLineMode()
        {
            List<Entity> entitiesList = new List<Entity>();
            List<Point3D> coordParafusos = CalcCoordenadasParafusos();
            foreach (Point3D coord in coordParafusos)
            {
                Circle circle = new Circle(PlanoNormalDaPeca(), coord, diam / 2);
                circle.Color = model.ColorByClasse(classe);
                circle.ColorMethod = colorMethodType.byLayer;
                circle.EntityData = this;
                entitiesList.Add(circle);
            }
            return entitiesList.ToArray();
        }

        /// <summary>
        /// Writes straight to the fields, so the target's setters and mark checks are skipped; part
        /// IDs are not copied here, because GetCopy passes them through the constructor.
        /// </summary>
        protected override void CopyDados(TkObject obj)
        {
            TkBoltGroup tkParaf = obj as TkBoltGroup;
            base.CopyDados(obj);
            tkParaf.diam = diam;
            tkParaf.forma = forma;
            tkParaf.coordX = coordX;
            tkParaf.coordY = coordY;
            tkParaf.Geometry = Geometry.GetCopy();
            tkParaf.Config = Config.GetCopy();
        }

        /// <summary>
        /// Copies the same fields as CopyDados but not the base object data or the part IDs, and
        /// flags no marks.
        /// </summary>
        public void CopyDadosFrom(TkBoltGroup other)
        {
            diam = other.diam;
            forma = other.forma;
            coordX = other.coordX;
            coordY = other.coordY;
            Geometry = other.Geometry.GetCopy();
            Config = other.Config.GetCopy();
        }

        /// <summary>
        /// The constructor sets diameter and material from TkParaf defaults and flags the parts;
        /// CopyDados then overwrites the diameter and layout with this group's values.
        /// </summary>
        public override TkObject GetCopy()
        {
            Point3D startPoint = Geometry.StartPoint;
            Point3D endPoint = Geometry.EndPoint;
            TkBoltGroup retorno = new TkBoltGroup(startPoint, endPoint, boltedParts.ToArray());
            CopyDados(retorno);
            return retorno;
        }
        /// <summary>
        /// Builds a plane at the start point with its X axis along the bar and the bolt plane's Z
        /// as the second direction, then applies the rotation angle that PlanoTrabalho measures for
        /// it; null or invalid planes leave the group unchanged.
        /// </summary>
        public void SetBoltPlane(Plane boltPlane)
        {
            if (boltPlane != null && boltPlane.IsValid())
            {
                Plane boltedPartsPlane = new Plane(Geometry.StartPoint,
                    new Vector3D(Geometry.StartPoint, Geometry.EndPoint),
                    boltPlane.AxisZ);
                PlanoTrabalho ptBarra = new PlanoTrabalho();
                double ang = ptBarra.GetAnguloRotacao(boltedPartsPlane);
                Geometry.SetAngRotacaoTotal(ang, ptBarra);
            }
        }

        /// <summary>
        /// Mirrors the group's plane, keeps the original bar length, rebuilds the end point along
        /// the mirrored X axis and then re-derives the rotation angle from the mirrored plane.
        /// </summary>
        public override void Mirror(Plane planoMirror)
        {
            NeedToCheckMarks();
            Plane planoBarra = PlanoDaPeca();
            planoBarra.Origin = Geometry.StartPoint;
            planoBarra = TsGeometry.PlaneMirror(planoBarra, planoMirror);
            double comprimento = Geometry.StartPoint.DistanceTo(Geometry.EndPoint);
            Geometry.StartPoint = planoBarra.Origin;
            Geometry.EndPoint = TsGeometry.MovePoint(Geometry.StartPoint, planoBarra.AxisX, comprimento);
            PlanoTrabalho pt = new PlanoTrabalho();
            double angRot = pt.GetAnguloRotacao(planoBarra);
            Geometry.SetAngRotacaoTotal(angRot, pt);
        }

        /// <summary>
        /// Both ends move by the same amount; AtualizaEixos then refreshes the axes derived from
        /// them.
        /// </summary>
        public override void Move(double dx, double dy, double dz)
        {
            NeedToCheckMarks();
            Geometry.MoveStartPoint(dx, dy, dz);
            Geometry.MoveEndPoint(dx, dy, dz);
            Geometry.AtualizaEixos();
        }
        /// <summary>
        /// Converts degrees to radians (90° becomes π/2), rotates the group's plane, and rebuilds
        /// the end point and rotation in the same way as Mirror.
        /// </summary>
        public override void Rotate(double angGraus, Vector3D vector, Point3D origem)
        {
            NeedToCheckMarks();
            Plane plane = PlanoDaPeca();
            plane.Origin = Geometry.StartPoint;
            double rad = angGraus * Math.PI / 180.0;
            plane.Rotate(rad, vector, origem);
            double comprimento = Geometry.StartPoint.DistanceTo(Geometry.EndPoint);
            Geometry.StartPoint = plane.Origin;
            Geometry.EndPoint = TsGeometry.MovePoint(Geometry.StartPoint, plane.AxisX, comprimento);
            PlanoTrabalho pt = new PlanoTrabalho();
            double angRot = pt.GetAnguloRotacao(plane);
            Geometry.SetAngRotacaoTotal(angRot, pt);
        }

        public virtual double Diam
        {
            get { return diam; }
            set
            {
                if (value != diam)
                {
                    diam = value;
                    NeedToCheckMarks();
                }
            }
        }

        /// <summary>
        /// Built from Parts, so IDs that do not resolve are dropped and the array can be shorter
        /// than boltedParts.
        /// </summary>
        public int[] PartsTeklaIDs
        {
            get
            {
                TkObject[] parts = Parts;
                if (parts.Length == 0) return new int[0];
                int[] retorno = new int[parts.Length];
                for (int i = 0; i < parts.Length; i++)
                {
                    retorno[i] = parts[i].Identificador.TeklaID;
                }
                return retorno;
            }
        }

        /// <summary>
        /// The getter resolves each stored ID and omits any that are not found.
        /// </summary>
        public TkObject[] Parts
        {
            get
            {
                List<TkObject> tkObjects = new List<TkObject>();
                foreach (int id in boltedParts)
                {
                    TkObject tk = model.TkObjects.FindID(id);
                    if (tk != null) tkObjects.Add(tk);
                }

                return tkObjects.ToArray();
            }
            // ao configurar uma lista de peças - os ids serão usados
            set
            {
                // Setting null empties the list without flagging marks; otherwise only the parts
                // in the new list are flagged.
                boltedParts.Clear();
                if (value != null)
                {
                    foreach (TkObject tk in value) boltedParts.Add(tk.Identificador.ID);
                    NeedToCheckMarks();
                }
            }
        }

        public int[] PartsID
        {
            get
            {
                return boltedParts.ToArray();
            }
            // ao configurar uma lista de peças - os ids serão usados
            set
            {
                boltedParts.Clear();
                // Replaces the list with a copy of the given array; a null value leaves the group
                // with no parts.
                if (value != null) boltedParts = value.ToList();
                NeedToCheckMarks();
            }
        }

        /// <summary>
        /// Accepts only TkPeca objects not already listed, so repeated calls never add duplicates.
        /// </summary>
        public void AddPart(TkObject tk)
        {
            if (tk != null && tk is TkPeca && !boltedParts.Contains(tk.Identificador.ID))
            {
                boltedParts.Add(tk.Identificador.ID);
                if (tk is TkPeca)
                    ((TkPeca)tk).PartNumber.NeedToBeChecked = true;
            }
        }

        public void RemovePart(TkObject tk)
        {
            if (tk != null)
            {
                // Removes only the first matching ID and flags the part even when it was not in
                // the list.
                boltedParts.Remove(tk.Identificador.ID);
                if (tk is TkPeca)
                    ((TkPeca)tk).PartNumber.NeedToBeChecked = true;
            }
        }

        /// <summary>
        /// Checks every TkPeca in the model against a single segment through the first bolt and
        /// returns those it crosses; the result is empty when there are no bolt positions.
        /// </summary>
        public TkObject[] ProcuraPecasParaParafusar(double comprParafuso)
        {
            if (TryCalcBoltSegment3D(comprParafuso, out Segment3D boltSeg))
            {
                List<TkObject> retorno = new List<TkObject>();
                List<TkObject> objs = model.TkObjects.GetListTkObject;
                foreach (TkObject tk in objs)
                {
                    if (tk is TkPeca tkp && FuraPeca(tkp, boltSeg))
                        retorno.Add(tkp);
                }
                return retorno.ToArray();
            }
            return new TkObject[0];
        }

        /// <summary>
        /// The segment runs through the first bolt only, along the normal plane's Z axis, from
        /// +comprParafuso to -comprParafuso, so a length of 150 gives a 300-long segment centred on
        /// the bolt.
        /// </summary>
        public bool TryCalcBoltSegment3D(double comprParafuso, out Segment3D boltSeg)
        {
            List<Point3D> coordParafusos = CalcCoordenadasParafusos();
            Plane planoNormalParaf = PlanoNormalDaPeca();
            if (coordParafusos != null && coordParafusos.Count > 0)
            {
                Point3D ptTest = coordParafusos[0];
                Point3D ptMaior = TsGeometry.MovePoint(ptTest, planoNormalParaf.AxisZ, comprParafuso);
                Point3D ptMenor = TsGeometry.MovePoint(ptTest, planoNormalParaf.AxisZ, -comprParafuso);
                boltSeg = new Segment3D(ptMaior, ptMenor);
                return true;
            }
            else
            {
                boltSeg = null;
                return false;
            }
        }

        private bool FuraPeca(TkPeca peca, Segment3D boltSeg)
        {
            Mesh meshPeca = peca.GetMesh(true, false);
            if (meshPeca != null)
            {
                // Uses a tolerance of 0.1 when intersecting the segment with the part's mesh.
                BoltMesh.SegmentMeshIntersection(meshPeca, boltSeg, 0.1, out List<Point3D> intPtsList, out List<IndexTriangle> idxTrianglesNotTrusted);
                if (intPtsList.Count > 1) //precisa ser maior do que um, pois um é o contato do segmento com a hole line.
                {
                    return true;
                }
            }
            return false;
        }

        public bool ParafusoFuraPeca(TkPeca peca, double comprParafuso)
        {
            if (TryCalcBoltSegment3D(comprParafuso, out Segment3D boltSeg))
            {
                return FuraPeca(peca, boltSeg);
            }
            return false;
        }

        public bool ParafusoFuraPeca(TkPeca peca)
        {
            // Uses at least 150: a computed length of 80 gives 150, while 200 stays 200.
            double comprParafuso = Math.Max(CalcComprimentoParafuso(), 150);
            return ParafusoFuraPeca(peca, comprParafuso);
        }

        /// <summary>
        /// Length comes from a BoltMesh built at the first bolt position; with no positions the
        /// result is 0.
        /// </summary>
        public double CalcComprimentoParafuso()
        {
            List<Point3D> coordParafusos = CalcCoordenadasParafusos();
            if (coordParafusos.Count > 0)
            {
                BoltMesh bmesh = new BoltMesh(this, coordParafusos[0]);
                return bmesh.ComprimentoParafuso;
            }
            return 0;
        }

        public override Plane PlanoDaPeca()
        {
            return Geometry.PlanoDaPeca();
        }

        /// <summary>
        /// Rotates the group's plane by -90° about its own X axis, turning it into the plane that
        /// bolt positions and circles lie on.
        /// </summary>
        public override Plane PlanoNormalDaPeca()
        {
            Plane plane = PlanoDaPeca();
            if (plane != null)
            {
                plane.Rotate(-Math.PI / 2, plane.AxisX, plane.Origin);
                return plane;
            }
            return null;
        }

        protected override Mesh CreateMesh(bool consideraPlanoCorte)
        {
            // A group with no parts asks for its own deletion and produces no mesh.
            if (boltedParts.Count == 0)
            {
                ActionRequired.AddAction(new ActionDeleteTkObject(Identificador.ID));
                return null;
            }

            // Axes are refreshed before the normal plane is taken so the mesh matches the current
            // end points.
            Geometry.AtualizaEixos();

            Plane planoNormal = PlanoNormalDaPeca();
            // A degenerate normal plane, such as one from a zero-length bar, also triggers
            // deletion.
            if (!planoNormal.IsValid())
            {
                ActionRequired.AddAction(new ActionDeleteTkObject(Identificador.ID));
                return null;
            }

            List<Point3D> listaOrig = CalcCoordenadasParafusos();
            Mesh meshParaf = null;
            if (listaOrig.Count > 0)
            {
                // Gera a mesh pra 1 parafuso e depois copia nas posições calculada
                Point3D ptO = listaOrig[0];
                BoltMesh bmesh = new BoltMesh(this, ptO);
                Mesh meshBase = bmesh.CreateMesh();

                if (meshBase != null)
                {
                    foreach (Point3D ptOrig in listaOrig)
                    {
                        // Each copy is moved by the offset from the first bolt to its own
                        // position, then merged into one mesh.
                        Mesh newPart = (meshBase.Clone() as Mesh);
                        newPart.Translate(ptOrig.X - ptO.X, ptOrig.Y - ptO.Y, ptOrig.Z - ptO.Z);
                        if (meshParaf == null) meshParaf = newPart;
                        else meshParaf.MergeWith(newPart, true, true);
                    }
                    // Tags the merged mesh with this group so it can be traced back when picked.
                    meshParaf.EntityData = this;
                }
            }
            return meshParaf;
        }

        /// <summary>
        /// Moves every bolt position by the same vector, from the first bolt to its hole midpoint
        /// as computed by BoltMesh, and returns the moved points.
        /// </summary>
        public Point3D[] PontosMediosFuro()
        {
            List<Point3D> listaOrig = CalcCoordenadasParafusos();
            if (listaOrig.Count > 0)
            {
                Point3D ptO = listaOrig[0];
                BoltMesh bmesh = new BoltMesh(this, ptO);
                Vector3D mover = new Vector3D(listaOrig[0], bmesh.PontoMedioFuro());
                foreach (Point3D ptOrig in listaOrig) ptOrig.TransformBy(new Translation(mover));
            }

            return listaOrig.ToArray();
        }

        /// <summary>
        /// Outside the full 3D view, the group counts as visible when any bolt's distance to the
        /// view plane falls within DepthDown to DepthUp.
        /// </summary>
        public override bool IsInTkView(TkView view)
        {
            if (view.TipoView == TkView.eTipoView.AllModel3D) return true;

            List<Point3D> coordParafusos = CalcCoordenadasParafusos();

            foreach (Point3D pt in coordParafusos)
            {
                double dist = pt.DistanceTo(view.PlanoView);
                if (dist >= view.DepthDown && dist <= view.DepthUp) return true;
            }
            return false;
        }

        /// <summary>
        /// Reports crossing only for the full 3D model view.
        /// </summary>
        public override bool IsTkCrossingView(TkView view)
        {
            if (view.TipoView == TkView.eTipoView.AllModel3D) return true;
            return false;
        }

        #region Save and Load

        /// <summary>
        /// Matches the value SaveToFile writes first and ReadFromFile checks first.
        /// </summary>
        public override int GetLoadSaveID()
        {
            return 58;
        }

        /// <summary>
        /// Writes the ID, format version 1, diameter, end points, geometry, position, six offsets,
        /// config, form, both coordinate strings, then the part count and IDs, and finally the base
        /// data; any exception returns false.
        /// </summary>
        public override bool SaveToFile(System.IO.BinaryWriter writer)
        {
            try
            {
                writer.Write(58);
                writer.Write((byte)1);
                writer.Write(Diam);
                if (!LoadSave.SavePoint3D(writer, Geometry.StartPoint)) return false;
                if (!LoadSave.SavePoint3D(writer, Geometry.EndPoint)) return false;
                if (!Geometry.SaveToFile(writer)) return false;
                if (!LoadSaveTkObjects.SavePosition(writer, Geometry.GetPositionCopy())) return false;

                double[] doubles = new double[] {
                    Geometry.Dx1,
                    Geometry.Dy1,
                    Geometry.Dz1,
                    Geometry.Dx2,
                    Geometry.Dy2,
                    Geometry.Dz2 };
                foreach (double d in doubles)
                    writer.Write(d);
                if (!Config.SaveFile(writer)) return false;
                writer.Write((byte)forma);
                writer.Write(coordX);
                writer.Write(coordY);
                //Os tratamentos são salvos pela própria peça
                writer.Write(boltedParts.Count);
                foreach (int id in boltedParts)
                    writer.Write(id);
                return base.SaveToFile(writer);
            }
            catch { return false; }
        }

        public override bool ReadFromFile(System.IO.BinaryReader reader)
        {
            int version;
            Point3D p1 = null, p2 = null;
            try
            {
                // A record with any other leading value is rejected before anything is read.
                if (reader.ReadInt32() != 58) return false;

                version = reader.ReadByte();
                // The diameter exists only from version 1 on; older records keep the current
                // value.
                if (version >= 1)
                    diam = reader.ReadDouble();
                if (!LoadSave.ReadPoint3D(reader, out p1)) return false;
                if (!LoadSave.ReadPoint3D(reader, out p2)) return false;
                // Geometry is rebuilt from the saved points before its own data, position and
                // offsets are read onto it.
                Geometry = new BarraGeometry(this, p1, p2);
                if (!Geometry.ReadFromFile(reader)) return false;
                if (!LoadSaveTkObjects.ReadPosition(reader, out TkPosition posRead)) return false;
                Geometry.Position = posRead;
                double dx1 = reader.ReadDouble();
                double dy1 = reader.ReadDouble();
                double dz1 = reader.ReadDouble();
                double dx2 = reader.ReadDouble();
                double dy2 = reader.ReadDouble();
                double dz2 = reader.ReadDouble();
                Geometry.SetOffsets(dx1, dy1, dz1, dx2, dy2, dz2);
                if (!Config.ReadFile(reader)) return false;
                forma = (BoltFormEnum)(reader.ReadByte());
                coordX = reader.ReadString();
                coordY = reader.ReadString();
                int num = reader.ReadInt32();
                // IDs are appended to the current list, which starts empty when the parameterless
                // constructor is used.
                for (int i = 0; i < num; i++) boltedParts.Add(reader.ReadInt32());
                return base.ReadFromFile(reader);
            }
            catch { return false; }
        }
        #endregion
    }

}
