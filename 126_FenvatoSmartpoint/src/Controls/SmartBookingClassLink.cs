/*
 * Gives a booking-class link a context menu of sell actions, built once in the constructor from
 * the Gds of the current terminal control. The Garrino branch adds four items that all run
 * CommandSellGarrino, each with a code and status pair. Otherwise it adds three items, plus a
 * fourth for one Gds value, and each item runs its own command with a null parameter. The commands
 * are dependency properties so bindings can supply them, and an unbound command makes its item do
 * nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData;
using A = HollywoodChase.A;

namespace Fenvato.Smartpoint.Controls
{
 public class SmartBookingClassLink : SmartRunHyperlink
 {
 #region - Fields -
 /// <summary>
 /// One menu per link; the constructor fills it and assigns it to ContextMenu.
 /// </summary>
 private readonly ContextMenu bookingClassLinkContextMenu = new ContextMenu();

 /// <summary>
 /// Each link creates its own Image elements for its menu, since a WPF element can have only one
 /// parent.
 /// </summary>
 private readonly Image SellActiveIcon = GetImage(A.FL.B(91463));
 private readonly Image SellPassiveIcon1 = GetImage(A.FL.B(91492));
 private readonly Image SellPassiveIcon2 = GetImage(A.FL.B(91492));
 private readonly Image SellPassiveIcon3 = GetImage(A.FL.B(91492));
 /// <summary>
 /// Static, so every instance shares and overwrites it. It is read only while the menu is built, so
 /// each link's header follows the Gds at that link's own construction.
 /// </summary>
 private static string passiveText = string.Empty;
 #endregion

 public SmartBookingClassLink()
 {
 // Garrino gets its own four items, each passing a code and status pair to one command.
 if (UIHelper.Instance.CurrentTEControl.Gds == Gds.Garrino)
 {
 PrepareContextMenuForGarrino();
 }
 else
 {
 if (UIHelper.Instance.CurrentTEControl.Gds == Gds.Sabre)
 {
 // Sets the second item's header, with one text per Gds value and a not-found text for any other
 // value.
 passiveText = Properties.Resources.AIR_BIC_CONTEXT_MENU_SELL_AK;
 }
 else if (UIHelper.Instance.CurrentTEControl.Gds == Gds.Worldspan)
 {
 passiveText = Properties.Resources.AIR_BIC_CONTEXT_MENU_SELL_HK_PASSIVE;
 }
 else
 {
 passiveText = Properties.Resources.MENU_ITEM_TEXT_NOT_FOUND;
 }

 var active = new MenuItem()
 {
 Header = Properties.Resources.AIR_BIC_CONTEXT_MENU_SELL_HK,
 Icon = SellActiveIcon
 };

 var passive1 = new MenuItem()
 {
 Header = passiveText,
 Icon = SellPassiveIcon1
 };

 var passive2 = new MenuItem()
 {
 Header = Properties.Resources.AIR_BIC_CONTEXT_MENU_SELL_BK,
 Icon = SellPassiveIcon2
 };


 bookingClassLinkContextMenu.Items.Add(active);
 bookingClassLinkContextMenu.Items.Add(passive1);
 bookingClassLinkContextMenu.Items.Add(passive2);
 this.ContextMenu = bookingClassLinkContextMenu;

 ((MenuItem)bookingClassLinkContextMenu.Items[0]).Click += SellMenuItemHandler;
 ((MenuItem)bookingClassLinkContextMenu.Items[1]).Click += SellPassiveHKAKMenuItemHandler;
 ((MenuItem)bookingClassLinkContextMenu.Items[2]).Click += SellPassiveBKMenuItemHandler;

 // Only this Gds value gets the GK item, which sits at index 3 because it is the fourth item
 // added.
 if (UIHelper.Instance.CurrentTEControl.Gds == Gds.Worldspan)
 {
 var passive3 = new MenuItem()
 {
 Header = Properties.Resources.AIR_BIC_CONTEXT_MENU_SELL_GK,
 Icon = SellPassiveIcon3
 };

 bookingClassLinkContextMenu.Items.Add(passive3);
 ((MenuItem)bookingClassLinkContextMenu.Items[3]).Click += SellPassiveGKMenuItemHandler;
 }
 
 }

 }

 #region - Public Properties -

 /// <summary>
 /// Each command defaults to null, and every handler checks for null first, so an unbound item does
 /// nothing when clicked.
 /// </summary>
 public static readonly DependencyProperty CommandActiveSellProperty = DependencyProperty.Register(A.FL.B(91268), typeof(ICommand), typeof(SmartBookingClassLink), new PropertyMetadata(null));

 public static readonly DependencyProperty CommandPassiveBKSellProperty = DependencyProperty.Register(A.FL.B(91303), typeof(ICommand), typeof(SmartBookingClassLink), new PropertyMetadata(null));

 public static readonly DependencyProperty CommandPassiveHKAKSellProperty = DependencyProperty.Register(A.FL.B(91344), typeof(ICommand), typeof(SmartBookingClassLink), new PropertyMetadata(null));

 public static readonly DependencyProperty CommandPassiveGKSellProperty = DependencyProperty.Register(A.FL.B(91389), typeof(ICommand), typeof(SmartBookingClassLink), new PropertyMetadata(null));

 public static readonly DependencyProperty CommandSellGarrinoProperty = DependencyProperty.Register(A.FL.B(91430), typeof(ICommand), typeof(SmartBookingClassLink), new PropertyMetadata(null));

 public ICommand CommandActiveSell
 {
 get { return (ICommand)GetValue(CommandActiveSellProperty); }
 set { SetValue(CommandActiveSellProperty, value); }
 }

 public ICommand CommandPassiveBKSell
 {
 get { return (ICommand)GetValue(CommandPassiveBKSellProperty); }
 set { SetValue(CommandPassiveBKSellProperty, value); }
 }

 public ICommand CommandPassiveHKAKSell
 {
 get { return (ICommand)GetValue(CommandPassiveHKAKSellProperty); }
 set { SetValue(CommandPassiveHKAKSellProperty, value); }
 }

 public ICommand CommandPassiveGKSell
 {
 get { return (ICommand)GetValue(CommandPassiveGKSellProperty); }
 set { SetValue(CommandPassiveGKSellProperty, value); }
 }

 public ICommand CommandSellGarrino
 {
 get { return (ICommand)GetValue(CommandSellGarrinoProperty); }
 set { SetValue(CommandSellGarrinoProperty, value); }
 }
 #endregion

 private void PrepareContextMenuForGarrino()
 {
 var active = new MenuItem()
 {
 Header = Properties.Resources.AIR_BIC_CONTEXT_MENU_SELL_HK,
 Icon = SellActiveIcon,
 CommandParameter = new[] { A.FL.B(91248), AirSegmentRequestStatus.OK.ToString() }
 };

 var passive1 = new MenuItem()
 {
 Header = Properties.Resources.AIR_BIC_CONTEXT_MENU_SELL_MK,
 Icon = SellPassiveIcon1,
 CommandParameter = new[] { A.FL.B(91253), AirSegmentRequestStatus.PassiveOK.ToString() }
 };

 var passive2 = new MenuItem()
 {
 Header = Properties.Resources.AIR_BIC_CONTEXT_MENU_SELL_ML,
 Icon = SellPassiveIcon2,
 CommandParameter = new[] { A.FL.B(91258), AirSegmentRequestStatus.PassiveOK.ToString() }
 };

 var passive3 = new MenuItem()
 {
 Header = Properties.Resources.AIR_BIC_CONTEXT_MENU_SELL_YK,
 Icon = SellPassiveIcon3,
 CommandParameter = new[] { A.FL.B(91263), AirSegmentRequestStatus.PassiveOK.ToString() }
 };

 bookingClassLinkContextMenu.Items.Add(active);
 bookingClassLinkContextMenu.Items.Add(passive1);
 bookingClassLinkContextMenu.Items.Add(passive2);
 bookingClassLinkContextMenu.Items.Add(passive3);
 this.ContextMenu = bookingClassLinkContextMenu;

 // Every Garrino item shares one handler; its CommandParameter tells them apart.
 foreach (var item in ContextMenu.Items)
 {
 var mi = (MenuItem)item;
 mi.Click += SellMenuItemHandlerGarrino;
 }
 }

 #region - Event Handlers -
 private void SellMenuItemHandlerGarrino(object sender, RoutedEventArgs e)
 {
 if (CommandSellGarrino != null)
 {
 // A sender that is not a MenuItem still runs the command, with a null parameter.
 var menuItem = sender as MenuItem;
 if (menuItem != null)
 {
 CommandSellGarrino.Execute(menuItem.CommandParameter);
 }
 else
 {
 CommandSellGarrino.Execute(null);
 }
 }
 }
 private static Image GetImage(string image)
 {
 // Builds a new Image per call around the bitmap resource. FindResource throws if the key is
 // missing, and a resource that is not a BitmapImage fails the cast.
 Image sellActiveImage = new Image();
 BitmapImage imgPath = (BitmapImage)Application.Current.FindResource(image);
 sellActiveImage.Source = imgPath;
 return sellActiveImage;
 }
 /// <summary>
 /// Like the other non-Garrino handlers, this runs its command with a null parameter and does not
 /// call CanExecute first.
 /// </summary>
 private void SellPassiveBKMenuItemHandler(object sender, RoutedEventArgs e)
 {
 if (CommandPassiveBKSell != null)
 {
 CommandPassiveBKSell.Execute(null);
 }
 }

 private void SellPassiveHKAKMenuItemHandler(object sender, RoutedEventArgs e)
 {
 if (CommandPassiveHKAKSell != null)
 {
 CommandPassiveHKAKSell.Execute(null);
 }
 }

 private void SellPassiveGKMenuItemHandler(object sender, RoutedEventArgs e)
 {
 if (CommandPassiveGKSell != null)
 {
 CommandPassiveGKSell.Execute(null);
 }
 }
 private void SellMenuItemHandler(object sender, RoutedEventArgs e)
 {
 if (CommandActiveSell != null)
 {
 CommandActiveSell.Execute(null);
 }
 }
 #endregion
 }
}
