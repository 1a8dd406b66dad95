using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Documents;
using Fenvato.Smartpoint.Controls;

namespace Fenvato.Smartpoint {
    public partial class ExpansionSpan : Span {
        public ExpansionSpan() {
            InitializeComponent();
        }

        /// <summary>
        /// A set of elements that control the visibility of this ExpansionSpan
        /// </summary>
        private Collection<DependencyObject> _activators;
        public Collection<DependencyObject> Activators {
            get { return _activators; }
            set { _activators = value; }
        }

        /// <summary>
        /// Attaches this instance to the specified parent span, adding it as the
        /// last element in the parent's Inline collection if it is not already there.
        /// </summary>
        /// <param name="parentSpan">Parent span.</param>
        public void Attach(Span parentSpan) {
            // Only the last position is checked, so an instance already placed earlier in the
            // parent is added again.
            if (parentSpan.Inlines.LastInline != this)
                parentSpan.Inlines.Add(this);
        }

        /// <summary>
        /// Detaches this instance from its parent span.
        /// </summary>
        public void Detach() {
            // The cast throws if Parent is some other type than Span.
            Span parent = (Span)Parent;
            if (parent != null && parent.Inlines.Contains(this)) {
                parent.Inlines.Remove(this);
            }

            // Closing every activator after removal keeps their Tags from showing an open section
            // that is no longer displayed.
            SetStatusForAllActivators(false);
        }

        /// <summary>
        /// Determines whether this instance's content is showing 
        /// (based on specified activator)
        /// </summary>
        /// <param name="activator">The activator to use for determining whether this instance's content 
        /// is showing.</param>
        /// <returns>
        /// <c>true</c> if the content is active for the specified activator; otherwise, <c>false</c>.
        /// </returns>
        public bool IsContentActive(DependencyObject activator) {
            return GetActivatorStatus(activator);
        }

        /// <summary>
        /// Toggles the activator's status (visible, invisible)
        /// </summary>
        /// <param name="activator">The activator.</param>
        public void ToggleActivatorStatus(DependencyObject activator) {
            // Only an activator found in Activators is toggled; an unknown one is ignored, and a
            // null Activators throws here, unlike in SetStatusForAllActivators.
            foreach (DependencyObject obj in Activators) {
                if (obj == activator) {
                    bool status = GetActivatorStatus(obj);

                    // Opening one activator first closes every other one, so at most one Tag in
                    // the set holds true.
                    if (!status) {
                        SetStatusForAllActivators(false);
                        SetActivatorStatus(obj, true);
                    }
                    else
                        SetActivatorStatus(obj, false);

                    break;
                }
            }
        }

        private void SetStatusForAllActivators(bool status) {
            if (Activators == null)
                return;

            foreach (DependencyObject obj in Activators) {
                SetActivatorStatus(obj, status);
            }
        }

        /// <summary>
        /// The open state is stored in the element's Tag, so any other use of Tag on an activator
        /// will conflict with it. Anything that is not a FrameworkContentElement must be a
        /// FrameworkElement, or the cast fails.
        /// </summary>
        private void SetActivatorStatus(DependencyObject activator, bool status) {
            if (activator is FrameworkContentElement) {
                FrameworkContentElement element = (FrameworkContentElement)activator;
                element.Tag = status;
            }
            else {
                FrameworkElement element = (FrameworkElement)activator;
                element.Tag = status;
            }
        }

        private bool GetActivatorStatus(DependencyObject activator) {
            bool status = false;

            // A Tag still null counts as closed; a non-null Tag that is not a bool makes the
            // unboxing throw.
            if (activator is FrameworkContentElement) {
                FrameworkContentElement element = (FrameworkContentElement)activator;

                if (element.Tag != null)
                    status = (bool)element.Tag;
            }
            else {
                FrameworkElement element = (FrameworkElement)activator;

                if (element.Tag != null)
                    status = (bool)element.Tag;
            }

            return status;
        }

        public void ClearContent() {
            ContentSpan.Inlines.Clear();
        }

        public void ShowContent(Span span) {
            HideLoadingMessage();
            TerminalViewer.Collapse();
            ClearContent();

            ContentSpan.Inlines.Add(span);
        }

        public void ShowLoadingMessage() {
            // LoadingMessage is removed and re-inserted rather than hidden, and it always goes
            // back in front of ContentSpan so the notice stays first.
            if (!Inlines.Contains(LoadingMessage))
                Inlines.InsertBefore(ContentSpan, LoadingMessage);
        }

        public void HideLoadingMessage() {
            if (Inlines.Contains(LoadingMessage))
                Inlines.Remove(LoadingMessage);
        }

        public void ProcessTerminalEntry(string entry) {
            ContentSpan.Inlines.Clear();
            TerminalViewer.ClearContent();
            ShowLoadingMessage();

            // The loading notice is removed right after MakeEntry returns, so it stays visible
            // only while that call runs.
            TerminalViewer.MakeEntry(entry);

            HideLoadingMessage();
        }
    }
}
