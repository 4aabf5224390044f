using System.Runtime.CompilerServices;

namespace DorviNia
{
    /// <summary>
    /// Internal errors of the program (a case the code cannot handle). They are queued with the
    /// warnings, under their own group, with the file and line of the caller.
    /// </summary>
    public static class cFatalError
    {
        public static void AddError(string message, [CallerLineNumber] int line = 0, [CallerFilePath] string fileName = "")
        {
            cWarnings.Add(new cWarning(new string[] { "Fatal error", message }), line, fileName);
        }
    }
}
