/*
 * GetPreliminaryHaCommandType classifies Ha command text, and the parse methods handle each kind.
 * A search yields parameters and a line entry yields a number. A short form yields a number with
 * parameters, and a currency change yields an optional number and a string.
 */
using System;
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Services.SearchParser.Worldspan
{
    public interface IWorldspanHaParser
    {
        void CheckIfValidForSearch(string commandText);

        HaCommandParsedType GetPreliminaryHaCommandType(string commandText);

        ISearchParameters ParseSearchHaCommand(string commandText);

        int ParseLineHaCommand(string commandText);

        Tuple<int, ISearchParameters> ParseShortHaCommand(string commandText);

        Tuple<int?, string> ParseCurrencyChangeHaCommand(string commandText);
    }
}
