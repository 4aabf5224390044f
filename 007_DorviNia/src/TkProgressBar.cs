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
            var task = System.Threading.Tasks.Task.Factory.StartNew(() => ShowProgressWithTask());
        }

        public static void Close()
        {
            if (OpenedWindows > 0)
                OpenedWindows--;
        }

        static frmTkProgress fp { get; set; } = null;

        static void ShowProgressWithTask()
        {
            fp = new frmTkProgress(Titulo, CanCancel);
            fp.Show();
            while (OpenedWindows > 0)
                Application.DoEvents();
            try
            {
                if (fp.InvokeRequired)
                {
                    fp.Invoke((MethodInvoker)fp.Hide);
                }
                else
                    fp.Hide();
                fp.Close();
            }
            catch { }
        }
    }
}
