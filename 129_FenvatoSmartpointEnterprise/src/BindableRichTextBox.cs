/*
 * A WPF rich text box whose bindable Text property holds RTF markup. Each change to Text goes
 * through OnTextPropertyChanged to SetText, which replaces the whole document with the parsed RTF.
 * Both constructors also route hyperlink clicks from inside the document to HandleHyperlinkClick,
 * which opens the link's target.
 */
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Fenvato.Smartpoint.Enterprise
{
    public class BindableRichTextBox : System.Windows.Controls.RichTextBox
    {
        /// <summary>
        /// Defaults to an empty string and binds two-way unless a binding says otherwise; every
        /// change runs OnTextPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
          DependencyProperty.Register("Text", typeof(string), typeof(RichTextBox),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
              OnTextPropertyChanged));
        /// <summary>
        /// Initializes a new instance of the <see cref="BindableRichTextBox"/> class.
        /// </summary>
        public BindableRichTextBox()
        {
            // Hyperlink.ClickEvent is routed, so clicks on links anywhere in the document bubble
            // up to this one handler.
            AddHandler(Hyperlink.ClickEvent, new RoutedEventHandler(HandleHyperlinkClick));
        }

        public BindableRichTextBox(FlowDocument document)
          : base(document)
        {
            AddHandler(Hyperlink.ClickEvent, new RoutedEventHandler(HandleHyperlinkClick));
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        public void SetText(FlowDocument document, string text)
        {
            // Null or empty text clears every block instead of parsing an empty RTF stream.
            if (string.IsNullOrEmpty(text))
            {
                document.Blocks.Clear();
                return;
            }
            var range = new TextRange(document.ContentStart, document.ContentEnd);
            // Encoding.ASCII turns each non-ASCII character into '?', so other characters must
            // arrive as RTF escapes.
            using (var stream = new MemoryStream(Encoding.ASCII.GetBytes(text)))
            {
                // Load replaces everything between ContentStart and ContentEnd with the parsed
                // content.
                range.Load(stream, DataFormats.Rtf);
            }
        }

        private void UpdateDocumentFromText()
        {
            SetText(Document, Text);
        }
        private static void OnTextPropertyChanged(DependencyObject dependencyObject,
          DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            ((BindableRichTextBox)dependencyObject).UpdateDocumentFromText();
        }

        private static void HandleHyperlinkClick(object sender, RoutedEventArgs args)
        {
            if ((args != null) && (args.Source != null))
            {
                Hyperlink link = args.Source as Hyperlink;
                if ((link != null) && (link.NavigateUri != null))
                {
                    // Passes the absolute URI to the shell, which opens it with its registered
                    // handler.
                    Process.Start(new ProcessStartInfo(link.NavigateUri.AbsoluteUri));
                }
            }
        }
    }
}
