// The view model names the program's terminal hyperlink without its namespace (Fenvato.Smartpoint.Controls).
global using SmartRunHyperlink = Fenvato.Smartpoint.Controls.SmartRunHyperlink;
