using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace TsDraft
{
	/// <summary>
	/// Ponto de snap: a posição e o tipo de snap que a gerou.
	/// </summary>
	public class SnapPoint : Point3D
	{
		public objectSnapType Type;

		public SnapPoint(Point3D p, objectSnapType type)
			: base(p.X, p.Y, p.Z)
		{
			Type = type;
		}
	}

	/// <summary>
	/// Busca de pontos de snap nas entidades do viewport, dentro de um raio (em pixels) do cursor,
	/// para os tipos em activeObjectSnaps.
	/// </summary>
	public class SnapPointClass
	{
		protected TsDraft vp;
		protected const double raioPixels = 10;

		public objectSnapType[] activeObjectSnaps { get; set; } = {
			objectSnapType.Point, objectSnapType.End, objectSnapType.Mid,
			objectSnapType.Center, objectSnapType.Intersec, objectSnapType.special,
			objectSnapType.EndSpecial, objectSnapType.MidSpecial };

		public SnapPointClass(TsDraft vp)
		{
			this.vp = vp;
		}

		/// <summary>
		/// Entidades em que se procuram os pontos de snap.
		/// </summary>
		protected virtual IEnumerable<Entity> GetEntities()
		{
			return vp.Entities;
		}

		public SnapPoint[] GetSnapPoints(System.Drawing.Point mouse)
		{
			List<SnapPoint> lista = new List<SnapPoint>();
			List<Point3D[]> segmentos = new List<Point3D[]>();
			foreach (Entity ent in GetEntities())
				AddSnapPoints(ent, mouse, lista, segmentos);

			if (Ativo(objectSnapType.Intersec))
				for (int i = 0; i < segmentos.Count; i++)
					for (int j = i + 1; j < segmentos.Count; j++)
					{
						Point3D p = Intersecao(segmentos[i], segmentos[j]);
						if (p != null)
							Adiciona(lista, p, objectSnapType.Intersec, mouse);
					}

			return lista.ToArray();
		}

		/// <summary>
		/// O ponto mais próximo do cursor na tela; Near só vale quando não há outro tipo.
		/// </summary>
		public Point3D FindClosestPoint(SnapPoint[] snapPoints, System.Drawing.Point mouse)
		{
			bool soNear = snapPoints.All(s => s.Type == objectSnapType.Near);
			SnapPoint melhor = null;
			double dMin = double.MaxValue;
			foreach (SnapPoint sp in snapPoints)
			{
				if (sp.Type == objectSnapType.Near && !soNear)
					continue;
				double d = DistanciaTela(sp, mouse);
				if (d < dMin)
				{
					dMin = d;
					melhor = sp;
				}
			}
			return melhor;
		}

		/// <summary>
		/// Pontos de snap de uma entidade perto do cursor; os segmentos perto do cursor vão para a
		/// busca de interseções.
		/// </summary>
		protected virtual void AddSnapPoints(Entity ent, System.Drawing.Point mouse, List<SnapPoint> lista, List<Point3D[]> segmentos)
		{
			if (ent is cSpecialPoint)
			{
				Adiciona(lista, ((cSpecialPoint)ent).Position, objectSnapType.special, mouse);
			}
			else if (ent is devDept.Eyeshot.Entities.Point)
			{
				Adiciona(lista, ((devDept.Eyeshot.Entities.Point)ent).Position, objectSnapType.Point, mouse);
			}
			else if (ent is Line || ent is LinearPath)
			{
				Point3D[] v = ent is Line ? new Point3D[] { ((Line)ent).StartPoint, ((Line)ent).EndPoint } : ((LinearPath)ent).Vertices;
				for (int i = 0; i < v.Length; i++)
				{
					Adiciona(lista, v[i], objectSnapType.End, mouse);
					if (i == 0)
						continue;
					Point3D a = v[i - 1], b = v[i];
					Adiciona(lista, new Point3D((a.X + b.X) / 2, (a.Y + b.Y) / 2, (a.Z + b.Z) / 2), objectSnapType.Mid, mouse);

					double t;
					if (DistanciaTelaSegmento(a, b, mouse, out t) > raioPixels)
						continue;
					segmentos.Add(new Point3D[] { a, b });
					Adiciona(lista, Interpola(a, b, t), objectSnapType.Near, mouse);
					Point3D pBase = vp.UltimoPonto;
					if (pBase != null && Ativo(objectSnapType.perp))
					{
						double len2 = Dot(Sub(b, a), Sub(b, a));
						if (len2 > 0)
							Adiciona(lista, Interpola(a, b, Dot(Sub(pBase, a), Sub(b, a)) / len2), objectSnapType.perp, mouse);
					}
				}
			}
			else if (ent is Circle)
			{
				Circle c = (Circle)ent;
				Adiciona(lista, c.Center, objectSnapType.Center, mouse);
				Arc arc = ent as Arc;
				if (arc != null)
				{
					Adiciona(lista, arc.StartPoint, objectSnapType.End, mouse);
					Adiciona(lista, arc.EndPoint, objectSnapType.End, mouse);
				}
				Vector3D ax = c.Plane.AxisX, ay = c.Plane.AxisY;
				ax.Normalize();
				ay.Normalize();
				for (int k = 0; k < 4; k++)
				{
					double ang = k * Math.PI / 2;
					Point3D q = PontoNoCirculo(c, ax, ay, ang);
					if (NoArco(arc, ax, ay, ang))
						Adiciona(lista, q, objectSnapType.Quad, mouse);
				}
				if (Ativo(objectSnapType.Near))
				{
					Point3D pm;
					pm = vp.PontoNoPlano(mouse, c.Plane);
					if (pm != null)
					{
						Point3D d = Sub(pm, c.Center);
						double ang = Math.Atan2(Dot(d, ay), Dot(d, ax));
						if (NoArco(arc, ax, ay, ang))
							Adiciona(lista, PontoNoCirculo(c, ax, ay, ang), objectSnapType.Near, mouse);
					}
				}
			}
			else if (ent is Mesh)
			{
				foreach (Point3D p in ((Mesh)ent).Vertices)
					Adiciona(lista, p, objectSnapType.End, mouse);
			}
		}

		/// <summary>
		/// Pontos que representam a entidade (usados também para a seleção por janela).
		/// </summary>
		internal static List<Point3D> PontosDaEntidade(Entity ent)
		{
			List<Point3D> pts = new List<Point3D>();
			if (ent is devDept.Eyeshot.Entities.Point)
				pts.Add(((devDept.Eyeshot.Entities.Point)ent).Position);
			else if (ent is Line)
			{
				pts.Add(((Line)ent).StartPoint);
				pts.Add(((Line)ent).EndPoint);
			}
			else if (ent is LinearPath)
				pts.AddRange(((LinearPath)ent).Vertices);
			else if (ent is Circle)
			{
				Circle c = (Circle)ent;
				Vector3D ax = c.Plane.AxisX, ay = c.Plane.AxisY;
				ax.Normalize();
				ay.Normalize();
				for (int k = 0; k < 4; k++)
					pts.Add(PontoNoCirculo(c, ax, ay, k * Math.PI / 2));
			}
			else if (ent is Mesh)
				pts.AddRange(((Mesh)ent).Vertices);
			else if (ent is Text)
				pts.Add(((Text)ent).InsertionPoint);
			return pts;
		}

		protected bool Ativo(objectSnapType tipo)
		{
			return activeObjectSnaps != null && activeObjectSnaps.Contains(tipo);
		}

		/// <summary>
		/// Acrescenta o ponto se o tipo está ativo e o ponto está no raio do cursor.
		/// </summary>
		protected void Adiciona(List<SnapPoint> lista, Point3D p, objectSnapType tipo, System.Drawing.Point mouse)
		{
			if (p != null && Ativo(tipo) && DistanciaTela(p, mouse) <= raioPixels)
				lista.Add(new SnapPoint(p, tipo));
		}

		protected double DistanciaTela(Point3D p, System.Drawing.Point mouse)
		{
			Point2D s = vp.ParaTela(p);
			return Math.Sqrt((s.X - mouse.X) * (s.X - mouse.X) + (s.Y - mouse.Y) * (s.Y - mouse.Y));
		}

		/// <summary>
		/// Distância na tela do cursor ao segmento ab; t é a posição (0..1) do ponto mais próximo.
		/// </summary>
		private double DistanciaTelaSegmento(Point3D a, Point3D b, System.Drawing.Point mouse, out double t)
		{
			Point2D sa = vp.ParaTela(a), sb = vp.ParaTela(b);
			double dx = sb.X - sa.X, dy = sb.Y - sa.Y;
			double len2 = dx * dx + dy * dy;
			t = len2 > 0 ? ((mouse.X - sa.X) * dx + (mouse.Y - sa.Y) * dy) / len2 : 0;
			t = Math.Max(0, Math.Min(1, t));
			double px = sa.X + t * dx - mouse.X, py = sa.Y + t * dy - mouse.Y;
			return Math.Sqrt(px * px + py * py);
		}

		/// <summary>
		/// Interseção de dois segmentos no espaço (os pontos mais próximos coincidem), ou null.
		/// </summary>
		private static Point3D Intersecao(Point3D[] s1, Point3D[] s2)
		{
			Point3D d1 = Sub(s1[1], s1[0]), d2 = Sub(s2[1], s2[0]), r = Sub(s1[0], s2[0]);
			double a = Dot(d1, d1), b = Dot(d1, d2), c = Dot(d2, d2), d = Dot(d1, r), e = Dot(d2, r);
			double den = a * c - b * b;
			if (a == 0 || c == 0 || den <= 1e-12 * a * c)
				return null;
			double t1 = (b * e - c * d) / den, t2 = (a * e - b * d) / den;
			if (t1 < 0 || t1 > 1 || t2 < 0 || t2 > 1)
				return null;
			Point3D p1 = Interpola(s1[0], s1[1], t1), p2 = Interpola(s2[0], s2[1], t2);
			double tol = 1e-6 * Math.Max(1, Math.Sqrt(Math.Max(a, c)));
			return p1.DistanceTo(p2) <= tol ? p1 : null;
		}

		private static Point3D PontoNoCirculo(Circle c, Vector3D ax, Vector3D ay, double ang)
		{
			double r = c.Radius, cos = Math.Cos(ang), sin = Math.Sin(ang);
			return new Point3D(c.Center.X + r * (cos * ax.X + sin * ay.X),
				c.Center.Y + r * (cos * ax.Y + sin * ay.Y),
				c.Center.Z + r * (cos * ax.Z + sin * ay.Z));
		}

		/// <summary>
		/// Se o ângulo (no plano do círculo) está no arco, de StartPoint a EndPoint no sentido
		/// anti-horário; sempre verdadeiro para um círculo.
		/// </summary>
		private static bool NoArco(Arc arc, Vector3D ax, Vector3D ay, double ang)
		{
			if (arc == null)
				return true;
			Point3D ds = Sub(arc.StartPoint, arc.Center), de = Sub(arc.EndPoint, arc.Center);
			double a0 = Math.Atan2(Dot(ds, ay), Dot(ds, ax));
			double a1 = Math.Atan2(Dot(de, ay), Dot(de, ax));
			double varrido = Normaliza(a1 - a0);
			if (varrido == 0) varrido = 2 * Math.PI;
			return Normaliza(ang - a0) <= varrido + 1e-9;
		}

		private static double Normaliza(double a)
		{
			a = a % (2 * Math.PI);
			return a < 0 ? a + 2 * Math.PI : a;
		}

		private static Point3D Interpola(Point3D a, Point3D b, double t)
		{
			return new Point3D(a.X + t * (b.X - a.X), a.Y + t * (b.Y - a.Y), a.Z + t * (b.Z - a.Z));
		}

		private static Point3D Sub(Point3D a, Point3D b)
		{
			return new Point3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
		}

		private static double Dot(Point3D a, Point3D b)
		{
			return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
		}
	}
}
