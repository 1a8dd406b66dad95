/*
 * Keeps a borderless window laid over a target element of another window. It takes that window as
 * Owner once it is visible, and it resizes and moves itself onto the target whenever the owner
 * moves or the target resizes. If its closing is not cancelled, the owner closes too.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using Fenvato.Smartpoint.Helpers;
using A = HollywoodChase.A;

namespace Fenvato.Smartpoint.Controls
{
 public partial class WebBrowserBorderLess : Window
 {
 private readonly FrameworkElement placementTarget;

 public WebBrowserBorderLess(FrameworkElement targetElement)
 {
 InitializeComponent();

 this.placementTarget = targetElement;

 // The target must already be inside a window.
 var owner = GetWindow(targetElement);

 owner.LocationChanged += (a, b) => this.OnSizeLocationChanged();

 this.placementTarget.SizeChanged += (a, b) => this.OnSizeLocationChanged();

 if (owner.IsVisible)
 {
 this.Owner = owner;
 this.Show();
 }
 else
 {
 owner.IsVisibleChanged += (a, b) =>
 {
 if (owner.IsVisible)
 {
 this.Owner = owner;
 this.Show();
 }
 };
 }
 }
 protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
 {
 base.OnClosing(e);
 if (!e.Cancel)
 {
 // Deferred through the dispatcher, so the owner closes after this window's closing has finished.
 this.Dispatcher.BeginInvoke(new Action(() => this.Owner.Close()));
 }
 }
 private void OnSizeLocationChanged()
 {
 // Owner stays null until the window is shown, so moves and resizes before then are skipped.
 if (this.Owner != null)
 {
 Point targetPoint = this.placementTarget.TranslatePoint(new Point(), this.Owner);
 Point targetSize = new Point(this.placementTarget.ActualWidth, this.placementTarget.ActualHeight);

 HwndSource source = (HwndSource)PresentationSource.FromVisual(this.Owner);

 // similarly, get the transformation matrix to apply to the WPF units
 CompositionTarget CompositionTarget = source.CompositionTarget;

 // convert WPF units to device units.
 targetPoint = CompositionTarget.TransformToDevice.Transform(targetPoint);
 // Scales WPF units to device pixels; at 144 DPI the factor is 1.5, so a point at 100,40 becomes
 // 150,60.
 targetSize = CompositionTarget.TransformToDevice.Transform(targetSize);

 // convert client coordinates to screen coordinates
 var ptScreen = new NativeMethods.POINT(targetPoint);
 bool convOk = NativeMethods.ClientToScreen(source.Handle, ref ptScreen);

 // convert client size to screen size
 var ptSize = new NativeMethods.POINT(targetSize);
 bool moveOk = NativeMethods.MoveWindow(
 ((HwndSource)PresentationSource.FromVisual(this)).Handle,
 ptScreen.X, ptScreen.Y,
 ptSize.X, ptSize.Y,
 true);
 }
 }
 }
}
