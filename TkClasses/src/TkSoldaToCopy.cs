/*
 * Checks whether a weld, moved by a copy transform, still lands on a pair of parts that can be
 * welded, and builds the moved weld when it does. TryToCopy runs three checks in order, and each
 * one uses the parts found by the one before: the moved weld mesh must clash with two parts, those
 * parts must not sit in two different assemblies, and every moved weld line must match, within
 * 0.3, a line where the two part meshes meet.
 */
using devDept.Eyeshot.Entities;
using TkWelds;

namespace TkClasses
{
    class TkSoldaToCopy
    {
        TkSolda originalWeld;
        TkCopy tipoCopia;

        internal TkSoldaToCopy(TkSolda originalWeld, TkCopy tipoCopia)
        {
            this.originalWeld = originalWeld;
            // The stored object is what GetCopy returns, and it applies the same transform to the
            // weld, its mesh and its lines.
            this.tipoCopia = tipoCopia.GetCopy();
        }

        internal bool TryToCopy(out TkSolda copiedWeld)
        {
            copiedWeld = null;
            if (WeldPartsFound(out TkPeca part1, out TkPeca part2))
            {
                if (PartsCanBeWelded(part1, part2, out TkPeca mainPart, out TkPeca secPart))
                {
                    if (AreWeldLinesCompatible(part1, part2))
                    {
                        copiedWeld = tipoCopia.GetCopy(originalWeld, mainPart.Identificador.ID,
                                                       secPart.Identificador.ID);
                        return true;
                    }
                }
            }
            return false;
        }

        private bool WeldPartsFound(out TkPeca part1, out TkPeca part2)
        {
            part1 = null;
            part2 = null;
            // Passing false keeps the weld cylinders whole instead of trimming them by the
            // original parts, so the moved mesh still overlaps the parts it should touch.
            var copiedWeldMesh = tipoCopia.GetCopy(WeldMesh.GetMeshWelds(originalWeld, false));
            return Welding.FindPartsToWeld(copiedWeldMesh, out part1, out part2);
        }
        /// <summary>
        /// Picks the roles. With no assemblies, part1 is main; when only one part has an assembly,
        /// that part is main. In a shared assembly, part1 stays main only if it is the assembly's
        /// main part, else part2 is main. Parts in two different assemblies are rejected.
        /// </summary>
        private bool PartsCanBeWelded(TkPeca part1, TkPeca part2, out TkPeca mainPart, out TkPeca secPart)
        {
            mainPart = part1;
            secPart = part2;
            var ass1 = part1.Assembly.GetAssembly();
            var ass2 = part2.Assembly.GetAssembly();

            if (ass1 == null)
            {
                if (ass2 != null)
                {
                    mainPart = part2;
                    secPart = part1;
                }
                return true;
            }

            if (ass2 == null)
                return true;

            if (ass2 == ass1)
            {
                if (ass1.MainPartID != part1.Identificador.ID)
                {
                    mainPart = part2;
                    secPart = part1;
                }
                return true;
            }
            return false;
        }
        private bool AreWeldLinesCompatible(TkPeca part1, TkPeca part2)
        {
            //selecionar as linhas da solda original
            var originalLines = WeldMesh.GetWeldedLines(originalWeld);

            //criar uma cópia de cada linha para ser aplicada sobre as peças que podem e devem ser copiadas
            var copiedLines = tipoCopia.GetCopy(originalLines);

            var weldLinesPart1Part2 = GetWeldLinesPart1Part2(part1, part2);
            if (weldLinesPart1Part2 != null)
            {
                foreach (Line line in copiedLines)
                {
                    // A negative index counts as no match, and one unmatched line rejects the
                    // whole copy.
                    if (weldLinesPart1Part2.IndexLine(line, 0.3) < 0)
                        return false;
                }
                return true;
            }
            return false;
        }

        private LineCollection GetWeldLinesPart1Part2(TkPeca part1, TkPeca part2)
        {
            var p1 = part1.GetMesh(true, false);
            var p2 = part2.GetMesh(true, false);
            if (p1 == null || p2 == null) return null;
            CreateWelds cWelds = new CreateWelds(p1, p2);
            return new LineCollection(cWelds.Welds);
        }
    }
}
