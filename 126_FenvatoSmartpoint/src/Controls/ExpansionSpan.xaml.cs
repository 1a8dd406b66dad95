/*
 * Builds an inline from a loading-message run, a content span and a terminal viewer, in that
 * order. It switches between showing a given span and showing the result of a terminal entry.
 * Activator elements keep an on/off flag in their Tag; toggling one turns the others off, and
 * Detach turns all of them off.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using A = HollywoodChase.A;

namespace Fenvato.Smartpoint.Controls
{
 public class ExpansionSpan : Span
 {
 public ExpansionSpan()
 {
 InitializeComponent();
 }

 public ExpansionSpan(bool isPnrFlightLineVm)
 {
 InitializeComponent();
 // InitializeComponent must run first, because it creates the TerminalViewer whose links are
 // recoloured here.
 if (isPnrFlightLineVm)
 {
 TerminalViewer.MoveDownLink.Foreground = (Brush)Application.Current.FindResource(A.FL.B(91153));
 TerminalViewer.MoveUpLink.Foreground = (Brush)Application.Current.FindResource(A.FL.B(91153));
 }
 }

 public Collection<DependencyObject> Activators { get; set; }

 public SpanControl ContentSpan { get; set; }

 public TerminalEmulationViewer TerminalViewer { get; set; }

 public Run LoadingMessage { get; set; }

 public void Attach(Span parentSpan)
 {
 // Only the last position is checked, so a repeated Attach right after the first adds nothing.
 if (parentSpan != null && parentSpan.Inlines.LastInline != this)
 {
 parentSpan.Inlines.Add(this);
 }
 }

 public void ClearContent()
 {
 ContentSpan.Inlines.Clear();
 }

 public void Detach()
 {
 // The parent must be a Span or null, or the cast fails.
 var parentSpan = (Span)Parent;
 if (parentSpan != null && parentSpan.Inlines.Contains(this))
 {
 parentSpan.Inlines.Remove(this);
 }

 SetStatusForAllActivators(false);
 }

 public void HideLoadingMessage()
 {
 if (Inlines.Contains(LoadingMessage))
 {
 Inlines.Remove(LoadingMessage);
 }
 }

 public bool IsContentActive(DependencyObject activator)
 {
 return GetActivatorStatus(activator);
 }

 public void ProcessTerminalEntry(string entry)
 {
 ContentSpan.Inlines.Clear();
 TerminalViewer.ClearContent();
 ShowLoadingMessage();
 TerminalViewer.MakeEntry(entry);
 HideLoadingMessage();
 }

 public void ShowContent(Span span)
 {
 HideLoadingMessage();
 TerminalViewer.Collapse();
 ClearContent();
 ContentSpan.Inlines.Add(span);
 }

 public void ShowLoadingMessage()
 {
 if (!Inlines.Contains(LoadingMessage))
 {
 // Inserted ahead of ContentSpan so the message shows before the content; this needs ContentSpan
 // to still be in Inlines.
 Inlines.InsertBefore(ContentSpan, LoadingMessage);
 }
 }

 public void ToggleActivatorStatus(DependencyObject activator)
 {
 // An inactive activator becomes the only active one, and an active one just turns off. An
 // activator missing from Activators changes nothing.
 foreach (var item in Activators)
 {
 if (item == activator)
 {
 var isActive = GetActivatorStatus(item);
 if (!isActive)
 {
 SetStatusForAllActivators(false);
 SetActivatorStatus(item, true);
 }
 else
 {
 SetActivatorStatus(item, false);
 }

 break;
 }
 }
 }

 private void InitializeComponent()
 {
 LoadingMessage = new Run(A.FL.B(91122));
 Inlines.Add(LoadingMessage);

 ContentSpan = new SpanControl();
 Inlines.Add(ContentSpan);

 TerminalViewer = new TerminalEmulationViewer();
 Inlines.Add(TerminalViewer);
 }

 private bool GetActivatorStatus(DependencyObject activator)
 {
 var status = false;
 // A null Tag counts as false. Each activator must be a FrameworkContentElement or a
 // FrameworkElement whose Tag is a bool or null, or a cast fails.
 if (activator is FrameworkContentElement)
 {
 var contentElement = (FrameworkContentElement)activator;
 if (contentElement.Tag != null)
 {
 status = (bool)contentElement.Tag;
 }
 }
 else
 {
 var element = (FrameworkElement)activator;
 if (element.Tag != null)
 {
 status = (bool)element.Tag;
 }
 }

 return status;
 }

 private void SetActivatorStatus(DependencyObject activator, bool status)
 {
 if (activator is FrameworkContentElement)
 {
 var contentElement = (FrameworkContentElement)activator;
 contentElement.Tag = status;
 }
 else
 {
 var element = (FrameworkElement)activator;
 element.Tag = status;
 }
 }

 private void SetStatusForAllActivators(bool status)
 {
 // Null Activators makes this a no-op.
 if (Activators == null)
 {
 return;
 }

 foreach (var item in Activators)
 {
 SetActivatorStatus(item, status);
 }
 }
 }
}
