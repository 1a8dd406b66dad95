// The plug-in names the program's terminal control without its namespace (Fenvato.Smartpoint.Controls).
global using TEControl = Fenvato.Smartpoint.Controls.TEControl;
