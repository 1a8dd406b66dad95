using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace Fenvato.Smartpoint.CommonLibrary.Interfaces
{
    /// <summary>
    /// An alert shown to the agent (agent alerts, smart alerts): its content and how to show it,
    /// where it came from, and the action it offers.
    /// </summary>
    public interface IMessage
    {
        List<IMessage> SubMesssages { get; set; }

        object Content { get; set; }

        MessageContentTypeEnum ContentType { get; set; }

        string Category { get; set; }

        MessageTypeEnum MessageType { get; set; }

        string Source { get; set; }

        DateTime TimeStamp { get; set; }

        DateTime LifeTime { get; set; }

        bool IsRead { get; set; }

        bool HideStatusBorder { get; set; }

        uint TimeToClose { get; set; }

        string FullMessage { get; set; }

        string SummaryMessage { get; set; }

        string ActionButtonTextContent { get; set; }

        Action Action { get; set; }

        BitmapSource Image { get; set; }

        PriorityTypeEnum Priority { get; set; }

        string WorkArea { get; set; }

        /// <summary>The connection the alert belongs to; set only by the alert itself.</summary>
        string Connection { get; }
    }
}
