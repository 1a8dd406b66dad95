// The view models name the view model base of Fenvato.MvvmHelper without its namespace (Fenvato.MvvmHelper.ViewModels).
global using ViewModelBase = Fenvato.MvvmHelper.ViewModels.ViewModelBase;
