/*
 * Shows hotels, an optional centre marker and a driving route on a WPF Bing map, and keeps the
 * view framed around them. Dependency properties are the entry points. Changing the hotel
 * collection, the selection, the centre, the route or the padding rebuilds or swaps pushpins in
 * MapCtrl.Children or in RouteLineLayer, and then recomputes a bounding view through
 * CalculateMapView or SelectPushpin. Each framing step stores a snapshot in mapOriginalView, which
 * the reset command and a cleared selection return to later. Zoom commands, wheel handling and a
 * frame handler keep the zoom between a height-based minimum and 21, and stop the map from being
 * panned past its vertical extent.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Caliburn.Micro;
using MapModels = Microsoft.Maps.MapControl.WPF;
using Fenvato.Controls.Common;
using Fenvato.Controls.Controls.Map;
using Fenvato.Controls.Extensions;
using Fenvato.Controls.Models;
using Fenvato.Core.Domain;
using Fenvato.DataServices.Helper;
using Fenvato.Controls.Events.Args;

namespace Fenvato.Controls.Controls
{
    public partial class MapControl
    {
        /// <summary>
        /// Zoom change for each zoom-in or zoom-out step, whether it comes from a command or from
        /// one mouse wheel notch.
        /// </summary>
        private const double ZoomValue = 1.2;

        private const int SinglePushpinZoomLevel = 15;

        private const double DefaultDistanceDegrees = 0.1;

        private const double ZoomLevelDelta = 0.1;

        /// <summary>
        /// Together with DefaultZoomMapHeight, this is the reference point for UpdateMinZoomLevel:
        /// a map 908 pixels high gets a minimum zoom of 1.825.
        /// </summary>
        private const double DefaultZoomLevel = 1.825;

        private const double DefaultZoomMapHeight = 908;

        /// <summary>
        /// Latitude limits used to clamp input to the projection formula in
        /// RelativeMapPositionYFromLattitude, and to describe the whole map's height in the frame
        /// handler.
        /// </summary>
        private const double MinMapLatitude = -85.05112878;

        private const double MaxMapLatitude = 85.05112878;

        /// <summary>
        /// Absolute floor for zooming out, even when the height-based minZoomLevel is lower.
        /// </summary>
        private const double MapMinZoomLevel = 0.75;

        /// <summary>
        /// Smallest half-span or span, in degrees, that a computed view may have, so a single point
        /// or identical points still give a non-empty rectangle.
        /// </summary>
        private const double MinDistanceDegrees = 0.000000000001;

        /// <summary>
        /// Threshold for the visible-height ratio in MapCtrl_OnViewChangeOnFrame; below it, a pan
        /// is reverted vertically.
        /// </summary>
        private const double MoveMapHeightCompare = 0.999;

        /// <summary>
        /// Used both as the fixed bottom margin, in pixels, added in UpdateMarginBottom, and as the
        /// zoom level applied when only one pin is framed.
        /// </summary>
        private const double SouthLocationMargin = 15;

        /// <summary>
        /// Height-dependent lowest zoom level, recalculated on every size change. Until the first
        /// resize it starts at DefaultZoomLevel.
        /// </summary>
        private double minZoomLevel = DefaultZoomLevel;

        /// <summary>
        /// Center and zoom captured after the last automatic framing. Null until the first
        /// snapshot, and the reset command stays disabled while it is null.
        /// </summary>
        private MapViewState mapOriginalView;

        /// <summary>
        /// Mouse position relative to MapCtrl, captured when the context menu opens; the menu items
        /// turn it into a geographic location.
        /// </summary>
        private Point targetPointOfContextMenu;
        /// <summary>
        /// Pushpin under the latest right-click. Every right press clears it first, and the pin's
        /// own handler sets it again.
        /// </summary>
        private MapModels.Pushpin lastRightClickedPushpin;
        /// <summary>
        /// Left, top and right padding are fixed. Bottom is rewritten by UpdateMarginBottom before
        /// each framing, and the whole value is passed to SetView.
        /// </summary>
        private Thickness mapMargin = new Thickness(28, 42, 28, 0);
        /// <summary>
        /// Last center that passed the height check in the frame handler. Its latitude is restored
        /// when a pan exposes too little map height.
        /// </summary>
        private MapModels.Location prevValidCenter;
        /// <summary>
        /// Rectangle captured at load with its latitude range widened to ±90. ResetMap uses it to
        /// show the whole world again.
        /// </summary>
        private MapModels.LocationRect defaultResetRect;

        /// <summary>
        /// True only while CalculateMapView's own SetView call runs, so the frame handler returns
        /// at once instead of correcting that move.
        /// </summary>
        private bool preventViewFrameHandling;


        /// <summary>
        /// Context menu actions raise these events with the clicked map point or with a
        /// right-clicked hotel's position or address. They are raised only when subscribers exist.
        /// </summary>
        public event EventHandler<CoordinateEventArgs> HoaSearchByCoordinatesInitiated;

        public event EventHandler<CoordinateEventArgs> DirectionsFromCoordinatesSelected;

        public event EventHandler<CoordinateEventArgs> DirectionsToCoordinatesSelected;

        public event EventHandler<DescriptiveLocationEventArgs> DirectionsFromAddressSelected;

        public event EventHandler<DescriptiveLocationEventArgs> DirectionsToAddressSelected;

        /// <summary>
        /// Replacing the collection moves the change subscription from the old collection to the
        /// new one and rebuilds every hotel pushpin.
        /// </summary>
        public static readonly DependencyProperty DisplayedHotelsProperty =
            DependencyProperty.Register(
                "DisplayedHotels",
                typeof(ObservableCollection<HotelInfoDisplayModel>),
                typeof(MapControl),
                new FrameworkPropertyMetadata(null, OnHotelsPropertyChanged));

        /// <summary>
        /// Setting this swaps the hotel's normal pin for a selected pin and reframes the map.
        /// Setting it to null restores the snapshot view.
        /// </summary>
        public static readonly DependencyProperty SelectedHotelProperty =
            DependencyProperty.Register(
                "SelectedHotel",
                typeof(HotelInfoDisplayModel),
                typeof(MapControl),
                new FrameworkPropertyMetadata(null, OnSelectedHotelPropertyChanged));

        /// <summary>
        /// Defaults to true. The value toggles the centre marker's Visibility, and CalculateMapView
        /// uses the marker as a centre only while it is visible.
        /// </summary>
        public static readonly DependencyProperty DisplayCenterPushpinProperty =
            DependencyProperty.Register(
                nameof(DisplayCenterPushpin),
                typeof(bool),
                typeof(MapControl),
                new FrameworkPropertyMetadata(true, OnDisplayCenterPushpinPropertyChanged));

        /// <summary>
        /// A null value removes the marker's location; a new value moves the marker and reframes
        /// the map.
        /// </summary>
        public static readonly DependencyProperty CenterPushpinCoordinatesProperty =
            DependencyProperty.Register(
                nameof(CenterPushpinCoordinates),
                typeof(GeoCoordinates),
                typeof(MapControl),
                new FrameworkPropertyMetadata(null, OnCenterPushpinCoordinatesPropertyChanged));

        /// <summary>
        /// Extra bottom space in pixels. It is reserved only while no hotel is selected (see
        /// UpdateMarginBottom).
        /// </summary>
        public static readonly DependencyProperty AdvertisementPaddingProperty = DependencyProperty.Register(
            nameof(AdvertisementPadding),
            typeof(double),
            typeof(MapControl),
            new FrameworkPropertyMetadata(default(double), OnAdvertisementPaddingPropertyChanged));

        /// <summary>
        /// A null route clears the route layer. A non-null route draws the line and its pins, and
        /// frames them.
        /// </summary>
        public static readonly DependencyProperty RouteResultProperty =
            DependencyProperty.Register(
                nameof(RouteResult),
                typeof(RouteResult),
                typeof(MapControl),
                new PropertyMetadata(null, OnRouteResultChanged));

        public static readonly DependencyProperty UseKilometersProperty = DependencyProperty.Register(
            "UseKilometers",
            typeof(bool),
            typeof(MapControl),
            new PropertyMetadata(false, OnUseKilometersChanged));

        /// <summary>
        /// The callback runs only on a value change, so a binding must go false and then true to
        /// trigger another reset.
        /// </summary>
        public static readonly DependencyProperty ResetMapProperty = DependencyProperty.Register(
            "ResetMap",
            typeof(bool),
            typeof(MapControl),
            new PropertyMetadata(false, OnResetMapChanged));

        /// <summary>
        /// Each new value replaces the map's credentials provider.
        /// </summary>
        public static readonly DependencyProperty BingApiKeyDependencyProperty = DependencyProperty.Register(
            "BingApiKey",
            typeof(string),
            typeof(MapControl),
            new FrameworkPropertyMetadata(null, OnBingApiKeyPropertyChanged));
            
        public bool UseKilometers
        {
            get => (bool)GetValue(UseKilometersProperty);

            set => SetValue(UseKilometersProperty, value);
        }

        public RouteResult RouteResult
        {
            get => (RouteResult)GetValue(RouteResultProperty);

            set => SetValue(RouteResultProperty, value);
        }

        public bool DisplayCenterPushpin
        {
            get => (bool)GetValue(DisplayCenterPushpinProperty);

            set => SetValue(DisplayCenterPushpinProperty, value);
        }

        public GeoCoordinates CenterPushpinCoordinates
        {
            get => (GeoCoordinates)GetValue(CenterPushpinCoordinatesProperty);

            set => SetValue(CenterPushpinCoordinatesProperty, value);
        }

        public ObservableCollection<HotelInfoDisplayModel> DisplayedHotels
        {
            get => (ObservableCollection<HotelInfoDisplayModel>)GetValue(DisplayedHotelsProperty);

            set => SetValue(DisplayedHotelsProperty, value);
        }

        public HotelInfoDisplayModel SelectedHotel
        {
            get => (HotelInfoDisplayModel)GetValue(SelectedHotelProperty);

            set => SetValue(SelectedHotelProperty, value);
        }

        public double AdvertisementPadding
        {
            get => (double)GetValue(AdvertisementPaddingProperty);

            set => SetValue(AdvertisementPaddingProperty, value);
        }

        public bool ResetMap
        {
            get => (bool)GetValue(ResetMapProperty);

            set => SetValue(ResetMapProperty, value);
        }

        public DelegateCommand ResetToOriginalViewCommand { get; private set; }

        public DelegateCommand ZoomInCommand { get; private set; }

        public DelegateCommand ZoomOutCommand { get; private set; }

        public string BingApiKey
        {
            get => GetValue(BingApiKeyDependencyProperty).ToString();

            set => SetValue(BingApiKeyDependencyProperty, value);
        }

        /// <summary>
        /// The commands are created before InitializeComponent, so they already exist when XAML
        /// bindings first read them.
        /// </summary>
        public MapControl()
        {
            // The reset command recomputes the framing and then applies the resulting snapshot. It
            // is enabled only once a snapshot exists.
            ResetToOriginalViewCommand = new DelegateCommand( o =>
            {
                CalculateMapView();
                SetToOriginalView();
            },
            o => CanResetToOriginalView());

            ZoomInCommand = new DelegateCommand(o => ZoomIn(), o => CanZoomIn());

            ZoomOutCommand = new DelegateCommand(o => ZoomOut(), o => CanZoomOut());

            InitializeComponent();
            // The initial world view and the scale unit are applied here because the map's
            // bounding rectangle and its Scale overlay can be read only after load.
            MapCtrl.Loaded += (sender, args) =>
            {
                defaultResetRect = MapCtrl.BoundingRectangle;
                defaultResetRect.South = -90;
                defaultResetRect.North = 90;

                MapCtrl.SetView(defaultResetRect);
                MapCtrl.Center = new MapModels.Location(0, 0);

                var scale = MapCtrl.FindVisualChild<MapModels.Overlays.Scale>();
                if (scale != null)
                {
                    scale.DistanceUnit = UseKilometers ?
                        MapModels.Overlays.DistanceUnit.KilometersMeters :
                        MapModels.Overlays.DistanceUnit.MilesFeet;
                }
            };

            // Registered as a preview (tunnelling) handler with handledEventsToo, so it clears the
            // pin before the pin's bubbling MouseRightButtonDown handler sets it again. A right
            // press on empty map therefore leaves it null.
            MapCtrl.AddHandler(
                PreviewMouseRightButtonDownEvent,
                new MouseButtonEventHandler((sender, args) => lastRightClickedPushpin = null),
                true);

            // Zoom limits depend on the current zoom level, so the button states are re-evaluated
            // on every animation frame.
            MapCtrl.ViewChangeOnFrame += (sender, e) => UpdateZoomButtons();
        }

        private static void OnBingApiKeyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var map = d as MapControl;

            if (map == null)
            {
                return;
            }

            // A new provider is built from the key's text; this assumes NewValue is non-null.
            MapModels.Core.CredentialsProvider credentialsProvider = new MapModels.ApplicationIdCredentialsProvider(e.NewValue.ToString());

            map.MapCtrl.CredentialsProvider = credentialsProvider;
        }

        private static void OnDisplayCenterPushpinPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var map = d as MapControl;

            if (map == null)
            {
                return;
            }

            var visible = (bool)e.NewValue;

            // Collapsing the marker also removes it from framing, because CalculateMapView checks
            // Visibility.
            map.CenterPushpin.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }

        private static void OnUseKilometersChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var map = d as MapControl;
            if (map == null)
            {
                return;
            }

            var useKilometers = (bool)e.NewValue;
            // Assumes the map template contains a Scale overlay. Before the template is applied,
            // the unit is applied once the map loads.
            var scale = map.MapCtrl.FindVisualChild<MapModels.Overlays.Scale>();
            if (scale == null)
            {
                return;
            }
            scale.DistanceUnit = useKilometers ?
                MapModels.Overlays.DistanceUnit.KilometersMeters : 
                MapModels.Overlays.DistanceUnit.MilesFeet;
        }

        private static void OnResetMapChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var map = d as MapControl;
            if (map == null)
            {
                return;
            }

            // Ignored before load, because defaultResetRect is captured only in the Loaded
            // handler.
            if (map.IsLoaded && (bool) e.NewValue)
            {
                if (map.defaultResetRect != null)
                {
                    // The sequence shows the default world rectangle, recentres it, stores that as
                    // the snapshot and applies it, so later resets return to this world view.
                    map.MapCtrl.SetView(map.defaultResetRect);
                }

                map.MapCtrl.Center = new MapModels.Location(0, 0);
                map.SetOriginalView();
                map.SetToOriginalView();
            }
        }

        private static void OnRouteResultChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var map = d as MapControl;
            if (map == null)
            {
                return;
            }

            OnRouteResultChanged(map, (RouteResult)e.NewValue);
        }

        private static void OnRouteResultChanged(MapControl map, RouteResult newRoute)
        {
            // The route is drawn into the RouteLineLayer element. The layer is added to the map's
            // children only when it is not already there.
            var routeLineLayer = GetRouteLineLayer(map);
            if (routeLineLayer == null)
            {
                routeLineLayer = new MapModels.MapLayer();
                SetRouteLineLayer(map, routeLineLayer);
            }

            // With the route cleared, an existing selection is reframed through SelectPushpin.
            // With only its own pin left in the list, SelectPushpin centres on that pin at zoom
            // 15.
            if (newRoute == null)
            {
                routeLineLayer.Children.Clear();
                if (map.SelectedHotel != null)
                {
                    map.SelectPushpin();
                }

                return;
            }

            var locations = new MapModels.LocationCollection();

            foreach (var location in newRoute.Waypoints)
            {
                locations.Add(new MapModels.Location(location.Latitude, location.Longitude));
            }

            // The three lines share one location list and are stacked in the order they are added:
            // an 8-pixel white line underneath, then 6- and 4.5-pixel blue lines. The route
            // appears as a blue line with a white outline.
            var mapPolyline = CreateMapPolyline(locations, Colors.White, 8);
            var mapPolyline2 = CreateMapPolyline(locations, Color.FromRgb(0, 66, 108), 6);
            var mapPolyline3 = CreateMapPolyline(locations, Color.FromRgb(0, 83, 135), 4.5);

            routeLineLayer.Children.Clear();
            routeLineLayer.Children.Add(mapPolyline);
            routeLineLayer.Children.Add(mapPolyline2);
            routeLineLayer.Children.Add(mapPolyline3);

            // Pins are added after the polylines, so they draw on top of the line. Start and end
            // pins come last.
            foreach (var point in newRoute.ItineraryPoints)
            {
                routeLineLayer.Children.Add(new RoutePointPushpin(point));
            }

            routeLineLayer.Children.Add(new RouteStartPushpin(newRoute.Start));
            routeLineLayer.Children.Add(new RouteEndPushpin(newRoute.End));

            // Framing uses the itinerary pins plus every waypoint, so the whole drawn line fits
            // even where it runs between itinerary points.
            var pushpinList = routeLineLayer.Children.OfType<RoutePointPushpin>()
                .Where(x => x.Location != null)
                .Select(x => x.Location)
                .ToList();

            pushpinList.AddRange(locations);

            // Bottom padding is refreshed before SetView so that it reflects the current selection
            // and advertisement space.
            map.UpdateMarginBottom();

            var view = GetViewWithoutCenter(pushpinList);
            
            if (view != null)
            {
                map.MapCtrl.SetView(view, map.mapMargin, 0);
            }
            
            // The route view becomes the reset target.
            map.SetOriginalView();
        }


        private static MapModels.MapPolyline CreateMapPolyline(MapModels.LocationCollection locations, Color color, double thickness)
        {
            var currentResultPolyline = new MapModels.MapPolyline()
            {
                Locations = locations,
                Opacity = 1,
                Stroke = new SolidColorBrush(color),
                StrokeThickness = thickness
            };

            return currentResultPolyline;
        }

        private static MapModels.MapLayer GetRouteLineLayer(MapControl mapControl)
        {
            return mapControl.RouteLineLayer;
        }

        private static void SetRouteLineLayer(MapControl mapCtrl, MapModels.MapLayer value)
        {
            // Guards against adding the same layer twice, which would make WPF throw because an
            // element can have only one parent.
            if (!mapCtrl.MapCtrl.Children.Contains(value))
            {
                mapCtrl.MapCtrl.Children.Add(value);
            }
        }
        private static void OnCenterPushpinCoordinatesPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var map = d as MapControl;
            if (map == null)
            {
                return;
            }

            var newCoords = (GeoCoordinates)e.NewValue;

            // A null coordinate clears the marker's location, so CalculateMapView no longer treats
            // it as a centre.
            map.CenterPushpin.Location = newCoords != null
                ? new MapModels.Location(newCoords.Latitude, newCoords.Longitude)
                : null;

            map.CalculateMapView();
        }

        private static void OnHotelsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var mapControl = d as MapControl;
            if (mapControl == null)
            {
                return;
            }

            // Unsubscribing first stops edits to a replaced collection from still changing the
            // map.
            if (e.OldValue != null)
            {
                ((INotifyCollectionChanged)e.OldValue).CollectionChanged -= mapControl.HotelsCollectionChanged;
            }

            // A synthetic Reset removes every existing hotel pin, even when the new value is null.
            mapControl.HotelsCollectionChanged(mapControl, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));

            if (e.NewValue != null)
            {
                ((INotifyCollectionChanged) e.NewValue).CollectionChanged += mapControl.HotelsCollectionChanged;
                // The current contents are replayed as one Add event. ToList takes a snapshot, so
                // NewItems is a fixed list.
                mapControl.HotelsCollectionChanged(
                    e.NewValue,
                    new NotifyCollectionChangedEventArgs(
                        NotifyCollectionChangedAction.Add,
                        ((ObservableCollection<HotelInfoDisplayModel>)e.NewValue).ToList()));
            }
        }

        private static void OnSelectedHotelPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            var selectedHotel = e.NewValue as HotelInfoDisplayModel;
            var mapControl = dependencyObject as MapControl;
            if (mapControl == null)
            {
                return;
            }

            // SelectPushpin restores the old selection's normal pin and, for a non-null hotel,
            // adds the selected pin and frames it.
            mapControl.SelectPushpin();

            if (selectedHotel == null)
            {
                mapControl.SetToOriginalView();
            }
        }

        private static void OnAdvertisementPaddingPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as MapControl)?.CalculateMapView();
        }

        private void CalculateMapView()
        {
            // Hotel pins are the direct CustomPushpinBase children of the map. Route pins belong
            // to RouteLineLayer and are collected separately below.
            var originalPushpins = MapCtrl.Children.OfType<CustomPushpinBase>().Select(x => (MapModels.Pushpin)x).ToList();
            // A located, visible centre marker switches framing to a box that is symmetric around
            // the marker.
            var useCtrlCenter = CenterPushpin.Location != null && CenterPushpin.Visibility == Visibility.Visible;

            var routeLineLayer = GetRouteLineLayer(this);
            if (routeLineLayer != null)
            {
                var routePushpins = routeLineLayer.Children.OfType<RoutePointPushpin>()
                    .Where(x => x.Location != null)
                    .Select(x => (MapModels.Pushpin)x).ToList();
                // When the route has located itinerary pins, those pins alone are framed and the
                // centre marker is ignored.
                if (routePushpins.Any())
                {
                    originalPushpins = routePushpins;
                    useCtrlCenter = false;
                }
            }

            // Nothing to frame, so the current view and the existing snapshot are left as they
            // are.
            if (!originalPushpins.Any() && !useCtrlCenter)
            {
                return;
            }

            UpdateMarginBottom();

            var view = useCtrlCenter
                ? GetViewWithCenter(originalPushpins, CenterPushpin.Location)
                : GetViewWithoutCenter(originalPushpins);

            if (view == null)
            {
                return;
            }

            // The flag is reset in finally so the frame handler is not left disabled when SetView
            // throws.
            preventViewFrameHandling = true;

            try
            {
                MapCtrl.SetView(view, mapMargin, 0);
            }
            finally
            {
                preventViewFrameHandling = false;
            }

            // A single pin without a centre gives a rectangle only MinDistanceDegrees wide, so the
            // zoom is overridden with the fixed level 15 instead.
            if (originalPushpins.Count == 1 && !useCtrlCenter)
            {
                MapCtrl.ZoomLevel = SouthLocationMargin;
            }

            // The snapshot is taken after any zoom override, so a reset reproduces exactly this
            // view.
            SetOriginalView();
        }

        private void UpdateMarginBottom()
        {
            // Selection removes the advertisement padding. For example, padding 90 gives a bottom
            // margin of 105 with no selection and 15 with a hotel selected.
            mapMargin.Bottom = ((SelectedHotel != null) ? 0 : AdvertisementPadding) + SouthLocationMargin;
        }

        /// <summary>
        /// Half-spans are the largest latitude and longitude distances from the centre to any
        /// located pin. For example, centre (10, 20) with pins (12, 19) and (9, 25) gives
        /// half-spans 2 and 5, so the box runs from (8, 15) to (12, 25). Without located pins each
        /// half-span is DefaultDistanceDegrees (0.1).
        /// </summary>
        private static List<MapModels.Location> GetViewWithCenter(List<MapModels.Pushpin> pushpins, MapModels.Location center)
        {
            var targetPins = pushpins.Where(x => x.Location != null).ToList();
            var North = targetPins.Any()
                ? targetPins.Select(i => i.Location).Max(i => Math.Abs(i.Latitude - center.Latitude))
                : DefaultDistanceDegrees;
            var West = targetPins.Any()
                ? targetPins.Select(i => i.Location).Max(i => Math.Abs(i.Longitude - center.Longitude))
                : DefaultDistanceDegrees;

            if (North < MinDistanceDegrees)
            {
                North = MinDistanceDegrees;
            }

            if (West < MinDistanceDegrees)
            {
                West = MinDistanceDegrees;
            }

            var SouthWest = new MapModels.Location(center.Latitude - North, center.Longitude - West);
            var NorthEast = new MapModels.Location(center.Latitude + North, center.Longitude + West);

            return new List<MapModels.Location> { SouthWest, NorthEast };
        }

        /// <summary>
        /// Pins without a location are dropped before the bounding box is computed.
        /// </summary>
        private static List<MapModels.Location> GetViewWithoutCenter(List<MapModels.Pushpin> pushpins)
        {
            return GetViewWithoutCenter(pushpins.Where(x => x.Location != null).Select(x => x.Location).ToList());
        }

        private static List<MapModels.Location> GetViewWithoutCenter(List<MapModels.Location> coordinates)
        {
            // Drops null and NaN points. If nothing remains, null is returned.
            var locations = coordinates.Where(c => c != null && !double.IsNaN(c.Latitude) && !double.IsNaN(c.Longitude)).ToList();
            if (!locations.Any())
            {
                return null;
            }

            // The result is the plain bounding box of the remaining points, returned as a
            // south-west and north-east pair for SetView.
            var SouthWest = new MapModels.Location(
                locations.Min(i => i.Latitude),
                locations.Min(i => i.Longitude));
            var NorthEast = new MapModels.Location(
                locations.Max(i => i.Latitude),
                locations.Max(i => i.Longitude));

            // A degenerate span is widened at the north-east corner. For example, a single point
            // (40, -74) gives a box whose corners differ by 1e-12 degrees in each axis.
            if (NorthEast.Latitude - SouthWest.Latitude < MinDistanceDegrees)
            {
                NorthEast.Latitude += MinDistanceDegrees;
            }

            if (NorthEast.Longitude - SouthWest.Longitude < MinDistanceDegrees)
            {
                NorthEast.Longitude += MinDistanceDegrees;
            }

            return new List<MapModels.Location> { SouthWest, NorthEast };
        }

        private void HotelsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The loop walks backwards so that removing a child does not shift the indices still
            // to be visited. Only hotel pins directly under the map are removed.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                for (var i = MapCtrl.Children.Count - 1; i >= 0; i--)
                {
                    var item  = MapCtrl.Children[i] as CustomPushpinBase;
                    if (item != null)
                    {
                        MapCtrl.Children.Remove(item);
                    }
                }
            }

            // Each removed hotel drops the first pin whose hotel id matches. Hotels without a pin
            // are skipped.
            if (e.OldItems != null)
            {
                foreach (var oldItem in e.OldItems)
                {
                    var hotelToRemove = oldItem as HotelInfoDisplayModel;
                    if (hotelToRemove != null)
                    {
                        var associatedPushpin =
                            GetPushpin(MapCtrl.Children, i => i.PushpinHotelId == hotelToRemove.HotelId);
                        if (associatedPushpin != null)
                        {
                            MapCtrl.Children.Remove(associatedPushpin);
                        }
                    }
                }
            }
            

            if (e.NewItems != null)
            {
                // The factory receives all current pushpins, and the location argument is null. A
                // null result adds no pin for that item.
                foreach (var newItem in e.NewItems)
                {
                    var newPushpin = CustomPushpinFactory.GetCustomPushpin(
                        newItem as HotelInfoDisplayModel,
                        MapCtrl.GetChildrenOfType<MapModels.Pushpin>(),
                        null);
                    if (newPushpin != null)
                    {
                        // handledEventsToo is true, so selection and right-click tracking still
                        // work when the map or the pin marks the mouse event handled.
                        newPushpin.AddHandler(
                            MouseLeftButtonUpEvent,
                            new MouseButtonEventHandler(PushpinLeftMouseUp),
                            true);

                        newPushpin.AddHandler(
                            MouseRightButtonDownEvent,
                            new MouseButtonEventHandler(PushpinRightMouseDown),
                            true);

                        MapCtrl.Children.Add(newPushpin);
                    }
                }
            }


            // Runs after every kind of change, including Reset, so the view always reframes around
            // the new pin set.
            CalculateMapView();
        }

        private void SelectPushpin()
        {
            // The previous selected pin is first turned back into a normal pin at the same
            // location. The hotel-id lookup further down can then find a normal pin even when the
            // same hotel is selected again.
            var selectedPushpin = GetPushpin(MapCtrl.Children, i => i is SelectedPushpin);

            if (selectedPushpin != null)
            {
                // The hotel is looked up by the selected pin's id in DisplayedHotels. The factory
                // gets the existing pushpins and the old pin's location.
                var originalPushpin = CustomPushpinFactory.GetCustomPushpin(
                    DisplayedHotels.FirstOrDefault(i => i.HotelId == selectedPushpin.PushpinHotelId),
                    MapCtrl.GetChildrenOfType<MapModels.Pushpin>(),
                    selectedPushpin.Location);

                if (originalPushpin != null)
                {
                    originalPushpin.AddHandler(
                        MouseLeftButtonUpEvent,
                        new MouseButtonEventHandler(PushpinLeftMouseUp),
                        true);

                    originalPushpin.AddHandler(
                        MouseRightButtonDownEvent,
                        new MouseButtonEventHandler(PushpinRightMouseDown),
                        true);

                    MapCtrl.Children.Add(originalPushpin);
                }

                // The old selected pin is removed only after its replacement has been added.
                MapCtrl.Children.Remove(selectedPushpin);
            }

            if (SelectedHotel == null)
            {
                // restore original view
                SetToOriginalView();
            }
            else
            {
                // The hotel's normal pin is removed, and its location is reused so the selected
                // pin appears at the same spot.
                var hotelPushpin = GetPushpin(MapCtrl.Children, i => i.PushpinHotelId == SelectedHotel.HotelId);
                if (hotelPushpin != null)
                {
                    MapCtrl.Children.Remove(hotelPushpin);
                }

                var selPushpin = CustomPushpinFactory.GetSelectedPushpin(SelectedHotel, hotelPushpin?.Location);

                if (selPushpin != null)
                {
                    // update selected pushpin
                    selPushpin.AddHandler(
                        MouseLeftButtonUpEvent,
                        new MouseButtonEventHandler(PushpinLeftMouseUp),
                        true);

                    selPushpin.AddHandler(
                        MouseRightButtonDownEvent,
                        new MouseButtonEventHandler(PushpinRightMouseDown),
                        true);

                    MapCtrl.Children.Add(selPushpin);

                    // Framing covers the selected pin together with any located route pins, so a
                    // selection made while a route is shown keeps the route in view.
                    var pushpinList = GetRouteLineLayer(this).Children.OfType<RoutePointPushpin>()
                        .Where(x => x.Location != null)
                        .Select(x => (MapModels.Pushpin)x)
                        .ToList();
                    pushpinList.Add(selPushpin);

                    if (pushpinList.Count > 1)
                    {
                        var view = GetViewWithoutCenter(pushpinList);

                        if (view != null)
                        {
                            MapCtrl.SetView(view, mapMargin, 0);
                        }
                    }
                    else
                    {
                        // select hotel outside the route waypoints
                        MapCtrl.Center = selPushpin.Location;
                        // Only the selected pin is framed, so it is centred at the fixed zoom
                        // level 15.
                        MapCtrl.ZoomLevel = SouthLocationMargin;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first direct child of the map that is a CustomPushpinBase and matches the
        /// predicate, or null.
        /// </summary>
        private static CustomPushpinBase GetPushpin(UIElementCollection mapCtrlChildren, Func<CustomPushpinBase, bool> func)
        {
            return mapCtrlChildren.OfType<CustomPushpinBase>().FirstOrDefault(func);
        }

        private void PushpinLeftMouseUp(object sender, MouseButtonEventArgs e)
        {
            var mapPushpin = (CustomPushpinBase)sender;

            // Clicking the pin that is already selected does nothing. Otherwise the analytics
            // counter is incremented, and setting SelectedHotel runs the selection callback, which
            // swaps the pins.
            if (SelectedHotel == null || SelectedHotel.HotelId != mapPushpin.PushpinHotelId)
            {
                AnalyticHelper.Analytic.HotelsFromListSelected++;
                SelectedHotel = DisplayedHotels.FirstOrDefault(i => i.HotelId == mapPushpin.PushpinHotelId);
            }
        }

        private void PushpinRightMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The cast yields null for senders that are not pushpins; DirectionsClick then falls
            // back to the clicked map point.
            lastRightClickedPushpin = sender as Microsoft.Maps.MapControl.WPF.Pushpin;
        }

        private void SetOriginalView()
        {
            // Captures the current center and zoom, and refreshes the reset command, which stays
            // disabled until the first capture.
            mapOriginalView = new MapViewState(MapCtrl.Center, MapCtrl.ZoomLevel);
            ResetToOriginalViewCommand.RaiseCanExecuteChanged();
        }

        private void SetToOriginalView()
        {
            // Does nothing until a snapshot exists.
            if (mapOriginalView != null)
            {
                MapCtrl.SetView(mapOriginalView.Location, mapOriginalView.ZoomLevel);
            }
        }

        private bool CanResetToOriginalView()
        {
            return mapOriginalView != null;
        }

        private void ZoomIn()
        {
            MapCtrl.SetView(MapCtrl.ZoomLevel + ZoomValue, MapCtrl.Heading);
        }

        private bool CanZoomIn()
        {
            // 21 is the upper zoom bound: zooming in is allowed only while one more step stays
            // within it.
            return MapCtrl.ZoomLevel + ZoomValue <= 21;
        }

        private void ZoomOut()
        {
            // The effective floor is the higher of the fixed floor and the height-based minimum.
            // For example, with minZoomLevel 0.825 and zoom 1.5, the step to 0.3 would cross the
            // floor, so the map is recentred on (0, 0) at zoom 0.825 instead.
            var minLevel = Math.Max(MapMinZoomLevel, minZoomLevel);

            if (MapCtrl.ZoomLevel - ZoomValue < minLevel)
            {
                MapCtrl.SetView(new MapModels.Location(0, 0), minLevel);
            }
            else
            {
                MapCtrl.SetView(MapCtrl.ZoomLevel - ZoomValue, MapCtrl.Heading);
            }
        }

        private bool CanZoomOut()
        {
            return MapCtrl.ZoomLevel > Math.Max(MapMinZoomLevel, minZoomLevel);
        }

        private void MapButtonOnPreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Arrow keys are marked handled in the preview phase, so the matching KeyDown events
            // are not raised for later handlers.
            switch (e.Key)
            {
                case System.Windows.Input.Key.Left:
                case System.Windows.Input.Key.Up:
                case System.Windows.Input.Key.Right:
                case System.Windows.Input.Key.Down:
                    e.Handled = true;
                    break;
                default:
                    break;
            }
        }

        private void CanvasOnPreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Double and further clicks are marked handled in the preview phase, so later
            // mouse-down handlers do not act on them.
            if (e.ClickCount > 1)
            {
                e.Handled = true;
            }
        }

        private void MapOnMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            e.Handled = true; // disable animation and reaction on middle button movements

            // Animation is switched off for the wheel zoom. A background task restores the
            // previous level after 200 ms through the dispatcher, because the map must be touched
            // on the UI thread.
            var currentLevel = MapCtrl.AnimationLevel;
            MapCtrl.AnimationLevel = MapModels.AnimationLevel.None;
            Task.Factory.StartNew(() =>
            {
                Thread.Sleep(200); // let view change in new zoom level
                Dispatcher.Invoke(() => MapCtrl.AnimationLevel = currentLevel);
            });

            // Each wheel event moves at most one ZoomValue step, whatever the size of Delta, and
            // respects the same limits as the zoom buttons.
            if (e.Delta > 0)
            {
                if (CanZoomIn())
                {
                    ZoomIn();
                }
            }

            if (e.Delta < 0)
            {
                if (CanZoomOut())
                {
                    ZoomOut();
                }
            }
        }

        private void SearchFromHereMenuItemOnClick(object sender, RoutedEventArgs e)
        {
            AnalyticHelper.Analytic.MapCommandsCount++;
            // The point captured when the menu opened is converted to a map location, so the
            // search uses the point the user right-clicked, not where the pointer is now.
            var location = MapCtrl.ViewportPointToLocation(targetPointOfContextMenu);
            var coordinates = new GeoCoordinates(location.Latitude, location.Longitude);
            HoaSearchByCoordinatesInitiated?.Invoke(this, new CoordinateEventArgs(coordinates));
        }

        private void DirectionsFromOnClick(object sender, RoutedEventArgs e)
        {
            DirectionsClick(DirectionsFromCoordinatesSelected, DirectionsFromAddressSelected);
        }

        private void DirectionsToOnClick(object sender, RoutedEventArgs e)
        {
            DirectionsClick(DirectionsToCoordinatesSelected, DirectionsToAddressSelected);
        }

        private void DirectionsClick(
            EventHandler<CoordinateEventArgs> coordinateEventHandler,
            EventHandler<DescriptiveLocationEventArgs> addressEventHandler)
        {
            var location = MapCtrl.ViewportPointToLocation(targetPointOfContextMenu);
            // The hotel comes from the right-clicked pin's DataContext. Its coordinates are used
            // only when both latitude and longitude are present; otherwise the clicked map point
            // is used.
            var hotelModel = (lastRightClickedPushpin as FrameworkElement)?.DataContext as HotelInfoDisplayModel;
            var hotelModelAddress = hotelModel?.Address;
            var coords =
                hotelModel != null && hotelModel.Location?.Latitude != null &&
                hotelModel.Location?.Longitude != null
                    ? new GeoCoordinates(
                        hotelModel.Location.Latitude.Value,
                        hotelModel.Location.Longitude.Value)
                    : new GeoCoordinates(location.Latitude, location.Longitude);

            // A non-empty address sends the address event, carrying the chosen coordinates.
            // Otherwise only the coordinate event is raised.
            if (!string.IsNullOrEmpty(hotelModelAddress))
            {
                addressEventHandler?.Invoke(
                    this,
                    new DescriptiveLocationEventArgs(
                        new DescriptiveLocation(coords)
                        {
                            AddressLine = hotelModelAddress
                        }));
            }
            else
            {
                coordinateEventHandler?.Invoke(this, new CoordinateEventArgs(coords));
            }

            // Clearing the pin keeps a later menu use over empty map from reusing this hotel.
            lastRightClickedPushpin = null;
        }

        private void ContextMenuOnPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A right press on the open menu closes it, and the event is marked handled.
            e.Handled = true;
            MapControlContextMenu.IsOpen = false;
        }

        private void ContextMenuOpened(object sender, RoutedEventArgs e)
        {
            targetPointOfContextMenu = Mouse.GetPosition(MapCtrl);
        }

        private void MapCtrl_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // While a hotel is selected the current selection framing is kept. The minimum zoom
            // still follows the new height.
            if (SelectedHotel == null)
            {
                CalculateMapView();
            }

            UpdateMinZoomLevel(e.NewSize.Height);
        }
        
        private void UpdateMinZoomLevel(double newHeight)
        {
            // Zero or negative heights are ignored, since the logarithm below needs a positive
            // value.
            if (newHeight <= 0)
            {
                return;
            }

            // The minimum zoom grows by one level each time the height doubles. For example, 908
            // pixels gives 1.825, 454 gives 0.825 and 1816 gives 2.825.
            var minZoomToFitBounds = Math.Log(newHeight * Math.Pow(2, DefaultZoomLevel) / DefaultZoomMapHeight, 2);
            // When the current zoom is within ZoomLevelDelta (0.1) of the new minimum, or below
            // it, the map is recentred on (0, 0) at the minimum.
            if (Math.Abs(MapCtrl.ZoomLevel - minZoomToFitBounds) < ZoomLevelDelta ||
                MapCtrl.ZoomLevel < minZoomToFitBounds)
            {
                MapCtrl.SetView(new MapModels.Location(0, 0), minZoomToFitBounds);
            }

            minZoomLevel = minZoomToFitBounds;
            UpdateZoomButtons();
        }

        private void UpdateZoomButtons()
        {
            ZoomInCommand.RaiseCanExecuteChanged();
            ZoomOutCommand.RaiseCanExecuteChanged();
            ResetToOriginalViewCommand.RaiseCanExecuteChanged();
        }

        private double RelativeMapPositionYFromLattitude(double latitude)
        {
            // Latitude is clamped before projection, so sin never reaches ±1, where the logarithm
            // would be infinite.
            latitude = Math.Min(Math.Max(latitude, MinMapLatitude), MaxMapLatitude);
            var sinLatitude = Math.Sin(latitude * Math.PI / 180);
            // Gives the vertical position on a Mercator projection, scaled so the latitude limits
            // map to 0 and 1 and the equator maps to 0.5.
            return 0.5 - (Math.Log((1 + sinLatitude) / (1 - sinLatitude)) / (4 * Math.PI));
        }

        private double RelativeMapHeight(MapModels.Location l1, MapModels.Location l2, double zoomLevel)
        {
            // The vertical projected distance between two latitudes, multiplied by 2^zoom, so it
            // grows with map size just as pixel height does.
            return Math.Abs(RelativeMapPositionYFromLattitude(l1.Latitude) - RelativeMapPositionYFromLattitude(l2.Latitude)) * Math.Pow(2, zoomLevel);
        }

        private void MapCtrl_OnViewChangeOnFrame(object sender, MapModels.MapEventArgs e)
        {
            if (preventViewFrameHandling)
            {
                return;
            }

            // Divides the visible height at the current zoom by the whole map's height at
            // minZoomLevel. A value below 0.999 means the view shows less than the full-height map
            // that minZoomLevel is computed to fit.
            var relHeight = RelativeMapHeight(MapCtrl.BoundingRectangle.Northwest, MapCtrl.BoundingRectangle.Southwest, MapCtrl.ZoomLevel) / RelativeMapHeight(new MapModels.Location(MaxMapLatitude, 0), new MapModels.Location(MinMapLatitude, 0), minZoomLevel);

            // When the check fails, the last valid center's latitude is restored and the panned
            // longitude is kept, so horizontal panning still works. prevValidCenter stays null
            // until one frame passes the check.
            if (relHeight < MoveMapHeightCompare && prevValidCenter != null)
            {
                MapCtrl.SetView(new MapModels.Location(prevValidCenter.Latitude, MapCtrl.Center.Longitude), MapCtrl.ZoomLevel);
            }
            else
            {
                prevValidCenter = MapCtrl.Center;
            }
        }

        /// <summary>
        /// An immutable center and zoom pair, used as the reset target.
        /// </summary>
        private class MapViewState
        {
            public MapViewState(MapModels.Location location, double zoomLevel)
            {
                Location = location;
                ZoomLevel = zoomLevel;
            }

            public MapModels.Location Location { get; }

            public double ZoomLevel { get; }
        }
    }
}
