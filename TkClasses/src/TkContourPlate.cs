/*
 * Represents a plate part built from a planar contour and a thickness, derived from TkPeca. Its
 * ContourPlateGeometry holds the contour and supplies the plane, area, points and transformations.
 * The plate adds the thickness, a side placement (depth plus the offset profundidade) and a letter
 * prefix, which together form the Bitola text. CreateMesh checks the contour for vertices lying on
 * other edges, may nudge one edge for plates that have a Father, extrudes by the thickness and
 * shifts the solid with Alinha before applying cut planes. Weight comes from area, thickness and
 * material density, and the fields are written and read in a fixed binary order ahead of the
 * contour.
 */
using System;
using System.Linq;
using System.Text;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Graphics;
using devDept.Geometry;
using DorviNia;
using TkClasses;

namespace TkClasses
{
    /// <summary>
    /// Plate part whose shape lives in PlateGeometry; the fields below are the thickness and
    /// placement data layered on top of that shape.
    /// </summary>
    public class TkContourPlate : TkPeca
    {
        /// <summary>
        /// Shared defaults: they supply the initial letras and the UsarPesoGross switch, and hold
        /// the values ModifyByTkChapa copies onto a plate.
        /// </summary>
        public static readonly TkContourPlateDefault Default = new TkContourPlateDefault();


        /// <summary>
        /// Side of the contour plane on which the solid sits. SaveToFile stores the numeric value
        /// as a byte, so these numbers must stay as they are.
        /// </summary>
        public enum eTkPlatePos
        {
            Middle=0 , Front=1 , Behind=2
        };
        /// <summary>
        /// Thickness in the contour's units. The weight code divides it by 1000 to get metres, so
        /// it treats the value as millimetres.
        /// </summary>
        protected double espessura;
        /// <summary>
        /// Chosen side of the contour for the solid; Alinha turns it into a translation.
        /// </summary>
        protected eTkPlatePos depth;
        /// <summary>
        /// Extra offset along the plane normal that Alinha adds. SetZDirection negates it for
        /// Middle plates.
        /// </summary>
        protected double profundidade;
        public ContourPlateGeometry PlateGeometry;
        /// <summary>
        /// Letter prefix of Bitola, taken from the shared defaults when the plate is constructed.
        /// </summary>
        protected string letras = Default.Letras ;


        /// <summary>
        /// Builds the plate from a polyline through SetPolyline, with no offset. depth keeps its
        /// default value 0, which is Middle.
        /// </summary>
        public TkContourPlate(LinearPath polyline, double espessura, TkMaterial material, string nome, string classe):base(nome,classe)
        {
            this.espessura = espessura;
            Material.SetMaterial(material);
            this.profundidade = 0;
            PlateGeometry = new ContourPlateGeometry(this);
            PlateGeometry.SetPolyline(polyline);
        }
        /// <summary>
        /// Stores a copy of the contour, so later edits to the caller's TkContour do not reshape
        /// this plate.
        /// </summary>
        public TkContourPlate(TkContour Contour, double espessura, TkMaterial material, string nome, string classe) : base(nome, classe)
        {
            this.espessura = espessura;
            Material.SetMaterial(material);
            this.profundidade = 0;
            PlateGeometry = new ContourPlateGeometry(this);
            PlateGeometry.PlateContour = Contour.GetCopy() as TkContour;
        }
        /// <summary>
        /// Same as the TkContour overload, but the material is set only by name.
        /// </summary>
        public TkContourPlate(TkContour Contour, double espessura, string material, string nome, string classe) : base(nome, classe)
        {
            this.espessura = espessura;
            Material.MaterialName = material;
            this.profundidade = 0;
            PlateGeometry = new ContourPlateGeometry(this);
            PlateGeometry.PlateContour = Contour.GetCopy() as TkContour;
        }
        /// <summary>
        /// Empty plate named Chapa in class 99. The thickness stays 0 and no contour is set until
        /// PlateGeometry is filled, for example by ReadFromFile.
        /// </summary>
        public TkContourPlate():base("Chapa","99")
        {
            PlateGeometry = new ContourPlateGeometry(this);
        }

        /// <summary>
        /// Static switch stored on Default, so changing it changes which weight Peso returns for
        /// every plate at once.
        /// </summary>
        public static bool UsarPesoGross
        {
            get { return Default.UsarPesoGross; }
            set { Default.UsarPesoGross = value; }
        }
        public override string ToString()
        {
            return base.ToString( )+ " " + this.Bitola;
        }
        public override Point3D MidPoint
        {
            get 
            {
                return PlateGeometry.MidPoint;
            }
        }
        /// <summary>
        /// Weight from Area(true). Square millimetres divided by 1e6 give square metres, and
        /// thickness/1000 gives metres; the resulting volume is multiplied by Densidade. Example:
        /// an area of 500000 and a thickness of 10 give 0.5 × 0.01 = 0.005, and with a density of
        /// 7850 the weight is 39.25. Returns 0 when no TkMaterial is attached.
        /// </summary>
        public double PesoGross
        {
            get
            {
                TkMaterial tkMat = Material.TKMaterial;
                if (tkMat == null) 
                    return 0;
                double areaM2 = PlateGeometry.Area(true)/(1000*1000);
                double espM = this.espessura / 1000;
                double volume = areaM2 * espM;
                return volume * tkMat.Densidade;
            }
        }
        /// <summary>
        /// Same computation as PesoGross but with Area(false), so the two weights differ only by
        /// the area the geometry reports.
        /// </summary>
        public double PesoNet
        {
            get
            {
                TkMaterial tkMat = Material.TKMaterial;
                if (tkMat == null)
                    return 0;
                double areaM2 = PlateGeometry.Area(false) / (1000 * 1000);
                double espM = this.espessura / 1000;
                double volume = areaM2 * espM;
                return volume * tkMat.Densidade;
            }
        }
        /// <summary>
        /// Chooses between the two weights using the shared UsarPesoGross switch.
        /// </summary>
        public double Peso
        {
            get
            {
                if (UsarPesoGross)
                    return PesoGross;
                else
                    return PesoNet;
            }
        }


        /// <summary>
        /// The constructor copies the contour again, so the clone never shares geometry with this
        /// plate. CopyDados then carries over the base-class data.
        /// </summary>
        public override TkObject GetCopy()
        {
            TkContourPlate np = new TkContourPlate(PlateGeometry.PlateContour.GetCopy(), this.espessura, this.Material.TKMaterial, nome, classe);
            np.Depth = depth;
            np.Profundidade = profundidade;
            base.CopyDados(np);
            return np;
        }

        /// <summary>
        /// Line mode draws only the contour axis curve, coloured by class. EntityData points back
        /// at this plate, so a picked entity can be traced to it.
        /// </summary>
        public override Entity[] DrawLineMode()
        {
            CompositeCurve compCurve = PlateGeometry.GetContourEixo(true);
            compCurve.Color = model.ColorByClasse(classe);
            compCurve.ColorMethod = colorMethodType.byEntity;
            compCurve.EntityData = this;
            return new Entity[] { compCurve };
        }

        /// <summary>
        /// Base data moves first, then the contour, keeping both in step.
        /// </summary>
        public override void Move(double dx, double dy, double dz)
        {
            base.Move(dx, dy, dz);
            PlateGeometry.Move(dx, dy, dz);
        }


        /// <summary>
        /// Centraliza runs before the rotation. Cut planes and booleans are rotated with the same
        /// angle, axis and origin, so they stay attached to the plate.
        /// </summary>
        public override void Rotate(double angGraus, Vector3D vector, Point3D origem)
        {
            PlateGeometry.Centraliza();
            PlateGeometry.Rotate(angGraus, vector, origem);
            this.RotatePlanesAndBooleans(angGraus, vector, origem);
        }

        /// <summary>
        /// Splits a bitola text into its leading non-digit characters and the rest. Example: PL12.5
        /// gives PL and 12.5, and 12 gives an empty prefix and 12. Any character before the first
        /// digit, such as a minus sign, joins the prefix. Fails when no digit is reached (PL or an
        /// empty text) or when the remainder contains e or E, which keeps exponent notation out of
        /// the thickness.
        /// </summary>
        public static bool DecifraBitola( string sbit,out string letrasBit, out string numberString )
        {
            letrasBit = "";
            numberString = "";

            char[] digitos = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
            string letras = "";

            // Removes one character at a time until the first digit is reached or the text runs
            // out.
            while (sbit.Length > 0 && digitos.Contains(sbit[0]) == false)
            {
                letras += sbit[0].ToString();
                if (sbit.Length > 1)
                    sbit = sbit.Substring(1);
                else
                    sbit = "";
            }

            if (sbit != "")
            {
                char[] exponent = { 'e', 'E' };
                foreach (char c in exponent)
                {
                    if (sbit.Contains(c))
                        return false;
                }
                letrasBit = letras;
                numberString = sbit;
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Numeric overload. The remainder is parsed by StringUtil.GetNumber and counts only when
        /// that call reports ok; otherwise the thickness out value stays 0, although letrasBit may
        /// still hold the prefix.
        /// </summary>
        public static bool DecifraBitola(string sbit, out string letrasBit, out double espessuraBitMillimeters)
        {
            espessuraBitMillimeters = 0;
            letrasBit = "";
            string numStr;
            double esp;
            bool ok = false;

            if (TkContourPlate.DecifraBitola(sbit, out letrasBit, out numStr))
            {
                esp = StringUtil.GetNumber(ref numStr, out ok);
                if (ok)
                {
                    espessuraBitMillimeters = esp;
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// The text form is letras followed by the thickness, with any comma turned into a point,
        /// so cultures with a decimal comma still produce PL12.5 rather than PL12,5. The setter
        /// ignores text that DecifraBitola rejects, and it flags the part number for checking only
        /// when the thickness actually changes.
        /// </summary>
        public override string Bitola
        {
            get
            {
                string espStr = espessura.ToString();
                espStr = espStr.Replace(',', '.');
                return letras + espStr;
            }
            set
            {
                double esp;
                string letrasBit;
                if (TkContourPlate.DecifraBitola(value, out letrasBit, out esp))
                {
                    letras = letrasBit;
                    if (esp != espessura)
                        this.PartNumber.NeedToBeChecked = true;
                    espessura = esp;
                }
            }
        }
        /// <summary>
        /// A changed thickness flags the part number for rechecking; assigning the same value does
        /// not.
        /// </summary>
        public double Espessura
        {
            get { return espessura; }
            set 
            {
                if (value != espessura)
                    this.PartNumber.NeedToBeChecked = true;
                espessura = value;
            }
        }
        public double Profundidade
        {
            get { return profundidade; }
            set { profundidade = value; }
        }
        public eTkPlatePos Depth
        {
            get { return depth; }
            set { depth = value;  }
        }
        public string Letras
        {
            get { return letras; }
            set { letras = value; }
        }
        /// <summary>
        /// True as soon as any contour point lies between DepthDown and DepthUp from the view
        /// plane. Whole-model 3D views always match, and a plate with no points returns false.
        /// </summary>
        public override bool IsTkCrossingView(TkView view)
        {
            if (view.TipoView == TkView.eTipoView.AllModel3D)
                return true;
            Point3D[] vertices = PlateGeometry.Pontos;
            foreach (Point3D pto in vertices)
            {
                double distPlano = pto.DistanceTo(view.PlanoView);
                if (distPlano <= view.DepthUp && distPlano >= view.DepthDown)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Stricter than IsTkCrossingView: every point must lie inside the depth band, so a single
        /// point outside excludes the plate. A plate with no points returns true.
        /// </summary>
        public override bool IsInTkView(TkView view)
        {
            if (view.TipoView == TkView.eTipoView.AllModel3D)
                return true;
            Point3D[] vertices = PlateGeometry.Pontos;
            foreach (Point3D pto in vertices)
            {
                double distPlano = pto.DistanceTo(view.PlanoView);
                if ((distPlano < view.DepthDown) ||
                    (distPlano > view.DepthUp))
                {
                    return false;
                }
            }
            return true;
        }
        public override Plane PlanoDaPeca()
        {
            return PlateGeometry.GetPlane();
        }
        /// <summary>
        /// Turns the plate plane a quarter turn about its own X axis through its origin. The result
        /// is a plane perpendicular to the plate that still contains that X axis.
        /// </summary>
        public override Plane PlanoNormalDaPeca()
        {
            Plane plane = PlateGeometry.GetPlane();
            plane.Rotate(Math.PI / 2, plane.AxisX, plane.Origin);
            return plane;
        }
        /// <summary>
        /// Makes the solid face the side given by axisZ without changing the contour. The plane
        /// origin is moved 1000 along axisZ, and a positive distance from that point to the plane
        /// leaves everything unchanged. Otherwise Front and Behind swap, and a Middle plate keeps
        /// its depth but has profundidade negated.
        /// </summary>
        public void SetZDirection(Vector3D axisZ)
        {
            Plane plane = PlateGeometry.GetPlane();
            if (plane == null)
                return;
            Point3D newPto = TkClasses.TsGeometry.MovePoint(plane.Origin, axisZ, 1000);
            if(newPto.DistanceTo(plane) > 0 )
                return;
            switch( depth )
            {
                case eTkPlatePos.Behind:
                    depth = eTkPlatePos.Front;
                    break;
                case eTkPlatePos.Front:
                    depth = eTkPlatePos.Behind;
                    break;
                case eTkPlatePos.Middle:
                    profundidade = -profundidade;
                    break;
            }
        }
        /// <summary>
        /// Holds the contour points so CountCrossings can receive them by reference.
        /// </summary>
        struct ContornoData
        {
            public Point3D[] vertices;
        };
        /// <summary>
        /// A non-zero result means the contour passes back through one of its own vertices
        /// somewhere along s.
        /// </summary>
        private static int CountCrossings(Segment3D s, ref ContornoData c)
        {
            int cross = 0;
            foreach (Point3D pto in c.vertices)
            {
                // A vertex counts as a crossing when it lies within 0.01 of the segment and its
                // projection falls strictly inside the segment (0.01 from either end), so the
                // segment's own endpoints do not count.
                double dist = pto.DistanceTo(s);
                if (dist < 0.01)
                {
                    double proj = s.Project(pto);
                    if (proj > 0.01 && proj < s.Length - 0.01)
                        cross++;
                }
            }
            return cross;
        }
        /// <summary>
        /// Walks consecutive point pairs starting at index 1 and stops at the first segment with
        /// another vertex on its interior. It returns false and puts that segment's end index k
        /// (the segment from k-1 to k) in indexErro. A true result leaves indexErro at -1.
        /// </summary>
        private bool CheckContorno( out int indexErro)
        {
            ContornoData c;
            c.vertices = PlateGeometry.Pontos;
            indexErro = -1;
            for (int k = 1; k < c.vertices.Length; k++)
            {
                Segment3D seg = new Segment3D(c.vertices[k], c.vertices[k - 1]);
                if( CountCrossings(seg,ref c) > 0 )
                {
                    indexErro = k;
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Working data for one repair attempt: the centroid, the offending segment and the
        /// direction in which its ends are moved.
        /// </summary>
        struct FixData
        {
            public Vector3D moveVector;
            public TkContourPlate ds;
            public Segment3D segToMove;
            public Point3D ptoMedio;
            public Point3D[] vertices;
        }
        /// <summary>
        /// Moves the contour point at movePto by 0.2 along moveVector. The move is converted to dx,
        /// dy and dz because the contour's MovePoint takes offsets.
        /// </summary>
        private void MoveVertex(Point3D movePto , ref FixData c)
        {
            Point3D newPto = TsGeometry.MovePoint(movePto, c.moveVector, 0.2);
            double dx = newPto.X -movePto.X;
            double dy = newPto.Y -movePto.Y;
            double dz = newPto.Z-movePto.Z;
            PlateGeometry.PlateContour.MovePoint(movePto, dx, dy, dz);
        }
        /// <summary>
        /// Vector from the centroid to its projection on the offending segment, pointing from the
        /// centroid toward that edge. It is zero when the centroid already lies on the segment.
        /// </summary>
        private Vector3D GetMoveVector(ref FixData c)
        {
            Point3D arc = c.segToMove.PointAt(c.segToMove.Project(c.ptoMedio));
            return new Vector3D(c.ptoMedio, arc);
        }
        /// <summary>
        /// Plain average of the contour points, used as the reference for the repair direction.
        /// </summary>
        private Point3D GetCentro(ref FixData c)
        {
            double x = 0, y = 0, z = 0;
            foreach (Point3D pto in c.vertices)
            {
                x += pto.X;
                y += pto.Y;
                z += pto.Z;
            }
            double nvertices = c.vertices.Length;
            x /= nvertices;
            y /= nvertices;
            z /= nvertices;
            return new Point3D(x, y, z);
        }
        /// <summary>
        /// Tries one repair: both ends of the segment found by CheckContorno are pushed 0.2 further
        /// from the centroid, so the edge steps off the stray vertex. An invalid or zero vector
        /// skips the move. The contour is then checked again and that result is returned. indexErro
        /// must be at least 1, which CheckContorno guarantees when it fails.
        /// </summary>
        private bool TryToFixContorno(int indexErro)
        {
            FixData c = default(FixData);
            c.ds = this;
            c.vertices = PlateGeometry.Pontos;
            c.ptoMedio = GetCentro(ref c);

            c.segToMove = new Segment3D(c.vertices[indexErro - 1], c.vertices[indexErro]);
            c.moveVector = GetMoveVector( ref c);
            if (c.moveVector.IsValid() && !c.moveVector.IsZero)
            {
                MoveVertex(c.vertices[indexErro - 1], ref c);
                MoveVertex(c.vertices[indexErro], ref c);
           }
            int k;
            return CheckContorno(out k);
        }
        /// <summary>
        /// Builds the solid mesh, or returns null when the plane is missing, the contour curve is
        /// degenerate, the contour check fails without a successful repair, or extrusion throws.
        /// The normal is scaled to the thickness and reversed, so the extrusion goes to the back of
        /// the contour plane. Alinha then shifts it to the chosen side.
        /// </summary>
        protected override Mesh CreateMesh(bool consideraPlanoCorte)
        {
            Plane plano = PlateGeometry.GetPlane();

            // A null plane is reported below as a plate with non-coplanar points.
            if (plano != null)
            {
                Vector3D vectNormal = plano.AxisZ;
                vectNormal.Length = espessura;
                vectNormal.Negate();
                CompositeCurve compCurve = PlateGeometry.GetContourEixo(true);
                // An invalid or single-point contour curve produces no mesh and no warning.
                if (!compCurve.IsValid() || compCurve.IsPoint)
                {
                    return null;
                }
                Region cont = new Region(compCurve, Plane.YZ, false);

                int indexErro;
                if (!CheckContorno(out indexErro))
                {
                    bool corrigido = false;

                    // Only plates with a Father (used as booleans) get an automatic fix attempt.
                    // A failed check returns null unless the automatic fix succeeds.
                    if (Status.Father > 0)
                    {
                        if (TryToFixContorno(indexErro))
                        {
                            // The repair changed the contour, so the curve and the region are
                            // rebuilt before extrusion.
                            compCurve = PlateGeometry.GetContourEixo(true);
                            cont = new Region(compCurve, Plane.YZ, false);
                            corrigido = true;
                        }
                        else
                        {
                            // The warning is attached to the father object, so the failure shows
                            // up on the main part that uses this plate as a boolean.
                            TkObject tkObj = this.model.TkObjects.FindID(Status.Father);
                            cWarnings.Add(new WarningTkObject(new string[]{"Boolean plate geometry error" ,"Plate used as boolean can't be created", "Main part " + Status.Father + "  boolean " + Identificador.ID},tkObj), 426,@"C:\Users\dev\Source\TkClasses12\TkClasses12\TkCountorPlate.cs");
                        }
                    }
                    else
                    {
                        cWarnings.Add(new WarningTkObject(new string[] {  "Contour plate error", "Contour plate can't be created " + Identificador.ID }, this), 431,@"C:\Users\dev\Source\TkClasses12\TkClasses12\TkCountorPlate.cs");
                    }

                    if (!corrigido)
                        return null;
                }
                try
                {
                    // Extrudes the region along the reversed normal with tolerance 0.1; an invalid
                    // result gives null without a warning.
                    Mesh msPolgono = cont.ExtrudeAsMesh(vectNormal, 0.1, Mesh.natureType.Smooth);
                    if (msPolgono.IsValid())
                    {
                        msPolgono.EntityData = this;
                        Alinha(msPolgono, plano);
                        if (model != null)
                        {
                            msPolgono.Color = model.ColorByClasse(classe);
                            msPolgono.ColorMethod = colorMethodType.byEntity;
                        }
                        // Cut planes are applied in list order after the mesh has been placed, so
                        // they cut the final position.
                        foreach (TkPlanoCorte plCorte in listCutPlanes)
                        {
                            msPolgono.CutBy(plCorte.Plano);
                        }
                        return msPolgono;
                    }
                    else
                    {
                        return null;
                    }
                }
                catch
                {
                    // Any exception during extrusion, alignment or cutting becomes a delete-object
                    // warning and a null mesh.
                    cWarnings.Add(new WarningDeleteObject(new string[] { TkLanguages.cLanguage.GetString("ModelError",460,@"C:\Users\dev\Source\TkClasses12\TkClasses12\TkCountorPlate.cs")
                            , TkLanguages.cLanguage.GetString("ErrExtrudChapa",460,@"C:\Users\dev\Source\TkClasses12\TkClasses12\TkCountorPlate.cs")
                            ,TkLanguages.cLanguage.GetString("ChapaID",460,@"C:\Users\dev\Source\TkClasses12\TkClasses12\TkCountorPlate.cs") + Identificador.ID }, this), 460,@"C:\Users\dev\Source\TkClasses12\TkClasses12\TkCountorPlate.cs");
                    return null;

                }
            }
            else
            {
                cWarnings.Add(new WarningTkObject(new string[]{ "Model error", "Plate with non-coplanar points", "Plate ID:" + Identificador.ID }, this), 468, @"C:\Users\dev\Source\TkClasses12\TkClasses12\TkCountorPlate.cs");
                return null;
            }
        }
        private void Alinha(Mesh ms, Plane plano)
        {
            // The mesh was extruded along the reversed normal, so it is shifted back along the
            // normal: Middle centres it on the contour, Front and Behind put it on the sides
            // MiddleContour gives them.
            Vector3D vect = plano.AxisZ;
            switch (depth)
            {
                case eTkPlatePos.Middle:
                    // Example: with thickness 10, Middle and profundidade 0, the mesh shifts 5
                    // along the normal, centring the plate on the contour plane.
                    vect.Length = espessura/2 + profundidade;
                    ms.Translate(vect);
                    break;
                // Example: with thickness 10 and profundidade 0, the extruded range from -10 to 0
                // becomes 0 to 10.
                case eTkPlatePos.Front:
                    vect.Length = espessura + profundidade;
                    ms.Translate(vect);
                    break;
                // Example: with profundidade 0 the solid stays from -10 to 0 for thickness 10; a
                // positive profundidade pushes it further back.
                case eTkPlatePos.Behind:
                    vect.Length = -profundidade;
                    ms.Translate(vect);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// When Preferencias.checkMirror is on, a copy taken before mirroring is compared with the
        /// result using SaoSimetricos at tolerance 0.1, and a warning is raised if they are not
        /// symmetric. The mirrored plate is kept either way.
        /// </summary>
        public override void Mirror(Plane planoMirror)
        {
            TkContourPlate ch1 = null;
            if (Preferencias.checkMirror)
                ch1 = GetCopy() as TkContourPlate;

            PlateGeometry.Centraliza();
            PlateGeometry.Mirror(planoMirror);
            MirrorPlanesAndBoolean(planoMirror);
            if (Preferencias.checkMirror)
            {

                if (TkObjectUtil.SaoSimetricos((TkContourPlate) ch1, (TkContourPlate) this, planoMirror, 0.1) == false)
                    cWarnings.Add(new cWarning(new string[] { "Verificar peça espelhada", "Pode ter havido problema na geração do Miror", "Peça ID:" + Identificador.ID }), 504, @"C:\Users\dev\Source\TkClasses12\TkClasses12\TkCountorPlate.cs");
            }
        }

        /// <summary>
        /// Resets the numbering prefixes and start numbers, name, class, thickness, placement and
        /// finishing to the shared Default values. The contour, material and letras are left as
        /// they are.
        /// </summary>
        public void ModifyByTkChapa()
        {
            PartNumber.Prefix = TkContourPlate.Default.PartNumber.Prefix;
            PartNumber.StartNumber = TkContourPlate.Default.PartNumber.StartNumber;
            AssemblyNumber.Prefix = TkContourPlate.Default.AssemblyNumber.Prefix;
            AssemblyNumber.StartNumber = TkContourPlate.Default.AssemblyNumber.StartNumber;

            nome = TkContourPlate.Default.Nome;
            classe = TkContourPlate.Default.Classe;
            espessura = TkContourPlate.Default.Espessura;
            depth = TkContourPlate.Default.Depth;
            profundidade = TkContourPlate.Default.Profundidade ;
            Finishing = TkContourPlate.Default.Finishing;

        }

        /// <summary>
        /// Type id 21; SaveToFile writes it first and ReadFromFile checks it.
        /// </summary>
        public override int GetLoadSaveID()
        {
            return 21;
        }
        /// <summary>
        /// Layout: id 21, version byte 1, letras, thickness, depth as a byte, profundidade, the
        /// contour, then the base-class data. ReadFromFile reads in exactly this order, so any
        /// change must be made in both methods. Any exception gives false.
        /// </summary>
        public override bool SaveToFile(System.IO.BinaryWriter writer)
        {
            try
            {
                writer.Write(21);
                writer.Write((byte)1);
                writer.Write(letras);
                writer.Write(espessura);
                writer.Write((byte)depth);
                writer.Write(profundidade);
                if (LoadSaveTkObjects.SaveTkContour(writer, this.PlateGeometry.PlateContour) == false)
                    return false;
                return base.SaveToFile(writer);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Rejects any id other than 21. Version 0 data has no letras, so the prefix keeps its
        /// current value. The read contour replaces PlateGeometry.PlateContour before the base data
        /// is read.
        /// </summary>
        public override bool ReadFromFile(System.IO.BinaryReader reader)
        {
            try
            {
                int id = reader.ReadInt32();
                if (id != 21)
                    return false;
                int versao = reader.ReadByte();
                if (versao >= 1)
                    letras = reader.ReadString();
                espessura = reader.ReadDouble();
                depth = (eTkPlatePos)reader.ReadByte();
                profundidade = reader.ReadDouble();
                TkContour contour;
                if (LoadSaveTkObjects.ReadTkContour(reader, out contour) == false)
                    return false;
                this.PlateGeometry.PlateContour = contour;
                return base.ReadFromFile(reader);
            }
            catch
            {
                return false;
            }

        }
    }
}
