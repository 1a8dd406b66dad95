using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Properties;
using System.Globalization;

namespace Fenvato.Smartpoint.Controls.Pnr.ViewModels
{
    /// <summary>
    /// Represents a line of GLOBAL INFO in the PNR (Elsavan Only)
    /// </summary>
    public class PnrGlobalInfoLineVM : SimpleViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PnrGlobalInfoLineVM" /> class.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="lineText">The line text.</param>
        public PnrGlobalInfoLineVM(int index, string lineText)
        {
            // Index 1 is the first line of the block. Both the prefix and the separator change for
            // it.
            Index = index;
            LineText = lineText;
        }

        /// <summary>
        /// Gets the line number of the info.
        /// </summary>
        public string LinePrefix
        {
            get
            {
                string prefix = string.Empty;
                // Only line 1 gets the resource prefix. Every other index, including zero or a
                // negative one, prints as its invariant number.
                if (Index == 1)
                {
                    prefix = Resources.GlobalInfoPrefixFirstLine;
                }
                else
                {
                    prefix = Index.ToString(CultureInfo.InvariantCulture);
                }
                return prefix;
            }
        }

        /// <summary>
        /// Gets or sets the line text.
        /// </summary>        
        public string LineText { get; set; }

        /// <summary>
        /// Gets the point or dash.
        /// </summary>
        public string Separator
        {
            get
            {
                // The first line gets a dash. Other lines get the period inserted into the
                // resource format, so the format must hold a {0} placeholder.
                return Index == 1 ? NonLocalizableResources.SIMBOL_DASH : string.Format(CultureInfo.InvariantCulture, Resources.GlobalInfoSeparatorDefault, NonLocalizableResources.SIMBOL_PERIOD);
            }
        }

        /// <summary>
        /// Gets the index of the current line.
        /// </summary>
        private int Index { get; set; }
    }
}
