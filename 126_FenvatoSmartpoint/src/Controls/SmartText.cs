/*
 * Renders Text as a fixed-width inline, padded with spaces to Width according to Alignment. When
 * Command is set and Text is not empty, the text becomes a hyperlink that runs Command. Every
 * dependency property except CommandParameter rebuilds the content on change, but only once the
 * element is loaded; OnLoaded does the first build. Its own Visibility property chooses between
 * the text, blank spaces and nothing.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using A = HollywoodChase.A;


namespace Fenvato.Smartpoint.Controls
 {
 #region Type: SmartText
 [Obsolete("This method is deprecated, you should use SmartRunText instead, please review your code.", false)]
 public class SmartText : Span 
 { 
 public SmartText()
 {
 Loaded += OnLoaded;
 }

 #region - Dependency Properties -

 public static readonly DependencyProperty VisibilityProperty = DependencyProperty.Register(A.FL.B(6423), typeof (Visibility),
 typeof (SmartText),
 new PropertyMetadata(Visibility.Visible, StateChangedChangedCallback));

 public static readonly DependencyProperty TextProperty = DependencyProperty.Register(A.FL.B(90944), typeof (string), typeof (SmartText),
 new PropertyMetadata(
 string.Empty, StateChangedChangedCallback));

 public static readonly DependencyProperty WidthProperty = DependencyProperty.Register(A.FL.B(6444), typeof (int), typeof (SmartText),
 new PropertyMetadata(0, StateChangedChangedCallback));

 public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(A.FL.B(66855), typeof (ICommand),
 typeof (SmartText),
 new PropertyMetadata(
 null, StateChangedChangedCallback));

 /// <summary>
 /// Has no change callback, so a new parameter does not rebuild the content; the value is read at
 /// click time.
 /// </summary>
 public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register(A.FL.B(90953), typeof (object),typeof (SmartText));

 public static readonly DependencyProperty AlignmentProperty = DependencyProperty.Register(A.FL.B(6455), typeof (HorizontalAlignment),
 typeof (SmartText),
 new PropertyMetadata(
 HorizontalAlignment.Left, StateChangedChangedCallback));

 #endregion

 #region - Public Properties -

 public Visibility Visibility
 {
 get { return (Visibility) GetValue(VisibilityProperty); }
 set { SetValue(VisibilityProperty, value); }
 }

 public string Text
 {
 get { return (string) GetValue(TextProperty) ?? string.Empty; }
 set { SetValue(TextProperty, value); }
 }

 public int Width
 {
 get { return (int) GetValue(WidthProperty); }
 set { SetValue(WidthProperty, value); }
 }

 public ICommand Command
 {
 get { return (ICommand) GetValue(CommandProperty); }
 set { SetValue(CommandProperty, value); }
 }

 public HorizontalAlignment Alignment
 {
 get { return (HorizontalAlignment) GetValue(AlignmentProperty); }
 set { SetValue(AlignmentProperty, value); }
 }

 public object CommandParameter
 {
 get { return GetValue(CommandParameterProperty); }
 set { SetValue(CommandParameterProperty, value); }
 }

 /// <summary>
 /// Plain properties, so changing them after load has no effect until a dependency property change
 /// rebuilds the content.
 /// </summary>
 public Style LinkStyle { get; set; }

 public Style RunStyle { get; set; }

 public object LinkToolTip { get; set; }

 #endregion

 #region SetContent method

 private static void SetContent(SmartText self)
 {
 self.Inlines.Clear();
 switch (self.Visibility)
 {
 case Visibility.Hidden:

 // Hidden keeps the space. With Width 0 it falls back to the text length, so "ABCD" gives four
 // spaces.
 int width = self.Width == 0 ? self.Text.Length : self.Width;

 self.Inlines.Add(string.Empty.PadLeft(width));

 return;

 case Visibility.Collapsed:

 return;
 }

 Inline inline = new Run(self.Text);

 // A link is made only when Command is set and Text is not empty; otherwise the run takes
 // RunStyle.
 if (self.Command != null && !string.IsNullOrEmpty(self.Text))
 {
 inline.Style = self.FindResource(A.FL.B(2383)) as Style;
 var link = new Hyperlink(inline);
 link.PreviewMouseLeftButtonDown += CentralInlineOnPreviewMouseLeftButtonDown;
 link.Style = self.LinkStyle;
 link.ToolTip = self.LinkToolTip;
 inline = link;
 }
 else
 {
 inline.Style = self.RunStyle;
 }
 var preSpace = string.Empty;
 var postSpace = string.Empty;
 // Padding applies only when Width is positive and the text is shorter; longer text is neither cut
 // nor padded, and Stretch adds nothing. With Width 8 and a text of 3, Left gives 5 trailing
 // spaces and Right gives 5 leading ones.
 if (self.Width > 0 && self.Text.Length < self.Width)
 {
 switch (self.Alignment)
 {
 case HorizontalAlignment.Center:
 // Padding depends on the gap's parity: an odd gap puts the extra space after the text, so
 // Width 10 and text 5 gives 2 before and 3 after.
 if ((self.Width - self.Text.Length)%2 > 0)
 {
 preSpace = string.Empty.PadLeft((self.Width - self.Text.Length)/2);
 postSpace = string.Empty.PadLeft((self.Width - self.Text.Length)/2 + 1);
 }
 else
 {
 preSpace = string.Empty.PadLeft((self.Width - self.Text.Length)/2);
 postSpace = string.Empty.PadLeft((self.Width - self.Text.Length)/2);
 }

 break;
 case HorizontalAlignment.Left:

 postSpace = string.Empty.PadRight(self.Width - self.Text.Length); 

 break;
 case HorizontalAlignment.Right:

 preSpace = string.Empty.PadLeft(self.Width - self.Text.Length);

 break;
 }
 }

 // Each string becomes its own Run, so three inlines are added even when the padding is empty.
 self.Inlines.Add(preSpace);
 self.Inlines.Add(inline);
 self.Inlines.Add(postSpace);
 }

 private static void CentralInlineOnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs mouseButtonEventArgs)
 {
 Hyperlink link = sender as Hyperlink;
 if (link != null)
 {
 // The hyperlink's parent is this SmartText, because SetContent adds the link straight to its
 // Inlines.
 var text = (SmartText)link.Parent;
 if (text != null)
 {
 // When CommandParameter is null, the hyperlink itself is passed, and the command runs only if
 // CanExecute allows it.
 var passParameter = text.CommandParameter ?? link;
 if (text.Command.CanExecute(passParameter))
 {
 text.Command.Execute(passParameter);
 }
 }
 }

 mouseButtonEventArgs.Handled = true;
 }

 #endregion

 #region Callbacks

 private static void StateChangedChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
 {
 var self = d as SmartText;
 if (self != null)
 {
 // Changes made before Loaded are ignored here; OnLoaded builds the first content.
 if (!self.IsLoaded) return;
 }

 SetContent(self);
 }

 private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
 {
 SmartText self = sender as SmartText;
 SetContent(self);
 }

 #endregion

 }
 #endregion
}
