using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot;
using devDept.Geometry;
using DorviNia;
using System.IO;
using TsDraft;

namespace TkClasses
{
    /// <summary>
    /// Holds the axis grid list, its origin, rotation angle, text gap and text height, and stores
    /// them in a binary block identified by 23.
    /// </summary>
    public class Grids : ITsLoadSave_R1
    {
        #region Variáveis locais

        //Lista das grids (linhas de eixo)
        internal GridList ListGrids;

        //Ponto de origem, por default é o centro da grid, pode ser alterado em cada grid
        private Point3D origem;

        //Define se as ultimas posições das grids estão bloqueadas para alteração na janela
        public bool Locked = false;

        //Se houver rotação, armazena o ângulo
        public double AngRotacao = 0;

        //Valor de espaço entre o texto da grid e a linha
        public double folga = 2000;

        //Altura dos textos das grids
        public double tamText = 900.0;

        #endregion

        #region Propriedades

        protected bool selecionavel = true;
        
        #endregion

        #region Construtores

        public Grids()
        {
            this.origem = new Point3D(0, 0, 0);

            this.ListGrids = new GridList();
        }

        #endregion

        #region Propriedades

        public Point3D Origem
        {
            get { return origem; }
            set { origem = value; }
        }

        #endregion

        #region Métodos de Grid

        //Troca as vírgulas por blank
        public string StringCoord(Grid.eTipoGrid tipo)
        {
            return this.ListGrids.StringCoord(tipo);
        }

        //lê as grids do formato xx,yy,zz pra double[]
        public double[] LeStringCoord(string coordString, bool acumulado)
        {
            return StringUtil.LeStringCoord(coordString, acumulado);
        }

        public string StringNome(Grid.eTipoGrid tipo)
        {
            return this.ListGrids.StringNome(tipo);
        }

        public void AddGrid(Grid.eTipoGrid tipo, string nome, double coord)
        {
         
            this.ListGrids.AddGrid(tipo,nome,coord);
        }

        //Exclui as Grids e textos da janela de desenho
        public void ClearGridViewPort(TkViewPort vp)
        {

            for (int c = vp.Entities.Count - 1; c > -1; c--)
            {
                Entity ent = vp.Entities[c];
                if (ent is LineGrid || ent is TextGrid)
                    vp.Entities.Remove(ent);
            }

        }


        /// <summary>
        /// Gera as Grids em um overalpth do solido do EyeShot
        /// </summary>
        /// <param name="plano">XY,XZ ou YZ</param>
        /// <returns></returns>
        public List<Entity> GeraGrids(Plane plano)
        {
            //grids
            List<Entity> grids = new List<Entity>();

            List<GridGeneric> grds = new List<GridGeneric>();

            //define angulo do plano em relação a XY
            double ang = Math.Abs(plano.AxisZ.AngleFromXY * 180.0 / Math.PI);

            // ang is already an absolute value, so this is true only when the plane's normal lies
            // within half a degree of the XY plane.
            bool planoGridZ = ang > -0.5 && ang < 0.5;

            //Le as coordenadas da origem
            double x = origem.X;
            double y = origem.Y;
            double z = origem.Z;

            foreach (Grid gr in this.ListGrids.GetListLinhasGrid)
            {
                Point3D ptInit = null, ptEnd = null, ptEnd2 = null;

                //Para cada tipo de grid, gera as linhas de eixo ptInit e ptEnd
                switch (gr.Tipo)
                {
                    case Grid.eTipoGrid.X:
                        // Each grid becomes a plane through ptInit, ptEnd and ptEnd2; the 1000
                        // offsets only set two independent directions, and their length has no
                        // effect on the plane.
                        ptInit = new Point3D(x + gr.Coord, y, z);
                        ptEnd = new Point3D(x + gr.Coord, y + 1000, z);
                        ptEnd2 = new Point3D(x + gr.Coord, y, z + 1000);
                        break;
                    case Grid.eTipoGrid.Y:
                        ptInit = new Point3D(x, y + gr.Coord, z);
                        ptEnd = new Point3D(x + 1000, y + gr.Coord, z);
                        ptEnd2 = new Point3D(x, y + gr.Coord, z + 1000);
                        break;
                    case Grid.eTipoGrid.Z:
                        ptInit = new Point3D(x, y, z + gr.Coord);
                        ptEnd = new Point3D(x + 1000, y, z + gr.Coord);
                        ptEnd2 = new Point3D(x, y + 1000, z + gr.Coord);
                        break;
                }

                //Faz Eyeshot por na origem e dá uma distancia, realiza rotações
                Line lineTeste = new Line(ptInit.Clone() as Point3D, ptEnd.Clone() as Point3D);
                // Rotation about Z through the origin's XY; DesenhaLinhaGrid does not turn these
                // lines again, so the grids are rotated once.
                lineTeste.Rotate(AngRotacao * Math.PI / 180.0, Vector3D.AxisZ, new Point3D(x, y, 0));

                Line lineTeste2 = new Line(ptInit.Clone() as Point3D, ptEnd2.Clone() as Point3D);
                lineTeste2.Rotate(AngRotacao * Math.PI / 180.0, Vector3D.AxisZ, new Point3D(x, y, 0));

                //Configura linhas de eixo
                ptInit = lineTeste.StartPoint;
                ptEnd = lineTeste.EndPoint;
                ptEnd2 = lineTeste2.EndPoint;

                //Faz intersecção das grids com o plano de projeção
                Plane pl = new Plane(ptInit, ptEnd, ptEnd2);

                Segment3D resultado;
                Plane.Intersection(pl, plano, out resultado);

                if (!resultado.IsPoint)
                {
                    //adiciona o segmento, criando um objeto temporario para sua inserção dentro da lista
                    GridGeneric tt = new GridGeneric();
                    tt.seg = resultado;
                    tt.Nome = gr.Nome;

                    //testa se é plano de XY, só aceita as grids do Z
                    if (gr.Tipo == Grid.eTipoGrid.Z)
                    {
                        // Z grids are kept only when the view plane is horizontal; X and Y grids
                        // are kept in any view that produces a segment.
                        if (planoGridZ)
                            grds.Add(tt);
                    }
                    else
                        grds.Add(tt);
                }

            }

            //Faz cálculo de interseção entre todas as grids e adiciona os pontos nela
            for (int c = 0; c < grds.Count; c++)
            {
                // Each pair is tested once; both grids receive their parameter along their own
                // segment at the shared point.
                for (int d = c + 1; d < grds.Count; d++)
                {

                    Segment3D seg, seg2;
                    seg = grds[c].seg;
                    seg2 = grds[d].seg;

                    Point3D p1, p2;
                    double p1Dist, p2Dist;
                    bool result = Segment3D.Intersection(seg, seg2, true, out p1, out p2, out p1Dist, out p2Dist);

                    if (result)
                    {
                        //o IF abaixo nâo aceita pontos que estão muito longes (por causa dos planos não paralelos)
                        double dist = 1e+9;
                        // Pairs that are nearly parallel give intersection parameters around or
                        // above 1e9, and these are skipped so they cannot stretch the line
                        // extents.
                        if (Math.Abs(p1Dist) < dist && Math.Abs(p2Dist) < dist)
                        {
                            grds[c].AddPto(p1Dist);
                            grds[d].AddPto(p2Dist);
                        }
                    }
                }
            }

            //Desenha todas as linhas de eixo
            foreach (GridGeneric gg in grds)
            {
                Point3D p1, p2, ptext;
                // The extent of each line comes from the points collected on it, padded with
                // folga, and the text is placed using tamText.
                gg.GetPoints(folga, tamText, out p1, out p2, out ptext);

                Point2D pto1, pto2, ptxt;
                pto1 = plano.Project(p1);
                pto2 = plano.Project(p2);
                ptxt = plano.Project(ptext);

                // The grid lines were already rotated above, so DesenhaLinhaGrid turns them by 0.
                grids.AddRange(this.DesenhaLinhaGrid(pto1, pto2, ptxt, gg.Nome, this.tamText, 0));
            }

            return grids;

        }

        //Desenha as linhas de inserção de Grid
        private List<Entity> DesenhaLinhaGrid(Point2D p1, Point2D p2, Point2D ptext, string nome, double tamTexto, double angGraus)
        {
            //Retorna linhas e textos para desenho na tela
            List<Entity> Lista = new List<Entity>();

            LineGrid lG = new LineGrid(p1.X, p1.Y, p2.X, p2.Y, nome)
            {
                LineTypeName = TkViewPortBase.LineTypeGridLine,
                LineTypeMethod = colorMethodType.byLayer,
            };

            TextGrid tG = new TextGrid(ptext.X, ptext.Y, nome, tamTexto)
            {
                Alignment = devDept.Eyeshot.Entities.Text.alignmentType.MiddleCenter,
            };

            // The rotation is done here about this.origem; an angle of 0 leaves the entities as
            // they are.
            if (angGraus != 0)
            {
                double angRadians = angGraus * Math.PI / 180.0;
                lG.Rotate(angRadians, Vector3D.AxisZ, this.origem);
                tG.Rotate(angRadians, Vector3D.AxisZ, this.origem);
            }

            Lista.Add(lG);
            Lista.Add(tG);

            return Lista;

        }

        //Gera todas as linhas de grid (XY) ------ OBSOLETO -------
        internal List<Entity> GeraGrids()
        {
            // Same as calling the plane overload with XY.
            return this.GeraGrids(Grid.eTipoPlano.XY);
        }

        //Gera todas as linhas de grid (XY,XZ,YZ) ------ OBSOLETO -------
        internal List<Entity> GeraGrids(Grid.eTipoPlano tipoPlano)
        {

            List<Entity> grids = new List<Entity>();

            //Le as coordenadas da origem
            double ox = origem.X;
            double oy = origem.Y;

            //Todas as grids existentes
            List<Grid> gridsList = this.ListGrids.GetListLinhasGrid;

            //obtém o max e o min das grids de cada layer
            double xmin, xmax, ymin, ymax, zmin, zmax;
            // The min/max values come from the grids' own coordinates and are added to the origin,
            // so every line spans all the crossing grids plus folga at each end.
            this.ListGrids.GetMinMax(out xmin, out ymin, out zmin, out xmax, out ymax, out zmax);


            foreach (Grid gr in gridsList)
            {
                Point3D ptext = null;

                //Temporário, apenas para teste
                bool CRIA_LINHA = true;

                double p1x = 0, p1y = 0, p2x = 0, p2y = 0;
                double tx = 0, ty = 0, tz = 0;
                switch (gr.Tipo)
                {
                    case Grid.eTipoGrid.X:
                        switch (tipoPlano)
                        {
                            case Grid.eTipoPlano.XY:
                                p1x = ox + gr.Coord;
                                p1y = oy + ymin - folga;
                                p2x = p1x;
                                p2y = oy + ymax + folga;
                                break;
                            case Grid.eTipoPlano.XZ:
                                p1x = ox + gr.Coord;
                                p1y = oy + zmin - folga;
                                p2x = p1x;
                                p2y = oy + zmax + folga;
                                break;
                            case Grid.eTipoPlano.YZ:
                                // An X grid is perpendicular to the YZ view, so it is not drawn
                                // there.
                                CRIA_LINHA = false;
                                break;
                        }
                        tx = p1x;
                        // The label sits 0.6 of the text height past the far end of the line; with
                        // tamText 900 that is 540 beyond p2y.
                        ty = p2y + 0.6 * this.tamText;
                        tz = 0;
                        break;

                    case Grid.eTipoGrid.Y:
                        switch (tipoPlano)
                        {
                            case Grid.eTipoPlano.XY:
                                p1x = ox + xmin - folga;
                                p1y = oy + gr.Coord;
                                p2x = ox + xmax + folga;
                                p2y = p1y;
                                tx = p2x + 0.6 * this.tamText;
                                ty = p1y;
                                tz = 0;
                                break;
                            case Grid.eTipoPlano.XZ:
                                CRIA_LINHA = false;
                                break;
                            case Grid.eTipoPlano.YZ:
                                p1x = ox + gr.Coord;
                                p1y = oy + zmin - folga;
                                p2x = p1x;
                                p2y = oy + zmax + folga;
                                tx = p1x;
                                ty = p2y + 0.6 * this.tamText;
                                tz = 0;
                                break;
                        }
                        break;

                    case Grid.eTipoGrid.Z:
                        switch (tipoPlano)
                        {
                            case Grid.eTipoPlano.XY:
                                CRIA_LINHA = false;
                                break;

                            case Grid.eTipoPlano.XZ:
                                p1x = ox + xmin - folga;
                                p1y = oy + gr.Coord;
                                p2x = ox + xmax + folga;
                                p2y = p1y;
                                tx = p2x + 0.6 * this.tamText;
                                ty = p1y;
                                tz = 0;
                                break;

                            case Grid.eTipoPlano.YZ:
                                // In the YZ view the horizontal axis is Y, so Y limits are used
                                // but they are offset by ox.
                                p1x = ox + ymin - folga;
                                p1y = oy + gr.Coord;
                                p2x = ox + ymax + folga;
                                p2y = p1y;
                                tx = p2x + 0.6 * this.tamText;
                                ty = p1y;
                                tz = 0;
                                break;
                        }

                        break;
                }

                if (CRIA_LINHA)
                {
                    ptext = new Point3D(tx, ty, tz);
                    grids.AddRange(this.DesenhaLinhaGrid(new Point2D(p1x, p1y), new Point2D(p2x, p2y), new Point2D(tx,ty), gr.Nome, this.tamText, this.AngRotacao));
                }

            }

            return grids;
        }

        #endregion

        #region Stream
        #region Read / Write

        /// <summary>
        /// Must match the value written first in SaveToFile and checked by ReadFromFile.
        /// </summary>
        public int GetLoadSaveID()
        {
            return 23;
        }

        public bool SaveToFile(BinaryWriter writer)
        {
            try
            {
                writer.Write(23);

                // This version byte is written as 0, and ReadFromFile reads it but does not use
                // it.
                writer.Write((byte)0);

                writer.Write(folga);

                writer.Write(tamText); 

                // The field order must be the same as in ReadFromFile; changing it breaks files
                // that are already saved.
                if (!LoadSave.SavePoint3D(writer, this.origem)) return false;

                writer.Write(AngRotacao);

                writer.Write(Locked);

                List<Grid> lst = this.ListGrids.GetListLinhasGrid;
                writer.Write(lst.Count);

                foreach (Grid gr in lst)
                {
                    writer.Write(gr.Nome);
                    writer.Write((byte)gr.Tipo);
                    writer.Write(gr.Coord);
                }
                
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool ReadFromFile(BinaryReader reader)
        {
            try
            {
                // Returns false at the first mismatch or exception, so fields read before that
                // point stay changed.
                if (reader.ReadInt32() != 23) return false;

                int versao = reader.ReadByte();

                folga = reader.ReadDouble();

                tamText = reader.ReadDouble();

                if (!LoadSave.ReadPoint3D(reader, out this.origem)) return false;

                AngRotacao = reader.ReadDouble();

                Locked = reader.ReadBoolean();

                int num = reader.ReadInt32();
                // The list is replaced instead of added to, so loading twice does not duplicate
                // grids.
                this.ListGrids = new GridList();

                for (int c = 0; c < num; c++)
                {
                    string nome = reader.ReadString();
                    Grid.eTipoGrid tipo = (Grid.eTipoGrid)reader.ReadByte();
                    double coord = reader.ReadDouble();

                    this.ListGrids.AddGrid(tipo, nome, coord);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #endregion
    }
}
