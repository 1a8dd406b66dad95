namespace Fenvato.Smartpoint.CommonLibrary.Interfaces
{
    /// <summary>What kind of message an alert is.</summary>
    public enum MessageTypeEnum
    {
        None,
        Information,
        Warning,
        Error,
        Success,
        Status,
        ActionNeeded,
        AgentAlert,
        MessageForUser
    }

    /// <summary>How an alert's content is to be shown.</summary>
    public enum MessageContentTypeEnum
    {
        Text,
        BasicText,
        PlainText,
        Html,
        ImageText,
        Control,
        WPFControl,
        Object,
        Simple,
        Template,
        QuickTips,
        SummaryMessageOnly,
        SummaryMessagesPaginated
    }

    /// <summary>The priority (and colour) an alert is shown with.</summary>
    public enum PriorityTypeEnum
    {
        Info,
        Informative,
        Nicetohave,
        Frequent,
        Urgent,
        ActionNeeded,
        Domestic,
        MultiVersion,
        Blue,
        Gold,
        Orange,
        Red,
        BlackAndWhite
    }
}
