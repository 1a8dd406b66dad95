using System;
using System.Collections.Generic;
using System.Linq;

namespace Fenvato.Smartpoint.Helpers.UI
{
    /// <summary>
    /// Helps plug-ins take their views out of the program's panels and toolbars.
    /// </summary>
    public class ViewHelper
    {
        /// <summary>
        /// Removes from <paramref name="panel"/> every view of type <paramref name="viewType"/>.
        /// </summary>
        public void RemoveViewFromPanel<T>(ICollection<T> panel, Type viewType)
        {
            foreach (T view in panel.Where(v => v != null && v.GetType() == viewType).ToList())
            {
                panel.Remove(view);
            }
        }
    }
}
