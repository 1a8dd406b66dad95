// Stand-in for System.Windows.Interactivity (Blend behaviours and triggers), which no registry
// here serves: maps the XAML namespace URI of the library onto its CLR namespace.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/interactivity", "System.Windows.Interactivity")]
[assembly: XmlnsPrefix("http://schemas.microsoft.com/expression/2010/interactivity", "i")]
