// Stand-in for Microsoft.Maps.MapControl.WPF.Overlays.Scale (Bing Maps WPF control), which no
// registry here serves. The scale bar sits in every map; it only draws, so it holds its unit.
using System.Windows;
using System.Windows.Controls;

namespace Microsoft.Maps.MapControl.WPF.Overlays
{
    public enum DistanceUnit
    {
        KilometersMeters,
        MilesFeet
    }

    public class Scale : Control
    {
        public static readonly DependencyProperty DistanceUnitProperty = DependencyProperty.Register(
            nameof(DistanceUnit),
            typeof(DistanceUnit),
            typeof(Scale),
            new FrameworkPropertyMetadata(DistanceUnit.KilometersMeters));

        public DistanceUnit DistanceUnit
        {
            get { return (DistanceUnit)GetValue(DistanceUnitProperty); }
            set { SetValue(DistanceUnitProperty, value); }
        }
    }
}
