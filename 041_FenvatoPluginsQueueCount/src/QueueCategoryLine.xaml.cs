using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using Fenvato.TravelData;
using static Fenvato.Smartpoint.App;
using Fenvato.Smartpoint;

namespace Fenvato.Plugins.QueueCount
{
    /// <summary>
    /// Interaction logic for QueueCategoryLine.xaml
    /// </summary>
    public partial class QueueCategoryLine : Span
    {
        /// <summary>
        /// One clickable line in the category list, showing a category code as a link and, when the
        /// category has a name, the name after it.
        /// </summary>
        public QueueCategoryLine(QueueCategory category, int queueNumber, string pcc, SmartParagraph parentScreen, bool addSpaces)
        {
            this.InitializeComponent();
            Category = category;
            QueueNumber = queueNumber;
            Pcc = pcc;
            ParentScreen = parentScreen;

            // The name span is removed rather than left empty, so a nameless category shows only
            // its code with no trailing space.
            if (string.IsNullOrEmpty(Category.Name))
            {
                this.Inlines.Remove(CategoryNameSpan); //Remove category name run if we don't have a category name to show
            }

            if (!addSpaces)
            {
                this.Inlines.Remove(WhiteSpaces); ///Remove white spaces if we don't want to show them between columns
            }

            // The bindings read Category.Code and Category.Name off this object, so Category must
            // be assigned before this point, since the bindings are one-way.
            this.DataContext = this;//Set data context for the XAML bindings
        }

        public QueueCategory Category
        {
            get;
            set;
        }

        public int QueueNumber
        {
            get;
            set;
        }

        public string Pcc
        {
            get;
            set;
        }

        public SmartParagraph ParentScreen
        {
            get;
            set;
        }

        private void QueueCodeLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Opens the list for this queue, office code and category, and replaces the terminal
            // content with it.
            QueueListScreen qs = Helper.GetQueueListScreen(this.QueueNumber, this.Pcc, this.Category.Code, this.ParentScreen, false);
            UIHelper.SetTerminalContent(UIHelper.CurrentTEControl, qs, true);
        }
    }
}
