namespace TkClasses
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Reads the section export file and joins lines that are split over more than one physical
    /// line.
    /// </summary>
    public static class S2KFileUtil
    {
        /// <summary>
        /// Le arq. s2k e pega as linhas de texto.
        /// </summary>
        /// <param name="fname">Path do arquivo</param>
        /// <param name="lines">Linhas de todo o arquivo</param>
        /// <returns>Se a leitura do arquivo foi bem sucedida (true) ou não (false)</returns>
        public static bool ReadS2kFile(string fname, out string[] lines)
        {
            // On any read failure the out array is empty rather than null, so callers can still
            // iterate it.
            try
            {
                string[] originalLines = File.ReadAllLines(fname);
                lines = CheckLinhasDuplas(originalLines);
                return true;
            }
            catch
            {
                lines = new string[] { };
                return false;
            }
        }

        /// <summary>
        /// Checka as linhas dos elementos q se quebram em 2, é marcado por "_" no fim da linha.
        /// A linha de baixo não tem "TABLE: "Frame Sections"".
        /// </summary>
        /// <param name="linesOriginal">Linhas do arquivo S2K</param>
        public static string[] CheckLinhasDuplas(string[] linesOriginal)
        {
            // An empty line is kept as is and is never checked for a trailing underscore.
            List<string> lines = new List<string>();
            int i = 0;
            while (i < linesOriginal.Length)
            {
                var linhaAtual = linesOriginal[i++];
                if (linhaAtual.Length > 0)
                {
                    // Several trailing underscores in a row chain together more than two lines
                    // into one.
                    while (linhaAtual[linhaAtual.Length - 1] == '_')
                    {
                        linhaAtual = linhaAtual.Substring(0, linhaAtual.Length - 1);
                        // An underscore on the last line of the file moves past the end of the
                        // array and throws IndexOutOfRangeException.
                        linhaAtual += linesOriginal[i++]; // linha que quebrou - ñ antem o descritor
                    }
                }
                lines.Add(linhaAtual);
            }
            return lines.ToArray();
        }
    }
}
