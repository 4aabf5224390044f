/*
 * Undo and redo commands (DorviNia.cCommand) for edits to bars, plate and poly-beam contour
 * points, bolt group parts, cut planes, booleans, assemblies and welds. Each command keeps
 * references to the model and the edited objects and captures what it needs in its constructor.
 * Undo applies one operation and ReDo applies its opposite; each then redraws where needed and
 * posts a message to model.ViewPorts, mostly text from TkLanguages.cLanguage.GetString. Several
 * commands swap stored and live state, so one method serves both directions. Commands that
 * snapshot state in their constructor must be built before the edit is applied.
 */
using devDept.Geometry;
using devDept.Eyeshot;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DorviNia;

namespace TkClasses
{
    /// <summary>
    /// Restores name, section, material name, class and, for TkBarraViga, the geometry fields of a
    /// set of beams from a snapshot, toggling between two states on each call.
    /// </summary>
    public class UndoBarraProps : DorviNia.cCommand
    {
        List<TkBarra> listBarras;
        List<TkBarra> listBarrasAntigas;
        TkModel model;

        public UndoBarraProps(TkModel model, List<TkBarraViga> listVigas)
		{
            this.model = model;
            // Snapshot copies are taken in the same order as listBarras, and ChangeProps pairs the
            // two lists by index.
            listBarras = new List<TkBarra>();
            foreach (TkBarraViga tp in listVigas)
                listBarras.Add(tp as TkBarra);

            listBarrasAntigas = new List<TkBarra>();
            foreach (TkBarra tp in listBarras)
            {
                listBarrasAntigas.Add(tp.GetCopy() as TkBarra);
            }
        }

        private void ChangeProps()
        {
            // The current live state is copied first, because the loop below overwrites it.
            List<TkBarra> auxiliar = new List<TkBarra>();
            foreach (TkBarra tp in listBarras)
            {
                auxiliar.Add(tp.GetCopy() as TkBarra);
            }

            // Swap trace: if a beam's Bitola was A when the command was built and is B now,
            // ChangeProps sets it to A and the snapshot becomes B, so the next call sets B again.
            for (int i = 0; i < listBarras.Count; i++)
            {
                TkBarra tp = listBarras[i];
                TkBarra barraAntiga = listBarrasAntigas[i];

                tp.Nome = barraAntiga.Nome;
                tp.Bitola = barraAntiga.Bitola;
                // Only the material name is copied, onto the existing Material object.
                tp.Material.MaterialName = barraAntiga.Material.MaterialName;
                tp.Classe = barraAntiga.Classe;
                // Geometry fields are copied only for TkBarraViga; plain TkBarra instances get
                // only the four properties above.
                if (tp is TkBarraViga)
				{
                    TkBarraViga vg = tp as TkBarraViga;
                    TkBarraViga vgOld = barraAntiga as TkBarraViga;
                    vg.Geometry.Plano = vgOld.Geometry.Plano;
                    vg.Geometry.Rotacao = vgOld.Geometry.Rotacao;
                    vg.Geometry.Depth = vgOld.Geometry.Depth;
                    vg.Geometry.DeslocDepth = vgOld.Geometry.DeslocDepth;
                    vg.Geometry.DeslocPlane = vgOld.Geometry.DeslocPlane;
                    vg.Geometry.AngRotacao = vgOld.Geometry.AngRotacao;
                    vg.Geometry.Dx1 = vgOld.Geometry.Dx1;
                    vg.Geometry.Dx2 = vgOld.Geometry.Dx2;
                    vg.Geometry.Dy1 = vgOld.Geometry.Dy1;
                    vg.Geometry.Dy2 = vgOld.Geometry.Dy2;
                    vg.Geometry.Dz1 = vgOld.Geometry.Dz1;
                    vg.Geometry.Dz2 = vgOld.Geometry.Dz2;

                    vg.Geometry.StartPoint = vgOld.Geometry.StartPoint;
                    vg.Geometry.EndPoint = vgOld.Geometry.EndPoint;
                }

                // Each bar is redrawn as soon as its values are applied.
                tp.Redraw();
            }
            // The pre-change copies become the snapshot for the next call.
            listBarrasAntigas = auxiliar;
        }

        public void Undo()
        {
            ChangeProps();

            // The message ends with the bar count, for example "3x" for three beams.
            this.model.ViewPorts.AddMessage("Undo: " +
                TkLanguages.cLanguage.GetString("UndoBarraProp", 1046, "C:\\Users\\nordavio\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\UndoCommands.cs") + " " + listBarras.Count.ToString() + "x");
        }

        public void ReDo()
        {
            ChangeProps();
            model.ViewPorts.AddMessage("Redo: " + TkLanguages.cLanguage.GetString("UndoBarraProp", 1052, "C:\\Users\\nordavio\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\UndoCommands.cs") + " " + listBarras.Count.ToString() + "x");

        }
    }

    /// <summary>
    /// oldPto is the contour point that was at indexPto before the edit. Undo and ReDo both call
    /// Change, which swaps it with the live point.
    /// </summary>
    public class UndoModifyPointContourPlate : DorviNia.cCommand
    {
        TkModel model;
        TkContourPlate chapa;
        TkContourPoint oldPto;
        int indexPto;
        public UndoModifyPointContourPlate(TkModel model, TkContourPlate chapa, int indexPto, TkContourPoint oldPto)
        {
            this.model = model;
            this.oldPto = oldPto;
            this.indexPto = indexPto;
            this.chapa = chapa;
        }

        private void Redraw()
        {
            // A boolean part is redrawn through its father object, looked up by ID; if the father
            // is not found, nothing is redrawn.
            if (chapa.Status.IsBooleanPart)
            {
                TkObject tkPai = model.TkObjects.FindID(chapa.Status.Father);
                if (tkPai != null)
                    tkPai.Redraw();
            }
            else
                chapa.Redraw();

        }

        private void Change()
        {

            // A copy of the live point is kept before it is replaced, so the next Change can put
            // it back. The stored oldPto instance itself goes into the collection.
            TkContourPoint copiaPonto = chapa.PlateGeometry.PlateContour.PointCollection.Points[indexPto].GetCopy();
            chapa.PlateGeometry.PlateContour.PointCollection.Points[indexPto] = oldPto;
            oldPto = copiaPonto;
            Redraw();
        }

        public void Undo()
        {
            Change();
            this.model.ViewPorts.AddMessage("Undo: " + TkLanguages.cLanguage.GetString("UndoModContour", 1094, "C:\\Users\\nordavio\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\UndoCommands.cs"));
        }

        public void ReDo()
        {
            Change();
            this.model.ViewPorts.AddMessage("Redo: " + TkLanguages.cLanguage.GetString("UndoModContour", 1100, "C:\\Users\\nordavio\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\UndoCommands.cs"));
        }
    }

    /// <summary>
    /// Same swap as UndoModifyPointContourPlate, applied to the contour of a TkBarraPoly; it always
    /// redraws the bar itself.
    /// </summary>
    public class UndoModifyPointPolyBeam : DorviNia.cCommand
    {
        TkModel model;
        TkBarraPoly barra;
        TkContourPoint oldPto;
        int indexPto;
        public UndoModifyPointPolyBeam(TkModel model, TkBarraPoly barra, int indexPto, TkContourPoint oldPto)
        {
            this.model = model;
            this.oldPto = oldPto;
            this.indexPto = indexPto;
            this.barra = barra;
        }

        private void Change()
        {
            TkContourPoint copiaPonto = barra.Contour.PointCollection.Points[indexPto].GetCopy();
            barra.Contour.PointCollection.Points[indexPto] = oldPto;
            oldPto = copiaPonto;
            barra.Redraw();
        }

        public void Undo()
        {
            Change();
            this.model.ViewPorts.AddMessage("Undo: " + TkLanguages.cLanguage.GetString("UndoPolyPtoMod", 1134, "C:\\Users\\nordavio\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\UndoCommands.cs"));
        }

        public void ReDo()
        {
            Change();
            this.model.ViewPorts.AddMessage("Redo: " + TkLanguages.cLanguage.GetString("UndoPolyPtoMod", 1140, "C:\\Users\\nordavio\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\UndoCommands.cs"));
        }
    }

    /// <summary>
    /// Replays a point move on a plate from the original position pto and the three offsets.
    /// </summary>
    public class UndoMovePtoChapa : DorviNia.cCommand
    {
        TkViewPort vp;
        TkContourPlate chapa;
        Point3D pto;
        double dx, dy, dz;

        public UndoMovePtoChapa(TkViewPort vp, TkContourPlate chapa, Point3D pto, double dx, double dy, double dz)
        {
            this.vp = vp;
            this.chapa = chapa;
            this.pto = pto;
            this.dx = dx;
            this.dy = dy;
            this.dz = dz;
        }

        public void Undo()
        {
            // Undo targets the moved position: with pto at (0,0,0) and offsets (10,0,5), it passes
            // (10,0,5) and moves it by (-10,0,-5), back to the origin.
            chapa.PlateGeometry.MovePoint(new Point3D(pto.X + dx, pto.Y + dy, pto.Z + dz), -dx, -dy, -dz);
            if (chapa.Status.IsBooleanPart)
            {
                TkObject tkPai = vp.Model.TkObjects.FindID(chapa.Status.Father);
                if (tkPai != null)
                    tkPai.Redraw();
            }
            else
                chapa.Redraw();
            vp.Model.ViewPorts.AddMessage("Undo: " + TkLanguages.cLanguage.GetString("UndoMovePtoChapa", 1170, "C:\\Users\\nordavio\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\UndoCommands.cs"));
        }

        public void ReDo()
        {
            // ReDo repeats the original move from pto.
            chapa.PlateGeometry.MovePoint(pto, dx, dy, dz);
            if (chapa.Status.IsBooleanPart)
            {
                TkObject tkPai = vp.Model.TkObjects.FindID(chapa.Status.Father);
                if (tkPai != null)
                    tkPai.Redraw();
            }
            else
                chapa.Redraw();
            vp.Model.ViewPorts.AddMessage("Redo: " + TkLanguages.cLanguage.GetString("UndoMovePtoChapa", 1182, "C:\\Users\\nordavio\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\UndoCommands.cs"));
        }
    }

    /// <summary>
    /// list is kept by reference, so later changes to the caller's list change what Undo and ReDo
    /// act on.
    /// </summary>
    public class UndoAddPecasParaf : DorviNia.cCommand
    {
        TkModel model;
        TkBoltGroup tkp;
        List<TkObject> list;

        public UndoAddPecasParaf(TkModel model, TkBoltGroup tkp, List<TkObject> list)
        {
            this.model = model;
            this.tkp = tkp;
            this.list = list;
        }

        public void Undo()
        {
            // Each listed part is removed from the bolt group, then the group is redrawn once
            // after the loop; ReDo adds the parts back.
            foreach (TkObject r in list)
                tkp.RemovePart(r);

            tkp.Redraw();
            this.model.ViewPorts.AddMessage("Undo: " + TkLanguages.cLanguage.GetString("UndoAddPartsBolt", 1203, "C:\\Users\\nordavio\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\UndoCommands.cs"));
        }

        public void ReDo()
        {
            foreach (TkObject r in list)
                tkp.AddPart(r);
            tkp.Redraw();
            this.model.ViewPorts.AddMessage("Redo: " + TkLanguages.cLanguage.GetString("UndoAddPartsBolt", 1210, "C:\\Users\\nordavio\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\UndoCommands.cs"));
        }
    }

    /// <summary>
    /// Inverse of UndoAddPecasParaf: Undo adds the listed parts and ReDo removes them.
    /// </summary>
    public class UndoDelPecasParaf : DorviNia.cCommand
    {
        TkModel model;
        TkBoltGroup tkp;
        List<TkObject> list;

        public UndoDelPecasParaf(TkModel model, TkBoltGroup tkp, List<TkObject> list)
        {
            this.model = model;
            this.tkp = tkp;
            this.list = list;
        }

        public void Undo()
        {
            foreach (TkObject r in list)
                tkp.AddPart(r);
            tkp.Redraw();
            this.model.ViewPorts.AddMessage("Undo: " + TkLanguages.cLanguage.GetString("UndoDelPartsBolt", 1231, "C:\\Users\\nordavio\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\UndoCommands.cs"));
        }

        public void ReDo()
        {
            foreach (TkObject r in list)
                tkp.RemovePart(r);
            tkp.Redraw();
            this.model.ViewPorts.AddMessage("Redo: " + TkLanguages.cLanguage.GetString("UndoDelPartsBolt", 1238, "C:\\Users\\nordavio\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\UndoCommands.cs"));
        }
    }

    /// <summary>
    /// Undo re-inserts and draws the twin bar; ReDo removes and erases it again.
    /// </summary>
    public class UndoExplodeTwin : DorviNia.cCommand
    {
        TkModel model;
        TkBarraTwin twin;
        public UndoExplodeTwin(TkModel model, TkBarraTwin twin)
        {
            this.model = model;
            this.twin = twin;
        }

        public void Undo()
        {
            twin.InsertAndDraw();
            this.model.ViewPorts.AddMessage("Undo : " + TkLanguages.cLanguage.GetString("UndoExpTwin", 1256, "C:\\Users\\nordavio\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\UndoCommands.cs"));
        }

        public void ReDo()
        {
            twin.RemoveAndErase();
            this.model.ViewPorts.AddMessage("Redo : " + TkLanguages.cLanguage.GetString("UndoExpTwin", 1262, "C:\\Users\\nordavio\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\UndoCommands.cs"));

        }
    }

    public class UndoDelPlanosCorte : DorviNia.cCommand
    {
        TkModel model;
        TkPeca tkp;
        List<TkPlanoCorte> listCortes;
        /// <summary>
        /// Copies the part's current cut and fit planes, so the command must be built before those
        /// planes are deleted.
        /// </summary>
        public UndoDelPlanosCorte(TkModel model, TkPeca tkp)
        {
            this.model = model;
            this.tkp = tkp;
            listCortes = new List<TkPlanoCorte>();
            foreach (TkPlanoCorte plc in tkp.ListasCorte)
                listCortes.Add(plc.GetCopy() as TkPlanoCorte);
        }

        public void Undo()
        {
            // Cut planes are reapplied to any part. Every other plane type is applied as a fit
            // plane only when the part is a TkBarra, and is skipped otherwise.
            foreach (TkPlanoCorte plc in listCortes)
            {
                if (plc.Tipo == TkPlanoCorte.eTkTipoPlanoCorte.cutPlane)
                    tkp.CutByPlane(plc);
                else
                {
                    if (tkp is TkBarra)
                    {
                        TkBarra bar = tkp as TkBarra;
                        bar.CutFitPlanes.FitByPlane(plc);
                    }
                }
            }

            tkp.Redraw();
            this.model.ViewPorts.AddMessage("Undo: " + TkLanguages.cLanguage.GetString("UndoDelAllCut", 1295, "C:\\Users\\nordavio\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\UndoCommands.cs"));
        }

        public void ReDo()
        {
            // Removes all cut and fit planes of the part.
            tkp.DeletePlanosCorteFit();
            tkp.Redraw();
            this.model.ViewPorts.AddMessage("Redo: " + TkLanguages.cLanguage.GetString("UndoDelAllCut", 1302, "C:\\Users\\nordavio\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\UndoCommands.cs"));
        }
    }

    public class UndoDelAllBooleansPeca : DorviNia.cCommand
    {
        TkModel model;
        TkPeca tkp;
        List<TkObject> listBooleans;
        public UndoDelAllBooleansPeca(TkModel model, TkPeca tkp)
        {
            this.model = model;
            this.tkp = tkp;
            // When ListBooleans is null the snapshot stays empty, and Undo then adds nothing.
            listBooleans = new List<TkObject>();
            if (tkp.ListBooleans != null)
            {
                foreach (TkObject tko in tkp.ListBooleans)
                    listBooleans.Add(tko.GetCopy());
            }
        }

        public void Undo()
        {
            // The same copy objects are added back on every Undo.
            foreach (TkObject tko in listBooleans)
                tkp.AddBoolean(tko);

            tkp.Redraw();
            this.model.ViewPorts.AddMessage("Undo: " + TkLanguages.cLanguage.GetString("UndoDellAllBol", 1327, "C:\\Users\\nordavio\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\UndoCommands.cs"));
        }

        public void ReDo()
        {
            tkp.DeleteBoleans();
            tkp.Redraw();
            this.model.ViewPorts.AddMessage("Redo: " + TkLanguages.cLanguage.GetString("UndoDellAllBol", 1334, "C:\\Users\\nordavio\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\UndoCommands.cs"));
        }
    }

    public class UndoExplodeAssembly : DorviNia.cCommand
    {
        TkModel model;
        TkAssembly tka;
        TkSolda[] listSoldas;
        public UndoExplodeAssembly(TkModel model, TkAssembly tka)
        {
            this.model = model;
            this.tka = tka;
            listSoldas = model.Welds.WeldsFromAssembly(tka);  // a lista não é copia, pode mudar
        }

        public void Undo()
        {
            // Rebuilds the assembly from the weld array obtained at construction.
            tka.UnExplode(listSoldas);
            // These messages are fixed English text, not looked up through cLanguage.
            model.ViewPorts.AddMessage("UNDO: Explode assembly");
        }

        public void ReDo()
        {
            tka.Explode();
            model.ViewPorts.AddMessage("REDO: Explode assembly");
        }
    }

    public class UndoAssemblyChangeMainPart : DorviNia.cCommand
    {
        TkModel model;
        TkAssembly tka;
        TkObject oldMainPart;
        public UndoAssemblyChangeMainPart(TkModel model, TkAssembly tka)
        {
            this.model = model;
            this.tka = tka;
            // The main part before the change, so the command must be built before the main part
            // is changed.
            oldMainPart = tka.GetMainPart();
        }

        private void Change()
        {
            // Swap: read the current main part, set the stored one, and keep the replaced part for
            // the next call.
            TkObject mainPartOld = tka.GetMainPart();
            tka.PartsCollection.ChangeMainPart(oldMainPart);
            oldMainPart = mainPartOld;
        }

        public void Undo()
        {
            Change();
            model.ViewPorts.AddMessage("UNDO: " + TkLanguages.cLanguage.GetString("UndoChgMainPartAsbly", 1387, "C:\\Users\\nordavio\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\UndoCommands.cs"));
        }

        public void ReDo()
        {
            Change();
            model.ViewPorts.AddMessage("REDO: " + TkLanguages.cLanguage.GetString("UndoChgMainPartAsbly", 1393, "C:\\Users\\nordavio\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\UndoCommands.cs"));
        }
    }

    public class UndoAddPecasAssembly : DorviNia.cCommand
    {
        TkModel model;
        TkAssembly tka;
        List<TkObject> listParts;
        public UndoAddPecasAssembly(TkModel model, TkAssembly tka, List<TkObject> listParts)
        {
            this.model = model;
            this.tka = tka;
            this.listParts = listParts;
        }

        public void Undo()
        {
            // Undo removes the parts one at a time; ReDo adds them in a single AddPecas call with
            // an array.
            foreach (TkObject tko in listParts)
                tka.RemovePeca(tko);

            model.ViewPorts.AddMessage("UNDO: " + TkLanguages.cLanguage.GetString("UndoAddPartsAssbly", 1414, "C:\\Users\\nordavio\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\UndoCommands.cs"));
        }

        public void ReDo()
        {
            tka.PartsCollection.AddPecas(listParts.ToArray());
            model.ViewPorts.AddMessage("REDO: " + TkLanguages.cLanguage.GetString("UndoAddPartsAssbly", 1420, "C:\\Users\\nordavio\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\UndoCommands.cs"));
        }
    }

    public class UndoCreateAssembly : DorviNia.cCommand
    {
        TkModel model;
        TkAssembly tka;
        TkSolda[] soldas;
        public UndoCreateAssembly(TkModel model, TkAssembly tka)
        {
            this.model = model;
            this.tka = tka;
            // Welds of the assembly as it exists at construction. Undo explodes the assembly and
            // ReDo rebuilds it with these welds, the reverse of UndoExplodeAssembly.
            soldas = model.Welds.WeldsFromAssembly(tka);
        }

        public void Undo()
        {
            tka.Explode();
            model.ViewPorts.AddMessage("UNDO: " + TkLanguages.cLanguage.GetString("UndoCreateAssbly", 1440, "C:\\Users\\nordavio\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\UndoCommands.cs"));
        }

        public void ReDo()
        {
            tka.UnExplode(soldas);
            model.ViewPorts.AddMessage("REDO: " + TkLanguages.cLanguage.GetString("UndoCreateAssbly", 1446, "C:\\Users\\nordavio\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\UndoCommands.cs"));
        }
    }

    public class UndoRemovePecasAssembly : DorviNia.cCommand
    {
        TkModel model;
        List<TkObject> listPecas;
        List<TkAssembly> listAssembly;
        /// <summary>
        /// listPecas and listAssembly are parallel lists: index i pairs a part with the assembly it
        /// is put back into, so listAssembly needs at least as many entries.
        /// </summary>
        public UndoRemovePecasAssembly(TkModel model, List<TkObject> listPecas, List<TkAssembly> listAssembly)
        {
            this.model = model;
            this.listPecas = listPecas;
            this.listAssembly = listAssembly;
        }

        public void Undo()
        {
            for (int i = 0; i < this.listPecas.Count; i++)
            {
                TkAssembly tka = listAssembly[i];
                TkObject tko = listPecas[i];
                tka.PartsCollection.AddPecas(tko);
            }
            model.ViewPorts.AddMessage("UNDO: " + TkLanguages.cLanguage.GetString("UndoDelPartsAssbly", 1471, "C:\\Users\\nordavio\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\UndoCommands.cs"));
        }

        public void ReDo()
        {
            // ReDo clears each part's assembly through the part's own Assembly link, not through
            // listAssembly.
            foreach (TkObject tko in listPecas)
                tko.Assembly.ClearAssembly();
            model.ViewPorts.AddMessage("REDO: " + TkLanguages.cLanguage.GetString("UndoDelPartsAssbly", 1477, "C:\\Users\\nordavio\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\UndoCommands.cs"));
        }
    }

    /// <summary>
    /// Undoes a weld whose result is the assembly tkMain belongs to. oldAssSecundaria, which may be
    /// null, is the assembly restored when the weld is undone.
    /// </summary>
    public class UndoSoldaNovoAssembly : DorviNia.cCommand
    {
        TkModel model;
        TkObject tkMain;
        TkObject tkSecn;
        TkAssembly oldAssSecundaria;
        TkAssembly mainAssembly;
        public UndoSoldaNovoAssembly(TkModel model, TkObject tkMain, TkObject tkSecn, TkAssembly oldAssSecundaria)
        {
            this.model = model;
            this.tkMain = tkMain;
            this.tkSecn = tkSecn;
            this.oldAssSecundaria = oldAssSecundaria;
        }

        public void Undo()
        {
            // mainAssembly is set only here, so ReDo depends on Undo having run first; keeping the
            // exploded assembly lets ReDo re-form that same one.
            mainAssembly = this.tkMain.Assembly.GetAssembly();
            mainAssembly.Explode();
            if (oldAssSecundaria != null)
                oldAssSecundaria.UnExplode();

            model.ViewPorts.AddMessage("UNDO : " + TkLanguages.cLanguage.GetString("UndoWeld2Parts", 1502, "C:\\Users\\nordavio\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\UndoCommands.cs"));
        }

        public void ReDo()
        {
            // The secondary's old assembly is dissolved first, then the main one is rebuilt, and
            // the weld between the two IDs is added last.
            if (oldAssSecundaria != null)
                oldAssSecundaria.Explode();
            mainAssembly.UnExplode();
            mainAssembly.AddWeld(this.tkMain.Identificador.ID, this.tkSecn.Identificador.ID);

            model.ViewPorts.AddMessage("REDO : " + TkLanguages.cLanguage.GetString("UndoWeld2Parts", 1510, "C:\\Users\\nordavio\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\UndoCommands.cs"));
        }
    }

    /// <summary>
    /// Variant where the weld adds tkSecn, or the whole assembly it belonged to, to the assembly of
    /// tkMain, which stays in place.
    /// </summary>
    public class UndoSoldaExistenteAssembly : DorviNia.cCommand
    {
        TkModel model;
        TkObject tkMain;
        TkObject tkSecn;
        TkAssembly oldAssSecundaria;
        TkAssembly mainAssembly;
        public UndoSoldaExistenteAssembly(TkModel model, TkObject tkMain, TkObject tkSecn, TkAssembly oldAssSecundaria)
        {
            this.model = model;
            this.tkMain = tkMain;
            this.tkSecn = tkSecn;
            this.oldAssSecundaria = oldAssSecundaria;
        }

        public void Undo()
        {
            mainAssembly = this.tkMain.Assembly.GetAssembly();

            // With an old secondary assembly, its main part and all its secondary parts are taken
            // out of the main assembly before that old assembly is re-formed; otherwise only
            // tkSecn is removed.
            if (oldAssSecundaria != null)
            {
                mainAssembly.RemovePeca(oldAssSecundaria.GetMainPart());
                List<TkObject> auxList = oldAssSecundaria.PartsCollection.GetSecondaryParts();
                foreach (TkObject tko in auxList)
                    mainAssembly.RemovePeca(tko);
                oldAssSecundaria.UnExplode();
            }
            else
                mainAssembly.RemovePeca(tkSecn);

            model.ViewPorts.AddMessage("UNDO : " + TkLanguages.cLanguage.GetString("UndoWeld2Parts", 1540, "C:\\Users\\nordavio\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\UndoCommands.cs"));
        }

        public void ReDo()
        {
            // Fetched again here rather than reusing the value stored by Undo.
            mainAssembly = this.tkMain.Assembly.GetAssembly();
            if (oldAssSecundaria != null)
            {
                oldAssSecundaria.Explode();
                mainAssembly.PartsCollection.AddPecas(oldAssSecundaria.GetMainPart());
                mainAssembly.PartsCollection.AddPecas(oldAssSecundaria.PartsCollection.GetSecondaryParts().ToArray());
            }
            else
                mainAssembly.PartsCollection.AddPecas(tkSecn);

            // The weld between the two parts' IDs is added after the parts are in the assembly.
            mainAssembly.AddWeld(this.tkMain.Identificador.ID, this.tkSecn.Identificador.ID);

            model.ViewPorts.AddMessage("REDO : " + TkLanguages.cLanguage.GetString("UndoWeld2Parts", 1555, "C:\\Users\\nordavio\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\UndoCommands.cs"));
        }
    }
}
