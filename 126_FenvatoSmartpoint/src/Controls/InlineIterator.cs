using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Threading;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;

namespace Fenvato.Smartpoint.Controls
{
    /// <summary>
    /// Provides a mechanism to display items defined using XAML
    /// or compiled C# code
    /// </summary>
    public class InlineIterator : Span
    {
        /// <summary>
        /// Constructor for InlineIterator
        /// </summary>
        public InlineIterator()
        {
        }

        /// <summary>
        /// Type of the view model created for each item.
        /// When defined, an instance is created by supplying
        /// the item to a constructor of this type.
        /// </summary>
        public Type DefaultItemViewModelType { get; set; }

        /// <summary>
        /// Type of the default View.
        /// When a view is not defined for an item,
        /// attempt to create an instance of this view type
        /// </summary>
        public Type DefaultItemViewType { get; set; }

        /// <summary>
        /// Provides a Dependency Property that specifies 
        /// the function used to produce a string to display
        /// for a given view model
        /// </summary>
        public static readonly DependencyProperty InlineRendererFuncProperty =
               DependencyProperty.Register("InlineRendererFunc", typeof(Func<object, Inline>), typeof(InlineIterator), new PropertyMetadata(null));

        /// <summary>
        /// Program defined method to extract a display string for a
        /// given view model
        /// </summary>
        public Func<object, Inline> InlineRendererFunc
        {
            get
            {
                // When this is set, the renderer runs for every item, but a ViewAttribute on the
                // item type still replaces its result.
                return (Func<object, Inline>)GetValue(InlineRendererFuncProperty);
            }

            set
            {
                SetValue(InlineRendererFuncProperty, value);
            }
        }

        /// <summary>
        /// Provides a Dependency Property holding the list of items
        /// to display
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
                DependencyProperty.Register("ItemsSource", typeof(IEnumerable),
                    typeof(InlineIterator), new PropertyMetadata(null, OnSpanInlineChanged));

        /// <summary>
        /// Views will be rendered for each item in this collection.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get
            {
                return (IEnumerable)GetValue(ItemsSourceProperty);
            }

            set
            {
                SetValue(ItemsSourceProperty, value);
            }
        }

        /// <summary>
        /// Dependency Property holding the maximum number of 
        /// items to display.
        /// </summary>
        public static readonly DependencyProperty VisibleLinesProperty =
                DependencyProperty.Register("VisibleLines", typeof(int), typeof(InlineIterator), new PropertyMetadata(0));

        /// <summary>
        /// Specifies the number of items to display.
        /// For instance VisibleItems of 2 will display the 
        /// first and second items in the control. The 
        /// control will grow vertically to accommodate the number
        /// of visible items.
        /// </summary>
        public int VisibleLines
        {
            get
            {
                return (int)GetValue(VisibleLinesProperty);
            }

            set
            {
                SetValue(VisibleLinesProperty, value);
            }
        }

        /// <summary>
        /// Dependency Property to specify the number of
        /// spaces to place between each displayed item.
        /// </summary>
        public static readonly DependencyProperty PaddingRightProperty =
                DependencyProperty.Register("PaddingRight", typeof(int), typeof(InlineIterator), new PropertyMetadata(0));

        /// <summary>
        /// Property to specify the number of spaces
        /// to place between each item
        /// </summary>
        public int PaddingRight
        {
            get
            {
                return (int)GetValue(PaddingRightProperty);
            }

            set
            {
                SetValue(PaddingRightProperty, value);
            }
        }

        /// <summary>
        /// Creates and Binds a View an view model for an 
        /// item in the ItemsSource collection.
        /// </summary>
        /// <param name="item">Where item is an item in the ItemsSource collection</param>
        /// <param name="idx">The iterator within the items collection</param>
        protected void AddItem(object item, int idx)
        {
            var itemView = BuildInline(item);
            SimpleViewModelBase model = GetModelForLine(item);
            this.AddItemWithModel(item, idx, itemView, model);
        }

        /// <summary>
        /// Binds the view and the view model
        /// </summary>
        /// <param name="item">Where item is an item in the ItemsSource and is the View Model</param>
        /// <param name="idx">Iterator within the ItemSource collection</param>
        /// <param name="itemView">The view to render in this control</param>
        /// <param name="model">Binds to the view to bind to the view model</param>
        protected virtual void AddItemWithModel(object item, int idx, Inline itemView, SimpleViewModelBase model)
        {
            if (itemView != null)
            {
                itemView.DataContext = model;
                Inlines.Add(itemView);
                if (PaddingRight > 0)
                {
                    // Padding is added as a run of spaces after every item, including the last
                    // one.
                    Inlines.Add(new string(' ', PaddingRight));
                }
            }
        }

        /// <summary>
        /// Gets the Model for the dependency object extending FrameworkElement 
        /// </summary>
        /// <param name="item">Dependency object extending the FrameworkElement</param>
        /// <returns>View Model</returns>
        private SimpleViewModelBase GetModelForLine(object item)
        {
            SimpleViewModelBase retval;

            if (DefaultItemViewModelType != null)
            {
                // The configured view model type needs a public constructor that accepts the item.
                // If the created object is not a SimpleViewModelBase, the result is null and the
                // view gets no DataContext.
                retval = Activator.CreateInstance(this.DefaultItemViewModelType, new object[] { item }) as SimpleViewModelBase;
            }
            else if (item is SimpleViewModelBase)
            {
                retval = item as SimpleViewModelBase;
            }
            else
            {
                // An item that is not itself a view model, with no view model type configured,
                // cannot be bound and is rejected.
                throw new ArgumentException("InlineIterator.DefaultItemViewModelType is null");
            }

            return retval;
        }

        /// <summary>
        /// Builds the view from the renderer function, the ViewAttribute
        /// or the default view type
        /// </summary>
        /// <param name="item">Item to create view from</param>
        /// <returns>View for the item</returns>
        internal Inline BuildInline(object item)
        {
            Inline renderer = null;

            if (this.InlineRendererFunc != null)
            {
                // Items must be non-null, because GetType is called on every item after the
                // renderer runs.
                renderer = this.InlineRendererFunc(item);
            }

            // attempt to create the renderer from the appropriate View Attribute
            var itemType = item.GetType();
            var viewAttribute = (from attr in itemType.GetCustomAttributes(typeof(ViewAttribute), true).OfType<ViewAttribute>()
                                 select attr).FirstOrDefault();

            // if we have a renderer from the view attribute, use that
            if (viewAttribute != null)
            {
                // A ViewAttribute always takes precedence over the renderer function, and its view
                // type must derive from Inline or the result falls back to the default view.
                renderer = Activator.CreateInstance(viewAttribute.ViewType) as Inline;
            }

            // if we don't have either create a default type
            if (renderer == null)
            {
                // DefaultItemViewType must be set whenever neither the renderer nor an attribute
                // yields an Inline, otherwise the activation fails.
                renderer = Activator.CreateInstance(this.DefaultItemViewType) as Inline;
            }

            return renderer;
        }

        /// <summary>
        /// Manages connecting new models to the returned view model
        /// </summary>
        /// <param name="dependencyObject">self</param>
        /// <param name="arguments">old and new collection</param>
        private static void OnSpanInlineChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs arguments)
        {
            // The callback is registered only on InlineIterator, so this guards against reuse on
            // another owner type.
            if (!(dependencyObject is InlineIterator))
            {
                throw new ArgumentException("InlineIterator control is invalid!");
            }

            var self = dependencyObject as InlineIterator;

            // first remove the old collection and event hook
            if (arguments.OldValue != null)
            {
                // The handler is detached from the old collection first, so a replaced source no
                // longer appends items to this span.
                DettachOldValueEvents(self, arguments.OldValue as INotifyCollectionChanged);
            }

            if (arguments.NewValue == null)
            {
                // Setting the source to null leaves the already rendered inlines in place; they
                // are cleared only when a new non-null list arrives.
                return;
            }

            // next, attach the new collection changed event
            AttachNewValueEvents(self, arguments.NewValue as INotifyCollectionChanged);
            var value = arguments.NewValue as IEnumerable;

            // finally, process the new collection
            if (self != null)
            {
                // A full replacement clears all inlines and re-renders, while collection change
                // events only append.
                self.ProcessNewList(value);
            }
        }

        /// <summary>
        /// Manages refreshing the display when a collection changes.
        /// </summary>
        /// <param name="items">The new collection</param>
        private void ProcessNewList(IEnumerable items)
        {
            if (items == null)
            {
                return;
            }

            this.Inlines.Clear();
            this.ProcessItemsList(items);
        }

        /// <summary>
        /// Manage displaying the specified number of items in the exposed itemssource
        /// Process the IEnumerable items and add the items while the # of items visible is
        /// less than the specified number of visible lines. If no lines are available to be
        /// displayed, defer the action.
        /// </summary>
        /// <param name="items">The items collection</param>
        protected virtual void ProcessItemsList(IEnumerable items)
        {
            int count = 0;
            // The line budget is read once per batch. Items beyond it are queued at Background
            // priority, so the first screenful appears at once and the rest follows when the
            // dispatcher is idle.
            int lines = this.GetVisibleLines();

            if (items != null)
            {
                foreach (var item in items)
                {
                    // The count restarts at zero for each batch, so an appended batch gets its own
                    // full budget of immediate lines.
                    if (lines > count)
                    {
                        this.AddItem(item, count);
                    }
                    else
                    {
                        // Deferred items still keep their position in order, because dispatcher
                        // operations of equal priority run in the order they were queued.
                        Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new Action<object, int>(AddItem), item, count);
                    }

                    count++;
                }
            }
        }

        /// <summary>
        /// Attach an event to manage collection updates for the new collection
        /// </summary>
        /// <param name="self">this control</param>
        /// <param name="newCollection">The new collection</param>
        private static void AttachNewValueEvents(InlineIterator self, INotifyCollectionChanged newCollection)
        {
            if (newCollection == null)
            {
                return;
            }

            // Removing the handler before adding it keeps a collection that is assigned twice from
            // being subscribed twice.
            newCollection.CollectionChanged -= self.ItemsSourceCollectionChanged;
            newCollection.CollectionChanged += self.ItemsSourceCollectionChanged;
        }

        /// <summary>
        /// Detach the collection changed event from the old collection
        /// </summary>
        /// <param name="self">this control</param>
        /// <param name="oldCollection">The old Collection</param>
        private static void DettachOldValueEvents(InlineIterator self, INotifyCollectionChanged oldCollection)
        {
            if (oldCollection == null)
            {
                return;
            }

            oldCollection.CollectionChanged -= self.ItemsSourceCollectionChanged;
        }

        /// <summary>
        /// Manages displaying updated collections -- handles Collection chnaged events
        /// </summary>
        /// <param name="sender">Sender for the event</param>
        /// <param name="e">Collection event details</param>
        private void ItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only additions are reflected. Removals, moves and resets leave the rendered inlines
            // unchanged, and new items are always appended at the end whatever their index.
            if (e.NewItems != null && e.NewItems.Count > 0)
            {
                this.ProcessItemsList(e.NewItems);
            }
        }

        /// <summary>
        ///  Ascertains the number of visible lines to display.
        ///  This could be explicitly defined, or it could be 
        ///  defined via settings, or if nethier are defined, specify
        ///  the maximum number of visible lines in the TE.
        /// </summary>
        /// <returns>The number of lines to display -- limit for items</returns>
        private int GetVisibleLines()
        {
            int displayLines = 0;

            // Priority is an explicit VisibleLines, then the application setting, then the lines
            // available in the current TE. Values of zero or less fall through to the next source.
            if (this.VisibleLines > 0)
            {
                // if you have an explicit number of lines then use it.
                displayLines = this.VisibleLines;
            }
            else if (Settings.Default.DefaultInlineIteratorVisibleLines > 0)
            {
                // if a default setting is specified, us it.
                displayLines = Settings.Default.DefaultInlineIteratorVisibleLines;
            }
            else
            {
                // if no setting is specified, use the maximum number of lines 
                // in the TE.
                displayLines = (int)UIHelper.Instance.GetLinesAvailableInTE(UIHelper.Instance.CurrentTEControl);
            }

            return displayLines;
        }
    }
}
