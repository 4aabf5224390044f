/*
 * Round-trip tests for the binary persistence helpers. A profile table is saved to a temporary
 * file with its header and loaded into a fresh table. A block and four kinds of entity are written
 * one after another on a single BinaryWriter and read back in the same order: the block first,
 * then one ReadEntity per saved entity, after which the stream must be fully consumed. A third
 * test checks refusals: an entity kind with no type code writes nothing, and a record whose kind
 * byte is swapped fails to read. Each temporary file is deleted in a finally block.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System.Linq;
using DorviNia;
using WeldeTia;
using Xunit;
using Point = devDept.Eyeshot.Entities.Point;

namespace Tests.DorviNia
{
    public class LoadSaveTests
    {
        /// <summary>
        /// Both points are rounded to 9 decimal places before comparing, so tiny floating
        /// differences from a double round trip still pass.
        /// </summary>
        static void AssertPoint(Point3D expected, Point3D actual)
        {
            Assert.Equal(expected.X, actual.X, 9);
            Assert.Equal(expected.Y, actual.Y, 9);
            Assert.Equal(expected.Z, actual.Z, 9);
        }

        [Fact]
        public void ProfileTableOfMixedKindsRoundTripsThroughAZalnovanFile()
        {
            var table = new TabelaBitolas(true);
            // The table built with true must hold more than five distinct profile classes, so the
            // round trip covers many record kinds rather than one.
            Assert.True(table.ListaPerfis.Select(b => b.GetType()).Distinct().Count() > 5);
            string file = Path.GetTempFileName();
            try
            {
                // The save runs through Helpers.Dialogs.AutoClose, and any message it returns
                // fails the test.
                var messages = Helpers.Dialogs.AutoClose(() => table.SalvaTabela(file));
                Assert.Empty(messages);
                // The format check depends on the object kind: the same file is accepted as
                // TabelaBitolas and refused as TabelaMateriais.
                Assert.True(LoadSaveUtil.IsZalnovanFileFormat(file, LoadSave.IDObjectEnum.TabelaBitolas));
                Assert.False(LoadSaveUtil.IsZalnovanFileFormat(file, LoadSave.IDObjectEnum.TabelaMateriais));

                var loaded = new TabelaBitolas(false);
                Assert.True(LoadSave.Load(loaded, file));
                // Profiles are compared in order by class name, Bitola and Area, so a reordered,
                // missing or retyped profile fails.
                Assert.Equal(table.ListaPerfis.Select(b => b.GetType().Name + " " + b.Bitola + " " + b.Area),
                             loaded.ListaPerfis.Select(b => b.GetType().Name + " " + b.Bitola + " " + b.Area));

                // A file without the header is not read, and the table is left as it was.
                byte[] bytes = File.ReadAllBytes(file);
                // Overwriting the second byte with 'X' spoils the header; Load must then return
                // false and add no profiles to the target table.
                bytes[1] = (byte)'X';
                File.WriteAllBytes(file, bytes);
                var other = new TabelaBitolas(false);
                Assert.False(LoadSave.Load(other, file));
                Assert.Empty(other.ListaPerfis);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void MixedEntitiesAndABlockRoundTripThroughAFile()
        {
            var block = new Block("Sym");
            block.Entities.Add(new Line(new Point3D(0, 0, 0), new Point3D(10, 0, 0)) { Color = Color.Red, LayerName = "L1", LineTypeName = "Dash" });
            block.Entities.Add(new Arc(new Point3D(0, 0, 0), new Point3D(5, 0, 0), new Point3D(0, 5, 0)));
            // The Point is dropped on save, so the block read back holds only the line and the
            // arc.
            block.Entities.Add(new Point(new Point3D(1, 1, 1)));   // a kind LoadSave does not know: left out

            // The reference's insertion point and 0.5 scale are checked further down by applying
            // both transformations to the same sample point rather than by comparing fields.
            var reference = new BlockReference(new Point3D(100, 50, 0), "Sym", 0.5) { LayerName = "Refs" };
            reference.Attributes["TAG"] = new AttributeReference("A-1");
            var curve = new CompositeCurve(new Line(new Point3D(0, 0, 0), new Point3D(4, 0, 0)),
                                           new Line(new Point3D(4, 0, 0), new Point3D(4, 3, 0)));
            // TextOverride is set to null so the read can show that a null override stays null
            // rather than becoming some other value.
            var dim = new LinearDim(Plane.XY, new Point3D(0, 0, 0), new Point3D(8, 0, 0), new Point3D(4, 2, 0), 2.5) { TextOverride = null, Precision = 3 };
            var text = new Text(Plane.XY, new Point3D(1, 2, 0), "Beam B1", 1.5) { StyleName = "Std" };
            var entities = new List<Entity> { reference, curve, dim, text };

            string file = Path.GetTempFileName();
            try
            {
                // All five records go into one file; disposing the writer before the reader opens
                // makes sure the bytes have been flushed.
                using (var writer = new BinaryWriter(File.Create(file)))
                {
                    Assert.True(LoadSaveBlocks.SaveBlock(writer, block));
                    foreach (Entity e in entities)
                        Assert.True(LoadSave.SaveEntity(writer, e, out bool sub));
                }

                var read = new List<Entity>();
                Block block2 = null;
                using (var reader = new BinaryReader(File.OpenRead(file)))
                {
                    // ReadBlock fills block2 through ref, starting from null.
                    Assert.True(LoadSaveBlocks.ReadBlock(reader, ref block2));
                    for (int i = 0; i < entities.Count; i++)
                    {
                        // Records are read in the order they were written; each ReadEntity must
                        // pick up where the previous record ended.
                        Assert.True(LoadSave.ReadEntity(reader, out Entity e, false, true));
                        read.Add(e);
                    }
                    // Position equal to length shows the reads consumed exactly the bytes the
                    // writes produced; an over-read or under-read would leave them different.
                    Assert.Equal(reader.BaseStream.Length, reader.BaseStream.Position);
                }

                Assert.Equal("Sym", block2.Name);
                Assert.Equal(2, block2.Entities.Count);
                var line = Assert.IsType<Line>(block2.Entities[0]);
                AssertPoint(new Point3D(10, 0, 0), line.EndPoint);
                Assert.Equal(Color.Red.ToArgb(), line.Color.ToArgb());
                Assert.Equal("L1", line.LayerName);
                Assert.Equal("Dash", line.LineTypeName);
                var arc = Assert.IsType<Arc>(block2.Entities[1]);
                AssertPoint(new Point3D(0, 5, 0), arc.EndPoint);

                var reference2 = Assert.IsType<BlockReference>(read[0]);
                Assert.Equal("Sym", reference2.BlockName);
                Assert.Equal("A-1", reference2.Attributes["TAG"].Value);
                Assert.Equal("Refs", reference2.LayerName);
                // Applying both transformations to (1, 2, 3) checks the insertion point and the
                // scale in one comparison.
                AssertPoint(reference.Transformation.Apply(new Point3D(1, 2, 3)), reference2.Transformation.Apply(new Point3D(1, 2, 3)));

                var curve2 = Assert.IsType<CompositeCurve>(read[1]);
                Assert.Equal(2, curve2.CurveList.Count);
                AssertPoint(new Point3D(4, 3, 0), ((Line)curve2.CurveList[1]).EndPoint);

                var dim2 = Assert.IsType<LinearDim>(read[2]);
                AssertPoint(new Point3D(8, 0, 0), dim2.ExtLine2);
                Assert.Null(dim2.TextOverride);
                Assert.Equal(3, dim2.Precision);

                var text2 = Assert.IsType<Text>(read[3]);
                Assert.Equal("Beam B1", text2.TextString);
                Assert.Equal("Std", text2.StyleName);
                // Comparing the Z axis checks that the text plane's orientation survived, not only
                // the insertion point.
                AssertPoint(Plane.XY.AxisZ, text2.Plane.AxisZ);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void UnknownOrForeignDataIsRefused()
        {
            // Point has no type code, so GetTypeEntity gives unknown and SaveEntity returns false
            // without writing a byte.
            Assert.Equal(TypeEntity.unknown, LoadSave.GetTypeEntity(new Point(new Point3D())));
            var ms = new MemoryStream();
            var writer = new BinaryWriter(ms);
            Assert.False(LoadSave.SaveEntity(writer, new Point(new Point3D()), out bool sub));
            Assert.Equal(0, ms.Length);

            // A record of one kind read as another fails instead of giving a wrong entity.
            Assert.True(LoadSave.SaveEntity(writer, new Line(new Point3D(), new Point3D(1, 0, 0)), out sub));
            // The line is written and then its first byte is overwritten with the circle code; the
            // read must return false and leave e null rather than build a circle from line data.
            ms.Position = 0;
            ms.WriteByte((byte)TypeEntity.circle);
            ms.Position = 0;
            Assert.False(LoadSave.ReadEntity(new BinaryReader(ms), out Entity e, true, true));
            Assert.Null(e);
        }
    }
}
