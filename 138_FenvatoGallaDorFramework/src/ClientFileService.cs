using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.Smartpoint.Helpers;

namespace Fenvato.GallaDor.Framework
{
    /// <summary>
    /// Creates and lists company (BAR) and traveller (PAR) profile files through the current
    /// travel-data factory.
    /// </summary>
    public class ClientFileService : IClientFileService
    {
        /// <summary>
		/// The traveldata service
		/// </summary>
		private ITraveldataService traveldataService;

        public ClientFileService(ITraveldataService traveldataService)
        {
            this.traveldataService = traveldataService;
        }

        /// <summary>
        /// Called when [profiles created].
        /// </summary>
        public event EventHandler ProfileCreated;

        public ReadOnlyCollection<string> CreateClientFile(List<ClientFileRequestLine> lines, string name, bool isBar, string pcc, string parentBarName = "")
        {
            Fenvato.TravelData.Factory.ElsavanDesktopFactory factory = traveldataService.CurrentFactory;

            List<ClientFileRequestLine> linesForProfile;

            // Number of 12-line chunks, rounded up: 25 lines give 3 calls with 12, 12 and 1 lines;
            // 0 lines give no call.
            int numberOfLinesProfiles = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(lines.Count()/Convert.ToDecimal(12))));
            for (int i = 0; i < numberOfLinesProfiles; i++)
            {
                // Lines left from this chunk on, capped at 12; the last chunk of 25 lines starts
                // at 24 and takes 1.
                int chunkLineCount = lines.Count() - (i*12);
                if (chunkLineCount >= 12)
                    chunkLineCount = 12;
                   
                linesForProfile = lines.GetRange(i*12, chunkLineCount); //Extracting from main collection only 12 lines at time since Apollo limitation
                ClientFileResponse res;
                // The first chunk creates the file and later chunks add lines to it.
                if (i.Equals(0))
                {
                    if (isBar)
                        res = ((ElsavanFactory)factory).CreateBusinessClientFile(((ElsavanFactory)factory).ApolloMode, pcc, name, linesForProfile.ToArray());
                    else
                        res = ((ElsavanFactory)factory).CreatePersonalClientFile(((ElsavanFactory)factory).ApolloMode, pcc, parentBarName, name, linesForProfile.ToArray());
                }
                else
                {
                    // For a BAR the name goes before parentBarName, for a PAR after it, so the two
                    // argument orders here are deliberate.
                    if (isBar)
                        res = ((ElsavanFactory)factory).AddLinesToClientFile(((ElsavanFactory)factory).ApolloMode, pcc, name, parentBarName, linesForProfile.ToArray());
                    else
                        res = ((ElsavanFactory)factory).AddLinesToClientFile(((ElsavanFactory)factory).ApolloMode, pcc, parentBarName, name, linesForProfile.ToArray());
                }

                // Stops at the first chunk with errors; earlier chunks stay written and have
                // already raised ProfileCreated.
                if (res != null && res.Errors != null && res.Errors.Any())
                    return res.Errors;
                else
                    this.OnProfileCreated(EventArgs.Empty);
            }
            // An empty list means every chunk succeeded, or there were no lines.
            return new ReadOnlyCollection<string>(new List<string>());
        }

        /// <summary>
        /// Raises the <see cref="E:ProfileCreated"/> event.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        public virtual void OnProfileCreated(EventArgs e)
        {
            // Copying the handler first keeps an unsubscribe between the check and the call from
            // causing a null reference.
            var handler = this.ProfileCreated;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Gets all BAR and PAR filenames that matches input filename criteria
        /// </summary>
        /// <param name="barName">bar file name - Mandatory</param>
        /// <param name="parName">par file name - Optional</param>
        /// <param name="pcc">Pcc - can contain Apollo pcc at the position where the file will be created - Mandatory</param>
        /// <returns></returns>
        public List<string> GetClientFileNames(string barName, string parName, string pcc)
        {
            bool inProduction = false;
            if (this.traveldataService.CurrentGds == TravelData.Gds.Apollo)
                inProduction = true;

            var factory = this.traveldataService.CurrentFactory;

            // With only a PAR name, BARs are searched by traveller title with "*" as the BAR
            // pattern.
            if (string.IsNullOrEmpty(barName) && !string.IsNullOrEmpty(parName))
                return ((Fenvato.TravelData.Factory.ElsavanFactory)factory).ListBusinessClientFilesByPersonalTitle(
                    inProduction,
                    pcc, "*", parName).ClientFileNames.ToList();
            if (!string.IsNullOrEmpty(barName) && string.IsNullOrEmpty(parName))
                return ((Fenvato.TravelData.Factory.ElsavanFactory)factory).ListBusinessClientFiles(
                    inProduction, pcc, barName).ClientFileNames.ToList();

            // Used when both names are given, and also when both are empty.
            return ((Fenvato.TravelData.Factory.ElsavanFactory)factory).ListBusinessClientFiles(
                    inProduction,
                    pcc, barName, parName).ClientFileNames.ToList();
        }

        /// <summary>
        /// Retrieves the client business information.
        /// </summary>
        /// <param name="pcc">The PCC.</param>
        /// <param name="businessFileName">Name of the business file.</param>
        /// <returns></returns>
        public ClientFileResponse RetrieveBusinessClientFiles(string pcc, string businessFileName)
        {
            if (!string.IsNullOrEmpty(pcc) && !string.IsNullOrEmpty(businessFileName))
                return ( (Fenvato.TravelData.Factory.ElsavanFactory)this.traveldataService.CurrentFactory).RetrieveBusinessClientFiles(
                                this.traveldataService.CurrentGds == TravelData.Gds.Apollo,
                                pcc, businessFileName, false);
            // A missing office code or file name gives null, not an empty response.
            return null;
        }

        /// <summary>
        /// Retrieve Personal Client File
        /// </summary>
        /// <param name="pcc">pcc</param>
        /// <param name="businessFile">Bar Filename</param>
        /// <param name="personalFile">Associated Par Filename</param>
        /// <returns>response list</returns>
        public ClientFileResponse RetrievePersonalClientFiles(string pcc, string businessFile, string personalFile)
        {
            var factory = this.traveldataService.CurrentFactory;
            return ((Fenvato.TravelData.Factory.ElsavanFactory)factory).RetrievePersonalClientFiles(
                     this.traveldataService.CurrentGds == TravelData.Gds.Apollo,
                pcc, businessFile, personalFile, false);
        }

        /// <summary>
        /// Implements RTU move on Apollo
        /// </summary>
        /// <param name="pccOfBar">pcc where the corporate profiles are belonging</param>
        /// <param name="findFileName">Bar Filename</param>
        /// <param name="personalFile">Personal traveler filename</param>
        /// <param name="parentLines">array with line numbers</param>
        /// <returns></returns>
        public ClientFileResponse MoveClientFileLinesToBookingFile(string pccOfBar, string findFileName, string personalFile, int[] parentLines)
        {
            var factory = traveldataService.CurrentFactory;

            return ((Fenvato.TravelData.Factory.ElsavanFactory)factory).MoveClientFileLinesToBookingFile(
                traveldataService.CurrentGds == TravelData.Gds.Apollo,
                pccOfBar,
                findFileName,
                personalFile,
                parentLines);
        }

        /// <summary>
        /// List personal client files
        /// </summary>
        /// <param name="businessFile">Bardata filename</param>
        /// <param name="personalFile">Personal traveler filename</param>
        /// <param name="pcc"></param>
        /// <returns></returns>
        public List<string> ListPersonalClientFiles(string businessFile, string personalFile, string pcc)
        {
            var factory = this.traveldataService.CurrentFactory;

            return ((Fenvato.TravelData.Factory.ElsavanFactory)factory).ListPersonalClientFiles(
                this.traveldataService.CurrentGds == TravelData.Gds.Apollo,
                pcc,
                businessFile,
                personalFile).ClientFileNames.ToList();
        }
    }
}
