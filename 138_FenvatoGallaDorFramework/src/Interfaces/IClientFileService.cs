using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.Smartpoint.Helpers;
using Fenvato.GallaDor.Framework;

namespace Fenvato.GallaDor.Framework.Interfaces
{

    /// <summary>
    /// What <c>Fenvato.GallaDor.Framework.ClientFileService</c> offers its users (the services are resolved from the GallaDor container).
    /// </summary>
    public interface IClientFileService
    {
        /// <summary>Called when [profiles created].</summary>
        event EventHandler ProfileCreated;

        ReadOnlyCollection<string> CreateClientFile(List<ClientFileRequestLine> lines, string name, bool isBar, string pcc, string parentBarName = "");

        /// <summary>Raises the <see cref="E:ProfileCreated"/> event.</summary>
        void OnProfileCreated(EventArgs e);

        /// <summary>Gets all BAR and PAR filenames that matches input filename criteria</summary>
        List<string> GetClientFileNames(string barName, string parName, string pcc);

        /// <summary>Retrieves the client business information.</summary>
        ClientFileResponse RetrieveBusinessClientFiles(string pcc, string businessFileName);

        /// <summary>Retrieve Personal Client File</summary>
        ClientFileResponse RetrievePersonalClientFiles(string pcc, string businessFile, string personalFile);

        /// <summary>Implements RTU move on Apollo</summary>
        ClientFileResponse MoveClientFileLinesToBookingFile(string pccOfBar, string findFileName, string personalFile, int[] parentLines);

        /// <summary>List personal client files</summary>
        List<string> ListPersonalClientFiles(string businessFile, string personalFile, string pcc);
    }
}
