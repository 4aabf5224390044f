using System.Windows.Forms;

namespace TkClasses
{
    [System.ComponentModel.ToolboxItem(true)]
    public class TextBoxColorClass : TextBox   // campo que identifica uma classe
    {
        public TextBox tbClasse { get; set; } = null;  // caixa de texto para receber o nome da classe

        public TextBoxColorClass()
        {
            this.ReadOnly = true;
            this.Click += new System.EventHandler(this.TextBoxColorClass_Click);
        }

        /// <summary>
        /// The chosen colour is stored for the class named in tbClasse, so that box must be linked
        /// before the first click.
        /// </summary>
        private void TextBoxColorClass_Click(object sender, System.EventArgs e)
        {
            if (ColorSelect.GetColor(out System.Drawing.Color corEscolhida))
            {
                // mudou a cor
                BackColor = corEscolhida;
                PartClasses.DefineCor(tbClasse.Text, corEscolhida);
            }
        }
    }
}
