/*
 * Shows one header or message line as a span whose markup binds to LineText, which holds the text
 * passed to the constructor.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Fenvato.Smartpoint.Plugins.FareDisplay
{
    /// <summary>
    /// Interaction logic for HeaderLine.xaml
    /// </summary>
    public partial class HeaderLine : Span
    {
        public HeaderLine(string lineText)
        {
            InitializeComponent();
            this.DataContext = this;

            LineText = lineText;
        }

        public string LineText { get; set; }
    }
}
