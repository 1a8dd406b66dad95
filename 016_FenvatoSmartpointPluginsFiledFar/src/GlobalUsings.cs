// The plug-in names some of the program's types without the namespaces they live in, and reaches
// the program's App class as Globals.App.
global using TEControl = Fenvato.Smartpoint.Controls.TEControl;
global using SmartRun = Fenvato.Smartpoint.Controls.SmartRun;
global using TranslationManager = Fenvato.Smartpoint.Common.TranslationManager;
global using Globals = Fenvato.Smartpoint;
