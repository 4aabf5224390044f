using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using TkLanguages;
using DorviNia;

using TkClasses.Properties;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace TkClasses
{
    /// <summary>
    /// Barra genérica
    /// </summary>
    public class TkBarraPoly : TkBarraViga
    {
        /// <summary>
        /// Contorno
        /// Deve ter os pontos em X Y (o Z é gerado automático)
        /// </summary>
        public TkContour Contour;
        /// <summary>
        /// Eixo da polilinha
        /// </summary>
        public CompositeCurve EixoPoly;
        /// <summary>
        /// TkBarraPoly
        /// </summary>
        /// <param name="nome"></param>
        /// <param name="pontos"></param>
        /// <param name="bitola"></param>
        /// <param name="material"></param>
        /// <param name="classe"></param>
        public TkBarraPoly(string nome, List<Point3D> pontos,
                                WeldeTia.TkBitola bitola, TkMaterial material, string classe)
            : base(nome, pontos[0], pontos[1], bitola, material, classe)
        {
            Contour = new TkContour();
            for (int i = 0; i < pontos.Count; i ++)
            {
                TkContourPoint p = new TkContourPoint(pontos[i], TkContourPoint.eTipoChamfer.NONE);
                Contour.PointCollection.Points.Add(p);
            }
        }//fim TkBarraPoly
        /// <summary>
        /// TkBarraPoly
        /// </summary>
        /// <param name="nome"></param>
        /// <param name="pontosC"></param>
        /// <param name="bitola"></param>
        /// <param name="material"></param>
        /// <param name="classe"></param>
        public TkBarraPoly(string nome, List<TkContourPoint> pontosC,
                                WeldeTia.TkBitola bitola, TkMaterial material, string classe)
            : base(nome, pontosC[0], pontosC[pontosC.Count-1], bitola, material, classe)
        {
            Contour = new TkContour();
            // The given list is kept as the contour's point list, not copied, so later changes to
            // it affect the bar.
            Contour.PointCollection.Points = pontosC;
        }//fim TkBarraPoly
        /// <summary>
        /// TkBarraPoly
        /// </summary>
        /// <param name="nome"></param>
        /// <param name="contour"></param>
        /// <param name="bitola"></param>
        /// <param name="material"></param>
        /// <param name="classe"></param>
        public TkBarraPoly(string nome, TkContour contour,
                                string bitola, string material, string classe)
            : base(nome, contour.FirstPoint, contour.LastPoint, bitola, material, classe)
        {
            // The contour is copied, so the caller's contour is not shared with the bar.
            Contour = contour.GetCopy();
        }//fim TkBarraPoly
        /// <summary>
        /// TkBarraPoly
        /// </summary>
        /// <param name="nome"></param>
        /// <param name="pontosC"></param>
        /// <param name="bitola"></param>
        /// <param name="material"></param>
        /// <param name="classe"></param>
        public TkBarraPoly(string nome, List<TkContourPoint> pontosC,
                                string bitola, string material, string classe)
            : base(nome, pontosC[0], pontosC[pontosC.Count - 1], bitola, material, classe)
        {
            Contour = new TkContour();
            Contour.PointCollection.Points = pontosC;
        }//fim TkBarraPoly
        /// <summary>
        /// TkBarraPoly
        /// </summary>
        public TkBarraPoly()
        {
            Contour = new TkContour();
        }//fim TkBarraPoly
        /// <summary>
        /// Retorna comprimento como soma dos pontos
        /// Ignora profundidades (Assume no eixo)
        /// </summary>
        public override double ComprimentoEixo
        {
            get
            {
                List<TkContourPoint> listaP = Contour.PointCollection.Points;
                // With fewer than two points there is no segment, so the length is 0. Otherwise it
                // sums the straight distances between consecutive points.
                if (listaP.Count < 2) return 0;

                Point3D last = null;
                double comp = 0;
                foreach (TkContourPoint p in listaP)
                {
                    if (last != null) comp += last.DistanceTo(p.Point);
                    last = p.Point;
                }//foreach
                return comp;
            }
        }//fim Comprimento
        /// <summary>
        /// Comprimento real
        /// Usado para calcular pegando pontos, porém PARCIAL
        /// </summary>
        public override double ComprimentoReal
        {
            get
            {
                CompositeCurve contEixo = Contour.GetContourEixo(false, false);
                // If no axis curve can be built, the length falls back to the sum of straight
                // segments.
                if (contEixo == null) return ComprimentoEixo;
                return contEixo.Length();
            }
        }//fim Comprimento
        /// <summary>
        /// Desenha em modo de linha, se existir transversal, desenha ela.
        /// </summary>
        /// <returns></returns>
        public override Entity[] DrawLineMode()
        {
            CompositeCurve contEixo = Contour.GetContourEixo(false, false);
            if (contEixo == null)
            {
                // With no axis curve, a plain line is drawn only for exactly two points. Otherwise
                // nothing is drawn.
                if (Contour.PointCollection.Points.Count == 2)
                {
                    Line linha = new Line(Contour.FirstPoint, Contour.LastPoint);
                    linha.Color = model.ColorByClasse(classe);
                    linha.ColorMethod = colorMethodType.byEntity;
                    linha.EntityData = this;
                    return new Entity[] { linha };
                }
                return new Entity[0];
            }
            contEixo.Color = model.ColorByClasse(classe);
            contEixo.ColorMethod = colorMethodType.byEntity;
            contEixo.EntityData = this;
            return new Entity[] { contEixo};
        }//fim DrawLineMode
        /// <summary>
        /// Considera não CO.
        /// </summary>
        /// <returns></returns>
        public override  bool IsColuna()
        {
            return false;
        }//fim IsColuna
        /// <summary>
        /// Atualiza os eixos a partir dos dois primeiros pontos do contorno
        /// </summary>
        public override void AtualizaEixos()
        {
            // With fewer than two points, only a warning is added, and the geometry keeps its
            // previous start and end.
            if (Contour.PointCollection.Points.Count < 2)
            {
                cWarnings.Add(new cWarning(new string[] {
                cLanguage.GetString("PolyInvalid"),
                    "ID :" + Identificador.ID.ToString()  }));
                return;
            }

            // The base axis uses the first two contour points, not the first and last. For a
            // polyline, the "end" is the end of the first segment.
            Geometry.StartPoint = Contour.PointCollection.Points[0];
            Geometry.EndPoint = Contour.PointCollection.Points[1];
            base.AtualizaEixos();
        }//fim AtualizaEixos
        /// <summary>
        /// Espelha o contorno
        /// </summary>
        /// <param name="planeMirror"></param>
        internal void MirrorContour(Plane planeMirror)
        {
            Contour.Mirror(planeMirror);
        }//fim MirrorContour
        /// <summary>
        /// Centraliza na direção X para todos os pontos
        /// </summary>
        internal override void Centraliza()
        {
            //armazena info atual (Força o estado de um plano isolado para calcular)
            AtualizaEixos();
            //vai até a origem
            Vector3D v = new Vector3D(Geometry.StartPoint, Geometry.RealStartPoint);
            Contour.Move(v);

            // After the move, the offsets and plane/depth positions are reset to Middle/zero. The
            // geometry then describes the centred axis with no further displacement.
            Geometry.ChangeStartEndPoint(Geometry.RealStartPoint, Geometry.RealEndPoint);

            Geometry.SetOffsets(0, 0, 0, 0, 0, 0);
            Geometry.Plano = TkPosition.eTkVigaPlane.Middle;
            Geometry.Depth = TkPosition.eTkVigaDepth.Middle;
            Geometry.DeslocDepth = 0;
            Geometry.DeslocPlane = 0;

            Status.RegenNecessario = true;
        }//fim Centraliza
        /// <summary>
        /// Roda a barra todo o contorno em torno de um eixo, de acordo com o ângulo.
        /// Tabém armazena o ângulo de rotação e ajusta rotações filhas
        /// </summary>
        /// <param name="angGraus"></param>
        /// <param name="vector"></param>
        /// <param name="origem"></param>
        public override void Rotate(double angGraus, Vector3D vector, Point3D origem)
        {
            //centraliza para facilitar calculos (Regera no final)
            Centraliza();

            Plane novoPlano = PlanoDaPeca();
            novoPlano.Origin = Geometry.StartPoint;

            double angRad = angGraus * Math.PI / 180;

            // The plane takes radians while the contour takes degrees. Both receive the same
            // rotation.
            novoPlano.Rotate(angRad, vector, origem);
            Contour.Rotate(angGraus, vector, origem);

            PlanoTrabalho tmp = new PlanoTrabalho();
            // The total rotation angle is re-derived from the rotated piece plane, not accumulated
            // from angGraus.
            double novoAng = tmp.GetAnguloRotacao(novoPlano);
            Geometry.SetAngRotacaoTotal(novoAng, tmp);

            //aplica nos filhos parâmetro de rotação
            RotatePlanesAndBooleans(angGraus, vector, origem);
        }//fim Rotate
        /// <summary>
        /// Desenha o EIXO da peça
        /// </summary>
        /// <returns></returns>
        protected override Entity[] GetEixoEntities()
        {
            if (EixoPoly!=null)
            {
                CompositeCurve contour = (CompositeCurve)EixoPoly.Clone();
                contour.Color = model.ColorByClasse(Classe);
                contour.ColorMethod = colorMethodType.byEntity;
                contour.LineTypeName = TkViewPortBase.LineTypeEixoBarra;
                contour.LineTypeMethod = colorMethodType.byEntity;
                contour.EntityData = this;
                return new Entity[] { contour };
            }
            return new Entity[] { };
        }//fim GetEixoEntities
        /// <summary>
        /// Move todo contorno e os planos de corte
        /// </summary>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        /// <param name="dz"></param>
        public override void Move(double dx, double dy, double dz)
        {
            Contour.Move(dx, dy, dz);
            // listBooleans may be null, but listCutPlanes is iterated without a check.
            if (listBooleans != null)
            {
                foreach (TkObject ob in listBooleans)
                    ob.Move(dx, dy, dz);
            }
            foreach(TkPlanoCorte ob in listCutPlanes)
                ob.Move(dx, dy, dz);
        }//fim Move
        /// <summary>
        /// Retorna cópia do objeto
        /// </summary>
        /// <returns></returns>
        public override TkObject GetCopy()
        {
            // The points are copied one by one, so the copy does not share point objects with this
            // bar.
            List<TkContourPoint> pontos = new List<TkContourPoint>();
            foreach(TkContourPoint p in Contour.PointCollection.Points)
            {
                TkContourPoint copyp = p.GetCopy();
                pontos.Add(copyp);
            }//foreach

            TkBarraPoly barra = new TkBarraPoly(nome, pontos, TkBitola, Material.TKMaterial, classe);
            barra.Geometry.Position = Geometry.GetPositionCopy();
            barra.Geometry.SetStartEndOffset(Geometry.GetStartEndOffsetCopy());

            base.CopyDados(barra);
            return barra;
        }//fim GetCopy
        /// <summary>
        /// Checa os pontos final e ini
        /// </summary>
        private void CheckFirstLastPoint()
        {
            TkContourPoint p1 = Contour.PointCollection.Points[0];
            TkContourPoint p2 = Contour.PointCollection.Points[Contour.PointCollection.Points.Count - 1];
            p1.Tipo = TkContourPoint.eTipoChamfer.NONE;
            p2.Tipo = TkContourPoint.eTipoChamfer.NONE;
        }//fim CheckFirstPoint
        /// <summary>
        /// Tenta gerar um plano de 3 pontos
        /// </summary>
        /// <returns></returns>
        private Plane CalcPlaneFor3DPolyline(TkContour contour)
        {
            if (Contour.PointCollection.Points.Count >= 3)
            {
                try
                {
                    Point3D p1 = Contour.PointCollection.Points[0];
                    Point3D p2 = Contour.PointCollection.Points[1];
                    Point3D p3 = Contour.PointCollection.Points[2];
                    Plane planePoly = new Plane(p1, p2, p3);
                    if (planePoly != null && planePoly.IsValid()) return planePoly;
                }
                catch { }
            }//if = 3 pontos
            return null;
        }//fim CalcPlaneFor3DPolyline
        /// <summary>
        /// Cria uma malha gráfica com os parâmetros atuais.
        /// Mais complicado pois aqui o perfil faz 2 rotação.
        /// </summary>
        /// <returns></returns>
        protected override Mesh CreateMesh(bool consideraPlanoCorte)
        {
            if (TkBitola == null)
            {
                if (Preferencias.showWarningProfileNotFound)
                    cWarnings.Add(new WarningTkObject(new string[] {
                        cLanguage.GetString("ProfileNotFound"),
                        cLanguage.GetString("Bitola") + nomeBitola,
                        "  Barra ID:" + Identificador.ID.ToString()
                    },
                    this));
                return null;
            }//TkBitola == null

            if (this.model == null) return null;

            //garantindo
            CheckFirstLastPoint();

            // When the contour reports no plane, the first three points are tried. If there are
            // fewer than three points, or they define no valid plane, no mesh is built.
            Plane planePoly = Contour.ContourPlane;
            if (planePoly == null)
            {
                planePoly = CalcPlaneFor3DPolyline(Contour);
                if (planePoly==null) return null;
            }

            // This builds a plane from the polyline plane's X axis and normal, which is
            // perpendicular to the polyline plane. It is used to measure the profile centre's
            // distance for the offset.
            Plane planeRotPoly = new Plane(planePoly.Origin, planePoly.AxisX, planePoly.AxisZ);

            //define os pontos
            Vector3D vetDir = null;
            Point3D p1 = Contour.PointCollection.Points[0];
            Point3D p2 = Contour.PointCollection.Points[1];

            CompositeCurve contEixo = Contour.GetContourEixo(false, true);
            if (contEixo == null) 
            {
                cWarnings.Add(new cWarning(new string[]{
                    cLanguage.GetString("PolyMeshErro"),
                    cLanguage.GetString("PolyNoMesh"),
                    cLanguage.GetString("PolyID") + Identificador.ID.ToString() }));
                return null;
            }//contEixo == null
            // If the path starts with an arc, the start direction is the arc's tangent rather than
            // the chord from p1 to p2.
            if (contEixo.CurveList.Count > 0 && contEixo.CurveList[0] is Arc)
            {
                Point3D pAux = Contour.PointCollection.Points[0];
                Arc arc = contEixo.CurveList[0] as Arc;
                vetDir = arc.StartTangent;
            }
            else
            {
                vetDir = new Vector3D(p1, p2);
                double angAtual = Math.Abs(vetDir.AngleFromXY);
                // The check catches a p1→p2 direction whose XY angle is near a right angle or its
                // three-quarter-turn counterpart, within 0.01 rad. Both of the first two points
                // are then snapped to p1's X and Y rounded to 4 decimals, so the first segment
                // becomes exactly vertical before the plane rotations below.
                if ((Math.Abs(angAtual - Math.PI / 2) < 0.01) || (Math.Abs(angAtual - 4.71238898038469) < 0.01))
                {
                    double hackX = Math.Round(p1.X, 4);
                    double hackY = Math.Round(p1.Y, 4);
                    Contour.PointCollection.Points[0].X = hackX;
                    Contour.PointCollection.Points[0].Y = hackY;
                    Contour.PointCollection.Points[1].X = hackX;
                    Contour.PointCollection.Points[1].Y = hackY;
                    p1 = Contour.PointCollection.Points[0];
                    p2 = Contour.PointCollection.Points[1];
                    vetDir = new Vector3D(p1, p2);
                }
            }

            //retira ponto inicial e parte pro eixo como X positivo
            TkContour contCopy = Contour.GetCopy();
            double angulo2D = vetDir.AngleFromXY;
            double angle = vetDir.AngleInXY;

            // The copy, the rotated plane and the polyline plane all get the same three steps in
            // the same order: move p1 to the origin, rotate by -angle about Z, then by angulo2D
            // about Y. The sweep is done in this local frame, and the mesh is mapped back by the
            // inverse steps in reverse order.
            contCopy.Move(new Vector3D(p1, Point3D.Origin));
            contCopy.RotateRad(-angle, Vector3D.AxisZ, Point3D.Origin);
            contCopy.RotateRad(angulo2D, Vector3D.AxisY, Point3D.Origin);

            planeRotPoly.Translate(new Vector3D(p1, Point3D.Origin));
            planeRotPoly.Rotate(-angle, Vector3D.AxisZ, Point3D.Origin);
            planeRotPoly.Rotate(angulo2D, Vector3D.AxisY, Point3D.Origin);

            planePoly.Translate(new Vector3D(p1, Point3D.Origin));
            planePoly.Rotate(-angle, Vector3D.AxisZ, Point3D.Origin);
            planePoly.Rotate(angulo2D, Vector3D.AxisY, Point3D.Origin);

            // Translada pra alinhar certinho em X e Z
            Region profTrans = TkBitola.GetSecaoTransversal();

            // Only the part of the rotation that is not the user's inclination is applied here.
            // AngRotacao is applied on its own after the Dy/Dz offset, so that the offset is
            // rotated together with the profile.
            double angForm = Geometry.CalculaAnguloRotacaoRad() - Geometry.AngRotacao * Math.PI / 180;
            profTrans.Rotate(angForm, Vector3D.AxisX, new Point3D(0.0, 0.0, 0.0));

            double deslocInVert2 = 0;
            double deslocInHoriz2 = 0;
            Geometry.CalculaDeslocamentosDyDz(out deslocInVert2, out deslocInHoriz2);
            profTrans.Translate(0, deslocInVert2, deslocInHoriz2);

            Point3D centerPoint = Point3D.Origin;
            centerPoint.TransformBy(new Translation(0, deslocInVert2, deslocInHoriz2));

            //roda devido inclinação opcional da geometry
            profTrans.Rotate(Geometry.AngRotacao * Math.PI / 180, Vector3D.AxisX, new Point3D(0.0, 0.0, 0.0));
            centerPoint.TransformBy(new Rotation(Geometry.AngRotacao * Math.PI / 180, Vector3D.AxisX, new Point3D(0.0, 0.0, 0.0)));

            //acerta centro em Z
            double deslocZCenter = centerPoint.DistanceTo(planeRotPoly);
            CompositeCurve contAjust = null;
            if (Math.Abs(deslocZCenter) > 0.01)
            {
                try
                {
                    contAjust = (CompositeCurve)contCopy.GetContourEixo(false, true);
                    // If the offset throws, only a warning is added and contAjust stays null. The
                    // later Translate or SweepAsMesh call then fails on a null path.
                    CompositeCurve c2 = (CompositeCurve)contAjust.Offset(-deslocZCenter, true);
                    contAjust = c2;
                }
                catch
                {
                    cWarnings.Add(new cWarning(new string[]{
                    cLanguage.GetString("PolyMeshErro"),
                    cLanguage.GetString("PolyNoMesh"),
                    cLanguage.GetString("PolyID") + Identificador.ID.ToString() }));
                }//catch
            }
            else
            {
                contAjust = (CompositeCurve)contCopy.GetContourEixo(false, true);
            }

            //acerta centro em X
            double deslocXCenter = centerPoint.DistanceTo(planePoly);
            if (Math.Abs(deslocXCenter) > 0.01)
            {
                Vector3D vec = planePoly.AxisZ;
                vec.Normalize();
                contAjust.Translate((vec * deslocXCenter));
            }

            Mesh mesh = null;
            try
            {
                mesh = profTrans.SweepAsMesh(contAjust, .1);
            }
            catch
            {
                cWarnings.Add(new cWarning(new string[]{
                    cLanguage.GetString("PolyMeshErro"),
                    cLanguage.GetString("PolyNoMesh"),
                    cLanguage.GetString("PolyID") + Identificador.ID.ToString() }));
                return null;
            }

            //reposiciona pro plano escolhido e move pro início do eixo
            mesh.Rotate(-angulo2D, Vector3D.AxisY, Point3D.Origin);
            mesh.Rotate(angle, Vector3D.AxisZ, Point3D.Origin);
            mesh.Translate(new Vector3D(Point3D.Origin, p1));

            mesh.Color = model.ColorByClasse(classe);
            mesh.ColorMethod = colorMethodType.byEntity;
            mesh.EntityData = this;

            // Axes are recomputed after meshing, because the vertical snap above may have moved
            // the first two contour points.
            AtualizaEixos();

            // Checa plano de corte
            if (consideraPlanoCorte)
                mesh = CutFitPlanes.AplicaPlanosCorte(mesh, null, null);

            return mesh;

        }//fim CreateMesh
        /// <summary>
        /// Identificador para gravação
        /// </summary>
        /// <returns></returns>
        public override int GetLoadSaveID()
        {
            // This is the type tag written first in the file and checked on read. It must stay
            // unique and unchanged for existing files to load.
            return 6;
        }//fim GetLoadSaveID
        /// <summary>
        /// Grava no arquivo o objeto
        /// </summary>
        /// <param name="writer"></param>
        /// <returns></returns>
        public override bool SaveToFile(System.IO.BinaryWriter writer)
        {
            try
            {
                writer.Write(GetLoadSaveID());

                // This is a reserved byte written before the contour. ReadFromFile reads it back
                // and does not use it, so both methods must keep the same layout.
                writer.Write((byte)0);
                //Grava contorno
                if (!LoadSaveTkObjects.SaveTkContour(writer, Contour)) return false;
                return base.SaveToFile(writer);
            }
            catch { return false; }
        }//fim SaveToFile
        /// <summary>
        /// Lê de arquivo o objeto
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public override bool ReadFromFile(System.IO.BinaryReader reader)
        {
            try
            {
                //testa primeiro
                if (reader.ReadInt32() != GetLoadSaveID()) return false;

                int blocoAdd = reader.ReadByte();
                if (!LoadSaveTkObjects.ReadTkContour(reader, out Contour)) return false;
                return base.ReadFromFile(reader);
            }
            catch { return false; }
        }//fim ReadFromFile
    }//fim class TkBarraPoly
}//fim namespace
