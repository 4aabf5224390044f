/*
 * Splits a selected bar into two at a point the user picks on its axis. Do builds the command and
 * asks for a selection. EntitySelected keeps the entity only if its data is a TkBarra, then queues
 * SolicitaPontoSplit, which selects that bar and installs SplitPerfilNoPonto as the handler for
 * the picked point. SplitPerfilNoPonto shortens the original bar so it ends at the pick, makes a
 * copy for the remaining length, shares the cut planes out between the two pieces, records an undo
 * step and queues DoWork so another split can follow.
 */
using System.Collections.Generic;
using System.Text;
using TsDraft;
using devDept.Geometry;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot;
using DorviNia;
using System.Windows.Forms;

namespace TkClasses
{
    public class TkCommand_SplitPerfil : TkCommand
    {
        /// <summary>
        /// Private, so the command is only started through Do.
        /// </summary>
        private TkCommand_SplitPerfil(TkViewPort vp) : base(vp) { }

        public static void Do(TkViewPort vp )
        {
            TkCommand_SplitPerfil c = new TkCommand_SplitPerfil(vp);
            c.DoWork();
        }

        private void DoWork()
        {
           
            // The chosen entity comes back through the EntitySelected override.
            AskForEntitySelection(TkLanguages.cLanguage.GetString("ComSelSplitPart",34,"C:\\Users\\jdoe\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\TkComandos\\TkCommand_SplitPerfil.cs"));
        }

        /// <summary>
        /// Bar chosen in EntitySelected and read by the later steps; after a split it is the piece
        /// nearer its start point.
        /// </summary>
        private TkBarra perfilSelecionado = null;

        protected override void EntitySelected(devDept.Eyeshot.Entities.Entity ent)
        {
            if (ent.EntityData is TkBarra){
                perfilSelecionado = ent.EntityData as TkBarra;
                // The next step is queued on the viewport's work list rather than run from inside
                // the selection callback.
                vp.ListDoWork.Add(new DelegateDoWork(SolicitaPontoSplit));
            }
            else
                TsShowDialog.Message(TkLanguages.cLanguage.GetString("ComInvSel",44,"C:\\Users\\jdoe\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\TkComandos\\TkCommand_SplitPerfil.cs"), null);
        }

        private void SolicitaPontoSplit()
        {
            vp.ClearAllPreviousCommandData(true);
            vp.SelectTkObject(perfilSelecionado, true);
            vp.HelpToUser = TkLanguages.cLanguage.GetString("ComSelSplitPto",51, "C:\\Users\\jdoe\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\TkComandos\\TkCommand_SplitPerfil.cs");
            vp.gettingPoint = true;
            // Together with gettingPoint, this names SplitPerfilNoPonto as the handler for the
            // picked point.
            vp.GetPointFunc = SplitPerfilNoPonto;
        }

        private void SplitPerfilNoPonto(Point3D pto, out bool ClearCommands)
        {
            // Set true on every path, whether the split succeeds or a message is shown.
            ClearCommands = true;
            TkViewPort myvp = vp as TkViewPort;
            Point3D ptoViewTo3D = myvp.ViewTo3D(pto);
            Line line = new Line(perfilSelecionado.Geometry.StartPoint, perfilSelecionado.Geometry.EndPoint);
            double myT;
            // The picked point, converted to model space, is projected onto the bar axis, and the
            // projection must then lie on the bar within a 0.1 tolerance.
            line.ClosestPointTo(ptoViewTo3D, out myT);
            Point3D myPt = line.PointAt(myT);
            if (TsGeometry.IsPointInsideLine(line, myPt, 0.1d))
            {
                // Rejects splits closer than 1.0 to either end: on a bar from 0 to 1000 along X, a
                // pick at 0.6 or 999.5 shows the message and changes nothing.
                if (myPt.DistanceTo(line.StartPoint) < 1.0d || myPt.DistanceTo(line.EndPoint) < 1.0d)
                    TsShowDialog.Message(TkLanguages.cLanguage.GetString("ComSpliToClose",74, "C:\\Users\\jdoe\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\TkComandos\\TkCommand_SplitPerfil.cs"), null);
                else
                {
                    // The original end is saved before EndPoint is overwritten, because it becomes
                    // the new piece's end and is passed to the undo step.
                    Point3D ptoAux1 = perfilSelecionado.Geometry.EndPoint;
                    Point3D ptoAux2 = myPt;
                    perfilSelecionado.Geometry.EndPoint = ptoAux2;
                    // Dx2 moves to the far end of the new piece, and both faces at the split get
                    // 0: with Dx2 = 20, the original ends with Dx2 = 0 and the copy gets Dx2 = 20
                    // and Dx1 = 0.
                    double distAdUp = perfilSelecionado.Geometry.Dx2;
                    perfilSelecionado.Geometry.Dx2 = 0.0d;
                    // The copy is taken after the original is shortened, so it starts from the
                    // updated values before its own ends are set.
                    TkBarra newPerfil = perfilSelecionado.GetCopy() as TkBarra;
                    newPerfil.Geometry.StartPoint = ptoAux2;
                    newPerfil.Geometry.EndPoint = ptoAux1;
                    newPerfil.Geometry.Dx2 = distAdUp;
                    newPerfil.Geometry.Dx1 = 0.0d;
                    List<TkPlanoCorte> ListaOriginal = perfilSelecionado.ListasCorte;
                    // This cross-section plane, moved to the split point, is the reference whose
                    // signed distance decides which piece drops each cut plane.
                    Plane planoOriginal = perfilSelecionado.PlanoSecaoTransversal();
                    planoOriginal.Origin = myPt;
                    for (int i = ListaOriginal.Count - 1; i > -1; i--)
                    {
                        TkPlanoCorte cut = ListaOriginal[i];
                        Plane plane = cut.Plano;
                        // Built from the shortened original, so the segment runs from the split
                        // point back to the start.
                        Segment3D seg = new Segment3D(perfilSelecionado.Geometry.EndPoint, perfilSelecionado.Geometry.StartPoint);
                        Point3D ptoInt;
                        // A plane that the axis does not meet is kept by both halves.
                        if (!seg.IntersectWith(plane, true, out ptoInt))
                            continue;
                        double aaa = planoOriginal.DistanceTo(ptoInt);
                        // A distance of zero or below removes the plane from the new piece; a
                        // positive one removes it from the original.
                        if (aaa <= 0)
                            newPerfil.CutFitPlanes.RemoveCutPlane(plane);
                        else
                            perfilSelecionado.CutFitPlanes.RemoveCutPlane(plane);
                    }
                    perfilSelecionado.Redraw();
                    newPerfil.InsertAndDraw();
                    perfilSelecionado.PartNumber.NeedToBeChecked = true;
                    // The undo entry receives both pieces and the original end point.
                    UndoManager.AddUndoComm(new UndoSplitBarra(vp.Model, perfilSelecionado, newPerfil, ptoAux1));
                    // Queuing DoWork brings back the selection prompt so another bar can be split.
                    vp.ListDoWork.Add(DoWork);
                }
            }
            else
                TsShowDialog.Message(TkLanguages.cLanguage.GetString("ComPtoInv",116,"C:\\Users\\jdoe\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\TkComandos\\TkCommand_SplitPerfil.cs"), null);
        }
    }
}
