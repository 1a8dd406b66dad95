using System.Runtime.CompilerServices;

// The default windows manager (a DLL beside the program) builds its windows on the program's
// window class, whose constructor and identifier setter are internal.
[assembly: InternalsVisibleTo("Fenvato.Smartpoint.WindowsManager.Default")]
