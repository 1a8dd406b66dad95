using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Documents;
using System.Windows.Input;
using Fenvato.Smartpoint;
using Fenvato.Smartpoint.Common;
using static Fenvato.Smartpoint.App;
using Fenvato.TravelData;

namespace Fenvato.Plugins.QueueCount
{
public partial class QueueCountScreen : SmartParagraph
{
    public QueueCountScreen(ReadOnlyCollection<QueueItem> listQueues)
    {
        this.InitializeComponent();
        this.ListQueues = listQueues;

        if (this.ListQueues != null &&
            this.ListQueues.Count > 0)
        {
            // All queues are taken to share the first item's PCC.
            this.PCC = this.ListQueues.First().Pcc;
            this.AddLines();
        }
        else
        {
            // With no queues, the PCC run shows the translated empty message and no lines are
            // added.
            this.PCC = TranslationManager.Instance.Translate("ALL_QUEUES_ARE_EMPTY").ToString();
        }

        this.DataContext = this;
    }

    public ReadOnlyCollection<QueueItem> ListQueues { get; set; }
   
    public string PCC { get; set; }

    // Add the queues as QueueCountLine objects to the screen
    // Add 2 QueueCountLines per line, so add a linebreak after each 2nd line
    // The smart placeholder is the span where the queues subcategories show when the asterisk for
    // the queue is clicked
    private void AddLines()
    {
        // False for the first queue of each pair and true for the second; it toggles on every
        // item.
        var skipLine = false;

        foreach (var queueItem in this.ListQueues)
        {
            LineSpan.Inlines.Add(new QueueCountLine(queueItem, this, skipLine));

            // The break and placeholder go only after the second queue of a pair, so an odd last
            // queue gets neither, and QueueCountLine depends on this exact order when looking up
            // the placeholder.
            if (skipLine == true)
            {
                LineSpan.Inlines.Add(new LineBreak());
                LineSpan.Inlines.Add(new SmartPlaceHolder());
            }

            skipLine = !skipLine;
        }
    }

    // Send host command when Supervisor Queue Link is clicked
    private void SupervisorQueue_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        HostContainer.SendHostCommand("QCS", UIHelper.CurrentTEControl, true);
    }

    // Send host command when General Queue Link is clicked
    private void GeneralQueue_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        HostContainer.SendHostCommand("QCM", UIHelper.CurrentTEControl, true);
    }
}
}
