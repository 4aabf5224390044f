using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WeldeTia;
using DorviNia;
using devDept.Geometry;
using devDept.Eyeshot.Entities;

namespace TkClasses
{
    #region BarraModify

    /// <summary>
    /// Classe interna de classes da barra com a finalidade de separar os itens de Modify do da Barra
    /// </summary>
    internal class BarraModify
    {
        private TkBarra barra;
        private BarraGeometry Geometry;

        internal BarraModify(TkBarra barra)
        {
            this.barra = barra;
            this.Geometry = barra.Geometry;
        }

        internal void CalculaPositionParaNovoEixo(devDept.Eyeshot.Entities.Line novoEixo)
        {
            // Centering must come before the axes are recalculated and before the reference planes
            // are taken. Every distance below is measured from the centred bar.
            barra.Centraliza();           //Prepara a barra para ser ajustada
            Geometry.AtualizaEixos();               //recalcula os eixos 

            //cálculo das distancias para frente e para trás do novo eixo (serve para o TkGirderViga e o TkParafuso)
            Plane chapaRef = Geometry.PlanoDaPeca();
            // Distances are rounded to 0.01, so a new axis lying within 0.005 of a plane counts as
            // exactly on it. That zero then skips the depth and plane corrections below.
            double col1Back = Math.Round(novoEixo.StartPoint.DistanceTo(chapaRef), 2);
            double col2Back = Math.Round(novoEixo.EndPoint.DistanceTo(chapaRef), 2);

            //cálculo dos deslocamentos para cima e para baixo
            Plane chapaNormalRef = this.barra.PlanoNormalDaPeca();
            double col1Up = Math.Round(novoEixo.StartPoint.DistanceTo(chapaNormalRef), 2);
            double col2Up = Math.Round(novoEixo.EndPoint.DistanceTo(chapaNormalRef), 2);

            double col1Depth = 0.0;   //distancia em profundidade para os parâmetros parametrizados da viga/barra
            double col2Depth = 0.0;
            double col1Plane = 0.0;   //distancia em profundidade para os parâmetros parametrizados da viga/barra
            double col2Plane = 0.0;

            // This remaps the two measured distances into depth and plane offsets for the bar's
            // rotation. For example, with Back, a start point 30 above the normal plane gives a
            // depth of -30, and its distance from the part plane becomes the plane offset.
            switch (Geometry.Rotacao)
            {
                case TkPosition.eTkRotation.Top:
                    col1Depth = col1Back;
                    col2Depth = col2Back;
                    col1Plane = col1Up;
                    col2Plane = col2Up;
                    break;
                case TkPosition.eTkRotation.Back:
                    col1Depth = -col1Up;
                    col2Depth = -col2Up;
                    col1Plane = col1Back;
                    col2Plane = col2Back;
                    break;
                case TkPosition.eTkRotation.Below:
                    col1Depth = -col1Back;
                    col2Depth = -col2Back;
                    col1Plane = -col1Up;
                    col2Plane = -col2Up;
                    break;
                case TkPosition.eTkRotation.Front:
                    col1Depth = col1Up;
                    col2Depth = col2Up;
                    col1Plane = -col1Back;
                    col2Plane = -col2Back;
                    break;
            }

            // The cross-section plane starts at the start face. Its origin is then moved to
            // RealEndPoint, so Dx2 is measured from the end face. Both values are negated.
            Plane origemRefFaceDaviga = this.barra.PlanoSecaoTransversal();  //referência de distância para a face de solda da viga

            //referências das distancias para que a força seja disponibilizada na SolverForces
            Geometry.Dx1 = -Math.Round(novoEixo.StartPoint.DistanceTo(origemRefFaceDaviga), 2);
            origemRefFaceDaviga.Origin = Geometry.RealEndPoint;
            Geometry.Dx2 = -Math.Round(novoEixo.EndPoint.DistanceTo(origemRefFaceDaviga), 2);

            //Coloca na posição correta o novo eixo
            double refAltura, refLargura;
            Geometry.CalculaAltLargPerfil(out refAltura, out refLargura);

            //corrigindio distancias para frente e para trás
            if (Math.Abs(col1Depth) > 0.0)
            {
                double dz = col1Depth - col2Depth;
                // The threshold is half the profile height. With a height of 200 and col1Depth
                // 130, the bar lies Behind with a DeslocDepth of 30. A col1Depth of 50 lies in the
                // Middle band, giving DeslocDepth -50.
                if (col1Depth >= refAltura / 2.0)  //a posição da barra é localizada atrás do eixo desenhado
                {
                    Geometry.Depth = TkPosition.eTkVigaDepth.Behind;
                    Geometry.DeslocDepth = col1Depth - refAltura / 2.0;                                      //seta o deslocamento do A
                    Geometry.Dz2 = dz;                                                                                 //seta o deslocamento do B
                }
                else if (col1Depth <= -refAltura / 2.0)
                {
                    Geometry.Depth = TkPosition.eTkVigaDepth.Front;                         //a posição da barra é localizada na frente do eixo desenhado
                    Geometry.DeslocDepth = Math.Abs(col1Depth) - refAltura / 2.0;
                    // In the Front case the end offset takes the opposite sign of dz, so that Dz2
                    // stays relative to the Front reference.
                    Geometry.Dz2 = -dz;                                                                //seta o deslocamento do B
                }
                else  //a posição da barra é no meio do eixo desenhado
                {
                    Geometry.Depth = TkPosition.eTkVigaDepth.Middle;
                    Geometry.DeslocDepth = -col1Depth;
                    Geometry.Dz2 = dz;                                                                 //seta o deslocamento do B
                }
            }

            //corrigindio distancias para cima e para baixo
            if (Math.Abs(col1Plane) > 0.0)
            {
                double dz = col1Plane - col2Plane;
                // Left and Right are both decided by the start distance col1Plane, as for the
                // depth above.
                if (col1Plane >= (refLargura / 2.0))  //a posição da barra é localizada no lado esquerdo 
                {
                    Geometry.Plano = TkPosition.eTkVigaPlane.Left;
                    Geometry.DeslocPlane = col1Plane - refLargura / 2.0;                             //seta o deslocamento do A
                    Geometry.Dy2 = -dz;
                }
                else if (col1Plane <= -(refLargura / 2.0))     //a posição da barra é localizada no lado direito
                {
                    Geometry.Plano = TkPosition.eTkVigaPlane.Right;
                    Geometry.DeslocPlane = Math.Abs(col1Plane) - refLargura / 2.0;
                    Geometry.Dy2 = dz;
                }
                else   //a posição da barra é localizada no meio
                {
                    Geometry.Plano = TkPosition.eTkVigaPlane.Middle;
                    Geometry.DeslocPlane = col1Plane;
                    Geometry.Dy2 = -dz;
                }
            }
            // The new axis is stored even though the position is expressed through the offsets
            // above, because a twin part needs these endpoints to position its partner.
            Geometry.StartPoint = novoEixo.StartPoint;  //por enquando deixa o eixo modificado, pois se as peças foram duplicadas (twin parts) étem que ter posição para que se posicione a outra
            Geometry.EndPoint = novoEixo.EndPoint;
       }

        /// <summary>
        /// Reversing swaps the end offsets and negates Dx and Dy, while Dz keeps its sign. The
        /// rotation angle is negated so the section keeps the same orientation in space.
        /// </summary>
        internal void InverteStartEnd()
        {
            Point3D refStartPoint = Geometry.StartPoint;
            Geometry.StartPoint = this.Geometry.EndPoint;
            Geometry.EndPoint = refStartPoint.Clone() as Point3D;
            double refDx1 = Geometry.Dx1;
            double refDy1 = Geometry.Dy1;
            double refDz1 = Geometry.Dz1;
            Geometry.Dx1 = -Geometry.Dx2;
            Geometry.Dy1 = -Geometry.Dy2;
            Geometry.Dz1 = Geometry.Dz2;
            Geometry.Dx2 = -refDx1;
            Geometry.Dy2 = -refDy1;
            Geometry.Dz2 = refDz1;
            Geometry.AngRotacao = -Geometry.AngRotacao;
        }

        /// <summary>
        /// Move a peça de acordo com os parâmetros do método
        /// </summary>
        /// <param name="angGraus">Ângulo de rotação em graus</param>
        /// <param name="vector">Vetor de rotação</param>
        /// <param name="origem"></param>
        internal void Rotate(double angGraus, Vector3D vector, Point3D origem)
        {
            // The axis is captured before Centraliza changes StartPoint and EndPoint. It is then
            // rotated alongside the plane and passed to CalculaPositionParaNovoEixo to rebuild the
            // offsets.
            Line novoEixo = new Line(Geometry.StartPoint, Geometry.EndPoint);

            barra.Centraliza();

            Plane planoBarra = barra.PlanoDaPeca();
            planoBarra.Origin = Geometry.StartPoint;
            double ang = angGraus * Math.PI / 180.0;
            planoBarra.Rotate(ang, vector, origem);
            novoEixo.Rotate(ang, vector, origem);

            // The length is taken from the centred points, and the end point is rebuilt along the
            // rotated X axis. This keeps the bar length exactly as it was.
            double barraLength = Geometry.StartPoint.DistanceTo(Geometry.EndPoint);
            Geometry.StartPoint = planoBarra.Origin;
            Geometry.EndPoint = TsGeometry.MovePoint(Geometry.StartPoint, planoBarra.AxisX, barraLength);

            PlanoTrabalho pTrab = new PlanoTrabalho();
            double angTotRotacao = pTrab.GetAnguloRotacao(planoBarra);
            this.Geometry.SetAngRotacaoTotal(angTotRotacao, pTrab);
            // The bar's planes and boolean cuts receive the angle in degrees, unlike the plane and
            // axis above, which use radians.
            this.barra.RotatePlanesAndBooleans(angGraus, vector, origem);

            this.CalculaPositionParaNovoEixo(novoEixo);
        }

        /// <summary>
        /// Espelha a barra
        /// </summary>
        /// <param name="planoMirror"></param>
        internal void Mirror(Plane planoMirror)
        {
            TkBarraPoly barraPoli = null;
            TkContour contour = null;
            //todos estes recursos por causa da barra polinomial que possui um Contour!!!
            if (barra is TkBarraPoly)
            {
                barraPoli = (TkBarraPoly)barra;
                // The contour is copied before any change, mirrored independently, and put back at
                // the end. This stops the geometry steps in between from overwriting it.
                contour = barraPoli.Contour.GetCopy();
            }
            Line novoEixo = new Line(Geometry.StartPoint, Geometry.EndPoint);

            //teste gerado para verificar se a peça espelhada foi feita com sucesso
            TkBarra barraTeste = null;
            // A copy taken before mirroring is needed for the symmetry check at the end. It is
            // only made when that check is enabled.
            if (Preferencias.checkMirror) barraTeste = (TkBarra)this.barra.GetCopy();

            barra.Centraliza();

            Plane barraPlane = barra.PlanoDaPeca();
            barraPlane.Origin = Geometry.StartPoint;
            barraPlane = TsGeometry.PlaneMirror(barraPlane, planoMirror);
            novoEixo.StartPoint = planoMirror.Reflect(novoEixo.StartPoint);
            novoEixo.EndPoint = planoMirror.Reflect(novoEixo.EndPoint);

            if (contour != null) contour.Mirror(planoMirror);

            //inverte o sentido do StartPoint e EndPo, pois o espelho muda de sentido, criando alguns problemas de corte de perfiz, por exemplo
            //  essa mudança de sentido não está em https://docs.microsoft.com/en-us/dotnet/api/system.drawing.drawing2d.matrix.reflect?view=dotnet-plat-ext-5.0
            if (!barra.TkBitola.IsSimetrica)
            {
                barraPlane.Rotate(Math.PI, barraPlane.AxisY, barraPlane.Origin);
                barraPlane.Origin = planoMirror.Reflect(Geometry.EndPoint);
                Point3D p = Geometry.StartPoint;
                Geometry.StartPoint = this.Geometry.EndPoint.Clone() as Point3D;
                Geometry.EndPoint = p.Clone() as Point3D;
                p = novoEixo.StartPoint;
                novoEixo.StartPoint = novoEixo.EndPoint.Clone() as Point3D;
                novoEixo.EndPoint = p.Clone() as Point3D;
            }

            double barraLength = Geometry.StartPoint.DistanceTo(Geometry.EndPoint);
            Geometry.StartPoint = barraPlane.Origin;
            Geometry.EndPoint = TsGeometry.MovePoint(Geometry.StartPoint, barraPlane.AxisX, barraLength);
            if (barraPoli != null) barraPoli.MirrorContour(planoMirror);

            PlanoTrabalho pTrab = new PlanoTrabalho();
            double angTotRotacao = pTrab.GetAnguloRotacao(barraPlane);
            this.Geometry.SetAngRotacaoTotal(angTotRotacao, pTrab);
            this.barra.MirrorPlanesAndBoolean(planoMirror);

            this.CalculaPositionParaNovoEixo(novoEixo);

            if (barraPoli != null) barraPoli.Contour = contour;

            //teste gerado para verificar se a peça espelhada foi feita com sucesso
            if (Preferencias.checkMirror)
            {
                // Both copies are compared against the mirror plane with a tolerance of 0.1. A
                // mismatch only records a warning and does not undo the mirror.
                if (!TkObjectUtil.SaoSimetricos(barraTeste, this.barra, planoMirror, 0.100))
                {
                    DorviNia.cWarnings.Add(new cWarning("Verificar peça espelhada", "Pode ter havido problema na geração do Miror", "Peça ID:" + this.barra.Identificador.ID.ToString()));
                }
            }
        }
    }

    #endregion

    #region CollectionBarraTwin

    /// <summary>
    /// The twin pair is held only by the IDs of its two beams, so every access looks the parts up
    /// in the model again.
    /// </summary>
    internal class CollectionBarraTwin
    {
        private TkBarraTwin twin;
        private int[] idBarras = new int[2];

        #region Encapsulate
        internal CollectionBarraTwin(TkBarraTwin twin)
        {
            this.twin = twin;
        }

        internal int[] IDBarras
        {
            get { return idBarras; }
        }
        #endregion

        #region Properties
        internal bool ContemBarra(TkObject tk)
        {
            return idBarras.Contains(tk.Identificador.ID);
        }

        internal void SetNewParts(TkObject part1, TkObject part2)
        {
            idBarras[0] = part1.Identificador.ID;
            idBarras[1] = part2.Identificador.ID;
        }

        internal void SetNewParts(int id1, int id2)
        {
            idBarras[0] = id1;
            idBarras[1] = id2;
        }

        /// <summary>
        /// retorna a viga na posição index(0..1)
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        internal TkBarraViga GetViga(int index)
        {
            TkModel model = twin.Model;
            // An out-of-range index or a missing model returns null without changing anything.
            if (index > -1 && index < 2 && model != null)
            {
                TkObject tk = model.TkObjects.FindID(idBarras[index]);
                if (tk == null)
                {
                    // A missing beam marks the whole twin for deletion, so even a read such as the
                    // Prefixo getter can set MustBeDeleted.
                    twin.Status.MustBeDeleted = true;   //caso alguma das barras tenha sido excluída pelo usuáro, toda a Twin tem que ser excluída
                    return null;
                }

                // An ID that points to a part that is not a TkBarraViga returns null but does not
                // mark the twin.
                if (tk is TkBarraViga) return (TkBarraViga)tk;
                return null;
            }
            else return null;
        }

        internal void SetNewBitola(string bitola)
        {
            for (int i = 0; i < 2; i++)
            {
                TkBarraViga viga = GetViga(i);
                if (viga != null) viga.Bitola = bitola;
            }
        }

        internal void SetNewNome(string NovoNome)
        {
            for (int i = 0; i < 2; i++)
            {
                TkBarraViga viga = GetViga(i);
                if (viga != null) viga.Nome = NovoNome;
            }
        }

        internal void SetNewMaterial(string NovoMaterial)
        {
            for (int i = 0; i < 2; i++)
            {
                TkBarraViga viga = GetViga(i);
                if (viga != null) viga.Material.MaterialName = NovoMaterial;
            }
        }

        internal string Prefixo
        {
            // Getters read from beam 0 only, and fall back to an empty string or a new series when
            // that beam is missing.
            get
            {
                TkBarraViga viga = GetViga(0);
                if (viga != null) return viga.Prefixo;
                return "";
            }
            set
            {
                for (int i = 0; i < 2; i++)
                {
                    TkBarraViga viga = GetViga(i);
                    if (viga != null) viga.Prefixo = value;
                }
            }

        }

        internal string Finishing
        {
            get
            {
                TkBarraViga viga = GetViga(0);
                if (viga != null) return viga.Finishing;
                return "";
            }
            set
            {
                for (int i = 0; i < 2; i++)
                {
                    TkBarraViga viga = GetViga(i);
                    if (viga != null) viga.Finishing = value;
                }
            }

        }

        internal TkNumberingSeries PartNumber
        {
            get
            {
                TkBarraViga viga = GetViga(0);
                // A copy is returned, so changing the result does not affect the beam. Assigning
                // the property is the way to change both beams.
                if (viga != null) return viga.PartNumber.GetCopy();
                return new TkNumberingSeries();
            }
            set
            {
                for (int i = 0; i < 2; i++)
                {
                    TkBarraViga viga = GetViga(i);
                    if (viga != null)
                    {
                        // The part series is changed through the TkNumberingSeries helpers, while
                        // the assembly series below sets its fields directly.
                        TkNumberingSeries.ChangePartPrefix(viga, value.Prefix);
                        TkNumberingSeries.ChangePartStartNumber(viga, value.StartNumber);
                    }
                }
            }
        }

        internal TkNumberingSeries AssemblyNumber
        {
            get
            {
                TkBarraViga viga = GetViga(0);
                if (viga != null) return viga.AssemblyNumber.GetCopy();
                return new TkNumberingSeries();
            }
            set
            {
                for (int i = 0; i < 2; i++)
                {
                    TkBarraViga viga = GetViga(i);
                    if (viga != null)
                    {
                        viga.AssemblyNumber.Prefix = value.Prefix;
                        viga.AssemblyNumber.StartNumber = value.StartNumber;
                    }
                }
            }
        }

        internal void SetNewClasse(string classe)
        {
            for (int i = 0; i < 2; i++)
            {
                TkBarraViga viga = GetViga(i);
                if (viga != null) viga.Classe = classe;
            }
        }
        #endregion
    }

    #endregion

    #region BarraTwinGeometry

    /// <summary>
    /// Classe com as posições micro da barra de acordo com o TkBarraTwin
    /// </summary>
    internal class BarraTwinGeometry
    {
        private TkBarraTwin twin;
        private double distancia;
        private devDept.Geometry.Point3D startPoint;
        private devDept.Geometry.Point3D endPoint;
        internal StartEndOffset StartEndOffset;
        
        /// <summary>
        /// construtor
        /// </summary>
        internal BarraTwinGeometry(TkBarraTwin twin)
        {
            this.twin = twin;
            StartEndOffset = new StartEndOffset();
        }

        /// <summary>
        /// construtor
        /// </summary>
        internal BarraTwinGeometry(TkBarraTwin twin, double distancia, devDept.Geometry.Point3D startPoint, devDept.Geometry.Point3D endPoint)
        {
            this.twin = twin;
            this.distancia = distancia;
            // The points are stored as given, not copied, so the caller's instances are the ones
            // the Move methods change.
            this.startPoint = startPoint;
            this.endPoint = endPoint;
            StartEndOffset = new StartEndOffset();
        }

        internal devDept.Geometry.Point3D StartPoint
        {
            // Both points are returned as clones, so callers cannot move them. The Move, Rotate
            // and Mirror methods change the stored points directly.
            get { return startPoint.Clone() as devDept.Geometry.Point3D; }
            set { startPoint = value; }
        }

        internal devDept.Geometry.Point3D EndPoint
        {
            get { return endPoint.Clone() as devDept.Geometry.Point3D; }
            set { endPoint = value; }
        }

        internal double Distancia
        {
            get { return distancia; }
            set { distancia = value; }
        }


        /// <summary>
        /// Move o ponto inicial de acorod com os parâmetros
        /// </summary>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        /// <param name="dz"></param>
        public void MoveStartPoint(double dx, double dy, double dz)
        {
            startPoint.X += dx;
            startPoint.Y += dy;
            startPoint.Z += dz;
        }

        /// <summary>
        /// Move o ponto conforme a tipoMove
        /// </summary>
        /// <param name="tipoMove"></param>
        public void MoveStartPoint(TkMove tipoMove)
        {
            startPoint = tipoMove.MovePoint(startPoint);
        }

        /// <summary>
        /// Move o ponto inicial de acorod com os parâmetros
        /// </summary>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        /// <param name="dz"></param>
        public void MoveEndPoint(double dx, double dy, double dz)
        {
            endPoint.X += dx;
            endPoint.Y += dy;
            endPoint.Z += dz;
        }

        /// <summary>
        /// Move o ponto conforme a tipoMove
        /// </summary>
        /// <param name="tipoMove"></param>
        public void MoveEndPoint(TkMove tipoMove)
        {
            endPoint = tipoMove.MovePoint(endPoint);
        }

        /// <summary>
        /// Move todos os pontos de acordo com os parâmetros
        /// </summary>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        /// <param name="dz"></param>
        public void Move(double dx, double dy, double dz)
        {
            MoveStartPoint(dx, dy, dz);
            MoveEndPoint(dx, dy, dz);
        }

        /// <summary>
        /// Rotaciona a barra com base em vector e origem
        /// </summary>
        /// <param name="angGraus"></param>
        /// <param name="vector"></param>
        /// <param name="origem"></param>
        public void Rotate(double angGraus, devDept.Geometry.Vector3D vector, devDept.Geometry.Point3D origem)
        {
            double ang = TsGeometry.AngRadianos(angGraus);
            startPoint = TsGeometry.RotatePoint(startPoint, ang, vector, origem);
            endPoint = TsGeometry.RotatePoint(endPoint, ang, vector, origem);
        }

        /// <summary>
        /// Espelha a viga
        /// </summary>
        /// <param name="planoMirror"></param>
        public void Mirror(devDept.Geometry.Plane planoMirror)
        {
            startPoint = planoMirror.Reflect(startPoint);
            endPoint = planoMirror.Reflect(endPoint);
        }

        public bool IsVertical()
        {
            // Vertical means X and Y match once rounded to 0.1. When that holds, the end point is
            // snapped onto the start point's X and Y, so this check also changes the geometry.
            if (Math.Round(startPoint.X, 1) == Math.Round(endPoint.X, 1) && Math.Round(startPoint.Y, 1) == Math.Round(endPoint.Y, 1))
            {
                endPoint.X = startPoint.X;
                endPoint.Y = startPoint.Y;
                return true;
            }
            return false;
        }
    }

    #endregion

    #region TreeNodeBitola

    internal class TreeNodeBitola
    {
        private string nomeTipoBitola;
        private Type tipoBitola;
        private List<string> listNomesBitolas;
        private List<string> listParametricas;

        internal TreeNodeBitola(string nomeTipoBitola, Type tipoBitola)
        {
            this.nomeTipoBitola = nomeTipoBitola;
            this.tipoBitola = tipoBitola;
            listNomesBitolas = new List<string>();
            listParametricas = new List<string>();
        }

        internal string Nome { get { return nomeTipoBitola; } }


        internal void Clear()
        {
            listNomesBitolas.Clear();
            listParametricas.Clear();
        }

        /// <summary>
        /// Adiciona a bitola
        /// </summary>
        /// <param name="Bitola"></param>
        internal void AddBitola(WeldeTia.TkBitola tkBit, bool isParametrica)
        {
            listNomesBitolas.Add(tkBit.Bitola);
            if (isParametrica) listParametricas.Add(tkBit.Bitola);
        }

        /// <summary>
        /// This returns the letters before the first digit, used as the group name, such as "W" for
        /// "W200". A name with no digit at all is grouped under "?".
        /// </summary>
        private string GetInitialString(string bit)
        {
            char[] numeros = { '1', '2', '3', '4', '5', '6', '7', '8', '9', '0' };
            string initialString = "";
            for (int i = 0; i < bit.Length; i++)
            {
                if (!numeros.Contains(bit[i])) initialString = initialString + bit[i];
                else return initialString;
            }
            return "?";
        }

        private TreeNode FindNode(TreeNode principal, string nome)
        {
            foreach (TreeNode nd in principal.Nodes)
            {
                if (nd.Text == nome) return nd;
            }
            return null;
        }

        private void AddBitola(ref TreeNode node, string Bitola)
        {
            string initialString = GetInitialString(Bitola);
            TreeNode bitNode;
            // When the prefix equals the type node's own text, the profile goes directly under the
            // type node and no group node is created.
            if (initialString == node.Text) bitNode = node;
            else bitNode = FindNode(node, initialString);
            if (bitNode == null)
            {
                bitNode = new TreeNode(initialString);
                node.Nodes.Add(bitNode);
            }
            TreeNode bt = new TreeNode(Bitola);
            // Parametric profiles are drawn in blue. The check is by name, so a listed profile
            // sharing a name with a parametric one is coloured as well.
            if(listParametricas.Contains(Bitola)) bt.ForeColor = System.Drawing.Color.Blue;
            bitNode.Nodes.Add(bt);
        }

        /// <summary>
        /// Cria o TreeNode e as suas bitolas em subníveis
        /// </summary>
        /// <returns></returns>
        internal TreeNode CriaNode()
        {
            // Sorting first makes the group nodes appear in the order in which their first profile
            // shows up.
            listNomesBitolas.Sort();
            TreeNode node = new TreeNode(nomeTipoBitola);
            foreach (string bt in listNomesBitolas) this.AddBitola(ref node, bt);
            return node;
        }

        internal Type TipoBitola { get { return tipoBitola; } }
    }


    internal class BitolasTreeNode
    {
        private List<TreeNodeBitola> listNodes = new List<TreeNodeBitola>();

        internal BitolasTreeNode()
        {
            foreach (WeldeTia.cTipoBitola tk in WeldeTia.cTipoBitola.TiposBitola)
            {
                listNodes.Add(new TreeNodeBitola(tk.Nome, tk.TipoBitola));
            }
        }

        private void AddBitolaToHisCategory(WeldeTia.TkBitola tkBit, bool isParametrico)
        {
            foreach (TreeNodeBitola nd in listNodes)
            {

                // Matching is by the exact runtime type, so a subclass of a listed profile type is
                // not placed in any category.
                if (nd.TipoBitola == tkBit.GetType())
                {
                    nd.AddBitola(tkBit, isParametrico);
                    break;
                }
            }
        }

        internal void PreencheTreeView(ref TreeView treeViewBitolas, TkModel model)
        {
            treeViewBitolas.Nodes.Clear();

            // The lists are cleared on each fill, so refilling the tree does not duplicate
            // entries. Parametric profiles are added to the name list a second time, so they show
            // up in both passes.
            foreach (TreeNodeBitola nd in listNodes) nd.Clear();

            List<WeldeTia.TkBitola> listBitolas = model.Tabelas.TabelaPerfis.ListaPerfis;
            List<WeldeTia.TkBitola> listParametricas = model.Tabelas.TabelaPerfis.ListPerfisParametricos;
            foreach (WeldeTia.TkBitola tkBit in listBitolas) this.AddBitolaToHisCategory(tkBit, false);
            foreach (WeldeTia.TkBitola tkBit in listParametricas) this.AddBitolaToHisCategory(tkBit, true);

            foreach (TreeNodeBitola nd in listNodes)
            {
                treeViewBitolas.Nodes.Add(nd.CriaNode());
            }
        }
    }

    #endregion

    #region TsBlock

    public class TsBlock
    {
        private List<TkObject> entities;
        private List<WeldeTia.TkBitola> listBitolas;
        private List<TkMaterial> listMateriais;
        private List<TkAssembly> listAssemblies;
        private List<TkSolda> listSoldas;

        public TsBlock()
        {
            entities = new List<TkObject>();
        }

        /// <summary>
        /// Retorna o número de peças selecionadas no viewPort. Weldetia a materiais também para facilitar
        /// </summary>
        /// <param name="vp"></param>
        public int GetSelectedPartsFromViewport(TkViewPort vp)
        {
            foreach (Entity e in vp.Entities)
            {
                // Only selected entities that carry a TkObject are added, and each only once. The
                // returned count includes parts gathered by earlier calls, because the list is
                // never cleared here.
                if (e.Selected && e.EntityData is TkObject)
                {
                    TkObject tk = e.EntityData as TkObject;
                    if(!entities.Contains(tk))
                    entities.Add(tk);
                }
            }
            return entities.Count;
        }

        /// <summary>
        /// Procura a bitola WeldeTia no block
        /// </summary>
        /// <param name="bitola"></param>
        /// <returns></returns>
        private WeldeTia.TkBitola FindBitola(string bitola)
        {
            if (listBitolas == null) return null;
            foreach (WeldeTia.TkBitola b in listBitolas)
            {
                if (b.Bitola == bitola) return b;
            }
            return null;
        }


        /// <summary>
        /// Procura o material no block
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        private TkMaterial FindMaterial(string material)
        {
            if (listMateriais == null) return null;
            foreach (TkMaterial m in listMateriais)
            {
                if (m.Material == material) return m;
            }
            return null;
        }

        /// <summary>
        /// Verifica se as bitolas/materiais existem no TkModel e, se não existirem, coloca-os nas listas do TkModel
        /// </summary>
        /// <param name="tk"></param>
        /// <param name="vp"></param>
        private void CheckMaterialEBitola(TkObject tk, TkViewPort vp)
        {
            //materiais
            if (vp.Model.Tabelas.FindMaterial(tk.Material.MaterialName) == null) vp.Model.Tabelas.TabelaMateriais.Add(this.FindMaterial(tk.Material.MaterialName));
            //bitolas
            if (tk is TkBarra)
            {
                TkBarra tkb = tk as TkBarra;
                if (vp.Model.Tabelas.FindBitola(tkb.Bitola) == null) vp.Model.Tabelas.TabelaPerfis.Add(this.FindBitola(tkb.Bitola));
            }
            // This runs after the tables may have been extended, so the part links to the model's
            // profile and material entries.
            vp.Model.TkObjects.LinkPerfisMateriais(tk);
        }

        /// <summary>
        /// Adiciona as peças no viewPort, incluido as bitolas/materiais se necessário
        /// </summary>
        /// <param name="vp"></param>
        public void AddPartsToViewport(TkViewPort vp)
        {
            // This maps the ID each part had in the block file to its freshly inserted copy. Bolt
            // groups, assemblies and welds use it to point at the new parts instead of the IDs
            // stored in the file.
            Dictionary<int, TkObject> dic = new Dictionary<int, TkObject>();
            List<TkBoltGroup> listBoltGroup = new List<TkBoltGroup>();
            //adiciona todas as peças menos os grupos de parafusos
            foreach (ITsLoadSave_R1 o in entities)
            {
                if (o is TkObject)
                {
                    TkObject tk = o as TkObject;
                    // Bolt groups are held back until every other part has been inserted, because
                    // their part IDs can only be resolved through the dictionary once all copies
                    // exist.
                    if (tk is TkBoltGroup) listBoltGroup.Add(tk as TkBoltGroup);    //os grupos de parafusos entram por último!!!!!
                    else
                    {
                        this.CheckMaterialEBitola(tk, vp);
                        TkObject tkCopy = tk.GetCopy();
                        // The copy is detached from any assembly here. Assemblies are rebuilt
                        // after all parts exist, which is faster than inserting each part into its
                        // assembly one at a time.
                        tkCopy.Assembly.AssemblyID = 0;    //não insere as peças do Bloco nas assemblies rapidamente, pois o processo é mais rápido inserindo depois!!!
                        //por essa causa os grupos de parafusos também devem esperar no fim de tudo
                        if (tkCopy is TkPeca)
                        {
                            TkPeca tkCpPeca = tkCopy as TkPeca;
                            if (tkCpPeca.ListBooleans != null)
                            {
                                // Boolean (cut) objects carry their own material and profile, so
                                // these are registered in the model before the copy is drawn.
                                foreach (TkObject tkB in tkCpPeca.ListBooleans) this.CheckMaterialEBitola(tkB, vp);
                            }
                        }
                        tkCopy.InsertAndDraw();
                        // Keyed by the original ID. A duplicate ID in the entities list would
                        // throw here.
                        dic.Add(tk.Identificador.ID, tkCopy);
                    }
                }
            }

            //insere os grupo de parafusos
            foreach (TkBoltGroup bg in listBoltGroup)
            {
                TkBoltGroup bgCopy = (TkBoltGroup)bg.GetCopy();
                int[] par = bg.PartsID;
                List<TkObject> list1 = new List<TkObject>();
                //Recolhe os parafusos das peças do grupo de acordo com os IDs. Quando houver o ID novo, acrescenta as peça da lista
                foreach (int id in par)
                {

                    TkObject tk2;
                    // IDs that do not resolve to a copied part are silently dropped, so a bolt
                    // group can end up linking fewer parts than it had originally.
                    if (dic.TryGetValue(id, out tk2)) list1.Add(tk2);
                }
                bgCopy.Parts = list1.ToArray();
                bgCopy.InsertAndDraw();
            }

            //Insere as assemblies
            foreach (TkAssembly assemb in listAssemblies)
            {
                TkObject assembMainPart;
                // An assembly whose main part is not in the block is skipped completely, along
                // with its welds.
                if (dic.TryGetValue(assemb.MainPartID, out assembMainPart))
                {
                    List<TkObject> list1 = new List<TkObject>();
                    //Recolhe as peças das Assemblies de acordo com os IDs. Quando houver o ID novo, acrescenta as peça da lista
                    foreach (int id in assemb.PartsID)
                    {
                        TkObject tk2;
                        if (dic.TryGetValue(id, out tk2)) list1.Add(tk2);
                    }

                    TkAssembly assembNew = new TkAssembly(assemb.Nome, assembMainPart, list1.ToArray());

                    TkSolda[] soldas = assemb.ListaSoldas();
                    if (soldas != null)
                    {
                        foreach (TkSolda s in soldas)
                        {
                            TkObject tk1, tk2;
                            // A weld is recreated only when both of its parts were copied. It is
                            // then attached through the new IDs of those copies.
                            if (dic.TryGetValue(s.WeldMainPart, out tk1) && dic.TryGetValue(s.WeldSecnPart, out tk2))
                            {
                                assembNew.AddWeld(tk1.Identificador.ID, tk2.Identificador.ID, s.Identificador.TeklaID, null);
                            }
                        }
                    }
                    assembNew.InsertAndDraw();
                }
            }

            //insere as soldas
            foreach (TkSolda solda in listSoldas)
            {
                TkObject tk1, tk2;
                // Stand-alone welds follow the same rule: both the main and the secondary part
                // must be present in the block.
                if (dic.TryGetValue(solda.WeldMainPart, out tk1) && dic.TryGetValue(solda.WeldSecnPart, out tk2))
                {
                    TkSolda novaSolda = solda.GetCopy(tk1.Identificador.ID, tk2.Identificador.ID);
                    novaSolda.Insert();
                }
            }
        }

        public bool Load()
        {
            string filename = LoadSaveUtil.AskLoadFileName("Block file name", "block");
            if (filename != null)
            {
                FileStream fs = null;
                try
                {
                    fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
                    BinaryReader r = new BinaryReader(fs);
                    // Any file that does not start with this exact header string is rejected
                    // before anything is added to the block.
                    if (r.ReadString() != "Zalnovan Block")
                    {
                        fs.Close();
                        return false;
                    }
                    // The version byte decides which trailing sections exist: assemblies are read
                    // only when it is 1 or more, welds only when it is 2 or more, so older block
                    // files still load with those lists left empty.
                    byte ver = r.ReadByte();
                    int num = r.ReadInt32();
                    //carrega as peças
                    for (int i = 0; i < num; i++)
                    {
                        // An unknown type ID or a failed read stops the load at once. Parts
                        // already read stay in the entities list.
                        TkObject tk = LoadSaveTkObjects.CreateTkObject(r.ReadInt32());
                        if (tk == null)
                        {
                            fs.Close();
                            return false;
                        }
                        if (!tk.ReadFromFile(r))
                        {
                            fs.Close();
                            return false;
                        }
                        entities.Add(tk);
                    }
                    //carrega as bitolas
                    int num2 = r.ReadInt32();
                    listBitolas = new List<WeldeTia.TkBitola>();
                    for (int i = 0; i < num2; i++)
                    {
                        int lSaveID = r.ReadInt32();
                        WeldeTia.TkBitola b = LoadSaveWeldeTia.CreateTkBitola(lSaveID);
                        // From here on, a failed read returns false without closing the stream
                        // inside the try. Only an exception reaches the catch that closes it.
                        if (b == null) return false;
                        if (!b.ReadFromFile(r)) return false;
                        listBitolas.Add(b);
                    }
                    //carrega os materiais
                    int num3 = r.ReadInt32();
                    listMateriais = new List<TkMaterial>();
                    for (int i = 0; i < num3; i++)
                    {
                        TkMaterial m = new TkMaterial();
                        if (!m.ReadFromFile(r)) return false;
                        listMateriais.Add(m);
                    }
                    //carrega as assemblies
                    listAssemblies = new List<TkAssembly>();
                    if (ver >= 1)
                    {
                        int lAssemblySize = r.ReadInt32();
                        for (int i = 0; i < lAssemblySize; i++)
                        {
                            TkAssembly assembly = new TkAssembly();
                            if (!assembly.ReadFromFile(r)) return false;
                            listAssemblies.Add(assembly);
                        }
                    }
                    //carrega as soldas
                    listSoldas = new List<TkSolda>();
                    if (ver >= 2)
                    {
                        int lWeldsSize = r.ReadInt32();
                        for (int i = 0; i < lWeldsSize; i++)
                        {
                            TkSolda solda = new TkSolda(0, 0, (devDept.Geometry.Plane)null);
                            if (!solda.ReadFromFile(r)) return false;
                            listSoldas.Add(solda);
                        }
                    }
                    fs.Close();
                    return true;
                }
                catch
                {
                    if (fs != null) fs.Close();
                    return false;
                }
            }
            return false;
        }


        /// <summary>
        /// Adiciona o material e a bitola da peça nas listas se eles não estiverem ainda nas listas
        /// </summary>
        /// <param name="tk"></param>
        private void AddMaterialEBitola(TkObject tk)
        {
            TkMaterial mat = tk.Material.TKMaterial;
            // Materials and profiles are deduplicated by reference through List.Contains. Null
            // values, such as an unlinked material, are skipped.
            if ((mat != null) && (! listMateriais.Contains(mat ))) listMateriais.Add(mat); 
            if(tk is TkBarra)
            {
                TkBarra b = tk as TkBarra;
                WeldeTia.TkBitola bit = b.TkBitola;
                if((bit != null) && (!listBitolas.Contains(bit))) listBitolas.Add(bit);
            }
        }

        /// <summary>
        /// Adiciona as solda da peça no listSolda se ela não estiver ainda na lista
        /// </summary>
        /// <param name="tk"></param>
        private void AddSoldas(TkObject tk)
        {
            TkPeca tkPeca;
            if ((tkPeca = tk as TkPeca) != null)
            {
                // Each weld touching the part is added once, even when it connects two parts of
                // the block. Duplicates are detected with List.Contains, using the weld's
                // equality.
                TkSolda[] soldas = tk.Model.Welds.WeldsFromPart(tkPeca);
                foreach (TkSolda s in soldas)
                {
                    //procura por soldas iguais na lista
                    if (!listSoldas.Contains(s)) listSoldas.Add(s);
                }
            }
        }

        public bool Save()
        {
            // An empty block is refused before the save dialog opens, so no empty block file is
            // ever created.
            if (entities.Count == 0) 
            {
                TsShowDialog.Message("Block does not contain any part to be saved.");
                return false;
            }
            string filename = LoadSaveUtil.AskSaveFileName("Block file name", "block", null);
            if (filename != null)
            {
                FileStream fs = null;
                try
                {
                    fs = new FileStream(filename, FileMode.Create);
                    BinaryWriter w = new BinaryWriter(fs);
                    w.Write("Zalnovan Block");
                    // This version number must stay in step with the checks in Load: a value of 2
                    // tells the reader that both the assemblies section and the welds section
                    // follow the materials.
                    w.Write((Byte)2);   //versão 2
                    // The file layout is: header string, version byte, part count, then each part
                    // as its load/save ID followed by its data, then profiles, materials,
                    // assemblies and welds, each as a count followed by its items. Load reads them
                    // back in this exact order.
                    w.Write(entities.Count);
                    // The lists are rebuilt on every save, so a block saved twice does not carry
                    // profiles or welds from an earlier selection.
                    listBitolas = new List<WeldeTia.TkBitola>();
                    listMateriais = new List<TkMaterial>();
                    listAssemblies = new List<TkAssembly>();
                    listSoldas = new List<TkSolda>();
                    //grava todas as peças
                    foreach (TkObject tk in entities)
                    {
                        // The type ID must be written before the part data because Load creates
                        // the object from this ID before asking it to read itself.
                        w.Write(tk.GetLoadSaveID());
                        // Profiles, materials, assemblies and welds are collected while the parts
                        // are written. They are written only after every part, so a part whose
                        // SaveToFile fails aborts the save before any of these lists reach the
                        // file.
                        this.AddMaterialEBitola(tk);
                        this.AddSoldas(tk);
                        //adiciona as ssemblies
                        TkAssembly assemb = tk.Assembly.GetAssembly();
                        if (assemb != null && !listAssemblies.Contains(assemb)) listAssemblies.Add(assemb);
                        if (tk is TkPeca)
                        {
                            TkPeca tkPeca = tk as TkPeca;
                            if (tkPeca.ListBooleans != null)
                            {
                                foreach (TkObject tk1 in tkPeca.ListBooleans) this.AddMaterialEBitola(tk1);
                            }
                        }
                        if (!tk.SaveToFile(w))
                        {
                            fs.Close();
                            return false;
                        }
                    }
                    //grava as bitolas
                    w.Write(listBitolas.Count);
                    foreach (WeldeTia.TkBitola b in listBitolas)
                    {
                        w.Write(b.GetLoadSaveID());
                        if (!b.SaveToFile(w)) return false;
                    }
                    //grava os materiais
                    w.Write(listMateriais.Count);
                    foreach (TkMaterial m in listMateriais)
                    {
                        if (!m.SaveToFile(w)) return false;
                    }
                    //grava as assemblies
                    w.Write(listAssemblies.Count);
                    foreach (TkAssembly assembly in listAssemblies)
                    {
                        if (!assembly.SaveToFile(w)) return false;
                    }
                    //grava as soldas
                    w.Write(listSoldas.Count);
                    foreach (TkSolda solda in listSoldas)
                    {
                        if (!solda.SaveToFile(w)) return false;
                    }

                    fs.Close();
                    return true;
                }
                catch
                {
                    if (fs != null) fs.Close();
                    return false;
                }
            }
            return false;
        }

    }

    #endregion
}
