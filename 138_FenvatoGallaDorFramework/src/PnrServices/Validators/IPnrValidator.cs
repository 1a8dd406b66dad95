/*
 * Contract for checks that accept or reject a booking, each exposing command text.
 */
namespace Fenvato.GallaDor.Framework.PnrServices.Validators
{
    using Fenvato.TravelData;

    internal interface IPnrValidator
    {
        string CommandText { get; }

        bool Validate(BookingFile booking);
    }
}
