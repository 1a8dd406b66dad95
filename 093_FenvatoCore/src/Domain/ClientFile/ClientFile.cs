/*
 * A data holder for one client file, with its type, PccCode, titles and lines, and no behaviour of
 * its own.
 */
using System;
using System.Collections.Generic;
using Fenvato.Core.Domain.TravelScreen;
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Domain.ClientFile
{
    /// <summary>
    /// A client file (agency, business or personal profile) with its lines.
    /// </summary>
    public class ClientFile : IClientFile
    {
        public ClientFileType ClientFileType { get; set; }
        public string PccCode { get; set; }
        /// <summary>
        /// Stored as given; nothing here compares PccCode with anything.
        /// </summary>
        public bool IsBelongToCurrentPcc { get; set; }
        public string AgencyTitle { get; set; }
        public string BusinessTitle { get; set; }
        public string PersonalTitle { get; set; }
        public DateTime CreationDate { get; set; }
        public TravelScreenPreferencesType TravelScreenPreferences { get; set; }
        /// <summary>
        /// Not initialized here, so it stays null until assigned, and readers must check for null.
        /// </summary>
        public List<ClientFileLine> Lines { get; set; }
    }
}
