/*
 * Holds a fare note with a validated key, plus note text and an optional precedence that only
 * assembly code can set.
 */
using System;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Air
{
    public class FareNote
    {
        public FareNote(string key)
        {
            Key = KeyGenerationHelper.ValidateKey(key);
        }

        public string Key { get; private set; }
        
        public String Note { get; internal set; }

        public Int32? Precedence { get; internal set; }
    }
}
