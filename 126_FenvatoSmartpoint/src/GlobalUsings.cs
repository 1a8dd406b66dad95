// The older windows of the program (namespace Fenvato.Smartpoint) name the terminal control
// without its namespace.
global using TEControl = Fenvato.Smartpoint.Controls.TEControl;
// The travel model lets the program see its internals, among them its own Tracing class; the
// program's files mean the program's Tracing.
global using Tracing = Fenvato.Smartpoint.Helpers.Tracing;
