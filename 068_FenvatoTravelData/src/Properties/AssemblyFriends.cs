using System.Runtime.CompilerServices;

// The cryptic converter (part 094) fills the model through its internal setters and reads the
// host codes with the Elsavan EnumHelper.
[assembly: InternalsVisibleTo("Fenvato.CrypticConverter")]
