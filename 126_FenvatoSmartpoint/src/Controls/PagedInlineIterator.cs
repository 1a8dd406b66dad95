/*
 * Renders a list of items as inlines one page at a time, with a clickable "more results" link
 * after each partial page. ProcessItemsList stores the list and, on the first load, calls
 * MoreCommandExecute. That method hands the next PageSize items to AddItem, advances lastIndex and
 * adds a fresh link through AddMoreItems while items remain. Clicking the link runs
 * MoreCommandExecute again. With EnablePaging off, the whole list goes to the base class,
 * optionally preceded by a PageBreakView instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using Fenvato.MvvmHelper;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.Controls
{
    public class PagedInlineIterator : InlineIterator
    {
        private IEnumerable items;
        private int totalItems;
        private int totalPages;
        private object[] pageIndexs;
        /// <summary>
        /// Count of items already rendered, which is also the index where the next page starts; 0
        /// means no page has been shown yet.
        /// </summary>
        private int lastIndex = 0;
        private int calculatePositioningScroll = 0;

        /// <summary>
        /// Resolved once at construction; FindResource throws if the SmartRunNoResultsLink style is
        /// not in the application resources.
        /// </summary>
        private Style linkStyle = (Style)System.Windows.Application.Current.FindResource("SmartRunNoResultsLink");

        public static readonly DependencyProperty DescriptionLabelAddProperty = DependencyProperty.Register("DescriptionLabelAdd", typeof(string), typeof(PagedInlineIterator), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty EnablePagingProperty = DependencyProperty.Register("EnablePaging", typeof(bool), typeof(PagedInlineIterator), new PropertyMetadata(true));
        /// <summary>
        /// Pages hold 10 items unless PageSize is set.
        /// </summary>
        public static readonly DependencyProperty PageSizeProperty = DependencyProperty.Register("PageSize", typeof(int), typeof(PagedInlineIterator), new PropertyMetadata(10));
        public static readonly DependencyProperty PageBreakViewProperty = DependencyProperty.Register("PageBreakView", typeof(System.Type), typeof(PagedInlineIterator), new PropertyMetadata(null));
        public static readonly DependencyProperty AddPageBreakProperty = DependencyProperty.Register("AddPageBreak", typeof(bool), typeof(PagedInlineIterator), new PropertyMetadata(false));
        /// <summary>
        /// Adds an extra set of items accroding to the function defined
        /// </summary>
        public static readonly DependencyProperty AddExtraConnectedItemsToPageFunctionProperty = DependencyProperty.Register("AddExtraConnectedItemsToPageFunction", typeof(System.Func<object, bool>), typeof(PagedInlineIterator), new PropertyMetadata(null));
        /// <summary>
        /// Allows the OnItems changed to pass the items again
        /// </summary>
        public static readonly DependencyProperty AllowOverrideItemsProperty = DependencyProperty.Register("AllowOverrideItems", typeof(bool), typeof(PagedInlineIterator), new PropertyMetadata(false));

        /// <summary>
        /// Subtracted from the viewport height when scrolling after a new page, so the view moves
        /// down by a little less than one screen.
        /// </summary>
        public static readonly DependencyProperty CalculatePositioningScrollProperty = DependencyProperty.Register("CalculatePositioningScroll", typeof(int), typeof(PagedInlineIterator), new PropertyMetadata(0));

        public bool AddPageBreak
        {
            get { return (bool)GetValue(AddPageBreakProperty); }
            set { SetValue(AddPageBreakProperty, value); }
        }

        public bool EnablePaging
        {
            get { return (bool)GetValue(EnablePagingProperty); }
            set { SetValue(EnablePagingProperty, value); }
        }

        public string DescriptionLabelAdd
        {
            get { return (string)GetValue(DescriptionLabelAddProperty); }
            set { SetValue(DescriptionLabelAddProperty, value); }
        }

        public int PageSize
        {
            get { return (int)GetValue(PageSizeProperty); }
            set { SetValue(PageSizeProperty, value); }
        }

        public System.Type PageBreakView
        {
            get { return (System.Type)GetValue(PageBreakViewProperty); }
            set { SetValue(PageBreakViewProperty, value); }
        }

        public int CalculatePositioningScroll
        {
            get { return (int)GetValue(CalculatePositioningScrollProperty); }
            set { SetValue(CalculatePositioningScrollProperty, value); }
        }

        public System.Func<object, bool> AddExtraConnectedItemsToPageFunction
        {
            get { return (System.Func<object, bool>)GetValue(AddExtraConnectedItemsToPageFunctionProperty); }
            set { SetValue(AddExtraConnectedItemsToPageFunctionProperty, value); }
        }
        public bool AllowOverrideItems
        {
            get { return (bool)GetValue(AllowOverrideItemsProperty); }
            set { SetValue(AllowOverrideItemsProperty, value); }
        }

        /// <summary>
        /// Incremented at the start of each MoreCommandExecute, so it counts pages rendered; values
        /// above 1 trigger the scroll.
        /// </summary>
        public int CurrentPage { get; private set; }

        public bool AllPages { get; private set; }

        protected override void ProcessItemsList(IEnumerable newItems)
        {
            items = newItems;

            if (EnablePaging)
            {
                totalItems = items.Cast<Object>().Count();

                // Only the first load is paged; once items are rendered, a newly supplied list is
                // passed whole to the base class.
                if (lastIndex == 0)
                {
                    if (totalItems == 0)
                    {
                        // no items
                        base.ProcessItemsList(items);
                    }
                    else
                    {
                        MoreCommandExecute(AddPageBreak ? (CurrentPage == 0 ? 1 : CurrentPage) : 1, AllPages);
                    }
                }
                else
                {
                    base.ProcessItemsList(newItems);
                }
            }
            else
            {
                // is a new command
                if (AddPageBreak && Inlines.Count > 0 && PageBreakView != null)
                {
                    // A PageBreakView type that does not create a Span makes the method return
                    // here, before the new items reach the base class.
                    var pageView = Activator.CreateInstance(PageBreakView) as Span;
                    if (pageView == null)
                        return;

                    // add newLine
                    Inlines.Add(pageView);
                }

                base.ProcessItemsList(newItems);
            }
        }

        private void AddMoreItems(int currentPage, bool allPages)
        {
            // The link's command captures currentPage when the link is made; each click removes
            // this link and, if items remain, adds a new one.
            Inlines.Add(new SmartRunMoreResultsLink()
            {
                BoundText = this.DescriptionLabelAdd,
                ToolTip = Properties.Resources.KEYBOARD_SHORTCUT,
                PreviewMouseLeftButtonDownCommand = new RelayCommand(a => MoreCommandExecute(currentPage, false)),
                Style = linkStyle
            });
        }

        private void MoreCommandExecute(int page, bool allPages = false)
        {
            bool addLink = true;
            CurrentPage++;

            // Links are found by type name and only the first match is removed, so one link at a
            // time trails the list.
            var oldMore = Inlines.Where(m => m.GetType().ToString().Contains("SmartRunMoreResultsLink"));

            // hide text: more results
            if (oldMore != null)
            {
                Inlines.Remove(oldMore.FirstOrDefault());
            }

            if (items != null)
            {
                var indexOfLastItem = lastIndex;

                // get page items
                lastIndex += PageSize;
                // With PageSize 10 and 25 items, the first call renders indexes 0-9 and adds a
                // link, and the second renders 10-19. The third moves lastIndex to 30, clamps it
                // to 25, renders 20-24 and adds no link.
                if (lastIndex >= totalItems)
                {
                    lastIndex = totalItems;
                    addLink = false;
                }

                var subItems = items.Cast<Object>();
                // AddItem gets the absolute index i; the last index rendered is lastIndex - 1.
                for (var i = indexOfLastItem; i <= lastIndex - 1; i++)
                    AddItem(subItems.ElementAt(i), i);

                if (addLink)
                {
                    // add more results
                    AddMoreItems(CurrentPage, allPages);
                }
            }

            // Later pages scroll TerminalRTB of UIHelper.Instance.CurrentTEControl, which must be
            // set by then. With offset 200, viewport 300 and CalculatePositioningScroll 50, the
            // new offset is 200 + (300 - 50) = 450.
            if (CurrentPage > 1)
            {
                // scroll to bottom
                var verticalOffset = UIHelper.Instance.CurrentTEControl.TerminalRTB.VerticalOffset + (UIHelper.Instance.CurrentTEControl.TerminalRTB.ViewportHeight - CalculatePositioningScroll);
                UIHelper.Instance.CurrentTEControl.TerminalRTB.ScrollToVerticalOffset(verticalOffset);
            }
        }
    }
}
