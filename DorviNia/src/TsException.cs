/*
 * Exception whose message starts with the caller's file name and line, taken from CallerFilePath
 * and CallerLineNumber, as in: Foo.cs [42 ] text.
 */
using System;
using System.Runtime.CompilerServices;
using System.IO;

namespace DorviNia
{
    public class TsException : Exception
    {
        public TsException(string exceptionText, [CallerLineNumber] int line = 0, [CallerFilePath] string fileName = "")
            : base(Path.GetFileName(fileName) + " [" + line + " ] " + exceptionText)
        { 
        }
    }

}
