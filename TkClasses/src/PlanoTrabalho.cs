/*
 * Keeps the current work plane, converts points and displacement vectors between world and
 * work-plane coordinates, and draws a red marker of the plane in a TkViewPort. Plane changes made
 * with a viewport end in ChangePlaneTo, which sets the viewport's WorkPlane and calls Atualiza.
 * Atualiza removes the previous marker with Limpa before drawing a new one through Draw, and ents
 * carries the drawn entities between calls. GetAnguloRotacao measures a beam plane's roll in
 * degrees relative to this plane. The plane is saved and loaded as a tagged binary record.
 */
namespace TkClasses
{
    using System; 

    // Class e o gerenciador do plano de trabalho, quem deve ser chamado para
    // Alterar as coordenadas,Desenhar o plano na tela etc... vai
    // chamar os métodos da classe PlanoTrabalho
    using System.Collections.Generic;
    using devDept.Eyeshot;
    using devDept.Eyeshot.Entities;
    using devDept.Geometry;
    using System.Drawing; 
    using DorviNia; 

    public class PlanoTrabalho:DorviNia.ITsLoadSave_R1
    {
        /// <summary>
        /// Current work plane. The getters hand out clones, but ChangePlaneTo keeps the caller's
        /// instance and ChangePlano1Ponto and ChangePlano2Pontos mutate it in place.
        /// </summary>
        private Plane plano;
        /// <summary>
        /// Marker entities that Draw added to the viewport, so that Limpa removes exactly these
        /// before the next redraw.
        /// </summary>
        private List<Entity> ents; 

        public PlanoTrabalho()
        {
            plano = Plane.XY;
            ents = new List<Entity>(); 
        }

        public  static PlanoTrabalho PlanoTrabalhoGlobal()
        {
            return new PlanoTrabalho();
        }

        public Plane Plano
        {
            get { return (Plane)plano.Clone(); }
        }

        public Vector3D AxisX
        {
            get { return (Vector3D)plano.AxisX.Clone(); }
        }

        public Vector3D AxisY
        {
            get { return (Vector3D)plano.AxisY.Clone(); }
        }
        public Vector3D AxisZ
        {
            get { return (Vector3D)plano.AxisZ.Clone(); }
        }

        /// <summary>
        /// Adopts newPlane without copying it, pushes it to the viewport and redraws the marker.
        /// The overload without a viewport only swaps the plane and leaves the viewport's WorkPlane
        /// and marker as they were.
        /// </summary>
        public void ChangePlaneTo(Plane newPlane, TkViewPort vp)
        {
            plano = newPlane;
            vp.WorkPlane  = plano;
            Atualiza(vp);
        }

        public void ChangePlaneTo(Plane newPlane)
        {
            plano = newPlane; 
        }

        /// <summary>
        /// Shifts a copy of the plane along its unit normal by pto.Z, then maps (X, Y) in that
        /// shifted plane, so the member plane is untouched. With origin (10,0,0) and XY axes,
        /// (1,2,3) moves the origin to (10,0,3) and returns (11,2,3).
        /// </summary>
        public Point3D FromPlaneToWorld(Point3D pto)
        {
            Plane copy = plano.Clone() as Plane;
            Vector3D vet = copy.AxisZ;
            vet.Normalize();
            vet = vet * pto.Z;
            copy.Translate(vet);

            return copy.PointAt(new Point2D(pto.X, pto.Y));
        }

        /// <summary>
        /// Converts a displacement, not a point. Mapping both the origin and (dx,dy,dz), then
        /// subtracting, cancels the plane origin. With origin (10,0,0) and XY axes, (1,2,3) maps to
        /// (10,0,0) and (11,2,3), which gives back (1,2,3).
        /// </summary>
        public void FromPlaneToWord(ref double dx, ref double dy, ref double dz)
        {
            Point3D p1 = new Point3D(0,0,0);
            Point3D p2 = new Point3D(dx,dy,dz);

            p1 = FromPlaneToWorld(p1);
            p2 = FromPlaneToWorld(p2);

            dx = p2.X - p1.X;
            dy = p2.Y - p1.Y;
            dz = p2.Z - p1.Z;
        }

        public Point3D FromWorldToPlane(Point3D pto)
        {
            Point2D pto2D = plano.Project(pto);
            double Z = plano.DistanceTo(pto);

            return new Point3D(pto2D.X, pto2D.Y, Z);
        }

        /// <summary>
        /// Same difference of two mapped points, in the opposite direction, so that the plane
        /// origin drops out.
        /// </summary>
        public void FromWorldToPlane(ref double dx, ref double dy, ref double dz)
        {
            Point3D p1 = new Point3D(0, 0, 0);
            Point3D p2 = new Point3D(dx, dy, dz);

            p1 = FromWorldToPlane(p1);
            p2 = FromWorldToPlane(p2);

            dx = p2.X - p1.X;
            dy = p2.Y - p1.Y;
            dz = p2.Z - p1.Z;
        }

        /// <summary>
        /// Adds the entity to ents before adding it to the viewport, so Limpa still visits it if
        /// the viewport add threw. Such a failure becomes a shown warning instead of an exception.
        /// </summary>
        protected void Draw (Entity ent, TkViewPort vp)
        {
            ent.Color = Color.Red; 
            ent.ColorMethod = colorMethodType.byLayer; 
            ent.Selectable = false;
            ents.Add(ent); 
                try
                {
                    vp.Entities.Add(ent);
                }
                catch
                {
                    cWarnings.Add(new cWarning(new string[] { "Erro interno no Eyeshot desenhando plano de trabalho" })); 
                    cWarnings.ShowWarnings(false); 
                }
        }

        /// <summary>
        /// Restores selectability, removes each marker entity from the viewport and empties ents,
        /// so that repeated redraws don't pile up markers.
        /// </summary>
        protected void Limpa(TkViewPort vp)
        {
            foreach (Entity e in ents)
            {
                e.Selectable = true;
                vp.Entities.Remove(e); 
            }
            ents.Clear(); 
        }


        /// <summary>
        /// Norte P2 
        /// Oeste Origem P2 
        /// </summary>
        /// <param name="vp"></param>
        public void Atualiza(TkViewPort vp)
        {
            


            Limpa(vp); 
            // Desenhando 
            Point3D p1 = new Point3D(0, 0, 0);
            // Square of side 1000 in plane coordinates, with p2 at the end of the X axis and p3 at
            // the end of the Y axis.
            Point3D p2 = new Point3D(1000, 0, 0);
            Point3D p3 = new Point3D(0, 1000, 0);
            Point3D p4 = new Point3D(1000, 1000, 0);

            double gap = 200;

            // Arrowheads sit 400 back from each tip and 200 to either side. At p2 the arrowhead is
            // p2, (600,200), (600,-200); at p3 it is p3, (-200,600), (200,600).
            Point3D ps1 = new Point3D(p2.X - gap *2, p2.Y + gap, 0);
            Point3D ps2 = new Point3D(p2.X - gap * 2, p2.Y - gap, 0);
            Point3D ps3 = new Point3D(p3.X - gap, p3.Y - gap*2, 0);
            Point3D ps4 = new Point3D(p3.X + gap, p3.Y - gap*2, 0);

            List<Line> lineps = new List<Line>();
            lineps.Add(new Line(p1, p2));
            lineps.Add(new Line(p1, p3));

            lineps.Add(new Line(p2, p4));
            lineps.Add(new Line(p3, p4));

            lineps.Add(new Line(p2, ps1));
            lineps.Add(new Line(ps1, ps2));
            lineps.Add(new Line(p2, ps2));

            lineps.Add(new Line(p3, ps3));
            lineps.Add(new Line(ps3, ps4));
            lineps.Add(new Line(p3, ps4));

            foreach ( Line l in lineps)
            {
                Point3D p11 = plano.PointAt(l.StartPoint);
                Point3D p22 = plano.PointAt(l.EndPoint);
                Draw(new Line(p11, p22), vp); 
            }

            // Text norte
            Plane txtP = (Plane)plano.Clone(); 

            Text txtX = new Text(txtP, new Point2D(p2.X, p2.Y), "X", gap); 
            Text txtY = new Text(txtP, new Point2D(p3.X, p3.Y), "Y", gap);
            Draw(txtX, vp); 
            Draw(txtY, vp); 

            vp.Invalidate(); 
        }

        internal static bool bp(double v1, double v2)
        {
            double tol = 0.1; 
            return Math.Abs(v1 - v2) < tol; 
        }

        /// <summary>
        /// Translates the plane in place so its origin lands on p1, keeping its axes. From origin
        /// (0,0,0) to p1 (5,5,0) the shift is (5,5,0).
        /// </summary>
        public void ChangePlano1Ponto(Point3D p1, TkViewPort vp)
        {
            plano.Translate(p1.X-plano.Origin.X, p1.Y - plano.Origin.Y, p1.Z-plano.Origin.Z);
            ChangePlaneTo(plano, vp); 
        }

        private bool Igual(double n1, double n2, double tol = 0.1)
        {
            return Math.Abs(n1 - n2) < tol; 
        }

        private bool IsVertical(Point3D p1, Point3D p2)
        {
            return Igual(p1.X, p2.X) && Igual(p1.Y, p2.Y); 
        }

        /// <summary>
        /// Puts the origin on p1, then turns the plane by a1 about global Z and by a2 about a
        /// horizontal axis so that X follows p1 to p2. The viewport is updated twice: once inside
        /// ChangePlano1Ponto and once at the end.
        /// </summary>
        public void ChangePlano2Pontos(Point3D p1, Point3D p2, TkViewPort vp)
        {
            // Chama o mais básico 
            ChangePlano1Ponto(p1, vp); 

            // Achando rotação horinzontal no XY 
            Vector3D vet = new Vector3D(p1, p2);
            Vector3D x = plano.AxisX.Clone() as Vector3D;
            if (!(vet.IsValid()))
                return; 
            Line plinha = new Line(((Point3D)p1.Clone()), ((Point3D)p2.Clone()));
            Line plinha2 = new Line(new Point3D(0, 0, 0), new Point3D(0, 100, 0));   
            
            // Ângulo em XY 
            double a1 = vet.AngleInXY - x.AngleInXY; 

            // Ângulo fora do plano XY 
            double a2 = -(vet.AngleFromXY - x.AngleFromXY); 
            // When X and Y are equal within 0.1 there is no horizontal heading. a1 becomes 0, and
            // a2 becomes -π/2 if p2 is above p1, otherwise -3π/2. Example: p1 (0,0,0), p2 (0,0,10)
            // gives a2 = -π/2.
            if (IsVertical (p1, p2))
            {
                a1 = 0; 
                if (p2.Z > p1.Z)
                    a2 = -Math.PI / 2;
                else
                    a2 = -(Math.PI / 2 + Math.PI); 
            }

            plano.Rotate(a1, Vector3D.AxisZ, p1);
            // The tilt axis is the global Y direction turned by a1 about Z, taken from plinha2.
            plinha2.Rotate(a1, Vector3D.AxisZ); 
            Vector3D eixo = new Vector3D(plinha2.StartPoint, plinha2.EndPoint);
            plano.Rotate(a2, eixo, p1);

            ChangePlaneTo(plano, vp); 
        }

        public void ChangePlano3Pontos(Point3D p1, Point3D p2, Point3D p3, TkViewPort vp)
        {
            // If the plane through the three points is reported invalid, the current plane and
            // viewport stay unchanged.
            Plane p = new Plane(p1, p2, p3);
            if ( p.IsValid()) 
                ChangePlaneTo(p, vp); 
        }


        /// <summary>
        /// Pega o ângulo de rotação, ou seja, o ângulo (reta AP90) quando o eixo y do plano global é rotacionado 
        /// A1B1(antihorário) até coincidir com o eixo y do plano local 
        /// Ou seja grava o retorno dessa função numa variável angRotLocal numa viga 
        /// Quando for pegar o ângulo de corte em uma perfil, onde lógicamente o plano de trabalho está rotacionado em 
        /// relação ao plano local, é preciso chamar a função GetAnguloRotacaoGlobal
        /// </summary>
        /// <param name="planoVigaGlobal"></param>
        /// <returns></returns>
        public double  GetAnguloRotacao(Plane planoVigaGlobal)
        {
            // Expresses the beam origin and points 1000 along its X and Y axes in work-plane
            // coordinates, so p is the beam frame seen from this plane.
            Point3D p1 = FromWorldToPlane(planoVigaGlobal.Origin);
            Point3D p2 = FromWorldToPlane(TsGeometry.MovePoint(planoVigaGlobal.Origin, planoVigaGlobal.AxisX, 1000));
            Point3D p3 = FromWorldToPlane(TsGeometry.MovePoint(planoVigaGlobal.Origin, planoVigaGlobal.AxisY, 1000));

            // Correção para problema de cálculo do ângulo de rotação quando Viga parte do ponto zero (os 3 pontos dão zero de diferença)
            if (bp(p1.X, p2.X) && bp(p1.Y, p2.Y))
            {
                p2.X = p1.X;
                p2.Y = p1.Y; 
            }

            // Não uso o plano de referência neste local 
            // Pois senão chama o método recursivo para achar o ângulo de rotação dele!!!! 
            Plane p = new Plane(p1, p2, p3);

            // Rotaciona o plano quando for pego o ângulo de rotação 
            double ang1 = p.AxisX.AngleInXY;
            double ang2 = p.AxisX.AngleFromXY;

            // Undoes the X axis heading and elevation so that X lies along global X. What is left
            // in AxisY is the roll, read as its elevation.
            p.Rotate(-ang1, Vector3D.AxisZ, p.Origin);
            p.Rotate(ang2, Vector3D.AxisY, p.Origin);
            double angrot = p.AxisY.AngleFromXY;
            
            double angGraus = angrot * 180 / Math.PI;
            double pt3y = Math.Round(p.AxisY.Y,4);
            double pt3z = Math.Round(p.AxisY.Z,4);

            // Quadrant fix on the AxisY components rounded to 4 places, giving [0,360). If y is 0,
            // the result is 90 when z is 1 and 270 otherwise. If y > 0 and z < 0, -30 becomes 330.
            // If y < 0, 60 becomes 120.
            if (pt3y == 0)
            {
                if (pt3z == 1)
                    angGraus = 90;
                else
                    angGraus = 270;
            }
            else if (pt3y > 0)
            {
                if (pt3z < 0)
                    angGraus = 360 + angGraus; 
            }
            else
                angGraus = 180 - angGraus; 

            return angGraus;
        }

        /// <summary>
        /// Rotates a clone of the work plane about its own X axis by -angRotLocal, converted to
        /// radians (90 becomes -π/2). It then measures the result from a fresh PlanoTrabalho, which
        /// starts on Plane.XY.
        /// </summary>
        public double GetAnguloRotacaoGlobal (double angRotLocal)
        {
            // Antes é preciso tirar o deslocamento do plano local 
            Plane planoOrigem = (Plane)plano.Clone();
            double ang = angRotLocal * Math.PI / 180d;
            planoOrigem.Rotate(-ang, planoOrigem.AxisX, planoOrigem.Origin);
            PlanoTrabalho planoC = new PlanoTrabalho();
            return planoC.GetAnguloRotacao(planoOrigem);
        }

        #region ITsLoadSave_R1 Members

        public int GetLoadSaveID()
        {
            return 0x20;
        }

        /// <summary>
        /// Writes the tag, a zero count byte and the plane, in the same order that ReadFromFile
        /// expects. Any exception yields false.
        /// </summary>
        public bool SaveToFile(System.IO.BinaryWriter writer)
        {
            try
            {
                writer.Write(GetLoadSaveID());
                byte count = 0;
                writer.Write(count);
                if (!LoadSave.SavePlane(writer, this.plano)) return false; 
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool ReadFromFile(System.IO.BinaryReader reader)
        {
            try
            {
                // A wrong tag rejects the record. The count byte is read only to advance the
                // stream, and the plane is read straight into the field.
                if (reader.ReadInt32() != 0x20) return false;
                int count = reader.ReadByte();
                if (!LoadSave.ReadPlane(reader,out this.plano)) return false; 
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion
    }
}
