namespace Fenvato.GallaDor.Data.CacheService
{
    using System;
    using System.IO;
    using System.ServiceModel;

    /// <summary>
    /// The enterprise synchronization service: the zipped cache of a tenant's enterprise data,
    /// changed since a date (all of it for <see cref="DateTime.MinValue"/>), streamed back.
    /// </summary>
    [ServiceContract(Name = "SyncService")]
    public interface SyncService
    {
        /// <summary>The zipped cache of the tenant with <paramref name="token"/>; empty when nothing changed.</summary>
        [OperationContract]
        Stream GetData(string token, bool uatMode, DateTime? modifiedSince);
    }
}
