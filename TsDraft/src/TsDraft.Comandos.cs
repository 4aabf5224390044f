using System;
using System.Collections.Generic;
using System.Windows.Forms;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using DorviNia;

namespace TsDraft
{
	/// <summary>
	/// Estado de entrada do viewport de desenho: o comando pede um ponto, uma linha, um plano, uma
	/// poligonal, um retângulo ou uma entidade; cada clique dá um ponto (snap, ou ponto livre no plano
	/// de trabalho) e, quando a entrada está completa, a função de retorno do comando é chamada.
	/// </summary>
	public partial class TsDraft
	{
		public List<DelegateDoWork> ListDoWork { get; } = new List<DelegateDoWork>();
		public List<cSpecialPoint> listSpecialPoints = new List<cSpecialPoint>();

		public bool gettingPoint, gettingLine, gettingPlane, gettingRectArea, gettingCutLine;
		public bool drawingPolyLine, drawingRect;

		public DelegateGetPoint GetPointFunc;
		public DelegateGetLine GetLineFunc;
		public DelegateGetPolyline GetPolylineFunc;
		public DelegateGetPlane GetPlaneFunc;
		public DelegateGetLine GetRectAreaFunc;
		public DelegateSelectSingleEntity SelectSingleEntity;
		public DelegateSelectCanceled GetSelectCanceledFunc;
		public DelegateAtualizaStatus AtualizaStatusFunc;

		public double RectAreaDx, RectAreaDy;
		public bool AccepFreePoint = true;

		// pontos já dados na entrada corrente
		private List<Point3D> pontosEntrada = new List<Point3D>();
		private System.Drawing.Point inicioClique;
		private int geracaoComando = 0;
		private string helpToUser = "";
		private const int raioPixels = 10;

		public string HelpToUser
		{
			get { return helpToUser; }
			set
			{
				helpToUser = value ?? "";
				AtualizaStatus();
			}
		}

		public virtual Plane Plano
		{
			get { return WorkPlane; }
		}

		private Plane plane
		{
			get { return WorkPlane; }
		}

		internal Point3D UltimoPonto
		{
			get { return pontosEntrada.Count > 0 ? pontosEntrada[pontosEntrada.Count - 1] : null; }
		}

		protected bool AguardandoPonto
		{
			get { return gettingPoint || gettingLine || gettingPlane || gettingRectArea || gettingCutLine || drawingPolyLine || drawingRect; }
		}

		public void AtualizaStatus()
		{
			if (AtualizaStatusFunc != null)
				AtualizaStatusFunc();
		}

		/// <summary>
		/// Encerra qualquer entrada pendente (pontos, funções de retorno, linha elástica); com
		/// limpaSelecao a seleção também é desfeita. A fila ListDoWork e o texto de ajuda ficam.
		/// </summary>
		public void ClearAllPreviousCommandData(bool limpaSelecao)
		{
			geracaoComando++;
			gettingPoint = gettingLine = gettingPlane = gettingRectArea = gettingCutLine = false;
			drawingPolyLine = drawingRect = false;
			GetPointFunc = null;
			GetLineFunc = null;
			GetPolylineFunc = null;
			GetPlaneFunc = null;
			GetRectAreaFunc = null;
			SelectSingleEntity = null;
			GetSelectCanceledFunc = null;
			pontosEntrada.Clear();
			StopLinhaElastica();
			if (limpaSelecao)
				ClearSelection();
			Invalidate();
		}

		public void SetFirstPoint(Point3D pto)
		{
			pontosEntrada.Clear();
			pontosEntrada.Add(pto);
			StartLinhaElastica(pto);
		}

		public void AddSpecialPoint(cSpecialPoint sp)
		{
			listSpecialPoints.Add(sp);
			Entities.Add(sp);
			Invalidate();
		}

		/// <summary>
		/// Remove os pontos especiais do objeto dado, ou todos quando obj é null.
		/// </summary>
		public void LimpaSpecialPoints(object obj = null)
		{
			for (int i = listSpecialPoints.Count - 1; i > -1; i--)
			{
				cSpecialPoint sp = listSpecialPoints[i];
				if (obj == null || sp.ObjectData == obj)
				{
					Entities.Remove(sp);
					listSpecialPoints.RemoveAt(i);
				}
			}
			Invalidate();
		}

		#region Seleção (redefinidas nos viewports derivados)

		protected virtual void ClearSelection()
		{
			Entities.ClearSelection();
			Invalidate();
		}

		protected virtual void DeleteSelecionados()
		{
			List<Entity> apagar = new List<Entity>();
			foreach (Entity ent in Entities)
				if (ent.Selected) apagar.Add(ent);
			if (apagar.Count == 0)
				return;
			foreach (Entity ent in apagar)
				Entities.Remove(ent);
			UndoManager.AddUndoComm(new cUndoDelEntity(this, apagar));
			Invalidate();
		}

		protected virtual void SelectListEntities(int[] ents, bool selected)
		{
			foreach (int i in ents)
				Entities[i].Selected = selected;
			Invalidate();
		}

		public virtual void SelectByPick(Entity ent, bool selecionar, TipoSelecaoEnum tipo)
		{
			ent.Selected = selecionar;
			Invalidate();
		}

		#endregion

		#region Mouse e teclado

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (ActionMode != actionType.None || ToolBar.Contains(e.Location))
				return;

			if (e.Button == MouseButtons.Right)
			{
				// botão direito fecha a poligonal ou cancela a entrada pendente
				if (drawingPolyLine && pontosEntrada.Count > 0)
					FechaPoligonal();
				else if (AguardandoPonto || SelectSingleEntity != null)
					CancelaComando();
				RunDoWork();
			}
			else if (e.Button == MouseButtons.Left)
			{
				buttonPressed = true;
				inicioClique = e.Location;
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			bool pressionado = buttonPressed;
			base.OnMouseUp(e);
			buttonPressed = false;
			if (e.Button != MouseButtons.Left || !pressionado)
				return;

			bool controle = (ModifierKeys & Keys.Control) == Keys.Control;
			if (AguardandoPonto)
				ProcessaClique(e.Location);
			else if (SelectSingleEntity != null)
			{
				Entity ent = EntidadeSobCursor(e.Location);
				if (ent != null)
				{
					DelegateSelectSingleEntity func = SelectSingleEntity;
					ClearAllPreviousCommandData(false);
					func(ent);
				}
			}
			else if (Math.Abs(e.X - inicioClique.X) > 4 || Math.Abs(e.Y - inicioClique.Y) > 4)
			{
				// janela da esquerda para a direita: só o que está inteiro dentro; ao contrário: o que cruza
				TipoSelecaoEnum tipo = e.X > inicioClique.X ? TipoSelecaoEnum.Enclosed : TipoSelecaoEnum.Crossing;
				int[] idx = EntidadesNaJanela(inicioClique, e.Location, tipo);
				if (!controle) ClearSelection();
				if (idx.Length > 0) SelectListEntities(idx, true);
			}
			else
			{
				Entity ent = EntidadeSobCursor(e.Location);
				if (ent == null)
				{
					if (!controle) ClearSelection();
				}
				else if (controle)
					SelectByPick(ent, !ent.Selected, TipoSelecaoEnum.Pick);
				else
				{
					ClearSelection();
					SelectByPick(ent, true, TipoSelecaoEnum.Pick);
				}
			}
			RunDoWork();
			Invalidate();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Handled)
				return;
			if (e.KeyCode == Keys.Escape)
				CancelaComando();
			else if (e.KeyCode == Keys.Delete && !AguardandoPonto)
				DeleteSelecionados();
			RunDoWork();
		}

		private void ProcessaMouseMove(MouseEventArgs e)
		{
			RunDoWork();

			// durante um comando o rótulo junto ao cursor é a ajuda do comando; fora dele o rótulo
			// já foi desenhado neste movimento e o viewport derivado o recalcula no próximo
			activeOperationLabel = AguardandoPonto || SelectSingleEntity != null ? HelpToUser : "";
		}

		private void CancelaComando()
		{
			DelegateSelectCanceled cancelado = GetSelectCanceledFunc;
			ClearAllPreviousCommandData(true);
			HelpToUser = "";
			if (cancelado != null)
				cancelado();
		}

		/// <summary>
		/// Executa os trabalhos enfileirados pelos comandos (o próximo passo de cada comando).
		/// </summary>
		private void RunDoWork()
		{
			while (ListDoWork.Count > 0)
			{
				DelegateDoWork work = ListDoWork[0];
				ListDoWork.RemoveAt(0);
				work();
			}
		}

		#endregion

		#region Entrada de pontos

		/// <summary>
		/// Ponto do clique: o ponto de snap mais próximo, ou o ponto livre no plano de trabalho
		/// quando AccepFreePoint; null quando não há ponto aceitável.
		/// </summary>
		protected Point3D PontoDoClique(System.Drawing.Point loc)
		{
			SnapPoint[] sps = Snap.GetSnapPoints(loc);
			if (sps != null && sps.Length > 0)
				return Snap.FindClosestPoint(sps, loc);
			if (!AccepFreePoint)
				return null;
			Point3D p;
			ScreenToPlane(loc, plane, out p);
			return p;
		}

		private void ProcessaClique(System.Drawing.Point loc)
		{
			Point3D p = PontoDoClique(loc);
			if (p == null)
				return;

			int geracao = geracaoComando;
			bool limpa = true;

			if (gettingPoint || gettingRectArea)
			{
				DelegateGetPoint func = GetPointFunc;
				pontosEntrada.Clear();
				if (func == null) return;
				func(p, out limpa);
			}
			else if (gettingLine || gettingCutLine || drawingRect)
			{
				pontosEntrada.Add(p);
				if (pontosEntrada.Count < 2)
				{
					StartLinhaElastica(p);
					return;
				}
				Point3D p1 = pontosEntrada[0];
				pontosEntrada.Clear();
				StopLinhaElastica();
				DelegateGetLine func = drawingRect ? GetRectAreaFunc : GetLineFunc;
				if (func == null) return;
				func(p1, p, out limpa);
			}
			else if (gettingPlane)
			{
				pontosEntrada.Add(p);
				if (pontosEntrada.Count < 3)
				{
					StartLinhaElastica(p);
					return;
				}
				Point3D p0 = pontosEntrada[0];
				Vector3D normal = Vector3D.Cross(new Vector3D(p0, pontosEntrada[1]), new Vector3D(p0, pontosEntrada[2]));
				pontosEntrada.Clear();
				StopLinhaElastica();
				if (normal.IsZero)
					return;
				normal.Normalize();
				DelegateGetPlane func = GetPlaneFunc;
				if (func != null) func(normal, p0);
			}
			else if (drawingPolyLine)
			{
				// clicar de novo no primeiro ponto fecha a poligonal
				if (pontosEntrada.Count > 2 && DistanciaTela(pontosEntrada[0], loc) <= raioPixels)
				{
					FechaPoligonal();
					return;
				}
				pontosEntrada.Add(p);
				StartLinhaElastica(p);
				return;
			}

			if (limpa && geracao == geracaoComando)
				ClearAllPreviousCommandData(false);
		}

		private void FechaPoligonal()
		{
			DelegateGetPolyline func = GetPolylineFunc;
			Point3D[] pts = pontosEntrada.ToArray();
			int geracao = geracaoComando;
			pontosEntrada.Clear();
			StopLinhaElastica();
			if (func != null)
				func(new LinearPath(pts));
			if (geracao == geracaoComando)
				ClearAllPreviousCommandData(false);
		}

		#endregion

		#region Apoio

		internal Point2D ParaTela(Point3D p)
		{
			return WorldToScreen(p);
		}

		internal Point3D PontoNoPlano(System.Drawing.Point loc, Plane pl)
		{
			Point3D p;
			ScreenToPlane(loc, pl, out p);
			return p;
		}

		private double DistanciaTela(Point3D p, System.Drawing.Point loc)
		{
			Point2D s = WorldToScreen(p);
			return Math.Sqrt((s.X - loc.X) * (s.X - loc.X) + (s.Y - loc.Y) * (s.Y - loc.Y));
		}

		private Entity EntidadeSobCursor(System.Drawing.Point loc)
		{
			int i = GetEntityUnderMouseCursor(loc, true);
			if (i < 0 || i >= Entities.Count)
				return null;
			return Entities[i];
		}

		/// <summary>
		/// Índices das entidades visíveis e selecionáveis cujos pontos (na tela) estão todos dentro da
		/// janela (Enclosed) ou das que têm caixa na tela cruzando a janela (Crossing).
		/// </summary>
		private int[] EntidadesNaJanela(System.Drawing.Point a, System.Drawing.Point b, TipoSelecaoEnum tipo)
		{
			double x0 = Math.Min(a.X, b.X), x1 = Math.Max(a.X, b.X);
			double y0 = Math.Min(a.Y, b.Y), y1 = Math.Max(a.Y, b.Y);
			List<int> lista = new List<int>();
			for (int i = 0; i < Entities.Count; i++)
			{
				if (!Entities[i].Visible || !Entities[i].Selectable)
					continue;
				List<Point3D> pts = SnapPointClass.PontosDaEntidade(Entities[i]);
				if (pts.Count == 0)
					continue;
				double ex0 = double.MaxValue, ey0 = double.MaxValue, ex1 = double.MinValue, ey1 = double.MinValue;
				foreach (Point3D p in pts)
				{
					Point2D s = WorldToScreen(p);
					ex0 = Math.Min(ex0, s.X); ex1 = Math.Max(ex1, s.X);
					ey0 = Math.Min(ey0, s.Y); ey1 = Math.Max(ey1, s.Y);
				}
				bool ok = tipo == TipoSelecaoEnum.Enclosed
					? ex0 >= x0 && ex1 <= x1 && ey0 >= y0 && ey1 <= y1
					: ex0 <= x1 && ex1 >= x0 && ey0 <= y1 && ey1 >= y0;
				if (ok) lista.Add(i);
			}
			return lista.ToArray();
		}

		/// <summary>
		/// Desenha no overlay o que já foi dado da entrada corrente: a poligonal, o retângulo e a
		/// marca do ponto de snap.
		/// </summary>
		private void DesenhaEntrada()
		{
			if (CurrentPoint == null)
				return;
			if (drawingPolyLine)
				for (int i = 1; i < pontosEntrada.Count; i++)
					renderContext.DrawLine(WorldToScreen(pontosEntrada[i - 1]), WorldToScreen(pontosEntrada[i]));

			Point3D c1 = null, c2 = null;
			if (drawingRect && pontosEntrada.Count == 1)
			{
				c1 = pontosEntrada[0];
				c2 = CurrentPoint;
			}
			else if (gettingRectArea)
			{
				c1 = CurrentPoint;
				Point2D q = plane.Project(CurrentPoint);
				c2 = plane.PointAt(new Point2D(q.X + RectAreaDx, q.Y + RectAreaDy));
			}
			if (c1 != null)
			{
				Point2D a = plane.Project(c1), b = plane.Project(c2);
				Point3D[] r = { c1, plane.PointAt(new Point2D(b.X, a.Y)), c2, plane.PointAt(new Point2D(a.X, b.Y)) };
				for (int i = 0; i < 4; i++)
					renderContext.DrawLine(WorldToScreen(r[i]), WorldToScreen(r[(i + 1) % 4]));
			}

			if (currentOsnapPoint != null)
			{
				Point2D s = WorldToScreen(currentOsnapPoint);
				Point2D[] q = { new Point2D(s.X - 5, s.Y - 5), new Point2D(s.X + 5, s.Y - 5), new Point2D(s.X + 5, s.Y + 5), new Point2D(s.X - 5, s.Y + 5) };
				for (int i = 0; i < 4; i++)
					renderContext.DrawLine(q[i], q[(i + 1) % 4]);
			}
		}

		#endregion
	}
}
