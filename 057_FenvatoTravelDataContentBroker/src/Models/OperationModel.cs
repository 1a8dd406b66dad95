namespace Fenvato.TravelData.ContentBroker.Models
{
    /// <summary>
    /// The kind of rail operation a search or booking belongs to. A plain search leaves the default
    /// type (Search); <see cref="ModifyOperationModel"/> sets Modify and carries the details.
    /// </summary>
    public class OperationModel
    {
        public OperationType Type { get; set; }
    }
}
