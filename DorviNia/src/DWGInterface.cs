/*
 * Decides once, by checking whether a fixed folder exists, whether the TsDWG path is used, and
 * holds a fixed temporary model file path.
 */
using System.Windows.Forms;
using System.IO;

namespace DorviNia
{
    public class DWGInterface
    {
        public static bool UsarTsDWG
        {
            get
            {
                // The folder is checked only on the first read and the result is cached in status,
                // so a folder created later is not seen.
                if (status == StatusEnum.NaoVerificado)
                {
                    if (Directory.Exists(@"C:\Zalnovan\TsDWG\"))
                        status = StatusEnum.UsarTsDWG;
                    else
                        status = StatusEnum.NaoUsarTsDWG;
                }

                return status == StatusEnum.UsarTsDWG;
            }
        }

        enum StatusEnum
        {
            NaoVerificado = 0,
            UsarTsDWG = 1,
            NaoUsarTsDWG = 2
        }

        static StatusEnum status = StatusEnum.NaoVerificado;

        public static string TemporaryFileName = @"C:\Zalnovan\temporaryModel.tmp";
    }
}
