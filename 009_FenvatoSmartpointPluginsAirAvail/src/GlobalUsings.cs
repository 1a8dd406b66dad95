// The plug-in names the program's terminal parts without their namespace (Fenvato.Smartpoint.Controls).
global using TEControl = Fenvato.Smartpoint.Controls.TEControl;
global using SmartRunEditable = Fenvato.Smartpoint.Controls.SmartRunEditable;
