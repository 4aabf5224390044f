/*
 * Extends the Eyeshot Model with object snapping and a rubber-band line. Each mouse move gathers
 * snap points near the cursor while snapping or point input is active, then repaints. The overlay
 * pass turns the cursor into a point on the current plane, replaces it with the closest snap point
 * if one exists, and draws the rubber-band line in XOR mode.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Translators;
using devDept.Geometry;
using devDept.Graphics;
using System.Windows.Forms;
using System;

namespace TsDraft
{
	public partial class TsDraft : devDept.Eyeshot.Model
	{
		private System.Drawing.Point mouseLocation;

		public SnapPointClass Snap;
		/// <summary>
		/// Set on each overlay pass; null when snapping is inactive or no snap point was found.
		/// </summary>
		public Point3D currentOsnapPoint = null;
		protected SnapPoint[] snapPoints = null;
		public bool OsnapPointActivated = false;

		private Point3D firstPoint = null;
		private Point3D CurrentPoint = null;
		private bool ShowInteractiveLine = false;

		public TsDraft() : base()
		{
			Snap = new SnapPointClass(this);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			mouseLocation = e.Location;

			// Busca os pontos de Snap
			if (OsnapPointActivated || AguardandoPonto)
				snapPoints = Snap.GetSnapPoints(mouseLocation);
			else
				snapPoints = null;

			// Redesenha tela
			PaintBackBuffer();
			// Repainting here shows the snap points just gathered before the mouse move is handed
			// on.
			SwapBuffers();

			ProcessaMouseMove(e);
			base.OnMouseMove(e);
		}

		public void StartLinhaElastica(Point3D firstPoint)
		{
			// The anchor stays stored after StopLinhaElastica, which only hides the line.
			this.firstPoint = firstPoint;
			ShowInteractiveLine = true;
		}

		public void StopLinhaElastica()
		{
			ShowInteractiveLine = false;
		}

		protected override void DrawOverlay(devDept.Eyeshot.Environment.DrawSceneParams data)
		{
			// Atualiza CurrentPoint
			ScreenToPlane(mouseLocation, plane, out CurrentPoint);

			// When a snap point is found, CurrentPoint takes its value, so the rubber-band line
			// ends on the snapped point and not on the raw cursor position.
			if (OsnapPointActivated || AguardandoPonto)
			{
				// Verifica seleção de Snap
				if (snapPoints != null && snapPoints.Length > 0)
				{
					currentOsnapPoint = Snap.FindClosestPoint(snapPoints, mouseLocation);
					CurrentPoint = currentOsnapPoint;
				}
				else
				{
					currentOsnapPoint = null;
				}
			}
			else
				currentOsnapPoint = null;


			renderContext.SetLineSize(1, true, false);

			// XOR drawing is switched on only for the overlay drawing and switched off before the
			// base overlay runs.
			renderContext.EnableXOR(true);
			renderContext.SetState(depthStencilStateType.Normal);

			if (ShowInteractiveLine) DrawInteractiveLine();
			DesenhaEntrada();

			renderContext.EnableXOR(false);

			base.DrawOverlay(data);
		}

		#region Linha Interativa
		public void DrawInteractiveLine()
		{
			// Nothing is drawn until StartLinhaElastica has given an anchor.
			if (firstPoint == null)
				return;

			Point2D first = WorldToScreen(firstPoint);
			Point2D current = WorldToScreen(CurrentPoint);

			renderContext.DrawLine(first, current);
		}
		#endregion
	}
}
