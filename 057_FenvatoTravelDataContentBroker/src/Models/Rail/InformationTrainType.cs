namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Information on Train's Type.
    /// </summary>
    public class InformationTrainType : Dictionary<string, string>
    {
    }
}
