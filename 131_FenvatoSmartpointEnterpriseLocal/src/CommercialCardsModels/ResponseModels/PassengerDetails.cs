namespace Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels.ResponseModels
{
    /// <summary>
    /// The passenger a commercial card is shopped for, booked for or held by.
    /// </summary>
    public class PassengerDetails
    {
    }
}
