/*
 * Shows one queue as an inline entry: its name cut to 19 characters, dot padding before the PNR
 * count, a clickable queue code, and an asterisk when the queue has categories. Clicking the code
 * signs into the queue. Clicking the count shows that queue's list in the terminal. Clicking the
 * asterisk toggles a per-line flag that fills or empties the next placeholder span with category
 * lines. The handlers depend on the layout around the line: it sits in a span whose parent is a
 * QueueCountScreen, with a placeholder two or three inlines later.
 */
namespace Fenvato.Plugins.QueueCount
{
using System.Windows.Documents;
using System.Windows.Input;
using Fenvato.Smartpoint;
using static Fenvato.Smartpoint.App;
using Fenvato.TravelData;

public partial class QueueCountLine : Span
{
    private bool showSubcategories;

    public QueueCountLine(QueueItem queueItem, SmartParagraph parentScreen, bool isOnLeftColumn)
    {
        this.InitializeComponent();

        this.QueueInfo = queueItem;
        this.ParentScreen = parentScreen;
        this.showSubcategories = false;
        this.IsOnLeftColumn = isOnLeftColumn;
        // Binds against this instance, so the computed properties below act as binding sources.
        this.DataContext = this;
    }

    public QueueItem QueueInfo { get; set; }

    public SmartParagraph ParentScreen { get; set; }

    public string QueueName
    {
        get
        {
            if (string.IsNullOrEmpty(this.QueueInfo.Name))
            {
                return string.Empty;
            }
            else if (this.QueueInfo.Name.Length > 19)
            {
                return this.QueueInfo.Name.Substring(0, 19);
            }

            return this.QueueInfo.Name;
        }
    }

    public string PadLeftTotalPnrCount
    {
        get
        {
            var padLeftData = ".....";
            // Drops one dot per digit of the count, so 42 gives "..." and 12345 gives nothing. A
            // count of six or more digits makes Substring throw.
            return padLeftData.Substring(this.QueueInfo.TotalPnrCount.ToString().Length);
        }
    }

    public string QueueCode
    {
        get
        {
            return Helper.CodeQueue(this.QueueInfo.Number);
        }
    }

    public string Subcategories
    {
        get
        {
            // A single space stands in for the asterisk when the queue has no categories.
            if (this.QueueInfo.Categories.Count <= 0)
            {
                return " ";
            }

            return "*";
        }
    }

    public bool IsOnLeftColumn { get; set; }
  
    // get the next smart placeholder by comarigng the next inline type
    private Span GetNextSmartPlaceHolder(QueueCountLine queueCountLine)
    {
        Span nextSmartPlaceHolder = null;
        // A line that closes a pair is followed by a LineBreak and then the placeholder, which is
        // two ahead. A left-column line has its right-hand partner in between, which puts the
        // placeholder three ahead. Only an exact SmartPlaceHolder type matches.
        if (queueCountLine.NextInline == null || queueCountLine.NextInline.NextInline == null)
        {
            return null;
        }

        if (queueCountLine.NextInline.NextInline.GetType() == typeof(SmartPlaceHolder))
        {
            nextSmartPlaceHolder = queueCountLine.NextInline.NextInline as Span;
        }
        else if (queueCountLine.NextInline.NextInline.NextInline != null &&
            queueCountLine.NextInline.NextInline.NextInline.GetType() == typeof(SmartPlaceHolder))
        {
            nextSmartPlaceHolder = queueCountLine.NextInline.NextInline.NextInline as Span;
        }

        return nextSmartPlaceHolder;
    }

    // load the queue subcategories as QueueCategoryLine objects inside the separatorSpan
    private void LoadSubcategories(Span separatorSpan, Fenvato.TravelData.QueueItem queueInfo)
    {
        foreach (QueueCategory queueCategory in queueInfo.Categories)
        {
            // Each category gets its own line and break, carrying the queue number, PCC, screen
            // and column.
            separatorSpan.Inlines.Add(new QueueCategoryLine(queueCategory, queueInfo.Number, queueInfo.Pcc, this.ParentScreen, this.IsOnLeftColumn));
            separatorSpan.Inlines.Add(new LineBreak());
        }
    }

    // sign into queue when queue code is clicked
    private void QueueCodeLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        Helper.QueueSignIn(this.QueueInfo.Number, null);
    }

    // open queue list when queue number is clicked
    private void QueueCountLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        // Both casts need the line to sit inside a Span whose parent is QueueCountScreen.
        var lineSpan = (Span)this.Parent;
        var queueCountScreen = (QueueCountScreen)lineSpan.Parent;

        var queueList = Helper.GetQueueListScreen(this.QueueInfo.Number, this.QueueInfo.Pcc, queueCountScreen, false);
        UIHelper.SetTerminalContent(UIHelper.CurrentTEControl, queueList, true);
    }

    // show or hide the subcategories of the queue when the asterisk is clicked
    private void SubcategoriesLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        // The flag flips even when no placeholder is found.
        this.showSubcategories = !this.showSubcategories;

        var separatorSpan = GetNextSmartPlaceHolder(this);

        if (separatorSpan != null)
        {
            // remove all inlines from the span
            separatorSpan.Inlines.Clear();

            if (this.showSubcategories)
            {
                LoadSubcategories(separatorSpan, QueueInfo);
            }
        }
    }
}
}
