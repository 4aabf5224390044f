/*
 * Models a straight bar (beam or column). Its solid is built by extruding the profile
 * cross-section along local X, rotating it in fixed steps and placing it between the model points,
 * with optional cut planes at the ends. It can also take over the default beam or column settings
 * and saves its position and six end offsets under key 5. Static defaults for beam, column and
 * twin members are shared by all instances and by TkBarraTwin.
 */
using System;
using System.Collections.Generic; // List
using System.Text;
using System.IO;
using devDept.Geometry;
using devDept.Eyeshot.Entities;
using devDept.Graphics;
using WeldeTia;
using DorviNia;
using TkLanguages;

namespace TkClasses
{
    public class TkBarraViga : TkBarra
    {
        #region SOBRESCRITA

        public TkBarraViga(string nome, Point3D startPoint, Point3D endPoint, TkBitola bitola, TkMaterial material, string classe)
            : base(nome, startPoint, endPoint, bitola, material, classe)
        {            
        }

        public TkBarraViga(string nome, Point3D startPoint, Point3D endPoint, string bitola, string material, string classe)
            : base(nome, startPoint, endPoint, bitola, material, classe)
        {
        }

        public TkBarraViga()
        {            
        }

        /// <summary>
        /// A column here must be vertical, run upward (start below end) and have exactly zero X
        /// offset at both ends.
        /// </summary>
        public virtual bool IsColuna()
        {
            return Geometry.IsVertical() && Geometry.StartPoint.Z < Geometry.EndPoint.Z && Geometry.Dx1 == 0 && Geometry.Dx2 == 0;
        }

        public override TkObject GetCopy()
        {
            // Position and offsets are passed as copies, so the new bar does not share them with
            // this one; CopyDados handles the remaining data.
            TkBarraViga c = new TkBarraViga(nome, Geometry.StartPoint, Geometry.EndPoint, TkBitola, Material.TKMaterial, classe);
            c.Geometry.Position = Geometry.GetPositionCopy();
            c.Geometry.SetStartEndOffset(Geometry.GetStartEndOffsetCopy());
            base.CopyDados(c);
            return c;
        }

        #region MÉTODOS PROTECTED

        /// <summary>
        /// Splits AngRotacao into the base angle of the chosen face and the remainder, both in
        /// radians. Example: with Front and AngRotacao 120, the first angle is 90° (π/2) and the
        /// second 30° (π/6). An unmatched rotation leaves the first angle at 0.
        /// </summary>
        protected void CalculaAngulosRotacaoRad(out double firstAngle, out double secondAngle)
        {
            firstAngle = 0;
            switch (Geometry.Rotacao)
            {
                case TkPosition.eTkRotation.Top:
                    firstAngle = 0;
                    break;
                case TkPosition.eTkRotation.Front:
                    firstAngle = 90;
                    break;
                case TkPosition.eTkRotation.Below:
                    firstAngle = 180;
                    break;
                case TkPosition.eTkRotation.Back:
                    firstAngle = 270;
                    break;
                default:
                    break;
            }
            secondAngle = Geometry.AngRotacao - firstAngle;
            firstAngle = firstAngle * Math.PI / 180;
            secondAngle = secondAngle * Math.PI / 180;
        }
        /// <summary>
        /// Applies the same rotations and translation to the mesh and to a local frame, so the
        /// returned plane follows the part. The Z rotation comes first and the Y rotation uses the
        /// already-turned frame's Y axis; swapping them would give a different orientation.
        /// </summary>
        protected Plane RotacionaMovePeca(Mesh perfil, Point3D p0, Point3D p1)
        {
            Plane coordSistLocal = Plane.XY;
            // calculo do z
            Geometry.CalculaRotacoes(p0, p1, out double a1, out double a2);
            perfil.Rotate(a1, Vector3D.AxisZ, coordSistLocal.Origin);
            coordSistLocal.Rotate(a1, Vector3D.AxisZ, coordSistLocal.Origin);
            // calculo do angulo em Y
            perfil.Rotate(a2, coordSistLocal.AxisY, coordSistLocal.Origin);
            coordSistLocal.Rotate(a2, coordSistLocal.AxisY, coordSistLocal.Origin);
            // Movimenta
            perfil.Translate(p0.X, p0.Y, p0.Z);
            coordSistLocal.Translate(p0.X, p0.Y, p0.Z);
            return coordSistLocal;
        }
        public override void AtualizaEixos()
        {
            Geometry.AtualizaEixos();
        }
        /// <summary>
        /// A missing or invalid profile stops mesh creation, with a warning only if the preference
        /// allows it. A missing model returns false with no warning.
        /// </summary>
        private bool IsOkToCreateMesh()
        {
            if (TkBitola == null || !TkBitola.IsValida())
            {
                if (Preferencias.showWarningProfileNotFound) cWarnings.Add(new WarningTkObject(new string[] { cLanguage.GetString("ProfileNotFound"), cLanguage.GetString("Bitola") + nomeBitola + " " + cLanguage.GetString("ModelErrorVigaID") + Identificador.ID.ToString() }, this));
                return false;
            }
            if (model == null) return false;
            return true;
        }
        /// <summary>
        /// Builds the solid at the origin along +X, orients it in four steps, then places it
        /// between the (possibly cut-fitted) model points. Returns null when preconditions fail or
        /// the bar is shorter than 0.1.
        /// </summary>
        protected override Mesh CreateMesh(bool consideraPlanoCorte)
        {
            if (!IsOkToCreateMesh()) return null;

            TkPlanoCorte planeStart = null, planeEnd = null;
            Point3D pGeomInit = Geometry.StartPoint, pGeomEnd = Geometry.EndPoint;
            // With cut planes, the end points used for placement are replaced by fitted ones, and
            // the planes are kept so they can be applied to the finished mesh.
            if (consideraPlanoCorte) CutFitPlanes.FitMeshEixo(out pGeomInit, out pGeomEnd, out planeStart, out planeEnd);
            // A peça vai ser criada a partir de 2 pontos, originando eixo em X (linha base) e coordenada sistema local no ponto inicial com z=0
            #region CRIA PEÇA NO PONTO INICIAL (0,0,0) E COM EIXO X AO LONGO DA PEÇA
            Region crossSection = TkBitola.GetSecaoTransversal();
            Point3D pInit, pEnd;
            // The local extremes are derived from the length between the model points; their
            // distance gives the extrusion length.
            Geometry.CalculaPontosExtremos(out pInit, out pEnd, pGeomInit.DistanceTo(pGeomEnd));
            double d = pInit.DistanceTo(pEnd);
            if (d < 0.1)
            {
                if (Preferencias.showWarningBeamTooShort) cWarnings.Add(new WarningBarraCurta(this, new string[] {cLanguage.GetString("BarraMtoPequena"), cLanguage.GetString("ModelErrorVigaID") + Identificador.ID.ToString() }));
                return null;
            }
            // Linha Base da Extrusão
            Vector3D linhaBase = new Vector3D(new Point3D(0, 0, 0), new Point3D(pInit.DistanceTo(pEnd), 0, 0));
            // The profile is extruded from the origin along +X by the full length; 0.1 is the
            // tolerance argument of the extrusion.
            Mesh perfil = crossSection.ExtrudeAsMesh(linhaBase, 0.1, Mesh.natureType.Smooth);
            #endregion

            #region PASSO 1 - ROTAÇÃO COM EIXO X
            double testeAng = Geometry.CalculaAnguloRotacaoBasicaRad(); // rotação Geometry.StartEndOffset.Rotacao em X            
            perfil.Rotate(testeAng, Vector3D.AxisX, new Point3D(0, 0, 0));
            #endregion
            #region PASSO 2 - ROTAÇÃO Z, Y ROTAÇÃO AO LONGO DO EIXO Z E Y
            // pInit and pEnd are local extremes about the X axis, so this applies only the
            // offsets; step 4 places the part in the model.
            Plane coordSistLocal = RotacionaMovePeca(perfil, pInit, pEnd);
            if (coordSistLocal == null) return null;
            #endregion
            #region PASSO 3 - ROTAÇÃO Geometry.StartEndOffset.Rotacao COM EIXO X
            // Rotates about the global X axis through the origin, so it relies on step 2 having
            // kept the part on the X axis.
            perfil.Rotate(Geometry.AngRotacao * Math.PI / 180, Vector3D.AxisX, new Point3D(0, 0, 0));
            #endregion
            #region PASSO 4 - ROTAÇÃO Z, Y ROTAÇÃO AO LONGO DO EIXO Z E Y NO PONTO FINAL
            // Places the part in the model using the fitted or original geometry points.
            coordSistLocal = RotacionaMovePeca(perfil, pGeomInit, pGeomEnd);
            if (coordSistLocal == null) return null;
            #endregion

            //MONTAGEM EIXOS O local
            Geometry.AtualizaEixos(); // Atualiza os pontos dos planos
            

            #region DADOS INTRINSECOS nos entities
            // Colour comes from the bar's class; EntityData points back to this object so the mesh
            // can be traced to its bar.
            perfil.Color = model.ColorByClasse(classe);
            perfil.ColorMethod = colorMethodType.byLayer;
            perfil.EntityData = this;
            #endregion
            // Cuts run last, on the mesh already in its final place, because the planes are in
            // model coordinates.
            if (consideraPlanoCorte) perfil = CutFitPlanes.AplicaPlanosCorte(perfil, planeStart, planeEnd);
            return perfil;
        }
        #endregion
        #region MÉTODOS PUBLIC

        /// <summary>
        /// Resets numbering, name, position and end offsets from the shared beam defaults.
        /// </summary>
        public void ModifyByTkViga()
        {
            PartNumber.Prefix = default_viga.PartNumber.Prefix;
            PartNumber.StartNumber = default_viga.PartNumber.StartNumber;
            AssemblyNumber.Prefix = default_viga.AssemblyNumber.Prefix;
            AssemblyNumber.StartNumber = default_viga.AssemblyNumber.StartNumber;
            nome = default_viga.Nome;            
            Geometry.Position = default_viga.Position;
            Geometry.SetStartEndOffset(default_viga.StartEndOffset);            
            Finishing = default_viga.finishing;            
        }

        /// <summary>
        /// Like ModifyByTkViga but with the column defaults. It sets the Z of both end points to
        /// the default bottom and top, and it leaves the end offsets unchanged.
        /// </summary>
        public void ModifyByTkColuna()
        {
            PartNumber.Prefix = default_coluna.PartNumber.Prefix;
            PartNumber.StartNumber = default_coluna.PartNumber.StartNumber;
            AssemblyNumber.Prefix = default_coluna.AssemblyNumber.Prefix;
            AssemblyNumber.StartNumber = default_coluna.AssemblyNumber.StartNumber;
            nome = default_coluna.Nome;
            Geometry.Position = default_coluna.Position;
            // Changes the Z of the point objects the geometry returns, keeping X and Y where they
            // are.
            Geometry.StartPoint.Z = default_coluna.Bottom;
            Geometry.EndPoint.Z = default_coluna.Top;            
            Finishing = default_coluna.finishing;                       
        }
        #endregion
        #endregion
        #region LoadSave
        public override int GetLoadSaveID()
        {
            return 5;
        }
        /// <summary>
        /// Layout: int 5, a zero byte, position, then Dx1, Dy1, Dz1, Dx2, Dy2, Dz2, then the base
        /// data. Any exception returns false.
        /// </summary>
        public override bool SaveToFile(BinaryWriter writer)
        {
            try
            {
                writer.Write(5);
                writer.Write((byte)0);    // Executabilidade!
                if (!LoadSaveTkObjects.SavePosition(writer, Geometry.GetPositionCopy())) return false;
                double[] offsets = new double[] { Geometry.Dx1, Geometry.Dy1, Geometry.Dz1, Geometry.Dx2, Geometry.Dy2, Geometry.Dz2 };
                foreach (double d in offsets) writer.Write(d);
                return base.SaveToFile(writer);
            }
            catch 
            {
                return false;
            }
        }
        public override bool ReadFromFile(BinaryReader reader)
        {
            try
            {
                int key = reader.ReadInt32();
                if (key != 5) return false;

                // Read only to keep the stream aligned with the zero byte that was written.
                int tam = reader.ReadByte();

                if (!LoadSaveTkObjects.ReadPosition(reader, out TkPosition position)) return false;
                Geometry.Position = position;
                double dx1 = reader.ReadDouble();
                double dy1 = reader.ReadDouble();
                double dz1 = reader.ReadDouble();
                double dx2 = reader.ReadDouble();
                double dy2 = reader.ReadDouble();
                double dz2 = reader.ReadDouble();
                // The argument order matches the order in which SaveToFile wrote the offsets.
                Geometry.SetOffsets(dx1, dy1, dz1, dx2, dy2, dz2);
                return base.ReadFromFile(reader);
            }
            catch
            {
                return false;
            }
        }
        #endregion
        #region PARAMETROS DEFAULT

        /// <summary>
        /// Built once when the type is initialised and shared; ModifyByTkViga, ModifyByTkColuna and
        /// TkBarraTwin read these objects.
        /// </summary>
        public readonly static TkBarraVigaDefault default_viga = TkBarraVigaDefault.GetVigaDefault();
        public readonly static TkBarraVigaDefault default_coluna = TkBarraVigaDefault.GetColunaDefault();
        public readonly static TkBarraVigaDefault default_twin = TkBarraVigaDefault.GetTwinDefault();

        #endregion

    }
}
