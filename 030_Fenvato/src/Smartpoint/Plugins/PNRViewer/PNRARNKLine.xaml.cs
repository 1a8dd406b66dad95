/*
 * Wraps one ArrivalUnknownSegment in an inline WPF Span whose markup binds to the control itself,
 * so the XAML reads the segment through ARNKAirSegmentProperty.
 */
namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using Fenvato.TravelData;

    /// <summary>
    /// Interaction logic for PNRARNKLine.xaml
    /// </summary>
    public partial class PNRARNKLine : Span
    {
        public ArrivalUnknownSegment ARNKAirSegmentProperty { get; private set; }

        #region Constructor
        public PNRARNKLine(ArrivalUnknownSegment ARNKairSegment)
        {
            this.InitializeComponent();

            this.ARNKAirSegmentProperty = ARNKairSegment;

            // Set after the segment is stored so the bindings find it on their first read; the
            // auto-property raises no change notification.
            this.DataContext = this;
        }
        #endregion
    }
}
