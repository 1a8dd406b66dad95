namespace Fenvato.MvvmHelper.Validations
{
    /// <summary>
    /// Codes that tell a notification's cause, for the notifications a caller adds with a code.
    /// </summary>
    public enum ErrorCode
    {
        /// <summary>An ancillary chosen for one traveller was applied to, or removed from, all.</summary>
        APPLICABLE_ANCILLARY_SELECTED_FOR_ALL_TRAVELER
    }
}
