namespace Fenvato.Smartpoint.CommonLibrary.Constants
{
    /// <summary>Numbers and formats shared by the displays.</summary>
    public static class Constants
    {
        public static class Number
        {
            /// <summary>Width of a display line in characters.</summary>
            public const int Len64 = 64;
        }

        public static class DateTimeFormat
        {
            /// <summary>A time of 00:00 written as the host writes times (HHmm).</summary>
            public const string FormatDoubleZero = "0000";
        }
    }
}
