// Stand-in for Microsoft.Maps.MapControl.WPF.Map (Bing Maps WPF control), which no registry here
// serves. It keeps the view (center, zoom level, heading) in the Web Mercator projection the map
// service uses, fits views to locations, converts between screen points and locations, places its
// children (pushpins, polylines, layers) at their locations and pans when dragged. It fetches and
// draws no map imagery (that needs the map service).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using Microsoft.Maps.MapControl.WPF.Overlays;

namespace Microsoft.Maps.MapControl.WPF
{
    /// <summary>
    /// This stub defines only None. The public control's enum also has UserInput and Full, which
    /// animate view changes.
    /// </summary>
    public enum AnimationLevel
    {
        /// <summary>View changes are applied at once.</summary>
        None
    }

    public class MapEventArgs : EventArgs
    {
    }

    [ContentProperty("Children")]
    public class Map : Control
    {
        public static readonly DependencyProperty CenterProperty = DependencyProperty.Register(
            nameof(Center),
            typeof(Location),
            typeof(Map),
            new FrameworkPropertyMetadata(null, OnViewPropertyChanged));

        public static readonly DependencyProperty ZoomLevelProperty = DependencyProperty.Register(
            nameof(ZoomLevel),
            typeof(double),
            typeof(Map),
            new FrameworkPropertyMetadata(1d, OnViewPropertyChanged, CoerceZoomLevel));

        public static readonly DependencyProperty HeadingProperty = DependencyProperty.Register(
            nameof(Heading),
            typeof(double),
            typeof(Map),
            new FrameworkPropertyMetadata(0d, OnViewPropertyChanged));

        /// <summary>
        /// In this stub the value is stored but read nowhere, so every view change is applied at
        /// once whatever the level. The public control animates changes according to this setting.
        /// </summary>
        public static readonly DependencyProperty AnimationLevelProperty = DependencyProperty.Register(
            nameof(AnimationLevel),
            typeof(AnimationLevel),
            typeof(Map),
            new FrameworkPropertyMetadata(AnimationLevel.None));

        /// <summary>
        /// The provider is kept but read nowhere in this stub, so a missing or invalid key changes
        /// nothing here.
        /// </summary>
        public static readonly DependencyProperty CredentialsProviderProperty = DependencyProperty.Register(
            nameof(CredentialsProvider),
            typeof(Core.CredentialsProvider),
            typeof(Map),
            new FrameworkPropertyMetadata(null));

        internal const double TileSize = 256;
        private const double MaxLatitude = 85.05112878;
        private const double MinZoomLevel = 0;
        private const double MaxZoomLevel = 21;

        private readonly Grid root = new Grid();
        private readonly MapLayer mainLayer = new MapLayer();
        private bool changingView;
        private Action pendingView;
        private Point? dragStart;

        public Map()
        {
            root.Children.Add(mainLayer);
            root.Children.Add(new Scale { HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Bottom });
            AddLogicalChild(root);
            AddVisualChild(root);
            // The empty parts of the map take the mouse too, so it can be dragged anywhere.
            root.Background = Brushes.Transparent;

            // Each map starts centered on 0,0 with a center of its own.
            SetCurrentValue(CenterProperty, new Location(0, 0));
        }

        /// <summary>Raised each time the view (center, zoom level or heading) has changed.</summary>
        public event EventHandler<MapEventArgs> ViewChangeOnFrame;

        public UIElementCollection Children
        {
            get { return mainLayer.Children; }
        }

        public Location Center
        {
            get { return (Location)GetValue(CenterProperty); }
            set { SetValue(CenterProperty, value); }
        }

        public double ZoomLevel
        {
            get { return (double)GetValue(ZoomLevelProperty); }
            set { SetValue(ZoomLevelProperty, value); }
        }

        /// <summary>The direction of the top of the map in degrees; this stand-in does not rotate the map.</summary>
        public double Heading
        {
            get { return (double)GetValue(HeadingProperty); }
            set { SetValue(HeadingProperty, value); }
        }

        public AnimationLevel AnimationLevel
        {
            get { return (AnimationLevel)GetValue(AnimationLevelProperty); }
            set { SetValue(AnimationLevelProperty, value); }
        }

        public Core.CredentialsProvider CredentialsProvider
        {
            get { return (Core.CredentialsProvider)GetValue(CredentialsProviderProperty); }
            set { SetValue(CredentialsProviderProperty, value); }
        }

        /// <summary>The area the map shows now.</summary>
        public LocationRect BoundingRectangle
        {
            get
            {
                Location northwest = ViewportPointToLocation(new Point(0, 0));
                Location southeast = ViewportPointToLocation(new Point(ActualWidth, ActualHeight));
                return new LocationRect(northwest.Latitude, northwest.Longitude, southeast.Latitude, southeast.Longitude);
            }
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        protected override IEnumerator LogicalChildren
        {
            get { return new object[] { root }.GetEnumerator(); }
        }

        /// <summary>
        /// Unlike the public control, which can animate to the new view, this stub sets the
        /// properties directly inside one ChangeView. As a result there are no in-between frames
        /// and the view is reported once.
        /// </summary>
        public void SetView(Location center, double zoomLevel)
        {
            ChangeView(() =>
            {
                ZoomLevel = zoomLevel;
                Center = center;
            });
        }

        public void SetView(double zoomLevel, double heading)
        {
            ChangeView(() =>
            {
                ZoomLevel = zoomLevel;
                Heading = heading;
            });
        }

        /// <summary>Centers the map on the area and zooms so that all of it shows.</summary>
        public void SetView(LocationRect boundingRectangle)
        {
            SetViewWhenSized(() => FitView(boundingRectangle, new Thickness(0)));
        }

        /// <summary>Fits the view to the locations, keeping the margin (in pixels) free.</summary>
        public void SetView(IEnumerable<Location> locations, Thickness margin, double heading)
        {
            LocationRect bounds = LocationRect.Around(locations);
            SetViewWhenSized(() => ChangeView(() =>
            {
                FitView(bounds, margin);
                Heading = heading;
            }));
        }

        /// <summary>The location under a point of the control (in pixels from its top left corner).</summary>
        public Location ViewportPointToLocation(Point viewportPoint)
        {
            double worldSize = WorldSize(ZoomLevel);
            Point center = ToWorld(Center, worldSize);
            double x = center.X + viewportPoint.X - ActualWidth / 2;
            double y = center.Y + viewportPoint.Y - ActualHeight / 2;
            return FromWorld(new Point(x, y), worldSize);
        }

        /// <summary>The point of the control (in pixels from its top left corner) over a location.</summary>
        internal Point LocationToViewportPoint(Location location)
        {
            double worldSize = WorldSize(ZoomLevel);
            Point center = ToWorld(Center, worldSize);
            Point point = ToWorld(location, worldSize);
            return new Point(point.X - center.X + ActualWidth / 2, point.Y - center.Y + ActualHeight / 2);
        }

        protected override Visual GetVisualChild(int index)
        {
            if (index != 0) throw new ArgumentOutOfRangeException(nameof(index));
            return root;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            root.Measure(constraint);
            return new Size(
                double.IsInfinity(constraint.Width) ? root.DesiredSize.Width : constraint.Width,
                double.IsInfinity(constraint.Height) ? root.DesiredSize.Height : constraint.Height);
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            root.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);

            if (pendingView != null && ActualWidth > 0 && ActualHeight > 0)
            {
                Action view = pendingView;
                pendingView = null;
                view();
            }

            RefreshLayers();
        }

        /// <summary>
        /// Left-button dragging is the only mouse navigation in this stub. The public control also
        /// zooms with the mouse wheel and on double-click, and neither is handled here.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            if (!e.Handled)
            {
                dragStart = e.GetPosition(this);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragStart == null || e.LeftButton != MouseButtonState.Pressed)
            {
                dragStart = null;
                return;
            }

            Point position = e.GetPosition(this);
            Vector moved = position - dragStart.Value;

            // The mouse is only taken once it has moved a little, so a click still reaches the
            // pushpin under it.
            if (!IsMouseCaptured)
            {
                if (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance
                    && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
                {
                    return;
                }

                CaptureMouse();
            }

            // Dragging moves the map with the mouse: the center moves the other way.
            dragStart = position;
            Center = ViewportPointToLocation(new Point(ActualWidth / 2 - moved.X, ActualHeight / 2 - moved.Y));
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            dragStart = null;
            if (IsMouseCaptured)
            {
                ReleaseMouseCapture();
            }
        }

        internal static double WorldSize(double zoomLevel)
        {
            return TileSize * Math.Pow(2, zoomLevel);
        }

        internal static Point ToWorld(Location location, double worldSize)
        {
            double latitude = Math.Max(-MaxLatitude, Math.Min(MaxLatitude, location.Latitude));
            double sinLatitude = Math.Sin(latitude * Math.PI / 180);
            double x = (location.Longitude + 180) / 360;
            double y = 0.5 - Math.Log((1 + sinLatitude) / (1 - sinLatitude)) / (4 * Math.PI);
            return new Point(x * worldSize, y * worldSize);
        }

        internal static Location FromWorld(Point point, double worldSize)
        {
            double x = point.X / worldSize - 0.5;
            double y = 0.5 - point.Y / worldSize;
            double latitude = 90 - 360 * Math.Atan(Math.Exp(-y * 2 * Math.PI)) / Math.PI;
            return new Location(latitude, 360 * x);
        }

        private static object CoerceZoomLevel(DependencyObject d, object value)
        {
            return Math.Max(MinZoomLevel, Math.Min(MaxZoomLevel, (double)value));
        }

        private static void OnViewPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var map = (Map)d;
            if (!map.changingView)
            {
                map.OnViewChanged();
            }
        }

        private void SetViewWhenSized(Action view)
        {
            // Before the first layout the map has no size to fit the view into, so the view is
            // applied once it has one.
            if (ActualWidth > 0 && ActualHeight > 0)
            {
                view();
            }
            else
            {
                pendingView = view;
            }
        }

        private void FitView(LocationRect bounds, Thickness margin)
        {
            double width = Math.Max(1, ActualWidth - margin.Left - margin.Right);
            double height = Math.Max(1, ActualHeight - margin.Top - margin.Bottom);

            Point northwest = ToWorld(new Location(bounds.North, bounds.West), TileSize);
            Point southeast = ToWorld(new Location(bounds.South, bounds.East), TileSize);
            double spanX = Math.Max(southeast.X - northwest.X, 1e-9);
            double spanY = Math.Max(southeast.Y - northwest.Y, 1e-9);
            double zoomLevel = (double)CoerceZoomLevel(this, Math.Log(Math.Min(width / spanX, height / spanY), 2));

            double worldSize = WorldSize(zoomLevel);
            double scale = worldSize / TileSize;
            // The middle of the free area (inside the margin) is put over the middle of the bounds.
            var centerPoint = new Point(
                (northwest.X + southeast.X) / 2 * scale - (margin.Left - margin.Right) / 2,
                (northwest.Y + southeast.Y) / 2 * scale - (margin.Top - margin.Bottom) / 2);

            ChangeView(() =>
            {
                ZoomLevel = zoomLevel;
                Center = FromWorld(centerPoint, worldSize);
            });
        }

        private void ChangeView(Action change)
        {
            // Several properties change for one new view; the view change is reported once.
            bool outer = !changingView;
            changingView = true;
            try
            {
                change();
            }
            finally
            {
                if (outer)
                {
                    changingView = false;
                    OnViewChanged();
                }
            }
        }

        private void OnViewChanged()
        {
            RefreshLayers();
            // The public control raises this on each frame of an animated change. Nothing animates
            // in this stub, so the event fires once per completed view change.
            ViewChangeOnFrame?.Invoke(this, new MapEventArgs());
        }

        private void RefreshLayers()
        {
            foreach (MapLayer layer in Descendants<MapLayer>(root))
            {
                layer.InvalidateArrange();
            }

            foreach (MapPolyline polyline in Descendants<MapPolyline>(root))
            {
                polyline.InvalidateMeasure();
                polyline.InvalidateVisual();
            }
        }

        private static IEnumerable<T> Descendants<T>(DependencyObject parent) where T : DependencyObject
        {
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child is T match)
                {
                    yield return match;
                }

                foreach (T descendant in Descendants<T>(child))
                {
                    yield return descendant;
                }
            }
        }

        internal static Map FindMap(DependencyObject element)
        {
            DependencyObject current = element;
            while (current != null)
            {
                if (current is Map map)
                {
                    return map;
                }

                current = current is Visual ? VisualTreeHelper.GetParent(current) : LogicalTreeHelper.GetParent(current);
            }

            return null;
        }
    }
}
