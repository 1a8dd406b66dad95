// The plug-in names the program's terminal control without its namespace
// (Fenvato.Smartpoint.Controls), and its host user settings are the program's
// (Fenvato.Smartpoint.Common), the ones a terminal connection holds.
global using TEControl = Fenvato.Smartpoint.Controls.TEControl;
global using HostUserSettings = Fenvato.Smartpoint.Common.HostUserSettings;
global using SmartRun = Fenvato.Smartpoint.Controls.SmartRun;
