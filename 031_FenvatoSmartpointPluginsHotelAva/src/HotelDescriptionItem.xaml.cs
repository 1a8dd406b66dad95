using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using Fenvato.TravelData;
namespace Fenvato.Smartpoint.Plugins.HotelAvailability
{
    /// <summary>
    /// Interaction logic for HotelDescriptionItem.xaml
    /// </summary>
    public partial class HotelDescriptionItem : Span
    {
        /// <summary>
        /// Gets or sets the hotel description.
        /// </summary>
        /// <value>The hotel description.</value>

        public Description HotelDescription { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="HotelDescriptionItem"/> class.
        /// </summary>
        /// <param name="description">The description.</param>
        public HotelDescriptionItem(Description description)
        {
            InitializeComponent();
            HotelDescription = description;
            this.DataContext = this;
            LoadDescriptionLines();
        }

        private void LoadDescriptionLines()
        {
            // Every line, even an empty or null one, still adds a line break, so the description
            // keeps its blank lines.
            foreach (string line in HotelDescription.Lines)
            {
                if (!string.IsNullOrEmpty(line))
                {
                    Run lineRun = new Run(line);
                    LinesSpan.Inlines.Add(lineRun);
                }
                LineBreak lineBreak = new LineBreak();
                LinesSpan.Inlines.Add(lineBreak);
            }
        }
    }
}
