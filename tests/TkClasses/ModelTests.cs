/*
 * Tests the core model. A new TkModel followed by a new TkViewPort forms a fresh model, and beams
 * are inserted by running the insert-beam command and feeding its line callback. Results are read
 * from the model's object list and from the viewport entities. The checks cover a beam's weight
 * and mesh size, and a save and load round trip of a beam with offsets, a point and a partly
 * erased reference drawing. They also cover the preferences form's environment preset and units,
 * which are global and are reset in finally.
 */
using System;
using System.IO;
using System.Linq;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using DorviNia;
using TkClasses;
using Xunit;

namespace Tests.Core
{
    /// <summary>
    /// The model and its main viewport as a start creates them (new TkModel, then new TkViewPort),
    /// driven through the commands and the model file.
    /// </summary>
    [Collection("Forms7")]
    public class ModelTests
    {
        /// <summary>
        /// The model instance is not stored; callers reach it through the returned viewport's
        /// Model.
        /// </summary>
        static TkViewPort NovoModelo()
        {
            new TkModel();
            return new TkViewPort();
        }

        /// <summary>
        /// Starts the command, supplies both end points through GetLineFunc as a user pick would,
        /// and returns the newest beam in the model.
        /// </summary>
        static TkBarraViga InsereViga(TkViewPort vp, Point3D p1, Point3D p2)
        {
            TkCommand_InsereViga.Do(false, vp);
            vp.GetLineFunc(p1, p2, out bool _);
            return vp.Model.TkObjects.GetListTkObject.OfType<TkBarraViga>().Last();
        }

        [Fact]
        public void InsertedBeam_GetsItsMeshAndWeight()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga viga = InsereViga(vp, new Point3D(0, 0, 0), new Point3D(6000, 0, 0));

            // W250X17.9: 251 high, 101 wide, 23.1 cm2; A36 at 7850 kg/m3.
            Assert.Equal("W250X17.9", viga.Bitola);
            // 6 m × 23.1 cm2 × 0.785 kg per metre per cm2 = 108.8 kg, compared to one decimal;
            // 0.785 follows from 7850 kg/m3.
            Assert.Equal(6 * 23.1 * 0.785, viga.Peso, 1);

            Mesh mesh = vp.Entities.OfType<Mesh>().Single(m => m.EntityData == viga);
            double[] lados = { mesh.BoxMax.X - mesh.BoxMin.X, mesh.BoxMax.Y - mesh.BoxMin.Y, mesh.BoxMax.Z - mesh.BoxMin.Z };
            // Sorting the box sides makes the check independent of the mesh's orientation: the
            // smallest is the width 101, then the height 251, then the length 6000.
            Array.Sort(lados);
            Assert.Equal(101, lados[0], 0);
            Assert.Equal(251, lados[1], 0);
            Assert.Equal(6000, lados[2], 0);
            // The command asks for the next beam.
            Assert.True(vp.gettingLine);
        }

        [Fact]
        public void SavedModel_OpensWithTheSameObjects()
        {
            TkViewPort vp = NovoModelo();
            // The beam runs from (0,0,0) to (0,4000,3000), so the end point's Y and Z are checked
            // after loading.
            TkBarraViga viga = InsereViga(vp, new Point3D(0, 0, 0), new Point3D(0, 4000, 3000));
            // The offsets are given in the order Dx1, Dy1, Dz1, Dx2, Dy2, Dz2, matching the
            // comparison after loading.
            viga.Geometry.SetOffsets(-50, 0, 0, 20, 0, 0);
            new TkPonto(new Point3D(10, 20, 30)).Insert();
            // An imported drawing with one of its two lines removed.
            var desenho = new TkReferenceDrawing();
            Line l1 = new Line(new Point3D(0, 0, 0), new Point3D(100, 0, 0)), l2 = new Line(new Point3D(0, 0, 0), new Point3D(0, 70, 0));
            desenho.AddEntities(new System.Collections.Generic.List<Entity> { l1, l2 });
            desenho.InsertAndDraw();
            desenho.EraseEntities(new System.Collections.Generic.List<Entity> { l1 });
            desenho.Redraw();
            // After the erase and Redraw, only l2 is drawn for the drawing.
            Assert.Equal(new Entity[] { l2 }, vp.Entities.Where(e => e.EntityData == desenho));
            string file = Path.Combine(Path.GetTempPath(), "core-model-" + Guid.NewGuid() + ".mod");
            try
            {
                Assert.True(LoadSave.Save(vp.Model, file));

                TkModel lido = new TkModel();
                Assert.True(LoadSave.Load(lido, file));

                var objs = lido.TkObjects.GetListTkObject;
                TkBarraViga v2 = objs.OfType<TkBarraViga>().Single();
                Assert.Equal(viga.Identificador.ID, v2.Identificador.ID);
                Assert.Equal("W250X17.9", v2.Bitola);
                Assert.Equal(4000, v2.Geometry.EndPoint.Y, 6);
                Assert.Equal(3000, v2.Geometry.EndPoint.Z, 6);
                Assert.Equal(new[] { -50.0, 0, 0, 20, 0, 0 }, new[] { v2.Geometry.Dx1, v2.Geometry.Dy1, v2.Geometry.Dz1, v2.Geometry.Dx2, v2.Geometry.Dy2, v2.Geometry.Dz2 });
                Assert.Equal(20, objs.OfType<TkPonto>().Single().Position.Y, 6);
                // The reference drawing comes back with only the line it kept, which ends at Y 70.
                Line lida = (Line)objs.OfType<TkReferenceDrawing>().Single().EntitiesToDraw(new TkView()).Single();
                Assert.Equal(70, lida.EndPoint.Y, 6);
                // Three objects remain: the beam, the point and the drawing.
                Assert.Equal(3, objs.Count);
            }
            finally
            {
                File.Delete(file);
            }
        }
    
        [Fact]
        public void Preferences_EnvironmentPresetSetsItsUnitsOnlyWhenChanged()
        {
            TkViewPort vp = NovoModelo();
            try
            {
                // Choosing preset index 1 and pressing OK must switch length to ft_in and weight
                // to lb.
                var frm = new FrmPreferencias(vp.Model);
                frm.Show();
                ((System.Windows.Forms.ComboBox)frm.Controls.Find("cbEnvironment", true)[0]).SelectedIndex = 1;
                ((System.Windows.Forms.Button)frm.Controls.Find("btOK", true)[0]).PerformClick();
                frm.Close();
                Assert.Equal(UserUnits.LenghtUnitsEnum.ft_in, UserUnits.LengthUnit);
                Assert.Equal(UserUnits.WeightUnitsEnum.lb, UserUnits.WeightUnit);

                // The same preset again keeps the units the user chose.
                frm = new FrmPreferencias(vp.Model);
                frm.Show();
                // The form reopens on the same preset; because the preset is unchanged, the length
                // unit m picked here is kept after OK.
                Assert.Equal(1, ((System.Windows.Forms.ComboBox)frm.Controls.Find("cbEnvironment", true)[0]).SelectedIndex);
                ((System.Windows.Forms.ComboBox)frm.Controls.Find("cbLengthUnits", true)[0]).SelectedIndex = (int)UserUnits.LenghtUnitsEnum.m;
                ((System.Windows.Forms.Button)frm.Controls.Find("btOK", true)[0]).PerformClick();
                frm.Close();
                Assert.Equal(UserUnits.LenghtUnitsEnum.m, UserUnits.LengthUnit);
            }
            finally
            {
                // Units are global, so the default environment is restored here; the assertion
                // below expects mm afterwards.
                global::TkClasses.Environment.SetDefault(global::TkClasses.Environment.CreateBrasilEnvironment());
            }
            Assert.Equal(UserUnits.LenghtUnitsEnum.mm, UserUnits.LengthUnit);
        }
    }
}
