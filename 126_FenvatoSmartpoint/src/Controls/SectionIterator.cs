using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.MvvmHelper.Views;
using Fenvato.Smartpoint.Common;

namespace Fenvato.Smartpoint.Controls
{
    /// <summary>
    /// This class is used to iterate over each item in the given item source
    /// and renders the <see cref="System.Windows.Documents.Section"/> which will contain all the information blocks.
    /// </summary>
    public class SectionIterator : Section
    {
        #region Fields

        /// <summary>
        /// Optional factory that builds the view of an item; BuildSection falls back to the
        /// ViewAttribute and then DefaultItemViewType.
        /// </summary>
        public static readonly DependencyProperty RendererFuncProperty = DependencyProperty.Register("RendererFunc", typeof(Func<object, Section>), typeof(SectionIterator), new PropertyMetadata(null));

        /// <summary>
        /// Registered as IEnumerable; OnSectionsChanged accepts any IEnumerable set through the
        /// dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource",
                 typeof(IEnumerable), typeof(SectionIterator), new PropertyMetadata(null, OnSectionsChanged));

        /// <summary>
        /// Defaults to true; every change runs VisibilityCallback, which removes or puts back the
        /// rendered blocks.
        /// </summary>
        public static readonly DependencyProperty IsVisiblePropertie = DependencyProperty.Register("IsVisible", typeof(bool), typeof(SectionIterator), new PropertyMetadata(true, VisibilityCallback));

        /// <summary>
        /// Snapshot of the rendered blocks, kept so they can be restored after IsVisible has
        /// cleared them.
        /// </summary>
        private List<Block> blockCollection;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="SectionIterator" /> class.
        /// </summary>
        public SectionIterator()
        {
        }

        /// <summary>
        /// Gets or sets the renderer function.
        /// This function is used for rendering the <see cref="Section"/> control for the item provided.
        /// </summary>
        /// <value>
        /// The renderer function.
        /// </value>
        public Func<object, Section> RendererFunc
        {
            get { return (Func<object, Section>)GetValue(RendererFuncProperty); }
            set { SetValue(RendererFuncProperty, value); }
        }

        /// <summary>
        /// Gets or sets the type of the default item view.
        /// </summary>
        /// <value>
        /// The type of the default item view.
        /// </value>
        public Type DefaultItemViewType { get; set; }

        /// <summary>
        /// Gets or sets the type of the default item view model.
        /// </summary>
        /// <value>
        /// The type of the default item view model.
        /// </value>
        public Type DefaultItemViewModelType { get; set; }

        /// <summary>
        /// Gets or sets the items source.
        /// </summary>
        /// <value>
        /// The items source.
        /// </value>
        public IEnumerable ItemsSource
        {
            get
            {
                return (IEnumerable)GetValue(ItemsSourceProperty);
            }
            set
            {
                this.SetValue(ItemsSourceProperty, value);
            }

        }

        public bool IsVisible
        {
            get
            {
                return (bool)this.GetValue(IsVisiblePropertie);
            }
            set
            {
                this.SetValue(IsVisiblePropertie, value);
            }
        }


        /// <summary>
        /// Called when [sections changed].
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="arguments">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        /// <exception cref="System.ArgumentException">ItemsSource must be IEnumerable - OnSectionsChanged</exception>
        private static void OnSectionsChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs arguments)
        {
            SectionIterator section = dependencyObject as SectionIterator;
            if (section == null)
            {
                // The callback is registered only on SectionIterator, so any other owner is an
                // error.
                throw new ArgumentException("This must be a Section Object");
            }
            IEnumerable items;
            items = arguments.NewValue as IEnumerable;
            // Null is allowed and only detaches the old collection; a non-null value that is not
            // enumerable throws.
            if (arguments.NewValue != null && items == null)
            {
                throw new ArgumentException("ItemsSource must be IEnumerable");
            }

            INotifyCollectionChanged oldObservableCollection;
            oldObservableCollection = arguments.OldValue as INotifyCollectionChanged;
            // The old collection is unsubscribed first, so a replaced source no longer adds or
            // removes blocks here.
            if (oldObservableCollection != null)
            {
                section.DettachCollectionChangedEvents(oldObservableCollection);
            }

            INotifyCollectionChanged observableCollection;
            observableCollection = arguments.NewValue as INotifyCollectionChanged;
            if (observableCollection != null)
            {
                section.AttachCollectionChangedEvents(observableCollection);
            }

            // With a null source the old blocks stay; they are cleared only when a new source is
            // set.
            if (items == null)
            {
                return;
            }

            // The whole list is rebuilt, so setting the same source again does not duplicate
            // blocks.
            section.Blocks.Clear();
            section.AddNewItems(items);

        }

        /// <summary>
        /// Attach the collection changed events.
        /// </summary>
        /// <param name="col">The col.</param>
        private void AttachCollectionChangedEvents(INotifyCollectionChanged col)
        {
            col.CollectionChanged += OnCollectionChanged;
        }

        /// <summary>
        /// Dettach the collection changed events.
        /// </summary>
        /// <param name="col">The col.</param>
        private void DettachCollectionChangedEvents(INotifyCollectionChanged col)
        {
            col.CollectionChanged -= OnCollectionChanged;
        }

        /// <summary>
        /// Called when [collection changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Add and Remove are handled item by item; Replace, Move and Reset rebuild the blocks
            // from the source.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                IList items = e.NewItems;
                this.AddNewItems(items);
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                IList list = e.OldItems;
                DeleteItems(list);
            }
            else
            {
                this.Blocks.Clear();
                this.AddNewItems((IEnumerable)sender);
            }

        }

        private void DeleteItems(IEnumerable items)
        {
            List<Block> blocksToBeDeleted = new List<Block>();
            foreach (var item in items)
            {
                // Blocks are matched by reference through Tag, which AddNewItems sets to the
                // source item; a repeated item removes only the first block that matches it.
                var block = Blocks.FirstOrDefault(b => b.Tag == item);
                if (block != null)
                {
                    blocksToBeDeleted.Add(block);
                }
            }
            // Removal is done in a second loop so that Blocks is not changed while the first loop
            // searches it.
            foreach (var blockToBeDeleted in blocksToBeDeleted)
            {
                // Clearing Tag drops the removed block's reference to its item.
                blockToBeDeleted.Tag = null;
                this.Blocks.Remove(blockToBeDeleted);
            }
        }

        /// <summary>
        /// Renders the items.
        /// </summary>
        /// <param name="items">The items.</param>
        private void AddNewItems(IEnumerable items)
        {
            foreach (var item in items)
            {
                // The view is built before the view model is checked, so an item that fails the
                // check may still have built a view.
                Section block = BuildSection(item, this);
                SimpleViewModelBase itemVm;
                if (DefaultItemViewModelType != null)
                {
                    // DefaultItemViewModelType needs a constructor that takes the item; if the
                    // cast fails, itemVm is null and so is the DataContext.
                    itemVm = Activator.CreateInstance(DefaultItemViewModelType, item) as SimpleViewModelBase;
                }
                else
                {
                    if (item is SimpleViewModelBase)
                    {
                        itemVm = item as SimpleViewModelBase;
                    }
                    else
                    {
                        // With no view model type, every item must already be a
                        // SimpleViewModelBase.
                        throw new ArgumentException("The item must be a SimpleViewModelBase");
                    }
                }
                block.DataContext = itemVm;
                // Sets this iterator's own margin, the same on every pass, not the margin of the
                // item block.
                this.Margin = new Thickness(0);
                // Tag ties the block to its item so that DeleteItems can find it on Remove.
                block.Tag = item;
                this.Blocks.Add(block);
            }
        }

        /// <summary>
        /// Builds the section.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="sectionIterator">The section iterator.</param>
        /// <returns></returns>
        internal static Section BuildSection(object item, SectionIterator sectionIterator)
        {
            Section itemViewObj = null;
            // The RendererFunc result is overwritten whenever the item type has a ViewAttribute,
            // so the attribute wins over the function.
            if (sectionIterator.RendererFunc != null)
            {
                itemViewObj = sectionIterator.RendererFunc(item);
            }

            Type text = item.GetType();
            // The inherit flag is true, so a ViewAttribute on a base class also applies.
            var customAttr = text.GetCustomAttributes(typeof(ViewAttribute), true).OfType<ViewAttribute>().FirstOrDefault();
            if (customAttr != null)
            {
                itemViewObj = Activator.CreateInstance(customAttr.ViewType) as Section;
            }

            if (itemViewObj == null)
            {
                // This is reached when neither the function nor the attribute gives a Section; if
                // DefaultItemViewType is null, CreateInstance throws.
                itemViewObj = Activator.CreateInstance(sectionIterator.DefaultItemViewType) as Section;
            }
            return itemViewObj;
        }

        /// <summary>
        /// VisibilityCallback
        /// </summary>
        /// <param name="d">DependencyObject</param>
        /// <param name="e">DependencyPropertyChangedEventArgs</param>
        private static void VisibilityCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sectionIterator = d as SectionIterator;
            if (sectionIterator != null)
            {
                // The snapshot is taken on each hide, so it holds the blocks rendered at that
                // time; an empty snapshot is taken again on show.
                if (!sectionIterator.IsVisible || sectionIterator.blockCollection==null || sectionIterator.blockCollection.Count==0)
                {
                    sectionIterator.blockCollection = sectionIterator.Blocks.ToList();
                }
                

                // Blocks are cleared on every change; only a true IsVisible adds them back from
                // the snapshot.
                sectionIterator.Blocks.Clear();

                if (sectionIterator.IsVisible)
                {
                    foreach (Block block in sectionIterator.blockCollection)
                    {
                        // Restored blocks keep the per-item view model set in AddNewItems; only a
                        // block without one gets the iterator's DataContext.
                        block.DataContext = block.DataContext ?? sectionIterator.DataContext;
                        sectionIterator.Blocks.Add(block);
                    }
                }
            }
        }

    }

}
