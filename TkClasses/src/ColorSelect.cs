/*
 * Shows a color dialog preloaded with seven custom colors, from red through white. The return
 * value says whether the user confirmed, but the dialog's color is written to the out parameter
 * even on cancel.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TkClasses
{
public static class ColorSelect
{
    public static bool GetColor(out Color cor)
    {
        ColorDialog dialog = new ColorDialog();
        dialog.CustomColors = new int[]
        {
            ColorTranslator.ToOle(Color.Red),
            ColorTranslator.ToOle(Color.Yellow),
            ColorTranslator.ToOle(Color.Green),
            ColorTranslator.ToOle(Color.Cyan),
            ColorTranslator.ToOle(Color.Blue),
            ColorTranslator.ToOle(Color.Magenta),
            ColorTranslator.ToOle(Color.White)
        };
        bool ok = (dialog.ShowDialog() == DialogResult.OK);
        cor = dialog.Color;
        return(ok);
    }
}
}
