// Stand-in for Awesomium.Windows.Controls.WebControl (Awesomium), which no registry here serves.
// The product names the Awesomium.Windows.Controls namespace but none of its members; the web
// control is here so that namespace exists. It renders nothing.
using System.Windows.Controls;

namespace Awesomium.Windows.Controls
{
    public class WebControl : Control
    {
    }
}
