using System.Runtime.CompilerServices;

// The test project checks the licence rules (SerialKey, Token, LockFileInfo), which are internal.
[assembly: InternalsVisibleTo("Tests")]
