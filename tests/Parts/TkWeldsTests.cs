using System.Linq;
using System.Windows.Forms;
using TkWelds;
using Xunit;

namespace Tests.Parts
{
    public class TkWeldsTests
    {
        static T C<T>(Form f, string name) where T : Control => (T)f.Controls.Find(name, true).Single();

        [Fact]
        public void WeldTypeConfig_ModifyStoresTheSettingAndSelectingTheTypeShowsItAgain()
        {
            var before = WeldTypeSetting.WeldTypeSettingList.ToList();
            int plug = System.Array.IndexOf(WeldComboBox.types, WeldTypes.WeldTypeEnum.WELD_TYPE_PLUG);
            int fillet = System.Array.IndexOf(WeldComboBox.types, WeldTypes.WeldTypeEnum.Fillet);
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            try
            {
                using (var frm = new FrmWeldTypeConfig())
                {
                    frm.Show();
                    var cb = C<ComboBox>(frm, "cbWeldType");
                    cb.SelectedIndex = plug;                 // no setting yet: fields cleared
                    Assert.Equal("0.00", C<TextBox>(frm, "tbMaxSize").Text);
                    C<TextBox>(frm, "tbMinSize").Text = "4";
                    C<TextBox>(frm, "tbMaxSize").Text = "20";
                    C<TextBox>(frm, "tbDefaultSize").Text = "8";
                    C<TextBox>(frm, "tbRefText").Text = "PP PT";
                    C<CheckBox>(frm, "checkHasPrefix").Checked = true;
                    C<Button>(frm, "btModify").PerformClick();

                    cb.SelectedIndex = fillet;
                    Assert.Equal("50.00", C<TextBox>(frm, "tbMaxSize").Text);
                    Assert.False(C<CheckBox>(frm, "checkHasPrefix").Checked);

                    cb.SelectedIndex = plug;
                    Assert.Equal("20.00", C<TextBox>(frm, "tbMaxSize").Text);
                    Assert.Equal("8.00", C<TextBox>(frm, "tbDefaultSize").Text);
                    Assert.Equal("PP PT ", C<TextBox>(frm, "tbRefText").Text);
                    Assert.True(C<CheckBox>(frm, "checkHasPrefix").Checked);
                }
                var s = WeldTypeSetting.WeldTypeSettingList.Single(x => x.WeldType == WeldTypes.WeldTypeEnum.WELD_TYPE_PLUG);
                Assert.Equal(new[] { 4.0, 20.0, 8.0 }, new[] { s.MinSize, s.MaxSize, s.DefaultSize });
                Assert.Equal(new[] { "PP", "PT" }, s.RefTextContains);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                WeldTypeSetting.WeldTypeSettingList.Clear();
                WeldTypeSetting.WeldTypeSettingList.AddRange(before);
            }
        }

        [Fact]
        public void Triangle_EdgeFromASideExtensionIsCutWhereItEntersTheTriangle()
        {
            var t = new Triangle(new devDept.Geometry.Point3D(0, 0, 0), new devDept.Geometry.Point3D(100, 0, 0), new devDept.Geometry.Point3D(0, 100, 0));
            var l = t.GetLineAtTriangle(new devDept.Eyeshot.Entities.Line(new devDept.Geometry.Point3D(150, 0, 0), new devDept.Geometry.Point3D(10, 10, 0)), 2.0, Triangle.WeldLocationEnum.AtFace);
            // from (96.15,3.85), where the edge enters the triangle, to (10,10)
            Assert.Equal(86.374, l.Length(), 2);
        }
    }
}
