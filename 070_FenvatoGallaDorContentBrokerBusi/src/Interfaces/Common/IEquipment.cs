namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    /// <summary>
    /// Un mecanismo de tren, autobús, ... Características del vehículo
    /// </summary>
    public interface IEquipment : ICodedValue
    {
        /// <summary>
        /// Link for the equipment.
        /// </summary>
        string Url { get; }
    }
}
