/*
 * Lets the user drag clip-plane cones, and text outside the full 3D view, with the left mouse
 * button, and keeps a status label naming the entity under the cursor. OnMouseDown records the
 * picked entity, a drag plane and the start point. OnMouseMove translates the entity by the mouse
 * movement projected onto that plane and moves the clip plane in the matching slot. OnMouseUp ends
 * the drag. Each mouse move also runs at most one queued global work item.
 */
using System;
using System.Linq;
using devDept.Geometry;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Graphics;
using WeldeTia;
using TkWelds;
using DorviNia;
using System.Windows.Forms;
using TsDraft;

namespace TkClasses
{
    public partial class TkViewPort : TkViewPortBase
    {
        /// <summary>
        /// Index of the entity being dragged, or -1 when no drag is active.
        /// </summary>
        private int entityIndex = -1;
        /// <summary>
        /// Plane onto which screen points are projected during a drag.
        /// </summary>
        private Plane movePlane = null;
        /// <summary>
        /// Last projected drag point; each move translates by the difference from it.
        /// </summary>
        private Point3D moveFrom = null;
        /// <summary>
        /// Slot 0 to 5 of the dragged clip plane, or -1 when text or nothing is being dragged.
        /// </summary>
        private int clipPlaneIndex = -1;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A middle click in custom-cursor mode only leaves that mode.
            if (e.Button == System.Windows.Forms.MouseButtons.Middle && ActionMode == actionType.CustomCursor)
            {
                ActionMode = actionType.None;
            }
            else
            {
                base.OnMouseDown(e);

                // desprezar se o mouse estiver sobre a toolbar
                if (e.Button == System.Windows.Forms.MouseButtons.Left && ActionMode == actionType.None && !ToolBar.Contains(e.Location))
                {
                    entityIndex = GetEntityUnderMouseCursor(e.Location, true);
                    if (entityIndex < 0 || entityIndex >= Entities.Count)
                    {
                        return;
                    }

                    Entity ent = Entities[entityIndex];

                    // Move clip planes
                    if (ent.EntityData is ClippingPlane)
                    {
                        ClippingPlane clip = ent.EntityData as ClippingPlane;
                        // The drag plane has the clip plane's Y axis as its normal and passes
                        // through its origin. It therefore contains the clip normal, so the cone
                        // can be pulled along it.
                        movePlane = new Plane(clip.Plane.AxisY);
                        movePlane.Origin = clip.Plane.Origin;
                        ent.Selected = false;

                        Point3D[] originsToCompare = { ClippingPlane1.Plane.Origin, ClippingPlane2.Plane.Origin,
                         ClippingPlane3.Plane.Origin, ClippingPlane4.Plane.Origin, ClippingPlane5.Plane.Origin,
                         ClippingPlane6.Plane.Origin};

                        // The slot is found by comparing origins within a tolerance of 1. If
                        // several slots match, the last one wins.
                        clipPlaneIndex = -1;
                        for (int i = 0; i < originsToCompare.Length; i++)
                        {
                            if (Point3D.AreEqual(movePlane.Origin, originsToCompare[i], 1))
                                clipPlaneIndex = i;
                        }

                        ScreenToPlane(e.Location, movePlane, out moveFrom);
                    }

                    // Clic em texto do report => move text
                    else if (ent is Text && View.TipoView != TkView.eTipoView.AllModel3D)
                    {
                        // Text is dragged on the viewport's own plane.
                        movePlane = Plano;
                        clipPlaneIndex = -1;
                        ScreenToPlane(e.Location, movePlane, out moveFrom);
                    }
                    else
                        entityIndex = -1;

                }
            }
        }

        //
        // Status info
        //
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // The label is looked up only while it is empty.
            if (activeOperationLabel == "")
            {
                int entIndex = GetEntityUnderMouseCursor(e.Location, true);
                if (entIndex > -1 && entIndex < Entities.Count)
                {
                    Entity ent = Entities[entIndex];
                    if (ent is LineGrid)
                    {
                        LineGrid lg = ent as LineGrid;
                        activeOperationLabel = lg.nomeEixo;
                    }
                    else if (ent.EntityData is TkBarra)
                    {
                        TkBarra ba = (TkBarra)ent.EntityData;
                        // Catalog sizes are shown as stored; other sizes are converted to the
                        // user's length unit.
                        if (model.Tabelas.PertenceCatalogo(ba.Bitola))
                            activeOperationLabel = ba.Bitola;
                        else
                            activeOperationLabel = WeldeTia.BitolaParametrica.ConverteUnidade(ba.Bitola, UserUnits.LengthUnit);
                    }
                    else if (ent.EntityData is TkContourPlate)
                    {
                        TkContourPlate pl = (TkContourPlate)ent.EntityData;
                        activeOperationLabel = UserUnitsProfile.MostrarBitola(pl.Bitola);
                    }
                    else if (ent.EntityData is TkSolda)
                    {
                        TkSolda ws = ent.EntityData as TkSolda;
                        activeOperationLabel = ws.ToString();
                    }
                    else if (ent.EntityData is TkBoltGroup)
                    {
                        TkBoltGroup bg = ent.EntityData as TkBoltGroup;
                        // Bolt groups show the name computed for their length, followed by the
                        // material name.
                        CalcBoltLength calc = new CalcBoltLength(bg);
                        string lengtUnits;
                        int decimals;
                        calc.Calcula(out lengtUnits, out decimals);
                        activeOperationLabel = calc.FullName + " " + bg.Material.MaterialName;
                    }
                }
                else
                    activeOperationLabel = "";
            }


            // Global Dowork
            if (model.ListGlobalDoWork.Count > 0)
            {
                // At most one queued work item runs per mouse move, oldest first, and it is
                // removed after it has run.
                DelegateDoWork doWork = model.ListGlobalDoWork[0];
                doWork();
                model.ListGlobalDoWork.RemoveAt(0);
            }

            // desprezar se o mouse estiver sobre a toolbar
            if (e.Button == MouseButtons.Left && ActionMode == actionType.None && !ToolBar.Contains(e.Location))
            {
                // realiza a operacao de movimento de entidades clip e texto
                if (entityIndex != -1 && e.Button == System.Windows.Forms.MouseButtons.Left && moveFrom != null)
                {
                    buttonPressed = false;
                    Entity ent = Entities[entityIndex];

                    Point3D pointTo;
                    ScreenToPlane(e.Location, movePlane, out pointTo);
                    // For example, with moveFrom at (0,0,0) and the cursor projecting to (5,0,0),
                    // the vector is (5,0,0). moveFrom then becomes (5,0,0), so each move applies
                    // only the increment.
                    Vector3D moveVector = Vector3D.Subtract(pointTo, moveFrom);

                    ent.Translate(moveVector);
                    // clipPlaneIndex is reset on each clip or text pick, so only a clip drag
                    // moves a clip plane.
                    switch (clipPlaneIndex)
                    {
                        case 0:
                            ClippingPlane1.Plane.Translate(moveVector);
                            break;
                        case 1:
                            ClippingPlane2.Plane.Translate(moveVector);
                            break;
                        case 2:
                            ClippingPlane3.Plane.Translate(moveVector);
                            break;
                        case 3:
                            ClippingPlane4.Plane.Translate(moveVector);
                            break;
                        case 4:
                            ClippingPlane5.Plane.Translate(moveVector);
                            break;
                        case 5:
                            ClippingPlane6.Plane.Translate(moveVector);
                            break;
                    }

                    // Regeneration and redraw show the moved cone or text and the updated
                    // clipping.
                    Entities.Regen(null);
                    Invalidate();

                    moveFrom = pointTo;

                }
                base.OnMouseMove(e);
            }
            else
            {
                base.OnMouseMove(e);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Clearing the index ends any drag. moveFrom keeps its last value until the next pick
            // replaces it.
            entityIndex = -1;
            base.OnMouseUp(e);
        }


    }
}
