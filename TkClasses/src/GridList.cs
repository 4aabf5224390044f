/*
 * Holds the grid lines in insertion order and keeps per-axis extents that are updated as lines are
 * added. The lists can be searched by type and coordinate or by name, copied into another Grids
 * object, and written out as text, with even spacings compressed into count*distance.
 */
using System;
using System.Collections.Generic;


namespace TkClasses
{
    class GridList
    {
        internal List<Grid> listGrids;
        /// <summary>
        /// Extents per axis, left at 0 for any axis that has no grid yet.
        /// </summary>
        double minX, minY, maxX, maxY, minZ, maxZ;

        internal GridList()
        {
            listGrids = new List<Grid>();
            minX = 0;
            minY = 0;
            maxX = 0;
            maxY = 0;
            minZ = 0;
            maxZ = 0;
        }

        internal List<Grid> GetListLinhasGrid
        {
            get { return listGrids; }
        }

        internal void GetMinMax(out double MinX, out double MinY, out double MinZ, out double MaxX, out double MaxY, out double MaxZ)
        {
            MinX = minX;
            MinY = minY;
            MinZ = minZ;
            MaxX = maxX;
            MaxY = maxY;
            MaxZ = maxZ;
        }

        /// <summary>
        /// Uses exact floating-point equality on Coord, so a value that differs only by rounding
        /// will not match.
        /// </summary>
        internal Grid FindGrid(Grid.eTipoGrid tipo, double coord)
        {
            foreach (Grid grid in listGrids)
            {
                if (grid.Tipo == tipo && grid.Coord == coord)
                    return grid;
            }
            return null;
        }

        internal Grid FindGrid(string nomeGrid)
        {
            foreach (Grid grid in listGrids)
            {
                if (grid.Nome == nomeGrid)
                    return grid;
            }
            return null;
        }

        /// <summary>
        /// Each grid is re-added through AddGrid, so the target's extents are updated as well.
        /// </summary>
        public void CopiaLinhasGrid(ref Grids newGrids)
        {
            foreach (Grid g in listGrids)
                newGrids.ListGrids.AddGrid(g.Tipo, g.Nome, g.Coord);
        }

        /// <summary>
        /// Z grids are listed as absolute coordinates separated by spaces. X and Y grids are listed
        /// as spacings taken in list order, where the first spacing is measured from 0. A run of
        /// spacings that differ by less than 0.01 is written as count*spacing; for example, X grids
        /// at 0, 5, 10, 15 and 20 give "0 4*5", and grids at 2, 8 and 14 give "2 2*6". A type with
        /// no grids gives an empty string.
        /// </summary>
        internal string StringCoord(Grid.eTipoGrid tipo)
        {
            string str = "";
            bool first = true;

            if (tipo == Grid.eTipoGrid.Z)
            {
                foreach (Grid grid in listGrids)
                {
                    if (grid.Tipo == Grid.eTipoGrid.Z)
                    {
                        if (first)
                        {
                            str = grid.Coord.ToString();
                            first = false;
                        }
                        else
                            str += " " + grid.Coord.ToString();
                    }
                }
                return str;
            }

            //implementação q comprime o texto
            double coordAtual = 0;
            double coordAnt = 0;
            double dist = 0;
            int count = 0;
            foreach (Grid grid in listGrids)
            {
                if (grid.Tipo == tipo)
                {
                    if (first)
                    {
                        dist = grid.Coord - 0;
                        coordAnt = grid.Coord;
                        first = false;
                        count = 1;
                    }
                    else
                    {
                        double diff = grid.Coord - coordAnt;
                        coordAnt = grid.Coord;

                        if (Math.Abs(diff - dist) < 0.01)
                        {
                            count++;
                        }
                        else
                        {
                            // A spacing is written only when a different one arrives, so the last
                            // run is still pending when the loop ends.
                            if (count > 1) 
                                str = str + count.ToString() + "*";

                            str = str + dist.ToString() + " ";
                            
                            dist = diff;
                            count = 1;
                        }
                    }
                }
            }

            // Writes the pending run; count stays 0 only when no grid of this type exists.
            if (count > 0)
            {
                if (count > 1) 
                    str = str + count.ToString() + "*";

                str += dist.ToString();
            }
            return str;
        }

        /// <summary>
        /// Each name is followed by a space, so a non-empty result ends with a trailing space.
        /// </summary>
        internal string StringNome(Grid.eTipoGrid tipo)
        {
            string str = "";
            foreach (Grid grid in listGrids)
            {
                if (grid.Tipo == tipo)
                    str = str + grid.Nome + " ";
            }
            return str;
        }

        internal bool firstGrid(Grid.eTipoGrid tipo)
        {
            foreach (Grid grid in listGrids)
            {
                if (grid.Tipo == tipo)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// firstGrid must run before the new grid is appended, so the first grid of an axis sets
        /// both extents to its coordinate and does not get compared with the initial zeros.
        /// </summary>
        internal void AddGrid(Grid.eTipoGrid tipo, string nome, double coord)
        {
            if (firstGrid(tipo))
            {
                switch (tipo)
                {
                    case Grid.eTipoGrid.X:
                        minX = coord;
                        maxX = coord;
                        break;
                    case Grid.eTipoGrid.Y:
                        minY = coord;
                        maxY = coord;
                        break;
                    case Grid.eTipoGrid.Z:
                        minZ = coord;
                        maxZ = coord;
                        break;
                }
            }
            else
            {
                switch (tipo)
                {
                    case Grid.eTipoGrid.X:
                        if (coord < minX)
                            minX = coord;

                        if (coord > maxX)
                            maxX = coord;
                        break;
                    case Grid.eTipoGrid.Y:
                        if (coord < minY)
                            minY = coord;

                        if (coord > maxY)
                            maxY = coord;
                        break;
                    case Grid.eTipoGrid.Z:
                        if (coord < minZ)
                            minZ = coord;

                        if (coord > maxZ)
                            maxZ = coord;
                        break;
                }
            }

            listGrids.Add(new Grid(nome, tipo, coord));
        }

        public void Clear()
        {
            listGrids.Clear();
            minX = 0;
            minY = 0;
            maxX = 0;
            maxY = 0;
            minZ = 0;
            maxZ = 0;
        }
    }
}
