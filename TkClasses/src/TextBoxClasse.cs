/*
 * A text box that recolors the linked TbClassColor box with PartClasses.ColorByClasse of its own
 * text on every change. Nothing happens while no box is linked.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace TkClasses
{
    [System.ComponentModel.ToolboxItem(true)]
    public class TextBoxClasse : TextBox
    {
        public TextBox TbClassColor {get; set;} = null;
       
        public TextBoxClasse()
        {
            this.TextChanged += new System.EventHandler(TextBoxClasse_TextChanged);
        }

        void TextBoxClasse_TextChanged(object sender, System.EventArgs e)
        {
            if (TbClassColor != null) TbClassColor.BackColor = PartClasses.ColorByClasse(Text);
        }
    }
}
