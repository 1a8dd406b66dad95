namespace Fenvato.TravelData
{
    /// <summary>
    /// The issuer of a credit or debit card; CreditCardIssuerConverter maps them to host codes.
    /// </summary>
    public enum CreditCardIssuer
    {
        Unknown,
        AirPlus,
        AmericanExpress,
        BankCard,
        Bankamericard,
        BusinessAdvantage,
        CarteBlanche,
        DinersClub,
        Discover,
        EasyJetElectron,
        Eurocard,
        Jcb,
        Jet2Electron,
        Maestro,
        MasterCard,
        MasterCardAccessEuroCard,
        MasterCardDebit,
        PremierInn,
        RyanairCashPassportDebit,
        SoloDebit,
        UnionPay,
        VisaCard,
        VisaDelta,
        VisaElectron,
        NotSpecified,
        OtherIssuer,
        Invoice
    }
}
