/*
 * Holds seven independent string properties with public setters and no logic, so Type and the
 * three option fields accept any text.
 */
using System;

namespace Fenvato.LocalData
{
    public class SsrCode
    {
        public string Code { get; set; }
        public string CoreSystem { get; set; }
        public string Type { get; set; }
        public string TextOption { get; set; }
        public string TextStyle { get; set; }
        public string DisplayOption { get; set; }
        public string Name { get; set; }
    }
}
