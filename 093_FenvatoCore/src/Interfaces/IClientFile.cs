/*
 * Client file record: its ClientFileType, PccCode with an IsBelongToCurrentPcc flag, a title per
 * level, creation date, preference type and its lines.
 */
using System;
using System.Collections.Generic;
using Fenvato.Core.Domain;
using Fenvato.Core.Domain.ClientFile;
using Fenvato.Core.Domain.TravelScreen;

namespace Fenvato.Core.Interfaces
{
    public interface IClientFile
    {
        ClientFileType ClientFileType { get; set; }
        string PccCode { get; set; }
        bool IsBelongToCurrentPcc { get; set; }
        string AgencyTitle { get; set; }
        string BusinessTitle { get; set; }
        string PersonalTitle { get; set; }
        /// <summary>
        /// DateTime is a value type, so an unset CreationDate is DateTime.MinValue.
        /// </summary>
        DateTime CreationDate { get; set; }
        TravelScreenPreferencesType TravelScreenPreferences { get; set; }
        List<ClientFileLine> Lines { get; set; }
    }
}
