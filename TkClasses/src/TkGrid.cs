/*
 * Wraps a Grids instance as a model object that can be moved, copied, drawn and saved. The
 * constructors either create an empty Grids or adopt the one passed in. CreateCoordenadas fills it
 * from a coordinate string and a label string. EntitiesToDraw asks it for line and text entities
 * and places them for the current view type. SaveToFile writes the grid data before the base
 * object's data, and ReadFromFile must read them in that same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using DorviNia;
using System.IO;

namespace TkClasses
{
    public class TkGrid : TkObject
    {
        /// <summary>
        /// Holds the origin, rotation angle, lock flag and grid lines that the methods here read or
        /// change; ReadFromFile replaces the whole instance.
        /// </summary>
        public Grids Grid;

         public TkGrid() : base("Grid", "")
        {
            Grid = new Grids();
        }

         public TkGrid(Grids Grid) :base("Grid", "")
         {
            this.Grid = Grid;
         }

         public void DeleteGrids()
         {
             Grid.ListGrids.Clear();
         }

         public override bool IsInTkView(TkView view)
         {
             // A grid counts as inside every view, so view filtering never hides it.
             return true;
         }

        public override void Move(double dx, double dy, double dz)
        {
            // A locked grid ignores the move entirely, including the base object's part of it.
            if (Grid.Locked)
                return;
            base.Move(dx, dy, dz);
            // Only the origin is shifted; for example, origin (0,0,3000) moved by (100,0,0)
            // becomes (100,0,3000).
            Point3D pt = Grid.Origem;
            pt.X = pt.X + dx;
            pt.Y = pt.Y + dy;
            pt.Z = pt.Z + dz;
            Grid.Origem = pt;
        }

        public override TkObject GetCopy()
        {
            // The copy gets a cloned origin, the same rotation angle and the grid lines copied
            // into its own Grids; base object data is not copied here.
            TkGrid newGrid = new TkGrid();
            // Em C# o Clone de um ICloneable (que e' o Point3D) retorna um object, entao e' necessario o
            // (Point3D) na frente
            newGrid.Grid.Origem = (Point3D) this.Grid.Origem.Clone();
            newGrid.Grid.AngRotacao = this.Grid.AngRotacao;

            this.Grid.ListGrids.CopiaLinhasGrid(ref newGrid.Grid);
            return newGrid;
        }

        public override Entity[] EntitiesToDraw(TkView view)
        {
            if (view.TipoView == TkView.eTipoView.AllModel3D)
            {
                // In the full 3D view, the generated entities are lifted to the origin's elevation
                // and tagged with this object through EntityData.
                List<Entity> entities = Grid.GeraGrids();
                foreach (Entity e in entities)
                {
                    e.EntityData = this;
                    e.Translate(0, 0, Grid.Origem.Z);
                }
                return entities.ToArray();

            }
            else if (view.TipoView == TkView.eTipoView.Plano3D)
            {
                List<Entity> entities = Grid.GeraGrids(view.PlanoView);
                foreach (Entity e in entities)
                {
                    if (e is Line)
                    {
                        Line ln = e as Line;
                        // In a plane view, the generated coordinates are local to PlanoView, and
                        // PointAt maps each line end into model space.
                        ln.StartPoint = view.PlanoView.PointAt(TsGeometry.FromPoint3D(ln.StartPoint));
                        ln.EndPoint = view.PlanoView.PointAt(TsGeometry.FromPoint3D(ln.EndPoint));
                    }
                    else if (e is Text)
                    {
                        Text tx = e as Text;
                        // Each text gets a clone of the view plane moved to its mapped insertion
                        // point, so it lies in the view plane without altering PlanoView itself.
                        Plane plane = (Plane)view.PlanoView.Clone();
                        plane.Origin = view.PlanoView.PointAt(TsGeometry.FromPoint3D(tx.InsertionPoint));
                        tx.Plane = plane;
                    }
                    e.EntityData = this;

                }
                return entities.ToArray();
            }
            else
            {
                // Other view types get the entities exactly as generated, with no placement and no
                // EntityData.
                List<Entity> entities = Grid.GeraGrids(view.PlanoView);
                return entities.ToArray();
            }
        }

        public void CreateCoordenadas(string stringCoord, string stringLabel, TkClasses.Grid.eTipoGrid tipo)
        {
            // Only Z-type grids pass false to LeStringCoord.
            bool bNotZ = (tipo != TkClasses.Grid.eTipoGrid.Z);
            double[] values = Grid.LeStringCoord(stringCoord, bNotZ);
            string[] labels = GetLabels(stringLabel);

            for (int i = 0; i < values.Length; i ++)
            {
                // A value without a matching label gets "?", and extra labels are ignored; each
                // value is rounded to two decimals, so 1234.567 becomes 1234.57.
                string labelText = (i < labels.Length) ? labels[i] : "?";
                Grid.AddGrid(tipo, labelText, Math.Round(values[i], 2));
            }

        }

        private static string[] GetLabels(string s)
        {
            List<string> list = new List<string>();
            // GetToken consumes tokens from s through the ref, and the first empty token ends the
            // loop, so an empty string yields no labels.
            for (string token = StringUtil.GetToken(ref s); token != ""; token = StringUtil.GetToken(ref s) )
            {
                list.Add(token);
            }
            return list.ToArray();
        }

        #region ITkLoadSave

        public override int GetLoadSaveID()
        {
            return 22;
        }
        public override bool SaveToFile(BinaryWriter writer)
        {
            try
            {
                // The layout is ID 22, a version byte, the Grids data, then the base data.
                writer.Write(22);
                writer.Write((byte)0); // version
                if (!this.Grid.SaveToFile(writer))
                    return false;
                return base.SaveToFile(writer);
            }
            catch
            {
                // Any exception during writing is reported as false instead of being thrown.
                return false;
            }
        }

        public override bool ReadFromFile(BinaryReader reader)
        {
            try
            {
                // A record with another ID is rejected before anything is changed.
                if (reader.ReadInt32() != 22)
                    return false;

                int ver = reader.ReadByte();

                // A fresh Grids is created so that lines held before the load are not kept.
                this.Grid = new Grids();

                if (!this.Grid.ReadFromFile(reader))
                    return false;
                return base.ReadFromFile(reader);
            }
            catch
            {
                return false;
            }
        }

        #endregion
    }
}
