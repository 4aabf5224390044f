using System.Reflection;
using System.Windows.Forms;
using System.Threading.Tasks;

namespace DorviNia
{
    public static class TkProgressBar
    {
        static int OpenedWindows { get; set; } = 0;
        static string Titulo { get; set; } = "";
        static bool CanCancel { get; set; } = false;
        public static bool AskForCancel { get; set; } = false;
        public static void Start(string titulo, bool canCancel = false)
        {
            Titulo = titulo;
            CanCancel = canCancel;
            AskForCancel = false;
            OpenedWindows++;
            // Windows Forms under Mono run on one thread: the window is shown from the caller's
            // thread. Made on a pool thread, it stayed on screen and broke the process.
            if (fp == null)
            {
                fp = new frmTkProgress(Titulo, CanCancel);
                fp.Show();
                Application.DoEvents();
            }
        }

        public static void Close()
        {
            if (OpenedWindows > 0)
                OpenedWindows--;
            if (OpenedWindows == 0 && fp != null)
            {
                // The form cancels Close(), so it is hidden and let go.
                fp.Hide();
                fp.Dispose();
                fp = null;
            }
        }

        static frmTkProgress fp { get; set; } = null;
    }
}
