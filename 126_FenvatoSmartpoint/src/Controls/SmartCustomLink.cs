/*
 * Runs the bound MouseLeftButtonDownCommand with a null parameter whenever the left mouse button
 * goes down on this link. The handler is hooked in the constructor and does nothing while no
 * command is set.
 */
using System.Windows;
using System.Windows.Input;
using A = HollywoodChase.A;

namespace Fenvato.Smartpoint.Controls
{
 public class SmartCustomLink : SmartRunHyperlinkBase
 {
 public SmartCustomLink()
 {
 MouseLeftButtonDown += SmartCustomLink_MouseLeftButtonDown;
 }

 public static readonly DependencyProperty MouseLeftButtonDownCommandProperty = DependencyProperty.Register(A.FL.B(91523), typeof(ICommand),
 typeof(SmartCustomLink),
 new PropertyMetadata(
 null));

 public ICommand MouseLeftButtonDownCommand
 {
 get { return (ICommand)GetValue(MouseLeftButtonDownCommandProperty); }
 set { SetValue(MouseLeftButtonDownCommandProperty, value); }
 }

 
 private void SmartCustomLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
 {
 if (MouseLeftButtonDownCommand != null)
 {
 MouseLeftButtonDownCommand.Execute(null);
 }
 }
 }
}
