/*
 * Holds undo/redo command objects for a structural CAD model. Each class implements cCommand and
 * stores, when it is built, what it needs to reverse and then repeat one edit: references to the
 * affected objects plus deltas, points, IDs or snapshot copies. Undo and ReDo apply the change to
 * the live objects, redraw them and post a "Undo:"/"Redo:" message to the model's viewports.
 * Several commands only work when Undo and ReDo alternate, starting with Undo. Some commands
 * capture state during Undo that ReDo then consumes, and others swap one stored snapshot with the
 * current values on every call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DorviNia;
using devDept.Geometry;
using TsDraft;
using TkBolts;
using WeldeTia;

namespace TkClasses
{
    /// <summary>
    /// Restores connection variables for a group of connections by swapping each connection's
    /// current backup with a stored one, then rebuilding the connection.
    /// </summary>
    public class UndoModificaConnection : cCommand
    {
        /// <summary>
        /// The connections are kept by reference, so later edits to them are what a swap reverses.
        /// </summary>
        private List<IGalmerenPluginComponente10> listCons = null;
        /// <summary>
        /// Parallel to listCons: entry i is the backup object for listCons[i]. It starts as the
        /// state at construction time and after each swap holds the state the swap replaced.
        /// </summary>
        private List<object> listBackup = null;
        /// <summary>
        /// Must be built before the modification is applied, since it snapshots each connection's
        /// variables as they are now.
        /// </summary>
        public UndoModificaConnection(List<IGalmerenPluginComponente10> listCons)
        {
            this.listCons = listCons;
            listBackup = new List<object>();
            foreach (IGalmerenPluginComponente10 con in listCons)
                listBackup.Add(con.GetBackupVariaveis());
        }
        /// <summary>
        /// Swaps stored and current state in place, so one method serves both Undo and ReDo. Each
        /// call reverses the previous one.
        /// </summary>
        private void ChangeDados()
        {
            // Current state is captured before the restore; otherwise it would be overwritten and
            // the next call could not return to it.
            List<object> listTemp = new List<object>();
            for (int i=0;i<listCons.Count;i++)
            {
                IGalmerenPluginComponente10 con = listCons[i]; 
                listTemp.Add(con.GetBackupVariaveis());
                // Index i relies on listBackup staying aligned with listCons. Both lists are built
                // in the same order and never reordered.
                con.RestauraBackupVariaveis(listBackup[i]);                
                con.RedoConnection();
            }
            // The state just replaced becomes the stored backup, ready for the opposite direction.
            listBackup = listTemp;
        }
        /// <summary>
        /// Undo and ReDo do the same swap and differ only in the message. A correct result depends
        /// on strict alternation.
        /// </summary>
        public void Undo()
        {
            ChangeDados();
            TkModel.Current.ViewPorts.AddMessage("Undo: "+TkLanguages.cLanguage.GetString("UndoModConn",170));
        }

        public void ReDo()
        {
            ChangeDados();
            TkModel.Current.ViewPorts.AddMessage("Redo: " + TkLanguages.cLanguage.GetString("UndoModConn", 176));
        }
    }



    /// <summary>
    /// Reverses insertion of a vertex into a polygonal contour, for either a contour plate or a
    /// polygonal bar.
    /// </summary>
    public class UndoAddPontoPoligono : cCommand
    {
        /// <summary>
        /// p1 and p2 are the existing neighbouring vertices; novoPto is the inserted vertex placed
        /// between them on ReDo.
        /// </summary>
        private Point3D p1, p2, novoPto;
        private TkPeca peca = null;
        public UndoAddPontoPoligono(TkPeca peca, Point3D p1, Point3D p2, Point3D novoPto)
        {
            this.peca = peca;
            this.p1 = p1;
            this.p2 = p2;
            this.novoPto = novoPto;
        }
        /// <summary>
        /// For a piece that is neither a TkContourPlate nor a TkBarraPoly, no geometry changes and
        /// only the message is posted.
        /// </summary>
        public void Undo()
        {
            if (peca is TkContourPlate)
            {
                TkContourPlate p = peca as TkContourPlate;
                // The vertex is removed by its point value, not by index.
                p.PlateGeometry.PlateContour.DeletePonto(novoPto);
                p.Redraw();
            }
            else if (peca is TkBarraPoly)
            {
                TkBarraPoly p = peca as TkBarraPoly;
                p.Contour.DeletePonto(novoPto);
                p.Redraw();
            }
            TkModel.Current.ViewPorts.AddMessage("Undo: " + TkLanguages.cLanguage.GetString("UndoModPolig",207));
        }
        /// <summary>
        /// Re-inserts the vertex between the same two neighbours, so p1 and p2 must still be
        /// present in the contour.
        /// </summary>
        public void ReDo()
        {
            if (peca is TkContourPlate)
            {
                TkContourPlate p = peca as TkContourPlate;
                // Goes through PlateGeometry.PlateContour, whereas the bar branch edits its
                // Contour directly.
                p.PlateGeometry.PlateContour.AddPointBetween(p1, p2, novoPto);
                p.Redraw();
            }
            else if (peca is TkBarraPoly)
            {
                TkBarraPoly p = peca as TkBarraPoly;
                p.Contour.AddPointBetween(p1, p2, novoPto);            
                p.Redraw();
            }
            TkModel.Current.ViewPorts.AddMessage("Redo: " + TkLanguages.cLanguage.GetString("UndoModPolig", 224));
        }
    }


    /// <summary>
    /// Reverses deletion of model objects and of the welds deleted with them.
    /// </summary>
    public class UndoDelTkObj : cCommand
    {
        private List<TkObject> objs;
        /// <summary>
        /// Welds are restored separately from objects. The single-object constructor leaves this
        /// list empty, so both weld steps then do nothing.
        /// </summary>
        private List<TkSolda> soldas;
        private TkModel model;
        /// <summary>
        /// Wraps one object in a new list so Undo and ReDo can use the same loops for both
        /// constructors.
        /// </summary>
        public UndoDelTkObj(TkModel model, TkObject tkObj)
        {
            this.model = model;
            soldas = new List<TkSolda>();
            objs = new List<TkObject>();
            objs.Add(tkObj);
        }
        /// <summary>
        /// The lists are stored by reference, not copied.
        /// </summary>
        public UndoDelTkObj(TkModel model, List<TkObject> objs, List<TkSolda> soldas)
        {
            this.model = model;
            this.objs = objs;
            this.soldas = soldas;
        }
       
        /// <summary>
        /// Clears the deleted flag before inserting each object, so the model treats it as live
        /// again.
        /// </summary>
        public void Undo()
        {
            foreach(TkObject tk in objs)
            {
                tk.Status.Deleted = false;
                // Components re-establish their links before Insert, so they are inserted already
                // connected.
                if (tk is TkComponent)
                {
                    TkComponent tkC = tk as TkComponent;
                    tkC.RefazLigacao();                                    
                }
                tk.Insert();
                tk.Redraw();
            }
            // Welds are inserted only after every object is back, so the parts they join exist in
            // the model again.
            foreach(TkSolda solda in soldas)
            {
                solda.Insert();
            }
            model.ViewPorts.AddMessage("Undo: "+TkLanguages.cLanguage.GetString("UndoDelObj",270)+"  " + objs.Count.ToString()+"x");
        }

        /// <summary>
        /// Components drop their links before removal, the reverse of the order Undo uses.
        /// </summary>
        public void ReDo()
        {
            foreach(TkObject tk in objs)
            {
                if (tk is TkComponent)
                {
                    TkComponent tkC = tk as TkComponent;
                    tkC.DesfazLigacao();
                }
                tk.RemoveAndErase();
            }
            // Removes all stored welds with one call on the model's weld collection.
            model.Welds.Remove(soldas);
            model.ViewPorts.AddMessage("Redo: " + TkLanguages.cLanguage.GetString("UndoDelObj", 287) + "  " + objs.Count.ToString() + "x");
        }
    }

    /// <summary>
    /// Reverses the creation of objects by removing them on Undo and inserting the same instances
    /// again on ReDo.
    /// </summary>
    public class UndoAddTkObj : cCommand
    {
        private List<TkObject> objs;
        private TkModel model;
        public UndoAddTkObj(TkModel model, TkObject tkObj)
        {
            this.model = model;
            objs = new List<TkObject>() { tkObj };
        }
        public UndoAddTkObj(TkModel model, List<TkObject> objs)
        {
            this.model = model; 
            this.objs = objs;
        }
        /// <summary>
        /// Marks each object as deleted before removing and erasing it, so the instance keeps that
        /// status while it is out of the model.
        /// </summary>
        public void Undo()
        {
            foreach (TkObject tk in objs)
            {
                tk.Status.Deleted = true;
                tk.RemoveAndErase();
            }
            model.ViewPorts.AddMessage("Undo: " +TkLanguages.cLanguage.GetString("UndoAddObj",318)+" "+ objs.Count.ToString()+"x");
        }
        /// <summary>
        /// Reuses the same instances, so any references other commands hold to them stay valid
        /// after ReDo.
        /// </summary>
        public void ReDo()
        {
            foreach(TkObject tk in objs)
            {
                tk.Status.Deleted = false;
                tk.Insert();
                tk.Redraw();
            }
            model.ViewPorts.AddMessage("Redo: " + TkLanguages.cLanguage.GetString("UndoAddObj",329)+" "+ objs.Count.ToString()+"x");
        }
    }

    /// <summary>
    /// Reverses creation of a twin bar made of two beams held in its CantCollection.
    /// </summary>
    public class UndoAddTwinViga : cCommand
    {
        private TkModel model;
        private TkBarraTwin twin;
        public UndoAddTwinViga(TkModel model,TkBarraTwin twin)
        {
            this.model = model;
            this.twin = twin;
        }
        /// <summary>
        /// Removes the two beams at indices 0 and 1 first, then the twin object itself.
        /// </summary>
        public void Undo()
        {
            // The count of 2 matches the twin's two beams, read through GetViga(0) and GetViga(1).
            for(int i = 0; i < 2; i++)
            {
                TkBarraViga viga = twin.CantCollection.GetViga(i);
                viga.Status.Deleted = true;
                viga.RemoveAndErase();
            }
            twin.RemoveAndErase();              
            model.ViewPorts.AddMessage("Undo : " + TkLanguages.cLanguage.GetString("UndoDelTwin", 353));
        }
        /// <summary>
        /// Re-inserts only the twin object through InsertAndDraw. This command does not re-insert
        /// the beams separately.
        /// </summary>
        public void ReDo()
        {
            twin.InsertAndDraw();         
            model.ViewPorts.AddMessage("Redo : " + TkLanguages.cLanguage.GetString("UndoDelTwin", 359));
        }
    }

    /// <summary>
    /// Reverses a rotation of objects about the axis running from start to end.
    /// </summary>
    public class UndoMoveRotate : cCommand
    {
        TkModel model;
        List<TkObject> list;
        double angRad;
        Point3D start, end;
        public UndoMoveRotate(TkModel model, List<TkObject> list, double angRad, Point3D start, Point3D end)
        {
            this.model = model;
            this.list = list;
            this.angRad = angRad;
            this.start = start;
            this.end = end;
        }

        /// <summary>
        /// The rotation amount is stored in radians, while TkObject.Rotate receives degrees.
        /// </summary>
        private void Rotate(double anguloRad)
        {
            // Example: anguloRad = π/2 gives angDeg = 90. Undo passes −π/2 and rotates by −90
            // degrees.
            double angDeg = anguloRad * 180.0/Math.PI ;
            foreach (TkObject tk in list)
            {
                // The axis direction is the vector from start to end, with start as the pivot
                // point.
                tk.Rotate(angDeg,new Vector3D(start,end),start);
                tk.Redraw();
            }
        }

        /// <summary>
        /// Negating the angle about the same axis and pivot reverses the rotation made by ReDo.
        /// </summary>
        public void Undo()
        {           
            Rotate(-angRad);           
            model.ViewPorts.AddMessage("Undo: Move rotate "+list.Count.ToString()+"x");
        }
        public void ReDo()
        {
            Rotate(angRad);            
            model.ViewPorts.AddMessage("Redo: Move rotate "+list.Count.ToString()+"x");
        }
    }

    /// <summary>
    /// Reverses a mirror of objects across a plane.
    /// </summary>
    public class UndoMirror : cCommand
    {
        TkModel model;
        List<TkObject> list;
        Plane plano;
        public UndoMirror(TkModel model, List<TkObject> list, Plane plano)
        {
            this.model = model;
            this.list = list;
            this.plano = plano;
        }

        /// <summary>
        /// Reflecting twice across the same plane returns every object to where it started, so one
        /// operation serves both directions.
        /// </summary>
        public void Undo()
        {
            foreach(TkObject tk in list)
            {
                tk.Mirror(plano);
                tk.Redraw();
            }
            model.ViewPorts.AddMessage("Undo: Mirror "+list.Count.ToString()+"x");
        }

        /// <summary>
        /// Calls Undo, since mirroring is its own inverse.
        /// </summary>
        public void ReDo()
        {
            Undo();
            model.ViewPorts.AddMessage("Redo: Mirror " + list.Count.ToString() + "x");
        }
    }

    /// <summary>
    /// Combines a move of special points and a move of objects by the same delta into one undo
    /// step.
    /// </summary>
    public class UndoMoveTkObjectsAndPontos : cCommand
    {
        private UndoPontoMove ptoMove = null;
        private UndoTkObjMove tkMove = null;
        /// <summary>
        /// A sub-command is created only for a list that is non-null and non-empty. The other stays
        /// null and is skipped later.
        /// </summary>
        public UndoMoveTkObjectsAndPontos(TkViewPort vp, List<TkObject> listTkObject, List<cSpecialPoint> listPontos, double dx, double dy, double dz)
        {            
            if (listPontos != null && listPontos.Count > 0)
                ptoMove = new UndoPontoMove(vp, listPontos, dx, dy, dz);
            if (listTkObject != null && listTkObject.Count > 0)
                tkMove = new UndoTkObjMove(vp.Model, listTkObject, dx, dy, dz);            
        }
        /// <summary>
        /// Points are handled before objects in both directions.
        /// </summary>
        public void Undo()
        {
            if (ptoMove != null)
                ptoMove.Undo();
            if (tkMove != null)
                tkMove.Undo();
        }
        public void ReDo()
        {
            if (ptoMove != null)
                ptoMove.ReDo();
            if (tkMove != null)
                tkMove.ReDo();
        }
    }
    /// <summary>
    /// Moves a set of special points by a fixed delta through the model's Modify service.
    /// </summary>
    public class UndoPontoMove : cCommand
    {
        private List<cSpecialPoint> list;
        private double dx, dy, dz;
        private TkViewPort vp;
        public UndoPontoMove(TkViewPort vp, List<cSpecialPoint> list, double dx, double dy, double dz)
        {
            this.vp = vp;
            this.list = list;
            this.dx = dx;
            this.dy = dy;
            this.dz = dz;
        }
        /// <summary>
        /// Applies the negated delta. Example: dx = 100, dy = 0, dz = −50 is undone by moving −100,
        /// 0, +50.
        /// </summary>
        public void Undo()
        {
            vp.Model.Modify.MoveSpecialPoints(vp, list, -dx, -dy, -dz);
        }
        public void ReDo()
        {
            vp.Model.Modify.MoveSpecialPoints(vp, list, dx, dy, dz);       
        }
    }

    /// <summary>
    /// Reverses a translation of objects by dx, dy, dz, then redraws them and refreshes the
    /// components they involve.
    /// </summary>
    public class UndoTkObjMove : cCommand
    {
        private double dx, dy, dz;
        private List<TkObject> objs;
        private TkModel model;
        public UndoTkObjMove(TkModel model, TkObject tkObj, double dx, double dy, double dz)
        {
            this.dx = dx; this.dy = dy; this.dz = dz;
            this.model = model;
            objs = new List<TkObject>() { tkObj };
        }
        public UndoTkObjMove(TkModel model, List<TkObject> objs, double dx, double dy, double dz)
        {
            this.dx = dx;this.dy = dy; this.dz = dz;
            this.model = model;
            this.objs = objs;
        }

        /// <summary>
        /// Chooses which object to redraw: a moved boolean part or cut plane is shown through its
        /// owning piece, not on its own.
        /// </summary>
        private void Redraw(TkObject tk)
        {
            // A boolean part is redrawn through its father, found by the ID in Status.Father. If
            // no object has that ID, nothing is redrawn.
            if(tk.Status.IsBooleanPart)
            {
                TkObject tkPeca = model.TkObjects.FindID(tk.Status.Father);
                if (tkPeca != null)
                    tkPeca.Redraw();
            }                
            else if (tk is TkPlanoCorte)
            {
                // A cut plane reaches its owning piece through its peca field and redraws that
                // piece.
                TkPlanoCorte planoCorte = tk as TkPlanoCorte;
                planoCorte.peca.Redraw();
            }
            else
                tk.Redraw();
        }
        public void Undo()
        {
            foreach(TkObject tk in objs)
            {
                tk.Move(-dx, -dy, -dz);
                Redraw(tk);
            }
            model.ViewPorts.AddMessage("Undo: Move objects "+objs.Count.ToString()+"x");
            // Components are refreshed after the move back.
            model.TkObjects.AtualizaComponentes(objs);
        }
        public void ReDo()
        {
            foreach(TkObject tk in objs)
            {
                tk.Move(dx, dy, dz);
                Redraw(tk);
            }
            model.ViewPorts.AddMessage("Redo: Move objects " + objs.Count.ToString()+"x");
            // Components are refreshed after the forward move as well, the same way Undo does
            // after the move back.
            model.TkObjects.AtualizaComponentes(objs);
        }

    }

    /// <summary>
    /// Reverses cutting a piece with a plane, identified by the plane's ID within the piece.
    /// </summary>
    public class UndoCut : cCommand
    {
        private int planoID;
        private TkModel model;
        private TkPeca barra;
        /// <summary>
        /// Stays null until Undo runs. Undo fills it with the removed cut plane, so ReDo must
        /// follow an Undo.
        /// </summary>
        private TkPlanoCorte tkpc = null;
        public UndoCut(TkModel model, TkPeca barra, int planoID)
        {
            this.planoID = planoID;
            this.barra = barra;
            this.model = model;
        }
        public void Undo()
        {
            // The out parameter hands back the removed plane object. Keeping it lets ReDo re-apply
            // the very same plane.
            barra.RemoveCutPlane(planoID,out tkpc);
            barra.Redraw();            
            model.ViewPorts.AddMessage("Undo: Cut barra ");            
        }
        public void ReDo()
        {
            // Re-applies the plane captured by the last Undo.
            barra.CutByPlane(tkpc);
            barra.Redraw();       
            model.ViewPorts.AddMessage("Redo: Cut barra ");
        }
    }

    /// <summary>
    /// Reverses adding a boolean part to a main piece, tracked by the part's ID.
    /// </summary>
    public class UndoAddBoleanPart : cCommand
    {
        private TkModel model;        
        private TkObject booleanPart;
        /// <summary>
        /// May change: ReDo stores the ID returned by AddBoolean, and the next Undo looks the part
        /// up by that new ID.
        /// </summary>
        private int booleanPartID;
        private TkPeca mainPart;
        public UndoAddBoleanPart(TkModel model, TkPeca mainPart, int booleanPartID)
        {
            this.model = model;
            this.booleanPartID = booleanPartID;
            this.mainPart = mainPart;
        }

        public void Undo()
        {
            // The boolean object is only found here, so ReDo has nothing to add until Undo has run
            // once.
            booleanPart = mainPart.FindBoolean(booleanPartID);
            mainPart.DelBoolean(booleanPart.Identificador.ID);
            mainPart.Redraw();
            booleanPart.RemoveAndErase();
            model.ViewPorts.AddMessage("Undo: "+TkLanguages.cLanguage.GetString("UndoAddBool",604));
        }
        public void ReDo()
        {              
            // Keeps the returned ID so a later Undo finds the re-added part.
            booleanPartID = mainPart.AddBoolean(booleanPart);
            mainPart.Redraw();
            model.ViewPorts.AddMessage("Redo: " + TkLanguages.cLanguage.GetString("UndoAddBool", 611));
        }
    }

    /// <summary>
    /// Reverses deleting a boolean part by re-attaching it to the piece named in its Status.Father.
    /// </summary>
    public class UndoDelBooleanPart : cCommand
    {
        private TkModel model;       
        private TkObject booleanPart;      
        public UndoDelBooleanPart(TkModel model, TkObject booleanPart)
        {
            this.model = model;
            this.booleanPart = booleanPart;
        }

        public void Undo()
        {
            // The father is looked up again on each call, not kept as a reference. The explicit
            // cast throws if the object found is not a TkPeca.
            TkPeca mainPart = (TkPeca)model.TkObjects.FindID(booleanPart.Status.Father);
            // If the father no longer exists, nothing is restored and only the message is posted.
            if (mainPart != null)
            {
                mainPart.AddBoolean(booleanPart);
                mainPart.Redraw();
            }            
            model.ViewPorts.AddMessage("Undo: " + TkLanguages.cLanguage.GetString("UndoDelBool", 634));
        }
        public void ReDo()
        {
            TkPeca mainPart = (TkPeca)model.TkObjects.FindID(booleanPart.Status.Father);
            if (mainPart != null)
            {
                mainPart.DelBoolean(booleanPart.Identificador.ID);
                mainPart.Redraw();
                booleanPart.RemoveAndErase();
            }            
            model.ViewPorts.AddMessage("Redo: " + TkLanguages.cLanguage.GetString("UndoDelBool", 646));
        }
    }

    /// <summary>
    /// Reverses deleting a cut plane from a piece by applying the stored plane again on Undo.
    /// </summary>
    public class UndoDelPlanoCorte : cCommand
    {
        private TkModel model;
        private TkPeca peca;
        private TkPlanoCorte planoCorte;
        public UndoDelPlanoCorte(TkModel model, TkPlanoCorte planoCorte, TkPeca peca)
        {
            this.model = model;
            this.planoCorte = planoCorte;
            this.peca = peca;
        }
        public void Undo()
        {
            // Re-applies the same plane instance that was deleted.
            peca.CutByPlane(planoCorte);
            peca.Redraw();
            model.ViewPorts.AddMessage("Undo: "+TkLanguages.cLanguage.GetString("UndoDelCutP",667));
        }
        public void ReDo()
        {
            // Removes the plane by its own identifier ID.
            peca.RemoveCutPlane(planoCorte.Identificador.ID);
            peca.Redraw();
            model.ViewPorts.AddMessage("Redo: " + TkLanguages.cLanguage.GetString("UndoDelCutP", 674));
        }
    }

    /// <summary>
    /// Reverses swapping start and end points of bars. A swap is its own inverse, so Undo and ReDo
    /// have identical bodies.
    /// </summary>
    public class UndoInverteStartEnd : cCommand
    {
        private List<TkBarra> list;
        private TkModel model;
        public UndoInverteStartEnd(TkModel model,List<TkBarra> list)
        {
            this.list = list;
            this.model = model;
        }
        /// <summary>
        /// The start point is held in a local first; without it, the first assignment would
        /// overwrite it before it reaches EndPoint.
        /// </summary>
        public void Undo()
        {
            foreach(TkBarra tk in list)
            {
                Point3D start = tk.Geometry.StartPoint;
                tk.Geometry.StartPoint = tk.Geometry.EndPoint;
                tk.Geometry.EndPoint = start;
                tk.Redraw();
            }
            model.ViewPorts.AddMessage("Undo: "+TkLanguages.cLanguage.GetString("UndoInvSE",711));
        }
        public void ReDo()
        {
            foreach (TkBarra tk in list)
            {
                Point3D start = tk.Geometry.StartPoint;
                tk.Geometry.StartPoint = tk.Geometry.EndPoint;
                tk.Geometry.EndPoint = start;
                tk.Redraw();
            }
            model.ViewPorts.AddMessage("Redo: " + TkLanguages.cLanguage.GetString("UndoInvSE", 722));
        }
    }

    /// <summary>
    /// Reverses splitting one bar into barra1 and barra2, restoring barra1's original end point and
    /// its Dx2 value.
    /// </summary>
    public class UndoSplitBarra : cCommand
    {
        TkBarra barra1;
        TkBarra barra2;
        Point3D oldEndPoint;
        TkModel model;
        public UndoSplitBarra(TkModel model,TkBarra barra1, TkBarra barra2, Point3D oldEndPoint)
        {
            this.model = model;
            this.barra1 = barra1;
            this.barra2 = barra2;
            this.oldEndPoint = oldEndPoint;
        }
        public void Undo()
        {
            // barra2 holds the original end's Dx2 after a split. It is read before barra2 is
            // removed so barra1 can take it back.
            double lastDx2 = barra2.Geometry.Dx2;
            barra2.RemoveAndErase();
            // oldEndPoint is barra1's end before the split, given at construction.
            barra1.Geometry.EndPoint = oldEndPoint;
            barra1.Geometry.Dx2 = lastDx2;
            barra1.Redraw();
            model.ViewPorts.AddMessage("Undo: "+TkLanguages.cLanguage.GetString("UndoSplit",749));
        }
        public void ReDo()
        {
            // Moves barra1's Dx2 to barra2. Example: barra1.Dx2 = 20 becomes barra1 0 and barra2
            // 20, and Undo later gives barra1 20 again.
            double lastDx2 = barra1.Geometry.Dx2;
            barra1.Geometry.EndPoint = barra2.Geometry.StartPoint;
            // barra1 now ends at the split point, where this value is zero.
            barra1.Geometry.Dx2 = 0;
            // Set before Insert, so barra2 enters the model with that value.
            barra2.Geometry.Dx2 = lastDx2;
            barra2.Insert();
            barra1.Redraw();
            barra2.Redraw();
            model.ViewPorts.AddMessage("Redo: " + TkLanguages.cLanguage.GetString("UndoSplit", 761));
        }
    }

    /// <summary>
    /// Reverses joining two bars: barra2 is re-inserted and barra1 gets back the start and end it
    /// had before the join.
    /// </summary>
    public class UndoJoinBarra : cCommand
    {
        /// <summary>
        /// Null until Undo runs, so ReDo must follow an Undo.
        /// </summary>
        Point3D start1 = null, end1 = null;
        TkModel model;
        TkBarra barra1;
        TkBarra barra2;
        Point3D oldStart, oldEnd;
        public UndoJoinBarra(TkModel model, TkBarra barra1, TkBarra barra2, Point3D oldStart, Point3D oldEnd)
        {
            this.model = model;
            this.barra1 = barra1;
            this.barra2 = barra2;
            this.oldStart = oldStart;
            this.oldEnd = oldEnd;
        }

        public void Undo()
        {           
            barra2.InsertAndDraw();
            // Saves barra1's joined endpoints before they are overwritten, so ReDo can reapply
            // them.
            start1 = barra1.Geometry.StartPoint;
            end1 = barra1.Geometry.EndPoint;
            barra1.Geometry.StartPoint = oldStart;
            barra1.Geometry.EndPoint = oldEnd;
            barra1.Redraw();            
            model.ViewPorts.AddMessage("Undo: "+TkLanguages.cLanguage.GetString("UndoJoin",790));
        }
        public void ReDo()
        {
            // Reapplies the joined geometry captured by the last Undo, then removes barra2 again.
            barra1.Geometry.StartPoint = start1;    
            barra1.Geometry.EndPoint = end1;
            barra1.Redraw();
            barra2.RemoveAndErase();
            model.ViewPorts.AddMessage("Redo: " + TkLanguages.cLanguage.GetString("UndoJoin", 799));
        }
    }

    /// <summary>
    /// Reverses a change to bolt group properties by swapping the live groups' values with stored
    /// snapshot copies.
    /// </summary>
    public class UndoParafusosProperties : cCommand
    {
        TkModel model;        
        List<TkBoltGroup> listParafusos;
        /// <summary>
        /// Snapshots made by GetCopy, parallel to listParafusos. They hold the state before the
        /// edit, and after each swap the state the swap replaced.
        /// </summary>
        List<TkBoltGroup> listParafusosAntigos;
        public UndoParafusosProperties(TkModel model, List<TkBoltGroup> list)
        {
            this.model = model;
            listParafusos = new List<TkBoltGroup>();
            // Copies the caller's list, so later changes to that list do not change which groups
            // this command restores.
            listParafusos.AddRange(list);

            listParafusosAntigos = new List<TkBoltGroup>();
            // Must run before the properties are changed, so the copies hold the old values.
            foreach (TkBoltGroup p in list)
                listParafusosAntigos.Add(p.GetCopy() as TkBoltGroup);
        }

        /// <summary>
        /// Snapshots the current values first, writes the stored values onto the live groups, then
        /// keeps the new snapshot. Each call reverses the previous one.
        /// </summary>
        private void ChangeProps()
        {
            List<TkBoltGroup> listTemp = new List<TkBoltGroup>();
            foreach (TkBoltGroup p in listParafusos)
                listTemp.Add(p.GetCopy() as TkBoltGroup);

            // Runs over index 0 to Count − 1 and relies on both lists having the same length and
            // order. An empty list does nothing and only posts the message.
            for (int i = 0; i <= listParafusos.Count - 1; i++)
            {
                TkBoltGroup p = listParafusos[i];
                TkBoltGroup pAntiga = listParafusosAntigos[i];
                // Config and Geometry are assigned as copies, so the live group shares no objects
                // with the snapshot it came from.
                p.Config = pAntiga.Config.GetCopy();
                p.Geometry = pAntiga.Geometry.GetCopy();
                p.Diam = pAntiga.Diam;
                // Only the material name is copied onto the existing material object. The material
                // reference itself stays.
                p.Material.MaterialName = pAntiga.Material.MaterialName;
                p.CoordX = pAntiga.CoordX;
                p.CoordY = pAntiga.CoordY;
                p.Redraw();
            }
            // The values just replaced become the stored state for the next call.
            listParafusosAntigos = listTemp;
        }
        public void Undo()
        {
            ChangeProps();
            model.ViewPorts.AddMessage("Undo: " + TkLanguages.cLanguage.GetString("UndoBoltProp", 848) + " " + listParafusos.Count.ToString()+"x");
        }
        public void ReDo()
        {
            ChangeProps();
            model.ViewPorts.AddMessage("Redo: " + TkLanguages.cLanguage.GetString("UndoBoltProp", 854)+" "+listParafusos.Count.ToString()+"x");
        }
    }

    /// <summary>
    /// Reverses an edit to contour plate properties using the same snapshot swap as the bolt
    /// command, for name, material name, thickness, class and depth values.
    /// </summary>
    public class UndoChapaProps : cCommand
    {
        TkModel model;
        List<TkContourPlate> listChapas;
        List<TkContourPlate> listChapasAntigas;
        /// <summary>
        /// Must run before the edit. GetCopy snapshots each plate's current values.
        /// </summary>
        public UndoChapaProps(TkModel model,List<TkContourPlate> list)
        {
            this.model = model;
            listChapas = new List<TkContourPlate>();
            listChapas.AddRange(list);
            listChapasAntigas = new List<TkContourPlate>();
            foreach (TkContourPlate tp in list)
                listChapasAntigas.Add(tp.GetCopy() as TkContourPlate);            
        }

        /// <summary>
        /// Captures the current values into listTemp before any are overwritten, then restores the
        /// older ones.
        /// </summary>
        private void ChangeProps()
        {
            List<TkContourPlate> listTemp = new List<TkContourPlate>();
            foreach (TkContourPlate tp in listChapas)
                listTemp.Add(tp.GetCopy() as TkContourPlate);
            // listTemp.Count equals listChapas.Count because it was filled from that list, so the
            // loop covers each plate once.
            for (int i = 0; i < listTemp.Count; i++)
            {
                TkContourPlate tp = listChapas[i];
                TkContourPlate tpOld = listChapasAntigas[i];
                tp.Nome = tpOld.Nome;
                tp.Material.MaterialName = tpOld.Material.MaterialName;
                tp.Espessura = tpOld.Espessura;
                tp.Classe = tpOld.Classe;
                tp.Profundidade = tpOld.Profundidade;
                tp.Depth = tpOld.Depth;
                tp.Redraw();
            }
            listChapasAntigas = listTemp;
        }

        public void Undo()
        {
            ChangeProps();            
            model.ViewPorts.AddMessage("Undo: "+TkLanguages.cLanguage.GetString("UndoPltProp",897)+" "+listChapas.Count.ToString()+"x");
        }

        public void ReDo()
        {
            ChangeProps();
            model.ViewPorts.AddMessage("Redo: "+TkLanguages.cLanguage.GetString("UndoPltProp",903)+" "+listChapas.Count.ToString()+"x");
        }
    }

    /// <summary>
    /// Reverses an edit to twin bar properties with the same snapshot swap, covering type, spacing,
    /// profile, material, position, offsets and identifier fields.
    /// </summary>
    public class UndoTwinProps : cCommand
    {
        TkModel model;
        List<TkBarraTwin> listTwin;
        List<TkBarraTwin> listTwinAntigos;
        /// <summary>
        /// The snapshots must be taken before the properties are changed.
        /// </summary>
        public UndoTwinProps(TkModel model, List<TkBarraTwin> list)
        {
            this.model = model;
            listTwin = new List<TkBarraTwin>();
            listTwin.AddRange(list);
            listTwinAntigos = new List<TkBarraTwin>();
            foreach (TkBarraTwin ts in list)
                listTwinAntigos.Add(ts.GetCopy() as TkBarraTwin);
        }

        /// <summary>
        /// Each call writes the stored values onto the live twins and keeps the values they had, so
        /// consecutive calls alternate.
        /// </summary>
        private void ChangeProps()
        {
            List<TkBarraTwin> listTemp = new List<TkBarraTwin>();
            foreach (TkBarraTwin ts in listTwin)
                listTemp.Add(ts.GetCopy() as TkBarraTwin);
            for (int i = 0; i < listTwin.Count; i++)
            {
                TkBarraTwin ts = listTwin[i];
                TkBarraTwin tsOld = listTwinAntigos[i];
                ts.Tipo = tsOld.Tipo;
                ts.Distancia = tsOld.Distancia;
                ts.Nome = tsOld.Nome;
                ts.Bitola = tsOld.Bitola;
                ts.Material.MaterialName = tsOld.Material.MaterialName;
                ts.Prefixo = tsOld.Prefixo;
                ts.Position.Plano = tsOld.Position.Plano;
                ts.Position.Depth = tsOld.Position.Depth;
                ts.Position.Rotacao = tsOld.Position.Rotacao;
                ts.Classe = tsOld.Classe;
                ts.Position.DeslocDepth = tsOld.Position.DeslocDepth;
                ts.Position.DeslocPlane = tsOld.Position.DeslocPlane;
                ts.Identificador.TsMod = tsOld.Identificador.TsMod;
                ts.Geometry.StartEndOffset.Dx1 = tsOld.Geometry.StartEndOffset.Dx1;
                ts.Geometry.StartEndOffset.Dy1 = tsOld.Geometry.StartEndOffset.Dy1;
                ts.Geometry.StartEndOffset.Dz1 = tsOld.Geometry.StartEndOffset.Dz1;
                ts.Geometry.StartEndOffset.Dx2 = tsOld.Geometry.StartEndOffset.Dx2;
                ts.Geometry.StartEndOffset.Dy2 = tsOld.Geometry.StartEndOffset.Dy2;
                ts.Geometry.StartEndOffset.Dz2 = tsOld.Geometry.StartEndOffset.Dz2;
                ts.Classe = tsOld.Classe;
                // Called after all fields are assigned, so position is updated from the full set
                // of restored values.
                ts.AtualizaPosicao();
                // Redraws both beams of the twin and skips an index where GetViga returns null.
                for (int j = 0; j < 2; j++)
                {
                    TkBarraViga viga = ts.CantCollection.GetViga(j);
                    if (viga != null)
                        viga.Redraw();
                }                
            }
            // Keeps the replaced values as the state for the next Undo or ReDo.
            listTwinAntigos = listTemp;
        }

        public void Undo()
        {
            ChangeProps();            
            model.ViewPorts.AddMessage("Undo: "+TkLanguages.cLanguage.GetString("UndoBarraProp",974)+" "+listTwin.Count.ToString()+"x");
        }
        public void ReDo()
        {
            ChangeProps();
            model.ViewPorts.AddMessage("Redo: " + TkLanguages.cLanguage.GetString("UndoBarraProp", 980) + " " + listTwin.Count.ToString()+"x");
        }
    }

}
