using System.Runtime.CompilerServices;
using Fenvato.Smartpoint;
