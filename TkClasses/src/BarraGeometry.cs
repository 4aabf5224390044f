/*
 * Holds a bar's nominal start and end points, its positioning rules (plane, depth, rotation and
 * shifts) and per-end offsets, and derives from them a set of placed axes whose ends are the bar's
 * real extremes. AtualizaEixos builds those axes in two stages. It first lays the bar out along X
 * in a local frame and applies profile-size and offset shifts there, then spins it about the
 * nominal line and rotates and translates the frame onto the world segment. The axes are cached in
 * MeshEixo and rebuilt by the point setters, by AtualizaEixos, or lazily on first read. Position
 * and offset setters only flag the owning bar or bolt group for rechecking. Working-plane methods
 * convert rotation angles between a working plane and the global plane, and persistence writes and
 * reads only the axes.
 */
namespace TkClasses
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    using devDept;
    using devDept.Eyeshot;
    using devDept.Eyeshot.Entities;
    using devDept.Eyeshot.Translators;
    using devDept.Geometry;
    using devDept.Graphics;
    using static TkClasses.TkPosition;


    public class BarraGeometry
    {
        //elementos de geometria da barra
        TkObject tkObj;
        /// <summary>
        /// Nominal points, held as private clones: the constructor, setters and getters all clone,
        /// so outside code does not share these objects.
        /// </summary>
        Point3D startPoint;
        Point3D endPoint;
        /// <summary>
        /// Cached placed axes; null means not built yet. Position and offset changes do not clear
        /// it, so it can be stale until AtualizaEixos runs.
        /// </summary>
        EixosBarra MeshEixo = null;
        TkPosition position = new TkPosition();
        StartEndOffset StartEndOffset = new StartEndOffset();
        public BarraGeometry(TkObject tkObj, Point3D start, Point3D end)
        {
            // Points are cloned so later edits by the caller do not move the bar; the axes are
            // left unbuilt.
            this.tkObj = tkObj;
            startPoint = (Point3D)start.Clone();
            endPoint = (Point3D)end.Clone();
        }

        internal BarraGeometry GetCopy()
        {
            // The constructor reclones the points, while position and offsets are copied
            // separately. Axes are not copied, so the copy builds its own on first use; the owner
            // reference is shared.
            BarraGeometry newBarraGeo = new BarraGeometry(tkObj, startPoint, endPoint);
            newBarraGeo.position = position.GetCopy();
            newBarraGeo.StartEndOffset = StartEndOffset.GetCopy();
            return newBarraGeo;
        }

        void NeedToBeChecked()
        {
            // Only a bar owner (part number) or a bolt group owner (marks) is flagged; any other
            // owner, including null, is ignored.
            if (tkObj is TkBarra) ((TkBarra)tkObj).PartNumber.NeedToBeChecked = true;
            else if (tkObj is TkBoltGroup) ((TkBoltGroup)tkObj).NeedToCheckMarks();

        }


        //====== propriedadesdo offset de extremidade =====================
        //interface com StartEndOffset
        public double Dx1 { get => StartEndOffset.Dx1; set { if (value != StartEndOffset.Dx1) { NeedToBeChecked(); StartEndOffset.Dx1 = value; } } }
        /// <summary>
        /// Each offset setter flags the owner only when the value actually changes, and none of
        /// them rebuilds the axes.
        /// </summary>
        public double Dx2 { get => StartEndOffset.Dx2; set { if (value != StartEndOffset.Dx2) { NeedToBeChecked(); StartEndOffset.Dx2 = value; } } }
        public double Dy1 { get => StartEndOffset.Dy1; set { if (value != StartEndOffset.Dy1) { NeedToBeChecked(); StartEndOffset.Dy1 = value; } } }
        public double Dy2 { get => StartEndOffset.Dy2; set { if (value != StartEndOffset.Dy2) { NeedToBeChecked(); StartEndOffset.Dy2 = value; } } }
        public double Dz1 { get => StartEndOffset.Dz1; set { if (value != StartEndOffset.Dz1) { NeedToBeChecked(); StartEndOffset.Dz1 = value; } } }
        public double Dz2 { get => StartEndOffset.Dz2; set { if (value != StartEndOffset.Dz2) { NeedToBeChecked(); StartEndOffset.Dz2 = value; } } }
        public void SetOffsets(double dx1, double dy1, double dz1, double dx2, double dy2, double dz2)
        {
            // Routes through SetStartEndOffset so the change test and owner flagging live in one
            // place.
            StartEndOffset newOff = new StartEndOffset();
            newOff.SetOffsets(dx1, dy1, dz1, dx2, dy2, dz2);
            SetStartEndOffset(newOff);
        }
        public void SetStartEndOffset(StartEndOffset newOffset)
        {
            // The change test runs only when there is an owner; without one the offsets are still
            // copied. Any single differing component raises one flag.
            if (tkObj != null)
            {
                bool diff = false;
                if (newOffset.Dx1 != StartEndOffset.Dx1) diff = true;
                if (newOffset.Dy1 != StartEndOffset.Dy1) diff = true;
                if (newOffset.Dz1 != StartEndOffset.Dz1) diff = true;
                if (newOffset.Dx2 != StartEndOffset.Dx2) diff = true;
                if (newOffset.Dy2 != StartEndOffset.Dy2) diff = true;
                if (newOffset.Dz2 != StartEndOffset.Dz2) diff = true;
                if (diff) NeedToBeChecked();
            }
            // Applied onto the held instance, so the field keeps its own object rather than the
            // caller's.
            StartEndOffset.SetEqualTo(newOffset);
        }

        public StartEndOffset GetStartEndOffsetCopy() { return StartEndOffset.GetCopy(); }
        //end interface com offset


        //====1st group 
        public void SetStartEndPoints(Point3D start, Point3D end)
        {
            startPoint = (Point3D)start.Clone();
            endPoint = (Point3D)end.Clone();
            // Rebuilds the axes, so the real points follow the new segment.
            AtualizaEixos();
        }
        //atualiza startPoint e endPoint sem criar tEixos novamente, ou seja, mantém a aproximaçãoCAD REAL
        internal void ChangeStartEndPoint(Point3D newStart, Point3D newEnd)
        {
            // Also does not flag the owner, unlike the position and offset setters.
            startPoint = (Point3D)newStart.Clone();
            endPoint = (Point3D)newEnd.Clone();
        }

        //==== 2nd group  - AFECTA RealEndPoints
        public eTkVigaPlane Plano { get => position.Plano; set { if (value != position.Plano) { NeedToBeChecked(); position.Plano = value; } } }
        public eTkRotation Rotacao { get => position.Rotacao; set { if (value != position.Rotacao) { NeedToBeChecked();  position.Rotacao = value; } } }
        public double AngRotacao { get => position.AngRotacao; set { if (value != position.AngRotacao) { NeedToBeChecked();  position.AngRotacao = value; } } }
        public double AngRotacaoGlobal { get => position.AngRotacaoGlobal; set { if (value != position.AngRotacaoGlobal) { NeedToBeChecked();  position.AngRotacaoGlobal = value; } } }
        public eTkVigaDepth Depth { get => position.Depth; set { if (value != position.Depth) { NeedToBeChecked();  position.Depth = value; } } }
        public eTkColunaVertical Vertical { get => position.Vertical; set { if (value != position.Vertical) { NeedToBeChecked(); position.Vertical = value; } } }
        public eTkColunaHorizontal Horizontal { get => position.Horizontal; set { if (value != position.Horizontal) { NeedToBeChecked();  position.Horizontal = value; } } }
        public double DeslocPlane { get => position.DeslocPlane; set { if (value != position.DeslocPlane) { NeedToBeChecked();  position.DeslocPlane = value; } } }
        public double DeslocDepth { get => position.DeslocDepth; set { if (value != position.DeslocDepth) { NeedToBeChecked();  position.DeslocDepth = value; } } }
        public double DeslocVertical { get => position.DeslocVertical; set { if (value != position.DeslocVertical) { NeedToBeChecked(); position.DeslocVertical = value; } } }
        public double DeslocHorizontal { get => position.DeslocHorizontal; set { if (value != position.DeslocHorizontal) { NeedToBeChecked();  position.DeslocHorizontal = value; } } }

        /// <summary>
        /// Flags the owner unconditionally, even for a zero angle.
        /// </summary>
        public void Rotate(double angGraus) { NeedToBeChecked(); position.Rotate(angGraus); }

        public TkPosition GetPositionCopy() { return position.GetCopy(); }
        /// <summary>
        /// Stores a copy without flagging the owner or rebuilding the axes.
        /// </summary>
        public TkPosition Position { set { position = value.GetCopy(); } }

        //==== 3rd group startPoint e endPoints
        public Point3D StartPoint { get => (Point3D)startPoint.Clone(); set { startPoint = (Point3D)value.Clone(); AtualizaEixos(); } }
        public Point3D EndPoint { get => (Point3D)endPoint.Clone(); set { endPoint = (Point3D)value.Clone(); AtualizaEixos(); } }
        /// <summary>
        /// Uses the nominal points only, so it ignores offsets and never builds axes.
        /// </summary>
        public Point3D MidPoint { get { Point3D retPoint = new Point3D((startPoint.X + endPoint.X) / 2.0, (startPoint.Y + endPoint.Y) / 2.0, (startPoint.Z + endPoint.Z) / 2.0); return retPoint; } }
        /// <summary>
        /// Builds the axes on demand when none exist yet.
        /// </summary>
        public Point3D RealStartPoint { get { if (MeshEixo == null) AtualizaEixos(); return MeshEixo.StartPoint; } }
        public Point3D RealEndPoint { get { if (MeshEixo == null) AtualizaEixos(); return MeshEixo.EndPoint; } }
        public Point3D RealMidPoint { get { Point3D retPoint = new Point3D((RealStartPoint.X + RealEndPoint.X) / 2.0, (RealStartPoint.Y + RealEndPoint.Y) / 2.0, (RealStartPoint.Z + RealEndPoint.Z) / 2.0); return retPoint; } }
        /// <summary>
        /// Unlike the real start and end, this does not build the axes and returns null until they
        /// exist.
        /// </summary>
        public Point3D RealNormalPoint { get { if (MeshEixo != null) return MeshEixo.EndPointY; else return null; } }
        /// <summary>
        /// Requires built axes; with MeshEixo still null these calls throw.
        /// </summary>
        internal void AjustaEixoStartPoint(Point3D pint) { MeshEixo.AjustaStartPoint(pint); }
        internal void AjustaEixoEndPoint(Point3D pint) { MeshEixo.AjustaEndPoint(pint); }
        /// <summary>
        /// Bottom and Top read the Z of the nominal start and end; setting either changes that Z
        /// and rebuilds the axes.
        /// </summary>
        public double Bottom { get { return StartPoint.Z; } set { startPoint.Z = value; AtualizaEixos(); } }
        public double Top { get { return EndPoint.Z; } set { endPoint.Z = value; AtualizaEixos(); } }

        public void AtualizaEixos()
        {
            Point3D realStart;
            Point3D realEnd;
            // Local layout uses the nominal length, so offsets and shifts lengthen or tilt the
            // real segment relative to it.
            CalculaPontosExtremos(out realStart, out realEnd, startPoint.DistanceTo(endPoint));
            double barraLength = realStart.DistanceTo(realEnd);
            MeshEixo = new EixosBarra(barraLength);
            // CalculaAnguloRotacaoRad already adds AngRotacao, so subtracting it leaves only the
            // face angle. For example, Front with AngRotacao 30 gives (-90+30-30)° = -π/2.
            double angBasMeshRad = CalculaAnguloRotacaoRad() - position.AngRotacao * Math.PI / 180.0;
            MeshEixo.Rotate(angBasMeshRad, Vector3D.AxisX, new Point3D(0, 0, 0));
            // Orients the axes along the local real segment and moves them to its start, still in
            // the local frame.
            RotacionaMoveEixos(realStart, realEnd);
            // The extra angle is applied after the local shift, about the X axis through the
            // origin (the nominal line), so the shifted axes turn around that line.
            MeshEixo.Rotate(position.AngRotacao * Math.PI / 180.0, Vector3D.AxisX, new Point3D(0, 0, 0));
            // Maps local X onto the world direction of the nominal segment and translates to
            // startPoint. For a near-vertical bar this also snaps endPoint's X and Y.
            RotacionaMoveEixos(startPoint, endPoint);
        }

        protected void RotacionaMoveEixos(Point3D p0, Point3D p1)
        {
            Plane baseEixoPlane = Plane.XY;
            double rotHorizontalRad, rotVerticalRad;
            CalculaRotacoes(p0, p1, out rotHorizontalRad, out rotVerticalRad);
            // Yaw about world Z; the helper plane is turned identically so the pitch below uses
            // the turned Y axis.
            MeshEixo.Rotate(rotHorizontalRad, Vector3D.AxisZ, baseEixoPlane.Origin);
            baseEixoPlane.Rotate(rotHorizontalRad, Vector3D.AxisZ, baseEixoPlane.Origin);
            //rotaciona segundo os eixos rotaciondaos horizontalmente
            MeshEixo.Rotate(rotVerticalRad, baseEixoPlane.AxisY, baseEixoPlane.Origin);
            //desloca os eixos para o objeto
            MeshEixo.Translate(p0.X, p0.Y, p0.Z);

        }
        internal void CalculaRotacoes(Point3D p0, Point3D p1, out double rotHorizontalRad, out double rotVerticalRad)
        {
            rotHorizontalRad = 0.0;
            rotVerticalRad = 0.0;
            Vector3D pVect = new Vector3D(p0, p1);
            // If the vector fails IsValid, both angles stay zero.
            if (!pVect.IsValid()) return;
            rotHorizontalRad = pVect.AngleInXY;
            rotVerticalRad = -pVect.AngleFromXY;
            // Vertical bars skip yaw. Pitching X about Y by -π/2 points it to +Z (going up); -3π/2
            // points it to -Z (going down).
            if (IsVertical(ref p0, ref p1))
            {
                rotHorizontalRad = 0.0;
                if (p1.Z > p0.Z) rotVerticalRad = -Math.PI / 2.0;
                else rotVerticalRad = -Math.PI / 2.0 * 3.0;
            }
        }
        internal double CalculaAnguloRotacaoRad()
        {
            double retang = CalculaAnguloRotacaoBasicaRad();
            double angrot = position.AngRotacao * Math.PI / 180.0;
            retang += angrot;
            return retang;
        }
        internal double CalculaAnguloRotacaoBasicaRad()
        {
            double retDeg = 0.0;
            // Steps of -90° per face; any other enum value falls through to 0.
            switch (position.Rotacao)
            {
                case (eTkRotation.Top): retDeg = 0.0; break;//
                case (eTkRotation.Front): retDeg = -90.0; break;
                case (eTkRotation.Below): retDeg = -180.0; break;
                case (eTkRotation.Back): retDeg = -270.0; break;
            }
            return Math.PI * retDeg / 180.0;
            //{ Top, Front, Below, Back }

        }

        internal void CalculaPontosExtremos(out Point3D p0, out Point3D p1, double comprimento)
        {
            double dy = 0.0;
            double dz = 0.0;
            CalculaDeslocamentosDyDz(out dy, out dz);
            //calcula nova posição de ponto inicial
            double nx0 = 0.0 + StartEndOffset.Dx1;
            double ny0 = 0.0 + dy + StartEndOffset.Dy1;
            double nz0 = 0.0 + dz + StartEndOffset.Dz1;
            double nx1 = comprimento + StartEndOffset.Dx2;
            double ny1 = 0.0 + dy + StartEndOffset.Dy2;
            double nz1 = 0.0 + dz + StartEndOffset.Dz2;
            p0 = new Point3D(nx0, ny0, nz0);
            p1 = new Point3D(nx1, ny1, nz1);
        }
        internal void CalculaDeslocamentosDyDz(out double dy, out double dz)
        {
            double altura, largura;
            CalculaAltLargPerfil(out altura, out largura);
            dy = 0.0;
            dz = 0.0;
            //PLANO = eTkVigaPlane { Middle, Left, Right }
            switch (position.Plano)
            {
                // Left and Right add half the width, and Right also negates DeslocPlane so a
                // positive shift always moves away from the middle. Example: width 100,
                // DeslocPlane 10 gives Middle 10, Left 60, Right -60.
                case eTkVigaPlane.Middle: dy = position.DeslocPlane; break;
                case eTkVigaPlane.Left: dy = largura / 2.0 + position.DeslocPlane; break;
                case eTkVigaPlane.Right: dy = -largura / 2.0 - position.DeslocPlane; break;
            }
            //depth = eTkVigaDepth { Middle, Front, Behind }
            switch (position.Depth)
            {
                // Same pattern with the height. Example: height 200, DeslocDepth 5 gives Front
                // 105, Behind -105.
                case eTkVigaDepth.Middle: dz = position.DeslocDepth; break;
                case eTkVigaDepth.Front: dz = altura / 2.0 + position.DeslocDepth; break;
                case eTkVigaDepth.Behind: dz = -altura / 2.0 - position.DeslocDepth; break;
            }
        }

        internal void CalculaAltLargPerfil(out double altura, out double largura)
        {
            // Bolt groups and owner-less geometry have no profile size, so only the Desloc values
            // shift them.
            if (tkObj is TkBoltGroup || tkObj == null)
            {
                altura = 0;
                largura = 0;
                return;
            }
            double altBit = 0, largBit = 0, altRet = 0, largRet = 0;
            TkBarra b = (TkBarra)tkObj;
            WeldeTia.TkBitola bit = b.TkBitola;
            // A bar without a profile also gets zero size.
            if (bit == null) { altura = 0; largura = 0; return; }
            bit.GetAltLarg(out altBit, out largBit);
            // Front and Back swap the profile dimensions. Example: a profile 200 high and 100 wide
            // turned Front yields altura 100 and largura 200; an unmatched rotation leaves both
            // zero.
            switch (position.Rotacao)
            {
                case eTkRotation.Top:
                case eTkRotation.Below: altRet = altBit; largRet = largBit; break;
                case eTkRotation.Front:
                case eTkRotation.Back: altRet = largBit; largRet = altBit; break;

            }
            altura = altRet;
            largura = largRet;
        }

        public void MoveStartPoint(double dx, double dy, double dz)
        {
            // The Move methods change the nominal points in place without rebuilding the axes or
            // flagging the owner.
            startPoint.X += dx;
            startPoint.Y += dy;
            startPoint.Z += dz;
        }
        public void MoveStartPoint(TkMove tipoMove)
        {
            startPoint = tipoMove.MovePoint(startPoint);
        }
        public void MoveEndPoint(double dx, double dy, double dz)
        {
            endPoint.X += dx;
            endPoint.Y += dy;
            endPoint.Z += dz;
        }
        public void MoveEndPoint(TkMove tipoMove)
        {
            endPoint = tipoMove.MovePoint(endPoint);
        }

        public bool IsVertical()
        {
            // The fields are passed by ref, so a true result also snaps endPoint's X and Y onto
            // startPoint's.
            return IsVertical(ref startPoint, ref endPoint);
        }

        public bool IsVertical(ref Point3D p0, ref Point3D p1)
        {
            int decarred = 1;
            // Tolerance is one decimal up to length 500, whole units beyond. Example: at length
            // 3000, X values 100.4 and 100.2 both round to 100 and count as vertical.
            if (p0.DistanceTo(p1) > 500) decarred = 0;
            if (Math.Round(p0.X, decarred) == Math.Round(p1.X, decarred) && Math.Round(p0.Y, decarred) == Math.Round(p1.Y, decarred))
            {
                // Snapping makes the segment exactly vertical; through ref it writes to the
                // caller's point.
                p1.X = p0.X; p1.Y = p0.Y;
                return true;
            }
            return false;
        }
        public Plane PlanoDaPeca()
        {
            if (MeshEixo == null) AtualizaEixos();
            // Returns a clone so callers cannot alter the cached axes' plane.
            return (Plane)MeshEixo.PlanoDaPeca.Clone();
        }
        public double GetAngRotacaoTotal(PlanoTrabalho planoTrabalho)
        {
            return planoTrabalho.GetAnguloRotacao(PlanoDaPeca());
        }
        public void SetAngRotacaoTotal(double angRotGlobal, PlanoTrabalho planoTrabalho)
        {
            double oldAngRotGlobal = position.AngRotacaoGlobal;

            // Re-creates the bar in working-plane coordinates as a temporary beam carrying the
            // requested angle, so its own geometry yields the resulting piece plane.
            Point3D startLocPonto = planoTrabalho.FromWorldToPlane(StartPoint);
            Point3D endLocPonto = planoTrabalho.FromWorldToPlane(EndPoint);
            TkBarra bProvGeo = new TkBarraViga("prov", startLocPonto, endLocPonto, "CH3X100", "A36", "99");
            bProvGeo.Geometry.AngRotacaoGlobal = angRotGlobal;
            Mesh newMesh = bProvGeo.GetMesh(false, false);
            Plane plnewMesh = bProvGeo.PlanoDaPeca();
            // Maps the temporary plane's origin and points 1000 units along its X and Y axes back
            // to world, then rebuilds the plane from those three points.
            Point3D pOr_mesh = planoTrabalho.FromPlaneToWorld(plnewMesh.Origin);
            Point3D mpX_mesh = planoTrabalho.FromPlaneToWorld(TsGeometry.MovePoint(plnewMesh.Origin, plnewMesh.AxisX, 1000));
            Point3D mpY_mesh = planoTrabalho.FromPlaneToWorld(TsGeometry.MovePoint(plnewMesh.Origin, plnewMesh.AxisY, 1000));
            Plane plNewGeoBar = new Plane(pOr_mesh, mpX_mesh, mpY_mesh);
            PlanoTrabalho ptGlob = PlanoTrabalho.PlanoTrabalhoGlobal();
            // The input angle is read in the working plane's frame, while the value stored is this
            // plane's angle against the global working plane.
            double angRotGlobBar = ptGlob.GetAnguloRotacao(plNewGeoBar);
            // Written straight into position, bypassing the property's change test, so the owner
            // is flagged afterwards regardless.
            position.AngRotacaoGlobal = angRotGlobBar;
            NeedToBeChecked();
        }
        public double GetAngRotacaoParaPlanoTrabalho(PlanoTrabalho planoTrabalho)
        {
            //recupera plano
            Plane plPeca = PlanoDaPeca();
            //calcula pontos para recuperar angulo 
            Point3D pOrig = planoTrabalho.FromWorldToPlane(plPeca.Origin);
            // The mirror of SetAngRotacaoTotal: the piece plane is re-expressed in working-plane
            // coordinates through its origin and two points 1000 units along X and Y, then
            // measured against the global working plane.
            Point3D mpX = planoTrabalho.FromWorldToPlane(TsGeometry.MovePoint(plPeca.Origin, plPeca.AxisX, 1000));
            Point3D mpY = planoTrabalho.FromWorldToPlane(TsGeometry.MovePoint(plPeca.Origin, plPeca.AxisY, 1000));
            Plane planoRet = new Plane(pOrig, mpX, mpY);
            PlanoTrabalho ptGlob = PlanoTrabalho.PlanoTrabalhoGlobal();
            double angle = ptGlob.GetAnguloRotacao(planoRet);
            return angle;
        }

        //==== 6th group saveToFile e read from file

        internal bool SaveToFile(BinaryWriter writer)
        {
            // Builds the axes first so there is something to write; only the axes are saved here.
            if (MeshEixo == null) AtualizaEixos();
            return MeshEixo.SaveToFile(writer);
        }

        internal bool ReadFromFile(BinaryReader reader)
        {
            // The axes are created with length 100 and filled by their own reader; points,
            // position and offsets are not read here.
            MeshEixo = new EixosBarra(100);
            return MeshEixo.ReadFromFile(reader);
        }
    }

}
