// Strings the code reads from this resource class that its designer file does not list;
// each is looked up by its own name in the same resource set. The special entries the
// terminal accepts are constants (they are switch labels): '#' and the name without underscores.
namespace Fenvato.Smartpoint.Properties
{
    public partial class NonLocalizableResources
    {
        /// <summary>
        /// Each getter calls ResourceManager.GetString on every read and caches nothing here. A
        /// change to resourceCulture, or to the thread's UI culture that applies while
        /// resourceCulture is null, therefore affects the very next read. A key missing from the
        /// resource set returns null instead of throwing. Concatenation then treats the value as
        /// empty, but using it as a format string throws ArgumentNullException.
        /// </summary>
        public static string ABOUT_AGENT_ALERT_MESSAGE => ResourceManager.GetString("ABOUT_AGENT_ALERT_MESSAGE", resourceCulture);

        /// <summary>
        /// AGENTITEM_OFF and AGENTITEM_ON are separate entries, read independently. One can be
        /// present in the resource set while the other comes back null.
        /// </summary>
        public static string AGENTITEM_OFF => ResourceManager.GetString("AGENTITEM_OFF", resourceCulture);

        public static string AGENTITEM_ON => ResourceManager.GetString("AGENTITEM_ON", resourceCulture);

        /// <summary>
        /// The lookup uses the quoted string, not the property name. Renaming a property is
        /// harmless, but changing the string needs the same change in the resource entry, or the
        /// getter starts returning null.
        /// </summary>
        public static string APPLICATION_NAME => ResourceManager.GetString("APPLICATION_NAME", resourceCulture);

        /// <summary>
        /// ResourceManager matches names case-sensitively unless its IgnoreCase flag is set, so an
        /// entry stored as command_seat_map would not be found by this getter.
        /// </summary>
        public static string COMMAND_SEAT_MAP => ResourceManager.GetString("COMMAND_SEAT_MAP", resourceCulture);

        /// <summary>
        /// These entries are listed in ordinal key order, where every upper-case letter sorts
        /// before any lower-case one. That is why ClientProperties_ follows COMMAND_SEAT_MAP. New
        /// entries keep the list searchable if they follow the same order, although order has no
        /// effect on lookup.
        /// </summary>
        public static string ClientProperties_AgencyTitleKey => ResourceManager.GetString("ClientProperties_AgencyTitleKey", resourceCulture);

        public static string ClientProperties_BusinessTitleKey => ResourceManager.GetString("ClientProperties_BusinessTitleKey", resourceCulture);

        public static string ClientProperties_HostKey => ResourceManager.GetString("ClientProperties_HostKey", resourceCulture);

        public static string ClientProperties_PersonalTitleKey => ResourceManager.GetString("ClientProperties_PersonalTitleKey", resourceCulture);

        /// <summary>
        /// Like its neighbours, this getter only returns the stored text for its key; it holds no
        /// reference to any control and does no work beyond the lookup.
        /// </summary>
        public static string CurrentTEControl => ResourceManager.GetString("CurrentTEControl", resourceCulture);

        public static string DIN_REMOVE_PLUGIN_MESSAGE => ResourceManager.GetString("DIN_REMOVE_PLUGIN_MESSAGE", resourceCulture);

        /// <summary>
        /// DashVisibleProperty and DotVisibleProperty are two independent entries. The text
        /// returned is whatever the resource set stores, with no conversion to a property object.
        /// </summary>
        public static string DashVisibleProperty => ResourceManager.GetString("DashVisibleProperty", resourceCulture);

        public static string DotVisibleProperty => ResourceManager.GetString("DotVisibleProperty", resourceCulture);

        public static string EDIT_LINK => ResourceManager.GetString("EDIT_LINK", resourceCulture);

        /// <summary>
        /// The stored value is returned exactly as written. No path joining, expansion of
        /// environment variables or check that the file exists happens here.
        /// </summary>
        public static string ENET_USER_GUIDE_PATH_DEFAULT => ResourceManager.GetString("ENET_USER_GUIDE_PATH_DEFAULT", resourceCulture);

        /// <summary>
        /// The text is returned unformatted, so any placeholders it contains stay for the caller to
        /// fill. If the key were missing, the null result used as a format string would throw.
        /// </summary>
        public static string ERROR_MESSAGE_Param1 => ResourceManager.GetString("ERROR_MESSAGE_Param1", resourceCulture);

        public static string ExceptionMessageOverrider => ResourceManager.GetString("ExceptionMessageOverrider", resourceCulture);

        /// <summary>
        /// GetString returns values untrimmed, so any spaces at the start or end of this entry
        /// reach the caller unchanged.
        /// </summary>
        public static string FORMAT_WITH_BLANK_SPACE => ResourceManager.GetString("FORMAT_WITH_BLANK_SPACE", resourceCulture);

        public static string FirstSmartRunBoundTextProperty => ResourceManager.GetString("FirstSmartRunBoundTextProperty", resourceCulture);

        public static string FirstVisibleProperty => ResourceManager.GetString("FirstVisibleProperty", resourceCulture);

        public static string FromLinkVisibleProperty => ResourceManager.GetString("FromLinkVisibleProperty", resourceCulture);

        /// <summary>
        /// The two host entries are read on demand like the rest. A null from a missing key
        /// compares unequal to every string, so a comparison against either one fails quietly
        /// instead of throwing.
        /// </summary>
        public static string GLOBAL_HOST_APOLLO => ResourceManager.GetString("GLOBAL_HOST_APOLLO", resourceCulture);

        public static string GLOBAL_HOST_SABRE => ResourceManager.GetString("GLOBAL_HOST_SABRE", resourceCulture);

        /// <summary>
        /// The three HELPMENU_ASK_ entries are separate keys. Reading one neither loads nor
        /// validates the others, and each can be missing on its own.
        /// </summary>
        public static string HELPMENU_ASK_BUTTON_CONTENT => ResourceManager.GetString("HELPMENU_ASK_BUTTON_CONTENT", resourceCulture);

        public static string HELPMENU_ASK_URL => ResourceManager.GetString("HELPMENU_ASK_URL", resourceCulture);

        public static string HELPMENU_ASK_WINDOW_NAME => ResourceManager.GetString("HELPMENU_ASK_WINDOW_NAME", resourceCulture);

        public static string HOTEL_PASSIVE_SELL_WINDOW_NAME => ResourceManager.GetString("HOTEL_PASSIVE_SELL_WINDOW_NAME", resourceCulture);

        /// <summary>
        /// Returned as stored. Any shortening of hyperlink text that uses this entry is done by the
        /// caller, not by this getter.
        /// </summary>
        public static string HYPERLINK_ELLIPSES => ResourceManager.GetString("HYPERLINK_ELLIPSES", resourceCulture);

        /// <summary>
        /// INCREMENTALUPDATES_STATUS_MESSAGE and MARKETPLACE_STATUS_MESSAGE are plain texts that
        /// are looked up again on each read. A caller that shows them repeatedly pays one resource
        /// lookup per display.
        /// </summary>
        public static string INCREMENTALUPDATES_STATUS_MESSAGE => ResourceManager.GetString("INCREMENTALUPDATES_STATUS_MESSAGE", resourceCulture);

        public static string IT => ResourceManager.GetString("IT", resourceCulture);

        public static string MARKETPLACE_STATUS_MESSAGE => ResourceManager.GetString("MARKETPLACE_STATUS_MESSAGE", resourceCulture);

        public static string MESSAGE_ABOUT_SMARTPOINT => ResourceManager.GetString("MESSAGE_ABOUT_SMARTPOINT", resourceCulture);

        /// <summary>
        /// MESSAGE_CATEGORY_1 and MESSAGE_CATEGORY_2 are the only category texts read here; no
        /// third one has a getter.
        /// </summary>
        public static string MESSAGE_CATEGORY_1 => ResourceManager.GetString("MESSAGE_CATEGORY_1", resourceCulture);

        public static string MESSAGE_CATEGORY_2 => ResourceManager.GetString("MESSAGE_CATEGORY_2", resourceCulture);

        public static string MESSAGE_SOURCE_AGENT_ALERTS => ResourceManager.GetString("MESSAGE_SOURCE_AGENT_ALERTS", resourceCulture);

        /// <summary>
        /// The MESSAGE_TEST_ entries form the largest group, yet each is its own key. A message put
        /// together from several of them, such as a summary, a body and a source, can come back
        /// partly null if only some of its keys exist.
        /// </summary>
        public static string MESSAGE_TEST_MESSAGE_ACTION_NEEDED => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_ACTION_NEEDED", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_BASIC => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_BASIC", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_BODY => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_BODY", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_BODY_BASIC => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_BODY_BASIC", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_BODY_CATEGORY2 => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_BODY_CATEGORY2", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_BODY_FREQUENT => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_BODY_FREQUENT", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_CAT_ACTION_NEEDED => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_CAT_ACTION_NEEDED", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_HOTEL_PASSIVE => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_HOTEL_PASSIVE", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_HOTEL_PASSIVE_BUTTON => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_HOTEL_PASSIVE_BUTTON", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_MULTI => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_MULTI", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_NEW => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_NEW", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_NO_ACTION => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_NO_ACTION", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_OK_CONTENT => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_OK_CONTENT", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_PUSH_AT10SECONDS => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_PUSH_AT10SECONDS", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_SOURCE_CUSTOM_CONTROL => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_SOURCE_CUSTOM_CONTROL", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_SOURCE_RTFTEXT => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_SOURCE_RTFTEXT", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_SOURCE_WARNING => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_SOURCE_WARNING", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_SOURCE_WITH_ACTION => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_SOURCE_WITH_ACTION", resourceCulture);

        /// <summary>
        /// Numbered summaries have getters only for 2, 3, 4, 6, 7 and 8. A caller wanting another
        /// number, or building a key from a number, has to call ResourceManager directly with the
        /// full name.
        /// </summary>
        public static string MESSAGE_TEST_MESSAGE_SUMMARY => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_SUMMARY", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_SUMMARY_2 => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_SUMMARY_2", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_SUMMARY_3 => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_SUMMARY_3", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_SUMMARY_4 => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_SUMMARY_4", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_SUMMARY_6 => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_SUMMARY_6", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_SUMMARY_7 => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_SUMMARY_7", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_SUMMARY_8 => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_SUMMARY_8", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_SUMMARY_BASIC => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_SUMMARY_BASIC", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_SUMMARY_CATEGORY2 => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_SUMMARY_CATEGORY2", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_SUMMARY_CATEGORY3 => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_SUMMARY_CATEGORY3", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_SUMMARY_FREQUENT => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_SUMMARY_FREQUENT", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_SUMMARY_HOTEL_PASSIVE => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_SUMMARY_HOTEL_PASSIVE", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_SUMMARY_NO_ACTION => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_SUMMARY_NO_ACTION", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_SUMMARY_WARNING => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_SUMMARY_WARNING", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_SUMMARY_WITH_ACTION => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_SUMMARY_WITH_ACTION", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_TAB_ACTION_3 => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_TAB_ACTION_3", resourceCulture);

        /// <summary>
        /// The key must match the resource entry character for character, so the entry in the
        /// resource file has to use exactly this spelling.
        /// </summary>
        public static string MESSAGE_TEST_MESSAGE_TAB_COLIMN => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_TAB_COLIMN", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_TAB_NICETOHAVE_4 => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_TAB_NICETOHAVE_4", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_WARNING => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_WARNING", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_WITH_ACTION => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_WITH_ACTION", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_WITH_CATEGORY => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_WITH_CATEGORY", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_WITH_CATEGORY1 => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_WITH_CATEGORY1", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_WITH_CATEGORY2 => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_WITH_CATEGORY2", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_WITH_CATEGORY3 => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_WITH_CATEGORY3", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_WITH_CUSTOM_CONTROL => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_WITH_CUSTOM_CONTROL", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_WITH_CUSTOM_CONTROL_INLINE => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_WITH_CUSTOM_CONTROL_INLINE", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_WITH_IMAGE_AND_ACTION => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_WITH_IMAGE_AND_ACTION", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_WITH_IMAGE_NO_ACTION => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_WITH_IMAGE_NO_ACTION", resourceCulture);

        public static string MESSAGE_TEST_MESSAGE_WITH_RTFTEXT => ResourceManager.GetString("MESSAGE_TEST_MESSAGE_WITH_RTFTEXT", resourceCulture);

        public static string MESSAGE_TEST_PLUGIN_NAME => ResourceManager.GetString("MESSAGE_TEST_PLUGIN_NAME", resourceCulture);

        /// <summary>
        /// The NoFirst and First entries with Property in their names are ordinary texts too.
        /// GetString returns them as strings, and any meaning as a property name comes from the
        /// caller.
        /// </summary>
        public static string NoFirstSmartRunBoundTextProperty => ResourceManager.GetString("NoFirstSmartRunBoundTextProperty", resourceCulture);

        public static string NoFirstSmartRunPadLeftProperty => ResourceManager.GetString("NoFirstSmartRunPadLeftProperty", resourceCulture);

        public static string NoFirstVisibleProperty => ResourceManager.GetString("NoFirstVisibleProperty", resourceCulture);

        public static string NumberLinkVisibleProperty => ResourceManager.GetString("NumberLinkVisibleProperty", resourceCulture);

        public static string NumberVisibleProperty => ResourceManager.GetString("NumberVisibleProperty", resourceCulture);

        /// <summary>
        /// Any space in the stored value is kept by the lookup, so the spacing this entry supplies
        /// comes from the resource text alone.
        /// </summary>
        public static string OpenParenthesisWithSpace => ResourceManager.GetString("OpenParenthesisWithSpace", resourceCulture);

        /// <summary>
        /// These four entries share their words with the SPECIAL_ENTRY_PANEL_ constants further
        /// down. The constants are fixed text, while these values come from the resource set, and
        /// nothing in code ties the two together.
        /// </summary>
        public static string PANEL_BOTTOM => ResourceManager.GetString("PANEL_BOTTOM", resourceCulture);

        public static string PANEL_LEFT => ResourceManager.GetString("PANEL_LEFT", resourceCulture);

        public static string PANEL_RIGHT => ResourceManager.GetString("PANEL_RIGHT", resourceCulture);

        public static string PANEL_TOP => ResourceManager.GetString("PANEL_TOP", resourceCulture);

        /// <summary>
        /// The PnrEmail keys are spelled as shown, including Adress, and the resource entries must
        /// use identical names for the lookups to succeed.
        /// </summary>
        public static string PnrEmailAddressPassengerName => ResourceManager.GetString("PnrEmailAddressPassengerName", resourceCulture);

        public static string PnrEmailLineEmailAdressType => ResourceManager.GetString("PnrEmailLineEmailAdressType", resourceCulture);

        public static string PnrEmailLineSmsAdressType => ResourceManager.GetString("PnrEmailLineSmsAdressType", resourceCulture);

        /// <summary>
        /// Returned as stored; nothing here checks that the value has the form of an e-mail
        /// address.
        /// </summary>
        public static string PnrFromEmailAddress => ResourceManager.GetString("PnrFromEmailAddress", resourceCulture);

        /// <summary>
        /// The PnrInvoiceRemarkCategoryGeneric family pairs most numbers with an Invoice variant.
        /// Five, Eleven, Twelve and TwentyOne have no Invoice getter, and some numbers have no
        /// getter at all. A caller that builds a key name from a number must cope with a null
        /// result.
        /// </summary>
        public static string PnrInvoiceRemarkCategoryGenericData => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericData", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericEleven => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericEleven", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericFifteen => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericFifteen", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericFifteenInvoice => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericFifteenInvoice", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericFive => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericFive", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericFour => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericFour", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericFourInvoice => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericFourInvoice", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericFourteen => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericFourteen", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericFourteenInvoice => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericFourteenInvoice", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericInvoiceData => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericInvoiceData", resourceCulture);

        /// <summary>
        /// Both PartialInvocie keys are spelled as written here, and the resource file must carry
        /// the same spelling.
        /// </summary>
        public static string PnrInvoiceRemarkCategoryGenericPartialInvocie => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericPartialInvocie", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericPartialInvocieResult => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericPartialInvocieResult", resourceCulture);

        /// <summary>
        /// The prefix entry is a separate key from the numbered categories. Combining it with one
        /// of them is the caller's job, and a null prefix would simply vanish in concatenation.
        /// </summary>
        public static string PnrInvoiceRemarkCategoryGenericPrefix => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericPrefix", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericRulesData => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericRulesData", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericRulesInvoice => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericRulesInvoice", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericSeven => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericSeven", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericSevenInvoice => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericSevenInvoice", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericSix => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericSix", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericSixInvoice => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericSixInvoice", resourceCulture);

        /// <summary>
        /// TaxDescription and TaxOnBooking belong to the same generic family by name only; each is
        /// looked up on its own.
        /// </summary>
        public static string PnrInvoiceRemarkCategoryGenericTaxDescription => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericTaxDescription", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericTaxOnBooking => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericTaxOnBooking", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericTen => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericTen", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericTenInvoice => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericTenInvoice", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericThirteen => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericThirteen", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericThirteenInvoice => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericThirteenInvoice", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericThree => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericThree", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericThreeInvoice => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericThreeInvoice", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericTwelve => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericTwelve", resourceCulture);

        /// <summary>
        /// Ordinal ordering puts TwentyEight, TwentyFour, TwentyInvoice and TwentyNine in letter
        /// order, not numeric order. Searching this list by number therefore means scanning the
        /// whole Twenty run.
        /// </summary>
        public static string PnrInvoiceRemarkCategoryGenericTwenty => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericTwenty", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericTwentyEight => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericTwentyEight", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericTwentyEightInvoice => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericTwentyEightInvoice", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericTwentyFour => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericTwentyFour", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericTwentyFourInvoice => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericTwentyFourInvoice", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericTwentyInvoice => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericTwentyInvoice", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericTwentyNine => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericTwentyNine", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericTwentyNineInvoice => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericTwentyNineInvoice", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericTwentyOne => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericTwentyOne", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericTwentySeven => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericTwentySeven", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericTwentySevenInvoice => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericTwentySevenInvoice", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericTwentySix => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericTwentySix", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericTwentySixInvoice => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericTwentySixInvoice", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericTwentyThree => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericTwentyThree", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericTwentyThreeInvoice => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericTwentyThreeInvoice", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericTwentyTwo => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericTwentyTwo", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericTwentyTwoInvoice => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericTwentyTwoInvoice", resourceCulture);

        /// <summary>
        /// This key has a lower-case f in Twentyfive, unlike its neighbours. It must match the
        /// resource entry exactly, and ordinal order places it after TwentyTwo.
        /// </summary>
        public static string PnrInvoiceRemarkCategoryGenericTwentyfive => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericTwentyfive", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericTwentyfiveInvoice => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericTwentyfiveInvoice", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericTwo => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericTwo", resourceCulture);

        public static string PnrInvoiceRemarkCategoryGenericTwoInvoice => ResourceManager.GetString("PnrInvoiceRemarkCategoryGenericTwoInvoice", resourceCulture);

        public static string PnrToEmailAddress => ResourceManager.GetString("PnrToEmailAddress", resourceCulture);

        /// <summary>
        /// Single-symbol entries cost one full resource lookup per read, the same as long texts, so
        /// callers that use them inside loops pay that cost on every pass.
        /// </summary>
        public static string SIMBOL_EQUALS => ResourceManager.GetString("SIMBOL_EQUALS", resourceCulture);

        public static string SIMBOL_PERIOD => ResourceManager.GetString("SIMBOL_PERIOD", resourceCulture);

        public static string SIMBOL_QUOTE => ResourceManager.GetString("SIMBOL_QUOTE", resourceCulture);

        public static string SIMBOL_S => ResourceManager.GetString("SIMBOL_S", resourceCulture);

        public static string SIMBOL_SPACES => ResourceManager.GetString("SIMBOL_SPACES", resourceCulture);

        public static string SIMBOL_SPAN => ResourceManager.GetString("SIMBOL_SPAN", resourceCulture);

        /// <summary>
        /// The SMARTALERT_ test entries are independent keys. A test message built from several of
        /// them fills in only those keys the resource set actually contains.
        /// </summary>
        public static string SMARTALERT_ACTION_TEST_CONTENT => ResourceManager.GetString("SMARTALERT_ACTION_TEST_CONTENT", resourceCulture);

        public static string SMARTALERT_SIMPLE_TEST_MESSAGE => ResourceManager.GetString("SMARTALERT_SIMPLE_TEST_MESSAGE", resourceCulture);

        public static string SMARTALERT_SMART_DIALOG_TEST_MESSAGE => ResourceManager.GetString("SMARTALERT_SMART_DIALOG_TEST_MESSAGE", resourceCulture);

        public static string SMARTALERT_SMART_DIALOG_TEST_SUMMARY => ResourceManager.GetString("SMARTALERT_SMART_DIALOG_TEST_SUMMARY", resourceCulture);

        public static string SMARTALERT_TEST_SOURCE => ResourceManager.GetString("SMARTALERT_TEST_SOURCE", resourceCulture);

        public static string SMARTPOINT_NAME => ResourceManager.GetString("SMARTPOINT_NAME", resourceCulture);

        /// <summary>
        /// This getter ends the ordinal run of resource lookups; the special entries that follow
        /// are compile-time constants, not resource reads.
        /// </summary>
        public static string SMART_DIALOG_OK_CONTENT => ResourceManager.GetString("SMART_DIALOG_OK_CONTENT", resourceCulture);

        /// <summary>
        /// Being const, these values are copied into each using assembly at compile time, so
        /// changing one takes a rebuild of those assemblies. Two case labels with the same value do
        /// not compile, so every value must stay unique. A value with a lower-case letter could
        /// never equal an upper-cased entry.
        /// </summary>
        public const string SPECIAL_ENTRY_ABOUT = "#ABOUT";

        public const string SPECIAL_ENTRY_ADMIN = "#ADMIN";

        /// <summary>
        /// ON and OFF forms are separate constants, matched as whole strings, so #ANCILLARIESON is
        /// one label, not #ANCILLARIES followed by a switch word.
        /// </summary>
        public const string SPECIAL_ENTRY_ANCILLARIES_OFF = "#ANCILLARIESOFF";

        public const string SPECIAL_ENTRY_ANCILLARIES_ON = "#ANCILLARIESON";

        public const string SPECIAL_ENTRY_APPINSIGHTS_OFF = "#APPINSIGHTSOFF";

        public const string SPECIAL_ENTRY_APPINSIGHTS_ON = "#APPINSIGHTSON";

        /// <summary>
        /// The APPINSIGHTS entries form an OFF, ON and STATUS trio of distinct labels. The same
        /// three-way pattern repeats for INCREMENTALUPDATES and, with a base form added, for
        /// SHAREDSERVICES.
        /// </summary>
        public const string SPECIAL_ENTRY_APPINSIGHTS_STATUS = "#APPINSIGHTSSTATUS";

        public const string SPECIAL_ENTRY_CAR_DIRECT = "#CARDIRECT";

        public const string SPECIAL_ENTRY_CAR_PASSIVE = "#CARPASSIVE";

        public const string SPECIAL_ENTRY_CERTIFICATION_OFF = "#CERTIFICATIONOFF";

        public const string SPECIAL_ENTRY_CERTIFICATION_ON = "#CERTIFICATIONON";

        public const string SPECIAL_ENTRY_CLEARLOG = "#CLEARLOG";

        public const string SPECIAL_ENTRY_COMMANDS = "#COMMANDS";

        public const string SPECIAL_ENTRY_CONFIG = "#CONFIG";

        /// <summary>
        /// A switch compares whole strings, so #CONFIG is not triggered by #CONFIGDETAILED even
        /// though the shorter entry is a prefix of the longer one.
        /// </summary>
        public const string SPECIAL_ENTRY_CONFIG_DETAILED = "#CONFIGDETAILED";

        public const string SPECIAL_ENTRY_CONNECTION = "#CONNECTION";

        public const string SPECIAL_ENTRY_CONNECTION_SELECTOR = "#CONNECTIONSELECTOR";

        public const string SPECIAL_ENTRY_COPY_LOG = "#COPYLOG";

        public const string SPECIAL_ENTRY_DISABLES = "#DISABLES";

        public const string SPECIAL_ENTRY_DISABLE_THIS = "#DISABLETHIS";

        public const string SPECIAL_ENTRY_ENABLES = "#ENABLES";

        public const string SPECIAL_ENTRY_ENABLE_FIDDLER = "#ENABLEFIDDLER";

        public const string SPECIAL_ENTRY_ENABLE_THIS = "#ENABLETHIS";

        public const string SPECIAL_ENTRY_EXECUTABLE = "#EXECUTABLE";

        public const string SPECIAL_ENTRY_FARESHOP_OFF = "#FARESHOPOFF";

        public const string SPECIAL_ENTRY_FARESHOP_ON = "#FARESHOPON";

        public const string SPECIAL_ENTRY_FIDDLE = "#FIDDLE";

        public const string SPECIAL_ENTRY_FIDDLE_OFF = "#FIDDLEOFF";

        public const string SPECIAL_ENTRY_FIDDLE_ON = "#FIDDLEON";

        public const string SPECIAL_ENTRY_FLIGHT_DIRECT = "#FLIGHTDIRECT";

        public const string SPECIAL_ENTRY_FLIGHT_PASSIVE = "#FLIGHTPASSIVE";

        public const string SPECIAL_ENTRY_GET_UPDATES = "#GETUPDATES";

        public const string SPECIAL_ENTRY_HELP = "#HELP";

        public const string SPECIAL_ENTRY_HOTEL_DIRECT = "#HOTELDIRECT";

        public const string SPECIAL_ENTRY_HOTEL_PASSIVE = "#HOTELPASSIVE";

        public const string SPECIAL_ENTRY_HS = "#HS";

        public const string SPECIAL_ENTRY_INCREMENTALUPDATES_OFF = "#INCREMENTALUPDATESOFF";

        public const string SPECIAL_ENTRY_INCREMENTALUPDATES_ON = "#INCREMENTALUPDATESON";

        public const string SPECIAL_ENTRY_INCREMENTALUPDATES_STATUS = "#INCREMENTALUPDATESSTATUS";

        public const string SPECIAL_ENTRY_KEYBOARD_MAPPING = "#KEYBOARDMAPPING";

        /// <summary>
        /// #LANGUAGES and #LANG are separate constants. Whole-string matching keeps them apart, and
        /// a switch can still lead both labels to the same case.
        /// </summary>
        public const string SPECIAL_ENTRY_LANGUAGES = "#LANGUAGES";

        public const string SPECIAL_ENTRY_LANGUAGES1 = "#LANG";

        public const string SPECIAL_ENTRY_LIST_CONNECTIONS = "#LISTCONNECTIONS";

        /// <summary>
        /// Whole-string matching keeps #LISTCONNECTIONS, #LISTCONNECTIONSWINDOWSMODE and
        /// #LISTCONNECTIONSELECTOR apart. This holds even though the first is a prefix of the
        /// second and the third differs from the first only after #LISTCONNECTION.
        /// </summary>
        public const string SPECIAL_ENTRY_LIST_CONNECTIONS_WINDOWS_MODE = "#LISTCONNECTIONSWINDOWSMODE";

        public const string SPECIAL_ENTRY_LIST_CONNECTION_SELECTOR = "#LISTCONNECTIONSELECTOR";

        public const string SPECIAL_ENTRY_LIST_CONTROLS = "#LISTCONTROLS";

        public const string SPECIAL_ENTRY_LIST_LOCATIONS = "#LISTLOCATIONS";

        public const string SPECIAL_ENTRY_LIST_SPECIAL_ENTRIES = "#LISTSPECIALENTRIES";

        public const string SPECIAL_ENTRY_LIST_WINDOWS = "#LISTWINDOWS";

        /// <summary>
        /// This constant's value is #SOALOGGING. The entry #LOG is held by SPECIAL_ENTRY_LOGGING1,
        /// not by this constant.
        /// </summary>
        public const string SPECIAL_ENTRY_LOG = "#SOALOGGING";

        public const string SPECIAL_ENTRY_LOGGING = "#LOGGING";

        /// <summary>
        /// #LOG and #LOGGING are separate labels; the shorter one does not match the longer when
        /// entries are compared whole.
        /// </summary>
        public const string SPECIAL_ENTRY_LOGGING1 = "#LOG";

        public const string SPECIAL_ENTRY_LOGGINGOFF = "#LOGGINGOFF";

        public const string SPECIAL_ENTRY_MARKETPLACE_LICENSES_STATUS = "#MARKETPLACELICENSESSTATUS";

        public const string SPECIAL_ENTRY_MARKETPLACE_LIST_AVAILABLE_PLUGINS = "#MARKETPLACELISTAVAILABLEPLUGINS";

        // Turning the marketplace off would load every plug-in without its licence check, so its
        // entry is an opaque token, as the hidden texts are, that no typed entry matches (an entry
        // is upper-cased before it is matched).
        public const string SPECIAL_ENTRY_MARKETPLACE_OFF = "\0marketplaceoff";

        public const string SPECIAL_ENTRY_MARKETPLACE_ON = "#MARKETPLACEON";

        public const string SPECIAL_ENTRY_MARKETPLACE_PLUGINS_STATUS = "#MARKETPLACEPLUGINSSTATUS";

        public const string SPECIAL_ENTRY_MARKETPLACE_STATUS = "#MARKETPLACESTATUS";

        public const string SPECIAL_ENTRY_MARKETPLACE_THIS = "#MARKETPLACETHIS";

        public const string SPECIAL_ENTRY_MARKETPLACE_THIS_INFO = "#MARKETPLACETHISINFO";

        public const string SPECIAL_ENTRY_MARKETPLACE_UNCERTIFY = "#MARKETPLACEUNCERTIFY";

        /// <summary>
        /// #NOTIFICATIONS, #NOTIFICATIONSON and #NOTIFICATIONSOFF are three distinct labels; the
        /// base form is neither of the other two.
        /// </summary>
        public const string SPECIAL_ENTRY_NOTIFICATIONS = "#NOTIFICATIONS";

        public const string SPECIAL_ENTRY_NOTIFICATIONS_OFF = "#NOTIFICATIONSOFF";

        public const string SPECIAL_ENTRY_NOTIFICATIONS_ON = "#NOTIFICATIONSON";

        public const string SPECIAL_ENTRY_PAIDSEATING_OFF = "#PAIDSEATINGOFF";

        public const string SPECIAL_ENTRY_PAIDSEATING_ON = "#PAIDSEATINGON";

        /// <summary>
        /// The panel entries drop the underscore of their resource counterparts, so the typed entry
        /// is #PANELBOTTOM, not #PANEL_BOTTOM.
        /// </summary>
        public const string SPECIAL_ENTRY_PANEL_BOTTOM = "#PANELBOTTOM";

        public const string SPECIAL_ENTRY_PANEL_LEFT = "#PANELLEFT";

        public const string SPECIAL_ENTRY_PANEL_RIGHT = "#PANELRIGHT";

        public const string SPECIAL_ENTRY_PANEL_TOP = "#PANELTOP";

        public const string SPECIAL_ENTRY_PILLOW = "#PILLOW";

        /// <summary>
        /// #PRETTYLOGGING and #PRETTYLOGGINGLONG are distinct whole-string labels; a longer entry
        /// never falls back to the shorter one.
        /// </summary>
        public const string SPECIAL_ENTRY_PRETTY_LOGGING = "#PRETTYLOGGING";

        public const string SPECIAL_ENTRY_PRETTY_LOGGING_LONG = "#PRETTYLOGGINGLONG";

        public const string SPECIAL_ENTRY_RELEASE_MEMORY = "#RELEASEMEMORY";

        public const string SPECIAL_ENTRY_RELOAD = "#RELOAD";

        public const string SPECIAL_ENTRY_RT = "#RT";

        public const string SPECIAL_ENTRY_SD_VERSION = "#SDVERSION";

        public const string SPECIAL_ENTRY_SEATGURU_OFF = "#SEATGURUOFF";

        public const string SPECIAL_ENTRY_SEATGURU_ON = "#SEATGURUON";

        /// <summary>
        /// #SESSION and #SESSIONSDELETECACHE share a start but are separate labels matched whole.
        /// </summary>
        public const string SPECIAL_ENTRY_SESSION = "#SESSION";

        public const string SPECIAL_ENTRY_SESSIONS_DELETE_CACHE = "#SESSIONSDELETECACHE";

        /// <summary>
        /// Five constants share the SHAREDSERVICES stem: base, OFF, ON, STATUS and VERSION, each
        /// its own label.
        /// </summary>
        public const string SPECIAL_ENTRY_SHARED_SERVICES = "#SHAREDSERVICES";

        public const string SPECIAL_ENTRY_SHARED_SERVICES_OFF = "#SHAREDSERVICESOFF";

        public const string SPECIAL_ENTRY_SHARED_SERVICES_ON = "#SHAREDSERVICESON";

        public const string SPECIAL_ENTRY_SHARED_SERVICES_STATUS = "#SHAREDSERVICESSTATUS";

        public const string SPECIAL_ENTRY_SHARED_SERVICES_VERSION = "#SHAREDSERVICESVERSION";

        public const string SPECIAL_ENTRY_SSTID = "#SSTID";

        public const string SPECIAL_ENTRY_TERMINAL = "#TERMINAL";

        public const string SPECIAL_ENTRY_THROW = "#THROW";

        public const string SPECIAL_ENTRY_TIME = "#TIME";

        public const string SPECIAL_ENTRY_TOGGLE_PLUGIN = "#TOGGLEPLUGIN";

        public const string SPECIAL_ENTRY_TRAVELDATA = "#TRAVELDATA";

        /// <summary>
        /// Resource lookups resume here. The ordinal order continues, so ToSmartRunVisibleProperty,
        /// with its lower-case o, follows TST.
        /// </summary>
        public static string TAB_BOOKING_FILE => ResourceManager.GetString("TAB_BOOKING_FILE", resourceCulture);

        public static string TST => ResourceManager.GetString("TST", resourceCulture);

        public static string ToSmartRunVisibleProperty => ResourceManager.GetString("ToSmartRunVisibleProperty", resourceCulture);

        public static string WEBVIEW2_FOLDER_MISSING_MSG => ResourceManager.GetString("WEBVIEW2_FOLDER_MISSING_MSG", resourceCulture);

        /// <summary>
        /// Even a short, fixed-looking text like this is read from the resource set on each access;
        /// callers should not expect a cached or constant value.
        /// </summary>
        public static string ZERO_STRING => ResourceManager.GetString("ZERO_STRING", resourceCulture);

        /// <summary>
        /// These last five getters sit outside the ordinal order kept above. Order has no effect on
        /// lookup, so they work the same wherever they appear.
        /// </summary>
        public static string PaxCustomCheckRule => ResourceManager.GetString("PaxCustomCheckRule", resourceCulture);

        public static string PnrCustomCheckRuleLineVMPccAgencyNameProperty => ResourceManager.GetString("PnrCustomCheckRuleLineVMPccAgencyNameProperty", resourceCulture);

        public static string PnrManualDataPrefixText => ResourceManager.GetString("PnrManualDataPrefixText", resourceCulture);

        /// <summary>
        /// Returned as stored; nothing here normalises case or trims the key text.
        /// </summary>
        public static string RECORDLOCATORKEY => ResourceManager.GetString("RECORDLOCATORKEY", resourceCulture);

        public static string SSRCodeText => ResourceManager.GetString("SSRCodeText", resourceCulture);
    }
}
