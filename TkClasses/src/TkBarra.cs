/*
 * Models a straight structural member between a start and an end point. Geometry, Modify and
 * CutFitPlanes are helper objects that each receive this instance and do the coordinate, transform
 * and cut-plane work. The bitola is kept both as a resolved TkBitola and as a name; the name
 * survives when table lookup fails or no model is attached, and it is resolved later. The same
 * state feeds weight calculation, view filtering, drawing entities (axis line, bitola label, cut
 * planes) and binary save/load, where ReadFromFile must consume fields in exactly the order
 * SaveToFile writes them.
 */
using System;
using System.Linq;
using System.IO;
using System.Collections.Generic;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using WeldeTia;

namespace TkClasses
{
    public abstract class TkBarra : TkPeca
    {
        public BarraGeometry Geometry;
        public string IdBarra = "";
        public string LigI = "";
        public string LigJ = "";
        /// <summary>
        /// Name of the bitola, kept even when no table entry is found; the Bitola getter and
        /// BitolaOuChapa fall back to it whenever the resolved object is null.
        /// </summary>
        protected string nomeBitola;
        /// <summary>
        /// Resolved table entry; may be null, in which case Peso returns 0.
        /// </summary>
        private TkBitola bitola;
        internal BarraModify Modify;
        public BarraCutFitPlanes CutFitPlanes;

        /// <summary>
        /// The helpers are created before SetBitola. At that point nomeBitola is still null, so
        /// SetBitola flags PartNumber.NeedToBeChecked for a null bit and for any bit with a
        /// non-null name.
        /// </summary>
        public TkBarra(string nome, Point3D startPoint, Point3D endPoint, TkBitola bitola, TkMaterial material, string classe) : base(nome, classe)
        {
            Geometry = new BarraGeometry(this, startPoint, endPoint);
            Modify = new BarraModify(this);
            CutFitPlanes = new BarraCutFitPlanes(this);
            SetBitola(bitola);
            Material.SetMaterial(material);
        }


        /// <summary>
        /// Both bitola and nomeBitola stay null here, so Bitola returns null until SetBitola, the
        /// Bitola setter or ReadFromFile assigns a name.
        /// </summary>
        public TkBarra() : base("", "")
        {
            Geometry = new BarraGeometry(this, Point3D.Origin, Point3D.Origin);
            Modify = new BarraModify(this);
            CutFitPlanes = new BarraCutFitPlanes(this);
        }

        /// <summary>
        /// Resolves the bitola through TkModel.Current rather than the instance model, and sets the
        /// name directly, so unlike SetBitola it never flags the part number; if the lookup finds
        /// nothing, only the name is kept.
        /// </summary>
        public TkBarra(string nome, Point3D startPoint, Point3D endPoint, string bitola, string material, string classe) : base(nome, classe)
        {
            Geometry = new BarraGeometry(this, startPoint, endPoint);
            Modify = new BarraModify(this);
            CutFitPlanes = new BarraCutFitPlanes(this);
            this.bitola = TkModel.Current.Tabelas.FindBitola(bitola);
            nomeBitola = bitola;
            Material.MaterialName = material;
        }


        public override string ToString()
        {
            return base.ToString() + " " + Bitola;
        }

        /// <summary>
        /// A null or invalid plane is ignored. Otherwise a plane is built at the start point with
        /// its X along the member and plane.AxisZ as the third argument, and its rotation angle
        /// relative to a default PlanoTrabalho becomes the total rotation.
        /// </summary>
        public void SetBarraPlane(Plane plane)
        {
            if (plane != null && plane.IsValid())
            {
                Plane planeBarra = new Plane(Geometry.StartPoint, new Vector3D(Geometry.StartPoint, Geometry.EndPoint), plane.AxisZ);
                PlanoTrabalho planoWP = new PlanoTrabalho();
                double ang = planoWP.GetAnguloRotacao(planeBarra);
                Geometry.SetAngRotacaoTotal(ang, planoWP);
            }
        }

        /// <summary>
        /// The part number is flagged only when the name actually changes; passing null clears the
        /// name to "".
        /// </summary>
        public void SetBitola(TkBitola bit)
        {
            bitola = bit;
            if (bit != null)
            {
                if (nomeBitola != bit.Bitola) PartNumber.NeedToBeChecked = true;
                nomeBitola = bit.Bitola;
            }
            else
            {
                if (nomeBitola != "") PartNumber.NeedToBeChecked = true;
                nomeBitola = "";
            }
        }

        /// <summary>
        /// Lazy resolution: a member built without a model, or loaded from file with only
        /// nomeBitola, gets its TkBitola here once model is available.
        /// </summary>
        public override void AtualizaMaterialEBitola()
        {
            base.AtualizaMaterialEBitola();
            if (bitola == null && model != null)
                bitola = model.Tabelas.FindBitola(nomeBitola);
        }


        /// <summary>
        /// Linear scan over every twin in the model, returning the first one whose collection
        /// contains this member; null when none does.
        /// </summary>
        public TkBarraTwin TwinBarra
        {
            get
            {
                List<TkBarraTwin> lista = model.TkObjects.GetListTkBarraTwin;
                foreach (TkBarraTwin twin in lista)
                {
                    if (twin.CantCollection.ContemBarra(this)) return twin;
                }

                return null;
            }
        }

        /// <summary>
        /// Returns whichever of the twin's two members (index 0 or 1) is not this one.
        /// </summary>
        public TkBarra GetTwinBarra
        {
            get
            {
                TkBarraTwin twinBarra = TwinBarra;
                if (twinBarra != null)
                {
                    if (twinBarra.CantCollection.GetViga(0) == this) return twinBarra.CantCollection.GetViga(1);
                    else return twinBarra.CantCollection.GetViga(0);
                }
                else return null;
            }
        }

        /// <summary>
        /// Builds the axis in local coordinates, with X along the member from 0 to comprimento plus
        /// per-end offsets. Example: comprimento 1000, Dx1 -10, Dx2 5 gives X from -10 to 1005,
        /// while dy and dz shift both ends equally.
        /// </summary>
        internal virtual Entity GetEixo(double dy, double dz, double comprimento, out Point3D startPto, out Point3D endPto)
        {
            double x1 = 0.0 + Geometry.Dx1;
            double y1 = 0.0 + dy + Geometry.Dy1;
            double z1 = 0.0 + dz + Geometry.Dz1;
            double x2 = 0.0 + comprimento + Geometry.Dx2;
            double y2 = 0.0 + dy + Geometry.Dy2;
            double z2 = 0.0 + dz + Geometry.Dz2;

            startPto = new Point3D(x1, y1, z1);
            endPto = new Point3D(x2, y2, z2);

            Line ret = new Line(startPto, endPto);
            return ret;
        }




        /// <summary>
        /// The base version only records an error; Centraliza calls this first, so a subclass that
        /// does not override it reaches that error.
        /// </summary>
        public virtual void AtualizaEixos()
        {
            DorviNia.cFatalError.AddError("Falta implementar");
        }


        public virtual double ComprimentoEixo
        {
            get { return Geometry.RealStartPoint.DistanceTo(Geometry.RealEndPoint); }
        }

        public virtual double ComprimentoReal
        {
            get
            {
                return TkObjectUtil.CalcComprimentoRealBarra(this);
            }
        }

        /// <summary>
        /// Weight is length/1000 times area times density/10000. Example: ComprimentoReal 2000,
        /// Area 10, Densidade 78500 gives 2 × 10 × 7.85 = 157. Returns 0 if bitola or material is
        /// missing.
        /// </summary>
        public double Peso
        {
            get
            {
                TkMaterial mat = Material.TKMaterial;
                if (bitola == null || mat == null) return 0.0;
                else
                    return ComprimentoReal / 1000.0 * bitola.Area * (mat.Densidade / 10000);
            }
        }

        /// <summary>
        /// The getter prefers the resolved table name. The setter flags a changed name and resolves
        /// it against the instance model, or clears the resolved object when there is no model.
        /// </summary>
        public override string Bitola
        {
            get { if (bitola == null) return nomeBitola; else return bitola.Bitola; }
            set
            {
                if (value != nomeBitola) PartNumber.NeedToBeChecked = true;
                nomeBitola = value;
                if (model != null)
                {
                    bitola = model.Tabelas.FindBitola(value);
                }
                else bitola = null;
            }
        }

        public TkBitola TkBitola
        {
            get { return bitola; }
        }


        /// <summary>
        /// For TkBitolaBarraChata the label is "CH" plus the smaller of Larg and Alt, e.g. Larg 50,
        /// Alt 8 gives "CH8". The number uses the current culture's ToString formatting.
        /// </summary>
        public string BitolaOuChapa
        {
            get
            {
                if (bitola == null) return nomeBitola;
                else if (bitola is TkBitolaBarraChata)
                {
                    TkBitolaBarraChata bit = bitola as TkBitolaBarraChata;
                    double menor = Math.Min(bit.Larg, bit.Alt);

                    return "CH" + menor.ToString();
                }
                return bitola.Bitola;
            }
        }

        public override Point3D MidPoint
        {
            get
            {
                return Geometry.MidPoint;
            }
        }

        /// <summary>
        /// Projects barra2's real end points onto barra1's segment and requires both to lie within
        /// tol of their projections; the test is measured against barra1's segment only.
        /// </summary>
        public static bool AreColinear(TkBarra barra1, TkBarra barra2, double tol = 0.1)
        {
            Segment3D segmentoB1 = new Segment3D(barra1.Geometry.RealStartPoint, barra1.Geometry.RealEndPoint);
            Point3D pto2 = segmentoB1.PointAt(segmentoB1.Project(barra2.Geometry.RealStartPoint));
            Point3D pto3 = segmentoB1.PointAt(segmentoB1.Project(barra2.Geometry.RealEndPoint));
            if (pto2.DistanceTo(barra2.Geometry.RealStartPoint) <= tol && pto3.DistanceTo(barra2.Geometry.RealEndPoint) <= tol)
                return true;

            return false;
        }

        /// <summary>
        /// Two quarter turns, about the piece plane's X and then its Y axis, give the cross-section
        /// plane.
        /// </summary>
        public Plane PlanoSecaoTransversal()
        {
            Plane planoT = PlanoDaPeca();
            planoT.Rotate(Math.PI / 2.0, planoT.AxisX, planoT.Origin);
            planoT.Rotate(Math.PI / 2.0, planoT.AxisY, planoT.Origin);

            return planoT;
        }

        /// <summary>
        /// The label sits at the 2D midpoint, offset by 0.2 × TamTexto. A vertical segment shifts
        /// the label left and uses 90°; otherwise it shifts up and uses Atan of the slope, which
        /// stays within ±90° so the text is not drawn upside down. Example: (0,0) to (100,100)
        /// gives 45° at (50, 50 + 0.2·TamTexto).
        /// </summary>
        private Entity[] GetEntitiesTextBitola(Point2D p1, Point2D p2, string bitola, TkBarra barra, TkView view)
        {
            if (view.PlanoView == null) return new Entity[] { };

            double xA = p1.X; double yA = p1.Y;
            double xB = p2.X; double yB = p2.Y;
            double pX = (xA + xB) / 2.0;
            double pY = (yA + yB) / 2.0;
            double angle;
            if (xB == xA)
            {
                pX -= view.TamTexto * 0.2;
                angle = Math.PI / 2.0;
            }
            else
            {
                angle = Math.Atan((yB - yA) / (xB - xA));
                pY += view.TamTexto * 0.2;
            }

            Point3D posicaoText = view.PlanoView.PointAt(new Point2D(pX, pY));
            Text text = new Text(view.PlanoView, posicaoText, bitola, view.TamTexto);
            text.Rotate(angle, view.PlanoView.AxisZ, posicaoText);
            text.Alignment = Text.alignmentType.BaselineCenter;
            text.EntityData = barra;

            return new Entity[] { text };
        }

        /// <summary>
        /// If the base draws nothing, nothing is added. In line mode only the axis is added; the
        /// bitola text and cut planes require a normal mode.
        /// </summary>
        public override Entity[] EntitiesToDraw(TkView view)
        {
            Entity[] entsBase = base.EntitiesToDraw(view);
            if (entsBase == null || entsBase.Length == 0) return entsBase;

            List<Entity> ret = entsBase.ToList();

            if (view.ConfigView.showAxis || TkModel.ModoLinha) ret.AddRange(GetEixoEntities().ToList());
            if (view.ConfigView.showTextoBitola && view.PlanoView != null && !TkModel.ModoLinha)
            {
                Point2D ptA2d = view.PlanoView.Project(Geometry.StartPoint);
                Point2D ptB2d = view.PlanoView.Project(Geometry.EndPoint);

                ret.AddRange(GetEntitiesTextBitola(ptA2d, ptB2d, Bitola, this, view));
            }
            if (view.ConfigView.showPlanosCorte && !TkModel.ModoLinha)
            {
                LinearPath[] planes = CutPlanes();
                if (planes != null)
                    ret.AddRange(planes.ToList());
            }

            return ret.ToArray();
        }

        /// <summary>
        /// Unlike DrawLineMode, this axis also gets the axis line type by entity.
        /// </summary>
        protected virtual Entity[] GetEixoEntities()
        {
            Line eixo = new Line(Geometry.StartPoint, Geometry.EndPoint);
            eixo.Color = model.ColorByClasse(Classe);
            eixo.ColorMethod = colorMethodType.byEntity;
            eixo.LineTypeName = TkViewPortBase.LineTypeEixoBarra;
            eixo.LineTypeMethod = colorMethodType.byEntity;
            eixo.EntityData = this;

            return new Entity[] { eixo };
        }

        public override Entity[] DrawLineMode()
        {
            Line eixo = new Line(Geometry.StartPoint, Geometry.EndPoint);
            eixo.Color = model.ColorByClasse(classe);
            eixo.ColorMethod = colorMethodType.byEntity;
            eixo.EntityData = this;

            return new Entity[] { eixo };
        }





        /// <summary>
        /// Copies only the bitola name into the target; its TkBitola stays as it was until
        /// AtualizaMaterialEBitola or the Bitola setter resolves it.
        /// </summary>
        protected override void CopyDados(TkObject obj)
        {
            base.CopyDados(obj);
            if (obj is TkBarra)
            {
                TkBarra barra = obj as TkBarra;
                barra.IdBarra = IdBarra;
                barra.LigI = LigI;
                barra.LigJ = LigJ;
                barra.nomeBitola = nomeBitola;
            }
        }

        /// <summary>
        /// AtualizaEixos runs first so RealStartPoint and RealEndPoint are current before they
        /// become the new start and end points. All offsets and displacements are then zeroed and
        /// plane and depth set to Middle, so the real position is unchanged, and a regeneration is
        /// requested.
        /// </summary>
        internal virtual void Centraliza()
        {    
            AtualizaEixos();

            Geometry.ChangeStartEndPoint(Geometry.RealStartPoint, Geometry.RealEndPoint);
            Geometry.SetOffsets(0, 0, 0, 0, 0, 0);
            Geometry.Plano = TkPosition.eTkVigaPlane.Middle;
            Geometry.Depth = TkPosition.eTkVigaDepth.Middle;
            Geometry.DeslocDepth = 0;
            Geometry.DeslocPlane = 0;
            Status.RegenNecessario = true;
        }

        public override void Rotate(double angGraus, Vector3D vector, Point3D origem)
        {
            base.Rotate(angGraus, vector, origem);
            Modify.Rotate(angGraus, vector, origem);
        }

        /// <summary>
        /// Mirroring is done entirely by Modify, with no call to the base class.
        /// </summary>
        public override void Mirror(Plane planoMirror)
        {
            Modify.Mirror(planoMirror);
        }

        /// <summary>
        /// Both points move by the same amount, then the derived axes are recomputed from them.
        /// </summary>
        public override void Move(double dx, double dy, double dz)
        {
            base.Move(dx, dy, dz);

            Geometry.MoveStartPoint(dx, dy, dz);
            Geometry.MoveEndPoint(dx, dy, dz);

            Geometry.AtualizaEixos();
        }

        /// <summary>
        /// Whole-model 3D views accept everything. Otherwise both real end points must have a
        /// distance to the view plane between DepthDown and DepthUp.
        /// </summary>
        public override bool IsInTkView(TkView view)
        {
            if (view.TipoView == TkView.eTipoView.AllModel3D) return true;

            double dist = Geometry.RealStartPoint.DistanceTo(view.PlanoView);
            if (dist > view.DepthUp || dist < view.DepthDown) return false;
            dist = Geometry.RealEndPoint.DistanceTo(view.PlanoView);
            if (dist > view.DepthUp || dist < view.DepthDown) return false;

            return true;
        }

        /// <summary>
        /// Uses StartPoint and EndPoint rather than the real points; a hit on the view plane, the
        /// upper plane or the lower plane counts as crossing.
        /// </summary>
        public override bool IsTkCrossingView(TkView view)
        {
            if (view.TipoView == TkView.eTipoView.AllModel3D) return false;

            Segment3D segment = new Segment3D(Geometry.StartPoint, Geometry.EndPoint);
            Point3D intersecPoint;
            if (segment.IntersectWith(view.PlanoView, out intersecPoint) ||
               segment.IntersectWith(view.PlanoUp, out intersecPoint) ||
               segment.IntersectWith(view.PlanoDown, out intersecPoint))
                return true;

            return false;
        }

        public override Plane PlanoDaPeca()
        {
            return Geometry.PlanoDaPeca();
        }

        /// <summary>
        /// A quarter turn about the piece plane's X axis; null when the piece has no plane.
        /// </summary>
        public override Plane PlanoNormalDaPeca()
        {
            Plane plane = PlanoDaPeca();
            if (plane != null)
            {
                plane.Rotate(Math.PI / 2, plane.AxisX, plane.Origin);
                return plane;
            }
            return null;
        }



        /// <summary>
        /// The same ID 4 is written first by SaveToFile and checked by ReadFromFile.
        /// </summary>
        public override int GetLoadSaveID()
        {
            return 4;
        }


        /// <summary>
        /// Writes ID, version byte, both points, the four strings, the geometry block, then base
        /// data. Any exception or failed step returns false, which can leave a partly written
        /// stream.
        /// </summary>
        public override bool SaveToFile(BinaryWriter writer)
        {
            try
            {
                writer.Write(4);
                writer.Write((byte)1);    //VERSAO
                if (!DorviNia.LoadSave.SavePoint3D(writer, Geometry.StartPoint)) return false;
                if (!DorviNia.LoadSave.SavePoint3D(writer, Geometry.EndPoint)) return false;
                writer.Write(nomeBitola);
                writer.Write(IdBarra);
                writer.Write(LigI);
                writer.Write(LigJ);

                if (!Geometry.SaveToFile(writer)) return false;

                return base.SaveToFile(writer);
            }
            catch { return false; }
        }

        /// <summary>
        /// Rejects data without ID 4. Data with version 0 has no geometry block, so it is read only
        /// when the version is at least 1. The strings must be read in the order they were written.
        /// The bitola name is restored without resolving the TkBitola.
        /// </summary>
        public override bool ReadFromFile(BinaryReader reader)
        {
            try
            {
                int v = reader.ReadInt32();
                if (v != 4) return false;
                int vers = reader.ReadByte();

                Point3D pp0 = new Point3D(), pp1 = new Point3D();
                if (!DorviNia.LoadSave.ReadPoint3D(reader, out pp0)) return false;
                if (!DorviNia.LoadSave.ReadPoint3D(reader, out pp1)) return false;
                Geometry.SetStartEndPoints(pp0, pp1);

                nomeBitola = reader.ReadString();
                IdBarra = reader.ReadString();
                LigI = reader.ReadString();
                LigJ = reader.ReadString();
                if (vers >= 1)
                {
                    if (!Geometry.ReadFromFile(reader)) return false;
                }
                bool ret = base.ReadFromFile(reader);

                return ret;
            }
            catch { return false; }
        }
    }
}
