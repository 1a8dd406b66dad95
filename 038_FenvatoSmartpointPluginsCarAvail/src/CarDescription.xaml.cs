using System;
using System.Windows;
using System.Windows.Documents;
using Fenvato.Smartpoint.Helpers;

namespace Fenvato.Smartpoint.Plugins.CarAvailability
{
   
    /// <summary>
    /// Interaction logic for CarDescription.xaml
    /// </summary>
    public partial class CarDescription : Span
    {
        /// <summary>
        /// Initializes a new instance of the CarDescription class.
        /// </summary>
        /// <param name="description">Description text</param>
        public CarDescription(string description)
        {
            this.InitializeComponent();
            // The description is assigned before DataContext so the one-way binding reads the
            // final value; later changes are not raised.
            this.Description = description;

            // start using data bind for as many pieces as possible
            this.DataContext = this;
        }

        public string Description { get; set; }
    }
}
