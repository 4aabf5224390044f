using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DorviNia;
using TkLanguages;

namespace TkClasses
{
    /// <summary>
    /// Table of the points of a plate or polybeam contour: position, corner type, radius and
    /// dx, dy. On OK each changed row replaces its point, with one undo step for all of them.
    /// </summary>
    public partial class FrmEditContour : Form
    {
        readonly TkContour contour;
        readonly TkObject tk;
        readonly TkViewPort vp;

        /// <summary>
        /// Corner names in the order of TkContourPoint.eTipoChamfer, as FrmContourPoint shows them.
        /// </summary>
        readonly string[] tiposNames = new string[] { "None", "Linear", "Curved", "Arc", "Curved cut", "Square", "Square Parallel", "Line & Arc" };

        /// <summary>
        /// The texts first shown in each row. A cell whose text is unchanged keeps the exact value
        /// of the point, so the rounding of the display never moves a point.
        /// </summary>
        readonly List<string[]> textos = new List<string[]>();

        public FrmEditContour(TkContour contour, TkObject tk, TkViewPort vp)
        {
            this.contour = contour;
            this.tk = tk;
            this.vp = vp;
            InitializeComponent();
            // Made before any edit: under Mono the first combo cell edit would make it, and its
            // rebinding of the grid commits a blank type and ends the edit.
            BindingContext = new BindingContext();
            DorviNia.TsTopMostForms.RegisterForm(this);
            colTipo.Items.AddRange(tiposNames);
            foreach (TkContourPoint p in contour.PointCollection.Points)
            {
                string[] linha = { UserUnits.LengthString(p.X), UserUnits.LengthString(p.Y), UserUnits.LengthString(p.Z), tiposNames[(int)p.Tipo],
                                   UserUnits.LengthString(p.Raio), UserUnits.LengthString(p.dx), UserUnits.LengthString(p.dy) };
                textos.Add(linha);
                dgPontos.Rows.Add(linha);
            }
        }

        double Valor(int linha, int coluna, double atual)
        {
            string s = Convert.ToString(dgPontos.Rows[linha].Cells[coluna].Value);
            if (s == textos[linha][coluna]) return atual;
            return UserUnits.LengthToMillimeters(s);
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            List<cCommand> comms = new List<cCommand>();
            List<TkContourPoint> pontos = contour.PointCollection.Points;
            for (int i = 0; i < pontos.Count && i < textos.Count; i++)
            {
                TkContourPoint atual = pontos[i];
                TkContourPoint novo = atual.GetCopy();
                novo.X = Valor(i, 0, atual.X);
                novo.Y = Valor(i, 1, atual.Y);
                novo.Z = Valor(i, 2, atual.Z);
                int tipo = Array.IndexOf(tiposNames, Convert.ToString(dgPontos.Rows[i].Cells[3].Value));
                novo.Tipo = tipo < 0 ? atual.Tipo : (TkContourPoint.eTipoChamfer)tipo;
                novo.Raio = Valor(i, 4, atual.Raio);
                novo.dx = Valor(i, 5, atual.dx);
                novo.dy = Valor(i, 6, atual.dy);
                if (novo.X == atual.X && novo.Y == atual.Y && novo.Z == atual.Z && novo.Tipo == atual.Tipo &&
                    novo.Raio == atual.Raio && novo.dx == atual.dx && novo.dy == atual.dy)
                    continue;
                pontos[i] = novo;
                if (tk is TkContourPlate plate) comms.Add(new UndoModifyPointContourPlate(tk.Model, plate, i, atual));
                else if (tk is TkBarraPoly barra) comms.Add(new UndoModifyPointPolyBeam(tk.Model, barra, i, atual));
            }
            if (comms.Count > 0)
            {
                tk.Redraw();
                // A plate used as a boolean is drawn by the part that it cuts.
                if (tk.Status.IsBooleanPart)
                {
                    TkObject pai = tk.Model.TkObjects.FindID(tk.Status.Father);
                    if (pai != null) pai.Redraw();
                }
                UndoManager.AddUndoComm(new UndoList(comms));
            }
            Close();
        }

        private void btCancelar_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
