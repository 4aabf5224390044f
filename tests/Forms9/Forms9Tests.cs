using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using DorviNia;
using Tests.Helpers;
using TkClasses;
using Xunit;
using Xunit.Abstractions;

namespace Tests.Forms9
{
    [Collection("Forms7")]
    public class Forms9Tests
    {
        readonly ITestOutputHelper o;
        public Forms9Tests(ITestOutputHelper o) { this.o = o; }

        static TkViewPort NovoModelo()
        {
            new TkModel();
            return new TkViewPort();
        }

        static TkBarraViga Viga(TkViewPort vp, Point3D p1, Point3D p2)
        {
            List<TkBarraViga> antes = vp.Model.TkObjects.GetListTkObject.OfType<TkBarraViga>().ToList();
            Dialogs.AutoClose(() =>
            {
                TkCommand_InsereViga.Do(false, vp);
                vp.GetLineFunc(p1, p2, out bool _);
            });
            vp.ClearAllPreviousCommandData(true);
            return vp.Model.TkObjects.GetListTkObject.OfType<TkBarraViga>().Except(antes).Single();
        }

        static Entity Ent(TkViewPort vp, TkObject tk) => vp.Entities.First(e => e.EntityData == tk);

        static void RunWork(TkViewPort vp)
        {
            while (vp.ListDoWork.Count > 0) { var w = vp.ListDoWork[0]; vp.ListDoWork.RemoveAt(0); w(); }
        }

        [Fact]
        public void Explore()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga a = Viga(vp, new Point3D(0, 0, 0), new Point3D(3000, 0, 0));
            TkBarraViga b = Viga(vp, new Point3D(3000, 0, 0), new Point3D(3000, 0, 3000));
            var texts = Dialogs.AutoClose(() =>
            {
                TkCommand_SoldaPeca.Do(false, vp);
                vp.SelectSingleEntity(Ent(vp, a));
                RunWork(vp);
                vp.SelectSingleEntity(Ent(vp, b));
            });
            foreach (var t in texts) o.WriteLine("dlg: " + t);
            foreach (var s in vp.Model.Welds.AllWelds) o.WriteLine("weld: " + s + " " + s.Above.Type + " " + s.WeldMainPart + "-" + s.WeldSecnPart);
        }
    }
}
