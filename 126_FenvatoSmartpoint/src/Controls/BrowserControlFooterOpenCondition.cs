/*
 * Adds a footer to a browser control. For each child that is exactly a Grid, it appends an
 * auto-height row and puts a panel holding a checkbox and a two-line message into row 2. Each
 * click writes the checkbox state to a setting.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Properties;
using A = HollywoodChase.A;


namespace Fenvato.Smartpoint.Controls
{
 public class BrowserControlFooterOpenCondition: BrowserControl
 {
 public BrowserControlFooterOpenCondition()
 {

 IEnumerable<object> objectList = this.GetChildObjects();

 foreach (var item in objectList)
 {
 // Exact type match, so subclasses of Grid are skipped; each matching grid gets its own newly
 // built panel, checkbox and text.
 if (item.GetType() == typeof(Grid))
 {
 var gridWindow = GetGridWindow(item);
 
 var wrapPanel = WrapPanelFooter();
 var textBlock = TextBlockFooter();
 var checkBox = CheckBoxFooter();
 
 AddControlsGrid(wrapPanel, checkBox, textBlock, gridWindow);
 
 }
 }
 }

 private static void AddControlsGrid(WrapPanel wrapPanel,
 CheckBox checkBox, TextBlock textBlock, Grid grid)
 {
 
 wrapPanel.Children.Add(checkBox);
 wrapPanel.Children.Add(textBlock);

 // Row index 2 is the third row, so the panel lands in the row that GetGridWindow appends only
 // when the grid had two rows before.
 Grid.SetColumnSpan(wrapPanel, 2);
 
 Grid.SetRow(wrapPanel, 2);

 grid.Children.Add(wrapPanel);
 }

 private static Grid GetGridWindow(object gridParentWindow)
 {

 var grid = (Grid)gridParentWindow;

 var rowDefinition = new RowDefinition 
 { 
 Height = GridLength.Auto
 };

 grid.RowDefinitions.Add(rowDefinition);
 return grid;
 }

 private static TextBlock TextBlockFooter()
 {
 var textBlock = new TextBlock();

 var resourseText = Properties.Resources.DO_NOT_SHOW_MESSAGE_AGAIN_BROWSERWHATSNEW;
 // Splits at the first occurrence of the A.FL.B(6147) string, and the first line keeps one
 // character of it. If that string starts at index 3, the first line is characters 0 to 3 and the
 // second starts at 4. If it is absent, IndexOf gives -1, so the first line is empty and the
 // second gets the whole text.
 var firstMessage = resourseText.Substring(0, resourseText.IndexOf(A.FL.B(6147), StringComparison.Ordinal) + 1);
 var secondMessage = resourseText.Substring(resourseText.IndexOf(A.FL.B(6147), StringComparison.Ordinal) + 1);

 textBlock.Text = string.Concat(firstMessage, Environment.NewLine, secondMessage);

 textBlock.Margin = new Thickness(0, 15, 0, 0);
 return textBlock;
 }

 private static WrapPanel WrapPanelFooter()
 {
 var wrapPanel = new WrapPanel
 {
 Background = (SolidColorBrush)System.Windows.Application.Current.FindResource(A.FL.B(90895)),
 Orientation = Orientation.Horizontal,
 Height = 42
 };

 return wrapPanel;
 }

 private void CheckBoxClick(object sender, RoutedEventArgs e)
 {
 var check = (CheckBox)sender;
 // A null IsChecked, the indeterminate state, is saved as false.
 if (check.IsChecked != null)
 {
 Properties.Settings.Default.NotShowMessageHelpBrowserWhatsNewinSmartpoint =
 (bool)check.IsChecked;
 }
 else
 {
 Properties.Settings.Default.NotShowMessageHelpBrowserWhatsNewinSmartpoint = false;
 }
 }

 private CheckBox CheckBoxFooter()
 {
 var checkBox = new CheckBox
 {
 Margin = new Thickness(10, 16, 10, 0),
 IsChecked = false
 };
 checkBox.Click += CheckBoxClick;
 return checkBox;
 }

 }
}
