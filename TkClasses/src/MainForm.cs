/*
 * Base form exposing a parameterless callback delegate and an overridable drawing hook, taking an
 * Eyeshot model, that returns false.
 */
using System.Windows.Forms;

namespace TkClasses
{
    public class MainForm : Form
    {

        public DelegateExecuta Executa;

        public virtual bool GerarDwg(devDept.Eyeshot.Model vp)
        { return false; }

        public delegate void DelegateExecuta();





    }




}
