// Stand-in for Awesomium.Core.CoreStartEventArgs (Awesomium), which no registry here serves.
// The product only passes it on through its own browser-navigation event.
using System;

namespace Awesomium.Core
{
    public class CoreStartEventArgs : EventArgs
    {
    }
}
