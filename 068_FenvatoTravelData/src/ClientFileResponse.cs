using System.Collections.ObjectModel;
using System.Linq;

namespace Fenvato.TravelData
{
	/// <summary>
	/// The response returned from client file searches.
	/// </summary>
	public sealed class ClientFileResponse
	{
        /// <summary>
        /// Only this assembly can create responses. Unset file properties stay null, and
        /// TypeReturned is worked out from them.
        /// </summary>
        internal ClientFileResponse()
		{
		}

        /// <summary>
        /// Used when the TypeReturned is MultipleFilesFound, contains results of 
        /// Wildcard search.
        /// </summary>
        public ReadOnlyCollection<ClientFile> SearchResults { get; internal set; }

        /// <summary>
        /// Identifies which of the client file types are populated.
        /// </summary>
        public ClientFileType TypeReturned
        {
            // The order decides the result when more than one file is filled: personal first, then
            // business, then agency. Search results count only when none of those is set.
            get
            {
                if (this.PersonalFile != null)
                {
                    return ClientFileType.PersonalFile;
                }
                if (this.BusinessFile != null)
                {
                    return ClientFileType.BusinessFile;
                }
                if (this.AgencyFile != null)
                {
                    return ClientFileType.AgencyFile;
                }
                // An empty search result list counts as no files, the same as a null list.
                if (this.SearchResults != null &&
                    this.SearchResults.Count > 0)
                {
                    return ClientFileType.MultipleFilesFound;
                }
                return ClientFileType.UnknownOrNoFiles;
            }
        }

        /// <summary>
        /// Retrieved when and AgencyClientFileType is specified in the request.
        /// </summary>
        public ClientFile AgencyFile { get; internal set; }

        /// <summary>
        /// Retrieved when a BusinessClientFileType is specified in the request.
        /// </summary>
        public ClientFile BusinessFile { get; internal set; }

        /// <summary>
        /// Retrieved when a PersonalClientFileType is specified in the request.
        /// </summary>
        public ClientFile PersonalFile { get; internal set; }

        /// <summary>
        /// A list of errors.
        /// </summary>
        public ReadOnlyCollection<string> Errors { get; internal set; }
	}
}
