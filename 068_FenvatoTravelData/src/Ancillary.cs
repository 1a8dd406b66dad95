/*
 * Turns compact two-character codes into an Ancillary record that carries a readable name. A
 * caller either passes one packed string, which is cut into a group code, a code and two
 * descriptions, or passes those four pieces directly. Both routes end in the same factory, which
 * keeps a supplied name or builds one when the name is blank. Building a name first looks up the
 * code within its group and, if that finds nothing, joins the texts found for the two
 * descriptions. Both lookups are plain string switches over constants that return Resources text
 * or an empty string, so no state is shared between calls and the order of calls does not matter.
 */
using Fenvato.TravelData.Properties;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Code outside this assembly can only read the six values and can only get instances through
    /// the GetAncillary factories, because the constructor is private and every setter is internal.
    /// Code inside the assembly can still overwrite any property after creation.
    /// </summary>
    public sealed class Ancillary
    {
        /// <summary>
        /// Stores the arguments as given, with no trimming, validation or null check. Name
        /// derivation has already happened in the factory, so the name arriving here is either the
        /// caller's text or the derived text, and it may be empty.
        /// </summary>
        private Ancillary(string name, string groupCode, string code, string description1 = "", string description2 = "", int displayOrder = 999)
        {
            Name = name;
            GroupCode = groupCode;
            Code = code;
            Description1 = description1;
            Description2 = description2;
            DisplayOrder = displayOrder;
        }

        /// <summary>
        /// Holds either the caller's name, kept exactly as given including any surrounding spaces,
        /// or text derived from the codes. It is an empty string when the name was blank and
        /// neither the group-plus-code pair nor either description was recognised.
        /// </summary>
        public string Name { get; internal set; }
        /// <summary>
        /// The first two-character field. It decides which inner table GetCodeName searches for
        /// Code, so the same Code value can resolve to different text under different groups.
        /// </summary>
        public string GroupCode { get; internal set; }
        /// <summary>
        /// Only meaningful together with GroupCode. For example, PR resolves to the extra-legroom
        /// seat text under group SA but to the priority boarding text under group TS, and to
        /// nothing under any other group.
        /// </summary>
        public string Code { get; internal set; }
        /// <summary>
        /// Looked up with no regard to GroupCode or Code, so a given description value always
        /// yields the same text. Empty when the packed string was too short to reach this slice.
        /// </summary>
        public string Description1 { get; internal set; }
        /// <summary>
        /// Uses the same flat lookup as Description1. When the name comes from descriptions, this
        /// text follows Description1's text after a single space, or stands alone if Description1
        /// gave nothing.
        /// </summary>
        public string Description2 { get; internal set; }
        /// <summary>
        /// Carried through unchanged and not read by any code in this class. Instances built from a
        /// packed string always hold 999, because that overload never passes a value.
        /// </summary>
        public int DisplayOrder { get; internal set; }

        /// <summary>
        /// Splits a packed string into fixed two-character fields: characters 0–1 form the group
        /// code, 2–3 the code, 4–5 the first description and 6–7 the second; anything after the
        /// eighth character is ignored. values must not be null, because its Length is read
        /// directly. Example: "BGXSB1" gives group BG, code XS, description1 B1, and an empty
        /// description2 because the length 6 is below 8.
        /// </summary>
        public static Ancillary GetAncillary(string ancillaryName, string values)
        {
            var len = values.Length;
            // A field is filled only when its whole slice is present. A string of length 3 yields
            // the group code alone: the length-4 test for the code fails, so the single third
            // character is dropped rather than read as a partial code.
            string groupCode = len >= 2 ? values.Substring(0, 2) : string.Empty;
            string code = len >= 4 ? values.Substring(2, 2) : string.Empty;
            // The length guards rise in steps of two, so a short string fills the leading fields
            // and leaves the later ones empty instead of making Substring throw. For example,
            // length 5 fills group and code and leaves both descriptions empty.
            string description1 = len >= 6 ? values.Substring(4, 2) : string.Empty;
            string description2 = len >= 8 ? values.Substring(6, 2) : string.Empty;
            // Passes no display order, so the default of 999 applies. The name argument is passed
            // on as received, so a blank name here triggers derivation from these slices in the
            // next overload.
            return Ancillary.GetAncillary(ancillaryName, groupCode, code, description1, description2);
        }

        /// <summary>
        /// Common end point for both overloads. It keeps a usable supplied name and otherwise
        /// derives one, then builds the instance. The four code arguments are stored unchanged even
        /// when they are null or unrecognised; an unknown value simply adds no text to a derived
        /// name.
        /// </summary>
        public static Ancillary GetAncillary(string ancillaryName, string groupCode, string code, string description1, string description2, int displayOrder = 999)
        {
            // A null, empty or whitespace-only name counts as missing. A name that has any visible
            // text is kept exactly as given, spaces included, and no lookup runs at all.
            if (string.IsNullOrEmpty(ancillaryName) || string.IsNullOrWhiteSpace(ancillaryName))
                ancillaryName = GetAncillaryName(groupCode, code, description1, description2);

            // Stores the raw codes next to the name. A caller can still read the codes when the
            // name came from descriptions or ended up empty.
            return new Ancillary(ancillaryName, groupCode, code, description1, description2, displayOrder);
        }

        /// <summary>
        /// Builds a readable name, preferring the group-plus-code text and using description text
        /// only when that text is blank. Example: group BG with code XS returns the baggage-excess
        /// text and ignores both descriptions. Group CO, which has no code table, with descriptions
        /// B1 and "" returns only the B1 text, because the empty description maps to an empty
        /// string and trimming removes the joining space.
        /// </summary>
        private static string GetAncillaryName(string groupCode, string code, string description1, string description2)
        {
            // Returns string.Empty, not null, for a null or unknown group, for a group with no
            // table, and for an unknown code within a known group. The next check treats all of
            // these as no match.
            string codeName = GetCodeName(groupCode, code);

            // A resource text that is whitespace only also counts as no match. In that case the
            // name falls back to the descriptions even though the group-plus-code pair was
            // recognised.
            if (!string.IsNullOrEmpty(codeName) && !string.IsNullOrWhiteSpace(codeName))
                return codeName;

            // Each part is trimmed before the join and the result is trimmed again. One missing
            // part therefore leaves no stray space, and two unknown descriptions give an empty
            // name instead of a single space. A null description matches no switch case and
            // returns empty, so it is handled like a missing one. Example: descriptions B1 and XL
            // give the B1 text, one space, then the XL text.
            return (GetDescriptionName(description1).Trim() + " " + GetDescriptionName(description2).Trim()).Trim();
        }

        /// <summary>
        /// Group codes that choose the inner table in GetCodeName. A string switch compares with
        /// exact, case-sensitive equality, so "bg" or " BG" finds no table and yields an empty
        /// name. Some values here match code or description values elsewhere (CO is both a group
        /// and a description), but these never clash because each switch compares against only one
        /// family.
        /// </summary>
        private const string AncillaryGroupCodeBundledService = "BD";
        private const string AncillaryGroupCodeBaggage = "BG";
        private const string AncillaryGroupCodeCarbonOffset = "CO";
        private const string AncillaryGroupCodeFrequentFlyer = "FF";
        private const string AncillaryGroupCodeGroundTransportation = "GT";
        private const string AncillaryGroupCodeInFlightEntertainment = "IE";
        private const string AncillaryGroupCodeLounge = "LG";
        private const string AncillaryGroupCodeMedical = "MD";
        private const string AncillaryGroupCodeMealBeverage = "ML";
        private const string AncillaryGroupCodePets = "PT";
        private const string AncillaryGroupCodeRuleOverride = "RO";
        private const string AncillaryGroupCodeSeatAssignment = "SA";
        private const string AncillaryGroupCodeStandby = "SB";
        private const string AncillaryGroupCodeStore = "ST";
        private const string AncillaryGroupCodeTravelServices = "TS";
        /// <summary>
        /// UN and UU each have their own inner table, and the minor code in each resolves to the
        /// same unaccompanied-minor resource. Derived names for the two groups can therefore read
        /// alike, and only the stored GroupCode tells them apart.
        /// </summary>
        private const string AncillaryGroupCodeEscortedTravel = "UN";
        private const string AncillaryGroupCodeUnescortedTravel = "UU";
        private const string AncillaryGroupCodeUpgrades = "UP";
        /// <summary>
        /// These two groups are digit strings and, like carbon offset, lounge and bundled service,
        /// have a case in GetCodeName with no inner table.
        /// </summary>
        private const string AncillaryGroupCodeFees98 = "98";
        private const string AncillaryGroupCodeFees99 = "99";

        #region Ancillary Name Builder

        /// <summary>
        /// Codes that are read only within a group. Values repeat across groups: PR appears twice
        /// below, once for an extra-legroom seat and once for priority boarding. C# rejects
        /// duplicate case labels within one switch, so a new code must be unique inside its own
        /// group's inner switch but may reuse a value from another group.
        /// </summary>
        private const string AncillaryCodeAssistiveDevices = "AD";
        private const string AncillaryCodeContainer = "CT";
        private const string AncillaryCodeCarryOnHandBaggage = "CY";
        private const string AncillaryCodeInfantBaggage = "IN";
        private const string AncillaryCodeMusicalInstruments = "MI";
        private const string AncillaryCodeEmbargoNoExcess = "NX";
        private const string AncillaryCodePrePaidExcessBaggage = "PP";
        private const string AncillaryCodeSpecialtyItem = "SI";
        private const string AncillaryCodeSportingEquipment = "SP";
        private const string AncillaryCodeBaggageExcess = "XS";
        private const string AncillaryCodeMilageAccrual = "MG";
        private const string AncillaryCodeBus = "BU";
        private const string AncillaryCodeElectricCar = "EC";
        private const string AncillaryCodeHotel = "HT";
        private const string AncillaryCodeLimo = "LI";
        private const string AncillaryCodeParking = "PK";
        private const string AncillaryCodeTransfer = "TF";
        private const string AncillaryCodeTrain = "TN";
        private const string AncillaryCodeTour = "TU";
        private const string AncillaryCodeFunPack = "FP";
        private const string AncillaryCodeHeadset = "HS";
        private const string AncillaryCodeInternetAccess = "IT";
        private const string AncillaryCodeMovie = "MV";
        private const string AncillaryCodePhoneAccess = "PA";
        private const string AncillaryCodePillowBlanket = "PB";
        private const string AncillaryCodeToiletries = "TL";
        private const string AncillaryCodeTelevision = "TV";
        private const string AncillaryCodeVideoGames = "VG";
        private const string AncillaryCodeIncubator = "IR";
        private const string AncillaryCodeMedicalAssistance = "MA";
        private const string AncillaryCodeOxygen = "OX";
        private const string AncillaryCodeStretcher = "SC";
        private const string AncillaryCodeWheelchair = "WH";
        private const string AncillaryCodeBreakfast = "BR";
        private const string AncillaryCodeDrink = "DR";
        private const string AncillaryCodeDinner = "DI";
        private const string AncillaryCodeLunch = "LU";
        private const string AncillaryCodeSnack = "SN";
        private const string AncillaryCodeInCabin = "PC";
        private const string AncillaryCodeInHold = "PH";
        /// <summary>
        /// The rule-override codes are digit or digit-letter strings compared as text, so "31"
        /// matches but "031" or " 31" does not. 3A is also a description value, but the code and
        /// description switches never compare against each other.
        /// </summary>
        private const string AncillaryCodeCategory31 = "31";
        private const string AncillaryCodeCategory33 = "33";
        private const string AncillaryCodeCategory3133Override = "3A";
        private const string AncillaryCodeBassinet = "BA";
        private const string AncillaryCodeBulkhead = "BH";
        private const string AncillaryCodeExtraSeat = "EA";
        private const string AncillaryCodeExitRow = "EX";
        private const string AncillaryCodeSleeper = "SL";
        /// <summary>
        /// Has the same value as AncillaryCodePriorityBoarding. The two coexist only because one is
        /// used in the SA switch and the other in the TS switch; putting both in one inner switch
        /// would not compile.
        /// </summary>
        private const string AncillaryCodeExtraLegRoomSeat = "PR";
        private const string AncillaryCodeConfirmed = "CF";
        private const string AncillaryCodeWaitList = "WL";
        private const string AncillaryCodeApparel = "AP";
        private const string AncillaryCodeGiftCardCertificate = "GC";
        private const string AncillaryCodeLogoMerchandise = "LM";
        private const string AncillaryCodeToys = "TY";
        private const string AncillaryCodeBaggageInsurance = "BI";
        private const string AncillaryCodeCharter = "CH";
        private const string AncillaryCodeCheckIn = "CI";
        private const string AncillaryCodeDeniedBoardingCompensation = "DB";
        private const string AncillaryCodeLostTicket = "LT";
        private const string AncillaryCodeNoShowFee = "NS";
        private const string AncillaryCodePrepaid = "PD";
        private const string AncillaryCodePriorityBoarding = "PR";
        private const string AncillaryCodePriorityBaggage = "PY";
        private const string AncillaryCodeSecurity = "SY";
        private const string AncillaryCodeTripInsurance = "TI";
        private const string AncillaryCodeVisaServices = "VI";
        private const string AncillaryCodeWarrenty = "WA";
        /// <summary>
        /// The escorted group owns AS, MR and SR, and the unescorted group owns UM. MR and UM both
        /// resolve to the unaccompanied-minor resource.
        /// </summary>
        private const string AncillaryCodeEscortedAssistance = "AS";
        private const string AncillaryCodeEscortedUnaccompaniedMinor = "MR";
        private const string AncillaryCodeEscortedUnaccompaniedSenior = "SR";
        private const string AncillaryCodeUnescortedUnaccompaniedMinor = "UM";
        /// <summary>
        /// Used only under the upgrades group. ME is also a description value, but it is read there
        /// by a different switch.
        /// </summary>
        private const string AncillaryCodeMileage = "ME";

        /// <summary>
        /// Two-level lookup: the outer switch picks the group and the inner switch picks the code
        /// within it. A recognised pair returns its Resources text at once. Every other path ends
        /// at the shared empty-string return: a known group with an unknown code, a group without a
        /// table, or an unknown or null group. Example: (GT, HT) gives the hotel text, while (BG,
        /// HT) gives empty because HT is not in the baggage table.
        /// </summary>
        private static string GetCodeName(string groupCode, string code)
        {
            // A switch on a null string matches no case, so a null group goes straight to the
            // final return without an exception.
            switch (groupCode)
            {
                // Ten baggage codes. The inner switch has no default, so an unrecognised baggage
                // code leaves it and reaches the break below, which leads to the empty return.
                case AncillaryGroupCodeBaggage:
                    switch (code)
                    {
                        case AncillaryCodeAssistiveDevices: return Resources.ANCILLARY_TYPE_ASSISTIVE_DEVICES;
                        case AncillaryCodeContainer: return Resources.ANCILLARY_TYPE_CONTAINER;
                        case AncillaryCodeCarryOnHandBaggage: return Resources.ANCILLARY_TYPE_CARRY_ON_HAND_BAGGAGE;
                        case AncillaryCodeInfantBaggage: return Resources.ANCILLARY_TYPE_INFANT_BAGGAGE;
                        case AncillaryCodeMusicalInstruments: return Resources.ANCILLARY_TYPE_MUSICAL_INSTRUMENTS;
                        case AncillaryCodeEmbargoNoExcess: return Resources.ANCILLARY_TYPE_EMBARGO_NO_EXCESS;
                        case AncillaryCodePrePaidExcessBaggage: return Resources.ANCILLARY_TYPE_PRE_PAID_EXCESS_BAGGAGE;
                        case AncillaryCodeSpecialtyItem: return Resources.ANCILLARY_TYPE_SPECIALTY_ITEM;
                        case AncillaryCodeSportingEquipment: return Resources.ANCILLARY_TYPE_SPORTING_EQUIPMENT;
                        case AncillaryCodeBaggageExcess: return Resources.ANCILLARY_TYPE_BAGGAGE_EXCESS;
                    }
                    // The break ends the group case after an inner miss. C# forbids falling
                    // through into the next group's case, so each section that can finish without
                    // returning needs one.
                    break;

                // Carbon offset has a case but no inner table, so it behaves exactly like an
                // unknown group and always returns empty. Adding codes for it means replacing this
                // bare break with an inner switch like the others.
                case AncillaryGroupCodeCarbonOffset:
                    break;

                // Only the mileage-accrual code is recognised here. Any other frequent-flyer code
                // returns empty and leaves the name to the descriptions.
                case AncillaryGroupCodeFrequentFlyer:
                    switch (code)
                    {
                        case AncillaryCodeMilageAccrual: return Resources.ANCILLARY_TYPE_MILEAGE_ACCRUAL;
                    }
                    break;

                // Eight ground-transport codes. HT here resolves to the hotel text, while HT as a
                // description value is looked up separately and gives a different resource.
                case AncillaryGroupCodeGroundTransportation:
                    switch (code)
                    {
                        case AncillaryCodeBus: return Resources.ANCILLARY_TYPE_BUS;
                        case AncillaryCodeElectricCar: return Resources.ANCILLARY_TYPE_ELECTRIC_CAR;
                        case AncillaryCodeHotel: return Resources.ANCILLARY_TYPE_HOTEL;
                        case AncillaryCodeLimo: return Resources.ANCILLARY_TYPE_LIMO;
                        case AncillaryCodeParking: return Resources.ANCILLARY_TYPE_PARKING;
                        case AncillaryCodeTransfer: return Resources.ANCILLARY_TYPE_TRANSFER;
                        case AncillaryCodeTrain: return Resources.ANCILLARY_TYPE_TRAIN;
                        case AncillaryCodeTour: return Resources.ANCILLARY_TYPE_TOUR;
                    }
                    break;

                // Nine in-flight entertainment codes. TV and PB also exist as description values,
                // but each is resolved only by its own switch, so the same two letters can produce
                // different text depending on the slot they came from.
                case AncillaryGroupCodeInFlightEntertainment:
                    switch (code)
                    {
                        case AncillaryCodeFunPack: return Resources.ANCILLARY_TYPE_FUN_PACK;
                        case AncillaryCodeHeadset: return Resources.ANCILLARY_TYPE_HEADSET;
                        case AncillaryCodeInternetAccess: return Resources.ANCILLARY_TYPE_INTERNET_ACCESS;
                        case AncillaryCodeMovie: return Resources.ANCILLARY_TYPE_MOVIE;
                        case AncillaryCodePhoneAccess: return Resources.ANCILLARY_TYPE_PHONE_ACCESS;
                        case AncillaryCodePillowBlanket: return Resources.ANCILLARY_TYPE_PILLOW_BLANKET;
                        case AncillaryCodeToiletries: return Resources.ANCILLARY_TYPE_TOILETRIES;
                        case AncillaryCodeTelevision: return Resources.ANCILLARY_TYPE_TELEVISION;
                        case AncillaryCodeVideoGames: return Resources.ANCILLARY_TYPE_VIDEO_GAMES;
                    }
                    break;

                // The lounge case only breaks, so it behaves like an unknown group and the name
                // comes entirely from the descriptions.
                case AncillaryGroupCodeLounge:
                    break;

                // Five medical codes. Descriptions such as W1 to W4 are not consulted here; they
                // only contribute text when this code lookup fails.
                case AncillaryGroupCodeMedical:
                    switch (code)
                    {
                        case AncillaryCodeIncubator: return Resources.ANCILLARY_TYPE_INCUBATOR;
                        case AncillaryCodeMedicalAssistance: return Resources.ANCILLARY_TYPE_MEDICAL_ASSISTANCE;
                        case AncillaryCodeOxygen: return Resources.ANCILLARY_TYPE_OXYGEN;
                        case AncillaryCodeStretcher: return Resources.ANCILLARY_TYPE_STRETCHER;
                        case AncillaryCodeWheelchair: return Resources.ANCILLARY_TYPE_WHEELCHAIR;
                    }
                    break;

                // Five meal and beverage codes. Meal-style description values such as KO or VG
                // never reach this switch, so a meal record with an unknown code gets its name
                // from those descriptions instead.
                case AncillaryGroupCodeMealBeverage:
                    switch (code)
                    {
                        case AncillaryCodeBreakfast: return Resources.ANCILLARY_TYPE_BREAKFAST;
                        case AncillaryCodeDrink: return Resources.ANCILLARY_TYPE_DRINK;
                        case AncillaryCodeDinner: return Resources.ANCILLARY_TYPE_DINNER;
                        case AncillaryCodeLunch: return Resources.ANCILLARY_TYPE_LUNCH;
                        case AncillaryCodeSnack: return Resources.ANCILLARY_TYPE_SNACK;
                    }
                    break;

                // Two pet codes. PC and PH also exist as description values with different
                // meanings, so the slot they come from decides which text is produced.
                case AncillaryGroupCodePets:
                    switch (code)
                    {
                        case AncillaryCodeInCabin: return Resources.ANCILLARY_TYPE_IN_CABIN;
                        case AncillaryCodeInHold: return Resources.ANCILLARY_TYPE_IN_HOLD;
                    }
                    break;

                // Digit-led rule-override codes. The match is exact text, so leading zeros or
                // spaces give no match.
                case AncillaryGroupCodeRuleOverride:
                    switch (code)
                    {
                        case AncillaryCodeCategory31: return Resources.ANCILLARY_TYPE_CATEGORY_31;
                        case AncillaryCodeCategory33: return Resources.ANCILLARY_TYPE_CATEGORY_33;
                        case AncillaryCodeCategory3133Override: return Resources.ANCILLARY_TYPE_CATEGORY_31_33_OVERRIDE;
                    }
                    break;

                // Six seat codes, including the PR value that is shared with travel services.
                case AncillaryGroupCodeSeatAssignment:
                    switch (code)
                    {
                        case AncillaryCodeBassinet: return Resources.ANCILLARY_TYPE_BASSINET;
                        case AncillaryCodeBulkhead: return Resources.ANCILLARY_TYPE_BULKHEAD;
                        case AncillaryCodeExtraSeat: return Resources.ANCILLARY_TYPE_EXTRA_SEAT;
                        case AncillaryCodeExitRow: return Resources.ANCILLARY_TYPE_EXIT_ROW;
                        case AncillaryCodeSleeper: return Resources.ANCILLARY_TYPE_SLEEPER;
                        // PR here resolves to the extra-legroom text; the same PR under TS
                        // resolves to priority boarding.
                        case AncillaryCodeExtraLegRoomSeat: return Resources.ANCILLARY_TYPE_EXTRA_LEGROOM_SEAT;
                    }
                    break;

                // Two standby codes; any other code under SB gives an empty result.
                case AncillaryGroupCodeStandby:
                    switch (code)
                    {
                        case AncillaryCodeConfirmed: return Resources.ANCILLARY_TYPE_CONFIRMED;
                        case AncillaryCodeWaitList: return Resources.ANCILLARY_TYPE_WAITLIST;
                    }
                    break;

                // Four store codes. Store items such as shirts or hats are only described through
                // description values S1 to S9, which are resolved separately.
                case AncillaryGroupCodeStore:
                    switch (code)
                    {
                        case AncillaryCodeApparel: return Resources.ANCILLARY_TYPE_APPAREL;
                        case AncillaryCodeGiftCardCertificate: return Resources.ANCILLARY_TYPE_GIFT_CARD_CERTIFICATE;
                        case AncillaryCodeLogoMerchandise: return Resources.ANCILLARY_TYPE_LOGO_MERCHANDISE;
                        case AncillaryCodeToys: return Resources.ANCILLARY_TYPE_TOYS;
                    }
                    break;

                // Thirteen travel-service codes, the largest inner table. PR here resolves to
                // priority boarding.
                case AncillaryGroupCodeTravelServices:
                    switch (code)
                    {
                        case AncillaryCodeBaggageInsurance: return Resources.ANCILLARY_TYPE_BAGGAGE_INSURANCE;
                        case AncillaryCodeCharter: return Resources.ANCILLARY_TYPE_CHARTER;
                        case AncillaryCodeCheckIn: return Resources.ANCILLARY_TYPE_CHECK_IN;
                        case AncillaryCodeDeniedBoardingCompensation: return Resources.ANCILLARY_TYPE_DENIED_BOARDING_COMPENSATION;
                        case AncillaryCodeLostTicket: return Resources.ANCILLARY_TYPE_LOST_TICKET;
                        case AncillaryCodeNoShowFee: return Resources.ANCILLARY_TYPE_NO_SHOW_FEE;
                        case AncillaryCodePrepaid: return Resources.ANCILLARY_TYPE_PREPAID;
                        case AncillaryCodePriorityBoarding: return Resources.ANCILLARY_TYPE_PRIORITY_BOARDING;
                        case AncillaryCodePriorityBaggage: return Resources.ANCILLARY_TYPE_PRIORITY_BAGGAGE;
                        case AncillaryCodeSecurity: return Resources.ANCILLARY_TYPE_SECURITY;
                        case AncillaryCodeTripInsurance: return Resources.ANCILLARY_TYPE_TRIP_INSURANCE;
                        case AncillaryCodeVisaServices: return Resources.ANCILLARY_TYPE_VISA_SERVICES;
                        case AncillaryCodeWarrenty: return Resources.ANCILLARY_TYPE_WARRENTY;
                    }
                    break;

                // Three escorted-travel codes. MR shares its resource with UM under the unescorted
                // group.
                case AncillaryGroupCodeEscortedTravel:
                    switch (code)
                    {
                        case AncillaryCodeEscortedAssistance: return Resources.ANCILLARY_TYPE_ASSISTANCE;
                        case AncillaryCodeEscortedUnaccompaniedMinor: return Resources.ANCILLARY_TYPE_UNACCOMPANIED_MINOR;
                        case AncillaryCodeEscortedUnaccompaniedSenior: return Resources.ANCILLARY_TYPE_UNACCOMPANIED_SENIOR;
                    }
                    break;

                case AncillaryGroupCodeUnescortedTravel:
                    switch (code)
                    {
                        // Resolves to the same resource as MR under the escorted group.
                        case AncillaryCodeUnescortedUnaccompaniedMinor: return Resources.ANCILLARY_TYPE_UNACCOMPANIED_MINOR;
                    }
                    break;

                // One upgrade code; any other code under UP returns empty.
                case AncillaryGroupCodeUpgrades:
                    switch (code)
                    {
                        case AncillaryCodeMileage: return Resources.ANCILLARY_TYPE_MILEAGE;
                    }
                    break;

                // Bundled service and the two fee groups only break, so in behaviour they are the
                // same as an unknown group and names for them rest on the descriptions alone.
                case AncillaryGroupCodeBundledService:
                    break;

                case AncillaryGroupCodeFees98:
                    break;

                case AncillaryGroupCodeFees99:
                    break;

            }

            // Returns string.Empty, never null, for every miss. GetAncillaryName treats this as
            // the signal to fall back to the description texts.
            return string.Empty;
        }

        #endregion

        #region Description Name Builder

        /// <summary>
        /// Description values form one flat table used by both description slots and independent of
        /// group and code. Each case in GetDescriptionName returns the ANCILLARY_DESCRIPTION
        /// resource whose suffix repeats the same two characters, so the resource key can be found
        /// from the value alone. Gaps in the numeric run, such as 02 or 11, return empty.
        /// </summary>
        private const string AncillaryDescription1Kilogram = "01";
        private const string AncillaryDescriptionUpto7Lb3Kg = "03";
        private const string AncillaryDescriptionUpto9Lb4Kg = "04";
        private const string AncillaryDescriptionUpto11Lb5Kg = "05";
        private const string AncillaryDescriptionUpto13Lb6Kg = "06";
        private const string AncillaryDescriptionUpto15Lb7Kg = "07";
        private const string AncillaryDescriptionUpto18Lb8Kg = "08";
        private const string AncillaryDescriptionUpto20Lb9Kg = "09";
        private const string AncillaryDescriptionUpto22Lb10Kg = "10";
        private const string AncillaryDescriptionUpto26Lb12Kg = "12";
        private const string AncillaryDescriptionUpto31Lb14Kg = "14";
        private const string AncillaryDescriptionUpto33Lb15Kg = "15";
        private const string AncillaryDescriptionUpto35Lb16Kg = "16";
        private const string AncillaryDescriptionUpto40Lb18Kg = "18";
        private const string AncillaryDescriptionUpto44Lb20Kg = "20";
        private const string AncillaryDescriptionUpto49Lb22Kg = "22";
        private const string AncillaryDescriptionUpto50Lb23Kg = "23";
        private const string AncillaryDescriptionUpto55Lb25Kg = "25";
        private const string AncillaryDescriptionUpto57Lb26Kg = "26";
        private const string AncillaryDescriptionUpto62Lb28Kg = "28";
        private const string AncillaryDescriptionUpto66Lb30Kg = "30";
        private const string AncillaryDescriptionUpto70Lb32Kg = "32";
        private const string AncillaryDescriptionUpto77Lb35Kg = "35";
        private const string AncillaryDescriptionUpto88Lb40Kg = "40";
        private const string AncillaryDescriptionUpto100Lb45Kg = "45";
        private const string AncillaryDescriptionUpto104Lb47Kg = "47";
        private const string AncillaryDescriptionUpto110Lb50Kg = "50";
        private const string AncillaryDescriptionUpto134Lb61Kg = "61";
        private const string AncillaryDescriptionUpto143Lb65Kg = "65";
        private const string AncillaryDescriptionUpto150Lb68Kg = "68";
        private const string AncillaryDescriptionUpto152Lb69Kg = "69";
        private const string AncillaryDescriptionUpto170Lb77Kg = "77";
        private const string AncillaryDescriptionBetween80Li201LcmAnd109Li277Lcm = "80";
        private const string AncillaryDescriptionBetween56Li141LcmAnd79Li200Lcm = "81";
        private const string AncillaryDescriptionBetween56Li141LcmAnd95Li241Lcm = "82";
        private const string AncillaryDescriptionBetween56Li141LcmAnd109Li277Lcm = "83";
        private const string AncillaryDescriptionUpto198Lb90Kg = "90";
        /// <summary>
        /// From here most values pair a digit with a letter. Matching is exact and case-sensitive,
        /// so "1q" finds nothing.
        /// </summary>
        private const string AncillaryDescriptionOver110Lb50Kg = "1Q";
        private const string AncillaryDescriptionOver22Lb10Kg = "1W";
        private const string AncillaryDescriptionOver100Lb45Kg = "1X";
        private const string AncillaryDescriptionOneYear = "1Y";
        private const string AncillaryDescriptionOver15Kg = "1Z";
        private const string AncillaryDescriptionMaxLengthUpto59In150Cm = "2A";
        private const string AncillaryDescriptionSecondOrAdditionalExtraPiece = "2B";
        private const string AncillaryDescriptionMaxLengthUpto79In200Cm = "2C";
        private const string AncillaryDescriptionOver79In200CminLength = "2D";
        private const string AncillaryDescriptionUpto2M6Point5Ft = "2M";
        private const string AncillaryDescriptionOver50Lb23Kg = "2V";
        private const string AncillaryDescriptionOver55Lb25Kg = "2W";
        private const string AncillaryDescriptionOver44Lb20Kg = "2X";
        private const string AncillaryDescriptionUpto29Li74Lcm = "2Y";
        private const string AncillaryDescriptionOver29Li74Lcm = "2Z";
        /// <summary>
        /// Also used as a rule-override code; here it is read only as a description value.
        /// </summary>
        private const string AncillaryDescriptionUpto130Li330Lcm = "3A";
        private const string AncillaryDescriptionUpto118Li300Lcm = "3B";
        private const string AncillaryDescriptionOver118Li300Lcm = "3C";
        private const string AncillaryDescriptionUpto126Li320Lcm = "3D";
        private const string AncillaryDescriptionThirdOrAdditionalExtraPiece = "3E";
        private const string AncillaryDescriptionUpto36Li92Lcm = "3T";
        private const string AncillaryDescriptionUpto39Inches = "3U";
        private const string AncillaryDescriptionOver32Kg = "3X";
        private const string AncillaryDescriptionUpto39Li100Lcm = "4C";
        private const string AncillaryDescriptionUpto41Li105Lcm = "4R";
        private const string AncillaryDescriptionUpto40Li101Lcm = "4S";
        private const string AncillaryDescriptionUpto42In107Cm = "4T";
        private const string AncillaryDescriptionUpto45Li115Lcm = "4U";
        private const string AncillaryDescriptionOver45Li115Cm = "4X";
        private const string AncillaryDescriptionUpto46Li118Lcm = "4Y";
        private const string AncillaryDescriptionUpto59In150Cm = "5A";
        private const string AncillaryDescriptionOver59In150Cm = "5B";
        private const string AncillaryDescriptionUpto50Lb127Lcm = "5C";
        private const string AncillaryDescriptionUpto55Li140Lcm = "5X";
        private const string AncillaryDescriptionOver55Li140Lcm = "5Y";
        private const string AncillaryDescriptionUpto80Li203Lcm = "6B";
        private const string AncillaryDescriptionUpto81Li208Lcm = "6C";
        private const string AncillaryDescriptionUpto62Li158Lcm = "6U";
        private const string AncillaryDescriptionOver62Li158Lcm = "6X";
        private const string AncillaryDescriptionUpto65Li165Lcm = "6Y";
        private const string AncillaryDescriptionOver70Lb32Kg = "7X";
        private const string AncillaryDescriptionUpto107Li272Lcm8W = "8W";
        private const string AncillaryDescriptionOver80Li203Lcm = "8X";
        private const string AncillaryDescriptionUpto85Li215Lcm = "8Y";
        private const string AncillaryDescriptionUpto115Li292Lcm = "8Z";
        private const string AncillaryDescriptionUpto90Li230Lcm = "9A";
        private const string AncillaryDescriptionUpto98In250CmB = "9B";
        private const string AncillaryDescriptionUpto107Li272Lcm9C = "9C";
        private const string AncillaryDescriptionUpto177In450CmInLength = "9R";
        private const string AncillaryDescriptionUpto109Li277Lcm = "9S";
        private const string AncillaryDescriptionUpto120Inches = "9T";
        private const string AncillaryDescriptionUpto109In277Cm = "9U";
        private const string AncillaryDescriptionOver98In250Cm = "9V";
        private const string AncillaryDescriptionUpto160Li406Lcm = "9W";
        private const string AncillaryDescriptionOver109In277Cm = "9X";
        /// <summary>
        /// Letter-pair description values. Many of them, such as AD, CT, PR and SP, also serve as
        /// codes, but a value in a description slot is resolved only here.
        /// </summary>
        private const string AncillaryDescriptionAdult = "AD";
        private const string AncillaryDescriptionArcheryEquipment = "AE";
        private const string AncillaryDescriptionAisle = "AI";
        private const string AncillaryDescriptionAlcoholic = "AL";
        private const string AncillaryDescriptionAntlers = "AN";
        private const string AncillaryDescriptionAlpinistEquipment = "AP";
        private const string AncillaryDescriptionArrival = "AR";
        private const string AncillaryDescriptionAirport = "AT";
        private const string AncillaryDescriptionBoogieBoard = "BB";
        private const string AncillaryDescriptionBusinessClass = "BC";
        private const string AncillaryDescriptionBowlingEquipment = "BE";
        private const string AncillaryDescriptionBeef = "BF";
        private const string AncillaryDescriptionBicycle = "BI";
        private const string AncillaryDescriptionBox = "BX";
        /// <summary>
        /// The numbered-bag values run B1 to B9, and the tenth-bag constant uses B0, so B0 sorts
        /// before B1 but names the last bag.
        /// </summary>
        private const string AncillaryDescriptionFirstBag = "B1";
        private const string AncillaryDescriptionSecondBag = "B2";
        private const string AncillaryDescriptionThirdBag = "B3";
        private const string AncillaryDescriptionFourthBag = "B4";
        private const string AncillaryDescriptionFifthBag = "B5";
        private const string AncillaryDescriptionSixthBag = "B6";
        private const string AncillaryDescriptionSeventhBag = "B7";
        private const string AncillaryDescriptionEighthBag = "B8";
        private const string AncillaryDescriptionNinthBag = "B9";
        private const string AncillaryDescriptionTenthBag = "B0";
        private const string AncillaryDescriptionSpecialCabinBaggage = "CB";
        private const string AncillaryDescriptionCenter = "CE";
        private const string AncillaryDescriptionChild = "CH";
        private const string AncillaryDescriptionCanoeKayak = "CK";
        private const string AncillaryDescriptionCold = "CL";
        private const string AncillaryDescriptionCampingEquipment = "CM";
        private const string AncillaryDescriptionChicken = "CN";
        private const string AncillaryDescriptionContinental = "CO";
        private const string AncillaryDescriptionInfantCarSeat = "CS";
        private const string AncillaryDescriptionComfort = "CT";
        private const string AncillaryDescriptionCurbside = "CU";
        private const string AncillaryDescriptionDuffelBag = "DB";
        private const string AncillaryDescriptionDiabetic = "DI";
        private const string AncillaryDescriptionDelivery = "DL";
        private const string AncillaryDescriptionDomestic = "DO";
        private const string AncillaryDescriptionDeparture = "DP";
        private const string AncillaryDescriptionDuck = "DU";
        private const string AncillaryDescriptionEconomyClass = "EC";
        private const string AncillaryDescriptionEggs = "EG";
        private const string AncillaryDescriptionElite = "EL";
        private const string AncillaryDescriptionExecutive = "EX";
        private const string AncillaryDescriptionSportingFirearms = "FA";
        private const string AncillaryDescriptionBoardingFee = "FB";
        private const string AncillaryDescriptionFirstClass = "FC";
        private const string AncillaryDescriptionFlowRateFast = "FF";
        private const string AncillaryDescriptionFishingEquipment = "FI";
        private const string AncillaryDescriptionFlowRateMedium = "FM";
        private const string AncillaryDescriptionFreeMiles = "FR";
        private const string AncillaryDescriptionFlowRateSlow = "FS";
        private const string AncillaryDescriptionFuneralUrn = "FU";
        private const string AncillaryDescriptionFruitsVegetables = "FV";
        private const string AncillaryDescriptionGarmentBag = "GB";
        private const string AncillaryDescriptionGolfEquipment = "GF";
        private const string AncillaryDescriptionGlutenAndLactoseFree = "GL";
        private const string AncillaryDescriptionGameMeat = "GM";
        private const string AncillaryDescriptionHockeyEquipment = "HE";
        private const string AncillaryDescriptionHangGlidingEquipment = "HG";
        private const string AncillaryDescriptionHot = "HT";
        private const string AncillaryDescriptionHorseRidingEquipment = "HR";
        private const string AncillaryDescriptionInfant = "IF";
        private const string AncillaryDescriptionInternational = "IN";
        private const string AncillaryDescriptionInSeatPower = "IP";
        private const string AncillaryDescriptionInlineSkatesEquipment = "IS";
        private const string AncillaryDescriptionJumpseat = "JS";
        private const string AncillaryDescriptionJavelin = "JV";
        private const string AncillaryDescriptionKennel = "KN";
        private const string AncillaryDescriptionKosher = "KO";
        private const string AncillaryDescriptionKiteSurfboard = "KS";
        private const string AncillaryDescriptionLamb = "LA";
        private const string AncillaryDescriptionLongboard = "LB";
        private const string AncillaryDescriptionLowCalorie = "LC";
        private const string AncillaryDescriptionLowFat = "LF";
        private const string AncillaryDescriptionLarge = "LG";
        private const string AncillaryDescriptionMedium = "MD";
        private const string AncillaryDescriptionMediaEquipment = "ME";
        private const string AncillaryDescriptionMileage = "MI";
        private const string AncillaryDescriptionMuslimHalalMeal = "MO";
        private const string AncillaryDescriptionNonAlcoholic = "NA";
        private const string AncillaryDescriptionNewbornMedicalAssistance = "NB";
        private const string AncillaryDescriptionNameChange = "NC";
        private const string AncillaryDescriptionNoMiles = "NO";
        private const string AncillaryDescriptionOnline = "OL";
        private const string AncillaryDescriptionOars = "OR";
        private const string AncillaryDescriptionPasta = "PA";
        private const string AncillaryDescriptionPetBag = "PB";
        private const string AncillaryDescriptionPremiumEconomyClass = "PC";
        private const string AncillaryDescriptionPetInCabin = "PE";
        private const string AncillaryDescriptionParaglider = "PG";
        private const string AncillaryDescriptionParachuteEquipment = "PH";
        private const string AncillaryDescriptionPork = "PK";
        private const string AncillaryDescriptionPlantsFlowers = "PL";
        private const string AncillaryDescriptionPremium = "PR";
        private const string AncillaryDescriptionPriority = "PT";
        private const string AncillaryDescriptionPurchase = "PU";
        private const string AncillaryDescriptionPoleVaultEquipment = "PV";
        private const string AncillaryDescriptionRubberDinghyOrBoat = "RD";
        private const string AncillaryDescriptionRucksackKnapsack = "RK";
        private const string AncillaryDescriptionStuffedAnimal = "SA";
        private const string AncillaryDescriptionSleepingBag = "SB";
        private const string AncillaryDescriptionSecondClass = "SC";
        private const string AncillaryDescriptionSkateboard = "SD";
        private const string AncillaryDescriptionScubaEquipment = "SE";
        private const string AncillaryDescriptionSurfboard = "SF";
        private const string AncillaryDescriptionSplitGroup = "SG";
        private const string AncillaryDescriptionJewelry = "SJ";
        private const string AncillaryDescriptionSkiEquipment = "SK";
        private const string AncillaryDescriptionSledSledge = "SL";
        private const string AncillaryDescriptionSmall = "SM";
        private const string AncillaryDescriptionSeafood = "SO";
        private const string AncillaryDescriptionSportingEquipment = "SP";
        private const string AncillaryDescriptionSkimBoard = "SR";
        private const string AncillaryDescriptionStrollerPushchair = "ST";
        private const string AncillaryDescriptionSubscription = "SU";
        private const string AncillaryDescriptionSnowboard = "SW";
        private const string AncillaryDescriptionShirts = "S1";
        private const string AncillaryDescriptionSweatshirt = "S2";
        private const string AncillaryDescriptionPoloShirt = "S3";
        private const string AncillaryDescriptionTShirt = "S4";
        private const string AncillaryDescriptionShorts = "S5";
        private const string AncillaryDescriptionPants = "S6";
        private const string AncillaryDescriptionHat = "S7";
        private const string AncillaryDescriptionJacket = "S8";
        private const string AncillaryDescriptionToyAirplane = "S9";
        private const string AncillaryDescriptionTransfer = "TA";
        private const string AncillaryDescriptionTandemBicycle = "TB";
        private const string AncillaryDescriptionTennisEquipment = "TE";
        private const string AncillaryDescriptionTransit = "TR";
        private const string AncillaryDescriptionTelevision = "TV";
        private const string AncillaryDescriptionVegetarian = "VG";
        private const string AncillaryDescriptionVeal = "VL";
        private const string AncillaryDescriptionWheelchairWchc = "W1";
        private const string AncillaryDescriptionWheelchairWchr = "W2";
        private const string AncillaryDescriptionWheelchairWchs = "W3";
        private const string AncillaryDescriptionSportsWheelchair = "W4";
        private const string AncillaryDescriptionWaveboardEquipment = "WA";
        private const string AncillaryDescriptionWakeboard = "WB";
        private const string AncillaryDescriptionWindow = "WD";
        private const string AncillaryDescriptionWaterSkiEquipment = "WE";
        private const string AncillaryDescriptionWindsurfEquipment = "WS";
        private const string AncillaryDescriptionWeightSystemCharge = "WT";
        private const string AncillaryDescriptionExtraLarge = "XL";
        /// <summary>
        /// Values starting with X fall into two sets: range-named values XM to XW and the X0 to X9
        /// run of charge and excess names. XL, in the same letter family, belongs to neither set.
        /// </summary>
        private const string AncillaryDescriptionBetween35Lb16KgAnd70Lb32Kg = "XM";
        private const string AncillaryDescriptionBetween71Lb33KgAnd110Lb50Kg = "XN";
        private const string AncillaryDescriptionBetween35Lb16KgAnd73Lb33Kg = "XO";
        private const string AncillaryDescriptionBetween33Lb15KgAnd66Lb30Kg = "XR";
        private const string AncillaryDescriptionBetween51Lb24KgAnd70Lb32Kg = "XS";
        private const string AncillaryDescriptionBetween71Lb33KgAnd100Lb45Kg = "XW";
        private const string AncillaryDescriptionSpecialCharge = "X0";
        private const string AncillaryDescriptionExcessPieceAndValuation = "X1";
        private const string AncillaryDescriptionExcessWeightAndPiece = "X2";
        private const string AncillaryDescriptionExcessWeightAndSize = "X3";
        private const string AncillaryDescriptionExcessWeightAndValuation = "X4";
        private const string AncillaryDescriptionExcessPieceAndSize = "X5";
        private const string AncillaryDescriptionExcessValuation = "X6";
        private const string AncillaryDescriptionExcessPiece = "X7";
        private const string AncillaryDescriptionExcessWeight = "X8";
        private const string AncillaryDescriptionExcessSize = "X9";

        /// <summary>
        /// Flat lookup from one description value to its Resources text, giving empty for anything
        /// unrecognised, including null and the empty string a short packed string leaves behind.
        /// It runs once per description slot, so the same value in both slots yields the same text
        /// twice: B1 and B1 give the B1 text, a space, and the B1 text again.
        /// </summary>
        private static string GetDescriptionName(string description)
        {
            // One switch with no group context. C# rejects two cases with the same value, so every
            // description value here is unique, even though many of them repeat group or code
            // values.
            switch (description)
            {
                case AncillaryDescription1Kilogram: return Resources.ANCILLARY_DESCRIPTION_01;
                case AncillaryDescriptionUpto7Lb3Kg: return Resources.ANCILLARY_DESCRIPTION_03;
                case AncillaryDescriptionUpto9Lb4Kg: return Resources.ANCILLARY_DESCRIPTION_04;
                case AncillaryDescriptionUpto11Lb5Kg: return Resources.ANCILLARY_DESCRIPTION_05;
                case AncillaryDescriptionUpto13Lb6Kg: return Resources.ANCILLARY_DESCRIPTION_06;
                case AncillaryDescriptionUpto15Lb7Kg: return Resources.ANCILLARY_DESCRIPTION_07;
                case AncillaryDescriptionUpto18Lb8Kg: return Resources.ANCILLARY_DESCRIPTION_08;
                case AncillaryDescriptionUpto20Lb9Kg: return Resources.ANCILLARY_DESCRIPTION_09;
                case AncillaryDescriptionUpto22Lb10Kg: return Resources.ANCILLARY_DESCRIPTION_10;
                case AncillaryDescriptionUpto26Lb12Kg: return Resources.ANCILLARY_DESCRIPTION_12;
                case AncillaryDescriptionUpto31Lb14Kg: return Resources.ANCILLARY_DESCRIPTION_14;
                case AncillaryDescriptionUpto33Lb15Kg: return Resources.ANCILLARY_DESCRIPTION_15;
                case AncillaryDescriptionUpto35Lb16Kg: return Resources.ANCILLARY_DESCRIPTION_16;
                case AncillaryDescriptionUpto40Lb18Kg: return Resources.ANCILLARY_DESCRIPTION_18;
                case AncillaryDescriptionUpto44Lb20Kg: return Resources.ANCILLARY_DESCRIPTION_20;
                case AncillaryDescriptionUpto49Lb22Kg: return Resources.ANCILLARY_DESCRIPTION_22;
                case AncillaryDescriptionUpto50Lb23Kg: return Resources.ANCILLARY_DESCRIPTION_23;
                case AncillaryDescriptionUpto55Lb25Kg: return Resources.ANCILLARY_DESCRIPTION_25;
                case AncillaryDescriptionUpto57Lb26Kg: return Resources.ANCILLARY_DESCRIPTION_26;
                case AncillaryDescriptionUpto62Lb28Kg: return Resources.ANCILLARY_DESCRIPTION_28;
                case AncillaryDescriptionUpto66Lb30Kg: return Resources.ANCILLARY_DESCRIPTION_30;
                case AncillaryDescriptionUpto70Lb32Kg: return Resources.ANCILLARY_DESCRIPTION_32;
                case AncillaryDescriptionUpto77Lb35Kg: return Resources.ANCILLARY_DESCRIPTION_35;
                case AncillaryDescriptionUpto88Lb40Kg: return Resources.ANCILLARY_DESCRIPTION_40;
                case AncillaryDescriptionUpto100Lb45Kg: return Resources.ANCILLARY_DESCRIPTION_45;
                case AncillaryDescriptionUpto104Lb47Kg: return Resources.ANCILLARY_DESCRIPTION_47;
                case AncillaryDescriptionUpto110Lb50Kg: return Resources.ANCILLARY_DESCRIPTION_50;
                case AncillaryDescriptionUpto134Lb61Kg: return Resources.ANCILLARY_DESCRIPTION_61;
                case AncillaryDescriptionUpto143Lb65Kg: return Resources.ANCILLARY_DESCRIPTION_65;
                case AncillaryDescriptionUpto150Lb68Kg: return Resources.ANCILLARY_DESCRIPTION_68;
                case AncillaryDescriptionUpto152Lb69Kg: return Resources.ANCILLARY_DESCRIPTION_69;
                case AncillaryDescriptionUpto170Lb77Kg: return Resources.ANCILLARY_DESCRIPTION_77;
                case AncillaryDescriptionBetween80Li201LcmAnd109Li277Lcm: return Resources.ANCILLARY_DESCRIPTION_80;
                case AncillaryDescriptionBetween56Li141LcmAnd79Li200Lcm: return Resources.ANCILLARY_DESCRIPTION_81;
                case AncillaryDescriptionBetween56Li141LcmAnd95Li241Lcm: return Resources.ANCILLARY_DESCRIPTION_82;
                case AncillaryDescriptionBetween56Li141LcmAnd109Li277Lcm: return Resources.ANCILLARY_DESCRIPTION_83;
                case AncillaryDescriptionUpto198Lb90Kg: return Resources.ANCILLARY_DESCRIPTION_90;
                case AncillaryDescriptionOver110Lb50Kg: return Resources.ANCILLARY_DESCRIPTION_1Q;
                case AncillaryDescriptionOver22Lb10Kg: return Resources.ANCILLARY_DESCRIPTION_1W;
                case AncillaryDescriptionOver100Lb45Kg: return Resources.ANCILLARY_DESCRIPTION_1X;
                case AncillaryDescriptionOneYear: return Resources.ANCILLARY_DESCRIPTION_1Y;
                case AncillaryDescriptionOver15Kg: return Resources.ANCILLARY_DESCRIPTION_1Z;
                case AncillaryDescriptionMaxLengthUpto59In150Cm: return Resources.ANCILLARY_DESCRIPTION_2A;
                case AncillaryDescriptionSecondOrAdditionalExtraPiece: return Resources.ANCILLARY_DESCRIPTION_2B;
                case AncillaryDescriptionMaxLengthUpto79In200Cm: return Resources.ANCILLARY_DESCRIPTION_2C;
                case AncillaryDescriptionOver79In200CminLength: return Resources.ANCILLARY_DESCRIPTION_2D;
                case AncillaryDescriptionUpto2M6Point5Ft: return Resources.ANCILLARY_DESCRIPTION_2M;
                case AncillaryDescriptionOver50Lb23Kg: return Resources.ANCILLARY_DESCRIPTION_2V;
                case AncillaryDescriptionOver55Lb25Kg: return Resources.ANCILLARY_DESCRIPTION_2W;
                case AncillaryDescriptionOver44Lb20Kg: return Resources.ANCILLARY_DESCRIPTION_2X;
                case AncillaryDescriptionUpto29Li74Lcm: return Resources.ANCILLARY_DESCRIPTION_2Y;
                case AncillaryDescriptionOver29Li74Lcm: return Resources.ANCILLARY_DESCRIPTION_2Z;
                case AncillaryDescriptionUpto130Li330Lcm: return Resources.ANCILLARY_DESCRIPTION_3A;
                case AncillaryDescriptionUpto118Li300Lcm: return Resources.ANCILLARY_DESCRIPTION_3B;
                case AncillaryDescriptionOver118Li300Lcm: return Resources.ANCILLARY_DESCRIPTION_3C;
                case AncillaryDescriptionUpto126Li320Lcm: return Resources.ANCILLARY_DESCRIPTION_3D;
                case AncillaryDescriptionThirdOrAdditionalExtraPiece: return Resources.ANCILLARY_DESCRIPTION_3E;
                case AncillaryDescriptionUpto36Li92Lcm: return Resources.ANCILLARY_DESCRIPTION_3T;
                case AncillaryDescriptionUpto39Inches: return Resources.ANCILLARY_DESCRIPTION_3U;
                case AncillaryDescriptionOver32Kg: return Resources.ANCILLARY_DESCRIPTION_3X;
                case AncillaryDescriptionUpto39Li100Lcm: return Resources.ANCILLARY_DESCRIPTION_4C;
                case AncillaryDescriptionUpto41Li105Lcm: return Resources.ANCILLARY_DESCRIPTION_4R;
                case AncillaryDescriptionUpto40Li101Lcm: return Resources.ANCILLARY_DESCRIPTION_4S;
                case AncillaryDescriptionUpto42In107Cm: return Resources.ANCILLARY_DESCRIPTION_4T;
                case AncillaryDescriptionUpto45Li115Lcm: return Resources.ANCILLARY_DESCRIPTION_4U;
                case AncillaryDescriptionOver45Li115Cm: return Resources.ANCILLARY_DESCRIPTION_4X;
                case AncillaryDescriptionUpto46Li118Lcm: return Resources.ANCILLARY_DESCRIPTION_4Y;
                case AncillaryDescriptionUpto59In150Cm: return Resources.ANCILLARY_DESCRIPTION_5A;
                case AncillaryDescriptionOver59In150Cm: return Resources.ANCILLARY_DESCRIPTION_5B;
                case AncillaryDescriptionUpto50Lb127Lcm: return Resources.ANCILLARY_DESCRIPTION_5C;
                case AncillaryDescriptionUpto55Li140Lcm: return Resources.ANCILLARY_DESCRIPTION_5X;
                case AncillaryDescriptionOver55Li140Lcm: return Resources.ANCILLARY_DESCRIPTION_5Y;
                case AncillaryDescriptionUpto80Li203Lcm: return Resources.ANCILLARY_DESCRIPTION_6B;
                case AncillaryDescriptionUpto81Li208Lcm: return Resources.ANCILLARY_DESCRIPTION_6C;
                case AncillaryDescriptionUpto62Li158Lcm: return Resources.ANCILLARY_DESCRIPTION_6U;
                case AncillaryDescriptionOver62Li158Lcm: return Resources.ANCILLARY_DESCRIPTION_6X;
                case AncillaryDescriptionUpto65Li165Lcm: return Resources.ANCILLARY_DESCRIPTION_6Y;
                case AncillaryDescriptionOver70Lb32Kg: return Resources.ANCILLARY_DESCRIPTION_7X;
                case AncillaryDescriptionUpto107Li272Lcm8W: return Resources.ANCILLARY_DESCRIPTION_8W;
                case AncillaryDescriptionOver80Li203Lcm: return Resources.ANCILLARY_DESCRIPTION_8X;
                case AncillaryDescriptionUpto85Li215Lcm: return Resources.ANCILLARY_DESCRIPTION_8Y;
                case AncillaryDescriptionUpto115Li292Lcm: return Resources.ANCILLARY_DESCRIPTION_8Z;
                case AncillaryDescriptionUpto90Li230Lcm: return Resources.ANCILLARY_DESCRIPTION_9A;
                case AncillaryDescriptionUpto98In250CmB: return Resources.ANCILLARY_DESCRIPTION_9B;
                case AncillaryDescriptionUpto107Li272Lcm9C: return Resources.ANCILLARY_DESCRIPTION_9C;
                case AncillaryDescriptionUpto177In450CmInLength: return Resources.ANCILLARY_DESCRIPTION_9R;
                case AncillaryDescriptionUpto109Li277Lcm: return Resources.ANCILLARY_DESCRIPTION_9S;
                case AncillaryDescriptionUpto120Inches: return Resources.ANCILLARY_DESCRIPTION_9T;
                case AncillaryDescriptionUpto109In277Cm: return Resources.ANCILLARY_DESCRIPTION_9U;
                case AncillaryDescriptionOver98In250Cm: return Resources.ANCILLARY_DESCRIPTION_9V;
                case AncillaryDescriptionUpto160Li406Lcm: return Resources.ANCILLARY_DESCRIPTION_9W;
                case AncillaryDescriptionOver109In277Cm: return Resources.ANCILLARY_DESCRIPTION_9X;
                case AncillaryDescriptionAdult: return Resources.ANCILLARY_DESCRIPTION_AD;
                case AncillaryDescriptionArcheryEquipment: return Resources.ANCILLARY_DESCRIPTION_AE;
                case AncillaryDescriptionAisle: return Resources.ANCILLARY_DESCRIPTION_AI;
                case AncillaryDescriptionAlcoholic: return Resources.ANCILLARY_DESCRIPTION_AL;
                case AncillaryDescriptionAntlers: return Resources.ANCILLARY_DESCRIPTION_AN;
                case AncillaryDescriptionAlpinistEquipment: return Resources.ANCILLARY_DESCRIPTION_AP;
                case AncillaryDescriptionArrival: return Resources.ANCILLARY_DESCRIPTION_AR;
                case AncillaryDescriptionAirport: return Resources.ANCILLARY_DESCRIPTION_AT;
                case AncillaryDescriptionBoogieBoard: return Resources.ANCILLARY_DESCRIPTION_BB;
                case AncillaryDescriptionBusinessClass: return Resources.ANCILLARY_DESCRIPTION_BC;
                case AncillaryDescriptionBowlingEquipment: return Resources.ANCILLARY_DESCRIPTION_BE;
                case AncillaryDescriptionBeef: return Resources.ANCILLARY_DESCRIPTION_BF;
                case AncillaryDescriptionBicycle: return Resources.ANCILLARY_DESCRIPTION_BI;
                case AncillaryDescriptionBox: return Resources.ANCILLARY_DESCRIPTION_BX;
                case AncillaryDescriptionFirstBag: return Resources.ANCILLARY_DESCRIPTION_B1;
                case AncillaryDescriptionSecondBag: return Resources.ANCILLARY_DESCRIPTION_B2;
                case AncillaryDescriptionThirdBag: return Resources.ANCILLARY_DESCRIPTION_B3;
                case AncillaryDescriptionFourthBag: return Resources.ANCILLARY_DESCRIPTION_B4;
                case AncillaryDescriptionFifthBag: return Resources.ANCILLARY_DESCRIPTION_B5;
                case AncillaryDescriptionSixthBag: return Resources.ANCILLARY_DESCRIPTION_B6;
                case AncillaryDescriptionSeventhBag: return Resources.ANCILLARY_DESCRIPTION_B7;
                case AncillaryDescriptionEighthBag: return Resources.ANCILLARY_DESCRIPTION_B8;
                case AncillaryDescriptionNinthBag: return Resources.ANCILLARY_DESCRIPTION_B9;
                case AncillaryDescriptionTenthBag: return Resources.ANCILLARY_DESCRIPTION_B0;
                case AncillaryDescriptionSpecialCabinBaggage: return Resources.ANCILLARY_DESCRIPTION_CB;
                case AncillaryDescriptionCenter: return Resources.ANCILLARY_DESCRIPTION_CE;
                case AncillaryDescriptionChild: return Resources.ANCILLARY_DESCRIPTION_CH;
                case AncillaryDescriptionCanoeKayak: return Resources.ANCILLARY_DESCRIPTION_CK;
                case AncillaryDescriptionCold: return Resources.ANCILLARY_DESCRIPTION_CL;
                case AncillaryDescriptionCampingEquipment: return Resources.ANCILLARY_DESCRIPTION_CM;
                case AncillaryDescriptionChicken: return Resources.ANCILLARY_DESCRIPTION_CN;
                case AncillaryDescriptionContinental: return Resources.ANCILLARY_DESCRIPTION_CO;
                case AncillaryDescriptionInfantCarSeat: return Resources.ANCILLARY_DESCRIPTION_CS;
                case AncillaryDescriptionComfort: return Resources.ANCILLARY_DESCRIPTION_CT;
                case AncillaryDescriptionCurbside: return Resources.ANCILLARY_DESCRIPTION_CU;
                case AncillaryDescriptionDuffelBag: return Resources.ANCILLARY_DESCRIPTION_DB;
                case AncillaryDescriptionDiabetic: return Resources.ANCILLARY_DESCRIPTION_DI;
                case AncillaryDescriptionDelivery: return Resources.ANCILLARY_DESCRIPTION_DL;
                case AncillaryDescriptionDomestic: return Resources.ANCILLARY_DESCRIPTION_DO;
                case AncillaryDescriptionDeparture: return Resources.ANCILLARY_DESCRIPTION_DP;
                case AncillaryDescriptionDuck: return Resources.ANCILLARY_DESCRIPTION_DU;
                case AncillaryDescriptionEconomyClass: return Resources.ANCILLARY_DESCRIPTION_EC;
                case AncillaryDescriptionEggs: return Resources.ANCILLARY_DESCRIPTION_EG;
                case AncillaryDescriptionElite: return Resources.ANCILLARY_DESCRIPTION_EL;
                case AncillaryDescriptionExecutive: return Resources.ANCILLARY_DESCRIPTION_EX;
                case AncillaryDescriptionSportingFirearms: return Resources.ANCILLARY_DESCRIPTION_FA;
                case AncillaryDescriptionBoardingFee: return Resources.ANCILLARY_DESCRIPTION_FB;
                case AncillaryDescriptionFirstClass: return Resources.ANCILLARY_DESCRIPTION_FC;
                case AncillaryDescriptionFlowRateFast: return Resources.ANCILLARY_DESCRIPTION_FF;
                case AncillaryDescriptionFishingEquipment: return Resources.ANCILLARY_DESCRIPTION_FI;
                case AncillaryDescriptionFlowRateMedium: return Resources.ANCILLARY_DESCRIPTION_FM;
                case AncillaryDescriptionFreeMiles: return Resources.ANCILLARY_DESCRIPTION_FR;
                case AncillaryDescriptionFlowRateSlow: return Resources.ANCILLARY_DESCRIPTION_FS;
                case AncillaryDescriptionFuneralUrn: return Resources.ANCILLARY_DESCRIPTION_FU;
                case AncillaryDescriptionFruitsVegetables: return Resources.ANCILLARY_DESCRIPTION_FV;
                case AncillaryDescriptionGarmentBag: return Resources.ANCILLARY_DESCRIPTION_GB;
                case AncillaryDescriptionGolfEquipment: return Resources.ANCILLARY_DESCRIPTION_GF;
                case AncillaryDescriptionGlutenAndLactoseFree: return Resources.ANCILLARY_DESCRIPTION_GL;
                case AncillaryDescriptionGameMeat: return Resources.ANCILLARY_DESCRIPTION_GM;
                case AncillaryDescriptionHockeyEquipment: return Resources.ANCILLARY_DESCRIPTION_HE;
                case AncillaryDescriptionHangGlidingEquipment: return Resources.ANCILLARY_DESCRIPTION_HG;
                case AncillaryDescriptionHot: return Resources.ANCILLARY_DESCRIPTION_HT;
                case AncillaryDescriptionHorseRidingEquipment: return Resources.ANCILLARY_DESCRIPTION_HR;
                case AncillaryDescriptionInfant: return Resources.ANCILLARY_DESCRIPTION_IF;
                case AncillaryDescriptionInternational: return Resources.ANCILLARY_DESCRIPTION_IN;
                case AncillaryDescriptionInSeatPower: return Resources.ANCILLARY_DESCRIPTION_IP;
                case AncillaryDescriptionInlineSkatesEquipment: return Resources.ANCILLARY_DESCRIPTION_IS;
                case AncillaryDescriptionJumpseat: return Resources.ANCILLARY_DESCRIPTION_JS;
                case AncillaryDescriptionJavelin: return Resources.ANCILLARY_DESCRIPTION_JV;
                case AncillaryDescriptionKennel: return Resources.ANCILLARY_DESCRIPTION_KN;
                case AncillaryDescriptionKosher: return Resources.ANCILLARY_DESCRIPTION_KO;
                case AncillaryDescriptionKiteSurfboard: return Resources.ANCILLARY_DESCRIPTION_KS;
                case AncillaryDescriptionLamb: return Resources.ANCILLARY_DESCRIPTION_LA;
                case AncillaryDescriptionLongboard: return Resources.ANCILLARY_DESCRIPTION_LB;
                case AncillaryDescriptionLowCalorie: return Resources.ANCILLARY_DESCRIPTION_LC;
                case AncillaryDescriptionLowFat: return Resources.ANCILLARY_DESCRIPTION_LF;
                case AncillaryDescriptionLarge: return Resources.ANCILLARY_DESCRIPTION_LG;
                case AncillaryDescriptionMedium: return Resources.ANCILLARY_DESCRIPTION_MD;
                case AncillaryDescriptionMediaEquipment: return Resources.ANCILLARY_DESCRIPTION_ME;
                case AncillaryDescriptionMileage: return Resources.ANCILLARY_DESCRIPTION_MI;
                case AncillaryDescriptionMuslimHalalMeal: return Resources.ANCILLARY_DESCRIPTION_MO;
                case AncillaryDescriptionNonAlcoholic: return Resources.ANCILLARY_DESCRIPTION_NA;
                case AncillaryDescriptionNewbornMedicalAssistance: return Resources.ANCILLARY_DESCRIPTION_NB;
                case AncillaryDescriptionNameChange: return Resources.ANCILLARY_DESCRIPTION_NC;
                case AncillaryDescriptionNoMiles: return Resources.ANCILLARY_DESCRIPTION_NO;
                case AncillaryDescriptionOnline: return Resources.ANCILLARY_DESCRIPTION_OL;
                case AncillaryDescriptionOars: return Resources.ANCILLARY_DESCRIPTION_OR;
                case AncillaryDescriptionPasta: return Resources.ANCILLARY_DESCRIPTION_PA;
                case AncillaryDescriptionPetBag: return Resources.ANCILLARY_DESCRIPTION_PB;
                case AncillaryDescriptionPremiumEconomyClass: return Resources.ANCILLARY_DESCRIPTION_PC;
                case AncillaryDescriptionPetInCabin: return Resources.ANCILLARY_DESCRIPTION_PE;
                case AncillaryDescriptionParaglider: return Resources.ANCILLARY_DESCRIPTION_PG;
                case AncillaryDescriptionParachuteEquipment: return Resources.ANCILLARY_DESCRIPTION_PH;
                case AncillaryDescriptionPork: return Resources.ANCILLARY_DESCRIPTION_PK;
                case AncillaryDescriptionPlantsFlowers: return Resources.ANCILLARY_DESCRIPTION_PL;
                case AncillaryDescriptionPremium: return Resources.ANCILLARY_DESCRIPTION_PR;
                case AncillaryDescriptionPriority: return Resources.ANCILLARY_DESCRIPTION_PT;
                case AncillaryDescriptionPurchase: return Resources.ANCILLARY_DESCRIPTION_PU;
                case AncillaryDescriptionPoleVaultEquipment: return Resources.ANCILLARY_DESCRIPTION_PV;
                case AncillaryDescriptionRubberDinghyOrBoat: return Resources.ANCILLARY_DESCRIPTION_RD;
                case AncillaryDescriptionRucksackKnapsack: return Resources.ANCILLARY_DESCRIPTION_RK;
                case AncillaryDescriptionStuffedAnimal: return Resources.ANCILLARY_DESCRIPTION_SA;
                case AncillaryDescriptionSleepingBag: return Resources.ANCILLARY_DESCRIPTION_SB;
                case AncillaryDescriptionSecondClass: return Resources.ANCILLARY_DESCRIPTION_SC;
                case AncillaryDescriptionSkateboard: return Resources.ANCILLARY_DESCRIPTION_SD;
                case AncillaryDescriptionScubaEquipment: return Resources.ANCILLARY_DESCRIPTION_SE;
                case AncillaryDescriptionSurfboard: return Resources.ANCILLARY_DESCRIPTION_SF;
                case AncillaryDescriptionSplitGroup: return Resources.ANCILLARY_DESCRIPTION_SG;
                case AncillaryDescriptionJewelry: return Resources.ANCILLARY_DESCRIPTION_SJ;
                case AncillaryDescriptionSkiEquipment: return Resources.ANCILLARY_DESCRIPTION_SK;
                case AncillaryDescriptionSledSledge: return Resources.ANCILLARY_DESCRIPTION_SL;
                case AncillaryDescriptionSmall: return Resources.ANCILLARY_DESCRIPTION_SM;
                case AncillaryDescriptionSeafood: return Resources.ANCILLARY_DESCRIPTION_SO;
                case AncillaryDescriptionSportingEquipment: return Resources.ANCILLARY_DESCRIPTION_SP;
                case AncillaryDescriptionSkimBoard: return Resources.ANCILLARY_DESCRIPTION_SR;
                case AncillaryDescriptionStrollerPushchair: return Resources.ANCILLARY_DESCRIPTION_ST;
                case AncillaryDescriptionSubscription: return Resources.ANCILLARY_DESCRIPTION_SU;
                case AncillaryDescriptionSnowboard: return Resources.ANCILLARY_DESCRIPTION_SW;
                case AncillaryDescriptionShirts: return Resources.ANCILLARY_DESCRIPTION_S1;
                case AncillaryDescriptionSweatshirt: return Resources.ANCILLARY_DESCRIPTION_S2;
                case AncillaryDescriptionPoloShirt: return Resources.ANCILLARY_DESCRIPTION_S3;
                case AncillaryDescriptionTShirt: return Resources.ANCILLARY_DESCRIPTION_S4;
                case AncillaryDescriptionShorts: return Resources.ANCILLARY_DESCRIPTION_S5;
                case AncillaryDescriptionPants: return Resources.ANCILLARY_DESCRIPTION_S6;
                case AncillaryDescriptionHat: return Resources.ANCILLARY_DESCRIPTION_S7;
                case AncillaryDescriptionJacket: return Resources.ANCILLARY_DESCRIPTION_S8;
                case AncillaryDescriptionToyAirplane: return Resources.ANCILLARY_DESCRIPTION_S9;
                case AncillaryDescriptionTransfer: return Resources.ANCILLARY_DESCRIPTION_TA;
                case AncillaryDescriptionTandemBicycle: return Resources.ANCILLARY_DESCRIPTION_TB;
                case AncillaryDescriptionTennisEquipment: return Resources.ANCILLARY_DESCRIPTION_TE;
                case AncillaryDescriptionTransit: return Resources.ANCILLARY_DESCRIPTION_TR;
                case AncillaryDescriptionTelevision: return Resources.ANCILLARY_DESCRIPTION_TV;
                case AncillaryDescriptionVegetarian: return Resources.ANCILLARY_DESCRIPTION_VG;
                case AncillaryDescriptionVeal: return Resources.ANCILLARY_DESCRIPTION_VL;
                case AncillaryDescriptionWheelchairWchc: return Resources.ANCILLARY_DESCRIPTION_W1;
                case AncillaryDescriptionWheelchairWchr: return Resources.ANCILLARY_DESCRIPTION_W2;
                case AncillaryDescriptionWheelchairWchs: return Resources.ANCILLARY_DESCRIPTION_W3;
                case AncillaryDescriptionSportsWheelchair: return Resources.ANCILLARY_DESCRIPTION_W4;
                case AncillaryDescriptionWaveboardEquipment: return Resources.ANCILLARY_DESCRIPTION_WA;
                case AncillaryDescriptionWakeboard: return Resources.ANCILLARY_DESCRIPTION_WB;
                case AncillaryDescriptionWindow: return Resources.ANCILLARY_DESCRIPTION_WD;
                case AncillaryDescriptionWaterSkiEquipment: return Resources.ANCILLARY_DESCRIPTION_WE;
                case AncillaryDescriptionWindsurfEquipment: return Resources.ANCILLARY_DESCRIPTION_WS;
                case AncillaryDescriptionWeightSystemCharge: return Resources.ANCILLARY_DESCRIPTION_WT;
                case AncillaryDescriptionExtraLarge: return Resources.ANCILLARY_DESCRIPTION_XL;
                case AncillaryDescriptionBetween35Lb16KgAnd70Lb32Kg: return Resources.ANCILLARY_DESCRIPTION_XM;
                case AncillaryDescriptionBetween71Lb33KgAnd110Lb50Kg: return Resources.ANCILLARY_DESCRIPTION_XN;
                case AncillaryDescriptionBetween35Lb16KgAnd73Lb33Kg: return Resources.ANCILLARY_DESCRIPTION_XO;
                case AncillaryDescriptionBetween33Lb15KgAnd66Lb30Kg: return Resources.ANCILLARY_DESCRIPTION_XR;
                case AncillaryDescriptionBetween51Lb24KgAnd70Lb32Kg: return Resources.ANCILLARY_DESCRIPTION_XS;
                case AncillaryDescriptionBetween71Lb33KgAnd100Lb45Kg: return Resources.ANCILLARY_DESCRIPTION_XW;
                case AncillaryDescriptionSpecialCharge: return Resources.ANCILLARY_DESCRIPTION_X0;
                case AncillaryDescriptionExcessPieceAndValuation: return Resources.ANCILLARY_DESCRIPTION_X1;
                case AncillaryDescriptionExcessWeightAndPiece: return Resources.ANCILLARY_DESCRIPTION_X2;
                case AncillaryDescriptionExcessWeightAndSize: return Resources.ANCILLARY_DESCRIPTION_X3;
                case AncillaryDescriptionExcessWeightAndValuation: return Resources.ANCILLARY_DESCRIPTION_X4;
                case AncillaryDescriptionExcessPieceAndSize: return Resources.ANCILLARY_DESCRIPTION_X5;
                case AncillaryDescriptionExcessValuation: return Resources.ANCILLARY_DESCRIPTION_X6;
                case AncillaryDescriptionExcessPiece: return Resources.ANCILLARY_DESCRIPTION_X7;
                case AncillaryDescriptionExcessWeight: return Resources.ANCILLARY_DESCRIPTION_X8;
                case AncillaryDescriptionExcessSize: return Resources.ANCILLARY_DESCRIPTION_X9;

            }
            // Every unmatched value, null included, ends here with an empty string. Because of the
            // trims in GetAncillaryName, this adds nothing to a joined name.
            return string.Empty;
        }
        #endregion
    }
}
