/*
 * Defines two fixed currency lookup tables: a list of CurrencyInfo rows and a map from a
 * three-letter currency code to a two-letter region string. Neither table is cached, so each read
 * of either property builds a fresh collection. A caller can sort, filter or edit what it gets
 * without affecting any other caller's copy, but every access allocates again. There is no shared
 * state and no call order to keep. Every Code in AllCurrencies is a key of CurrencyCountryMapping,
 * and the map also holds XEU, XDR and SHP, which the list lacks. A join from list to map therefore
 * always finds a match, while a join from map to list can miss.
 */
namespace Fenvato.Core.Services.SearchParser.Worldspan
{
    using System.Collections.Generic;
    using Domain;

    /// <summary>
    /// Static and without fields; both members compute their result on each read, so there is
    /// nothing to initialise, no instance to hold and no state that one call could leave behind for
    /// the next.
    /// </summary>
    public static class WorldspanCurrencyList
    {
        /// <summary>
        /// Returns 153 CurrencyInfo rows, added in ascending order of Code from AED to ZWR. A
        /// caller that shows them in that order or searches them by Code gets sorted data without
        /// sorting it, and a row inserted out of place breaks that order for everyone. Codes are
        /// unique within the list, so Find(c =&gt; c.Code == "USD") yields one row. That comparison
        /// is case-sensitive, so "usd" finds nothing and Find returns null.
        /// </summary>
        public static List<CurrencyInfo> AllCurrencies
        {
            // The getter has no backing field, so every call re-runs all the Add lines below. Two
            // reads return two distinct lists holding distinct CurrencyInfo objects, and a
            // property set on a row from one read is not seen by a later read. Code that reads
            // this inside a loop pays the full construction on each pass and can keep its own
            // reference instead.
            get
            {
                // Created without an initial capacity, so the list grows its internal array as
                // rows are added and ends with 153 items. The getter takes no input, so it has no
                // empty, null or invalid case to handle.
                var currencies = new List<CurrencyInfo>();
                // Every row sets the same five properties. Code is a three-letter uppercase code
                // and Name is display text. Description is always Code, then " - ", then Name, so
                // "AED" and "UAE Dirham" give "AED - UAE Dirham". IsCodeHidden is false on every
                // row. Nothing derives Description from Code and Name, so an edit to either must
                // be copied into Description by hand.
                currencies.Add(new CurrencyInfo(){ Code = "AED", DecimalDigits = 0, Description = "AED - UAE Dirham", IsCodeHidden = false, Name = "UAE Dirham" });
                currencies.Add(new CurrencyInfo(){ Code = "AFN", DecimalDigits = 0, Description = "AFN - Afghanistan Afghani", IsCodeHidden = false, Name = "Afghanistan Afghani" });
                currencies.Add(new CurrencyInfo(){ Code = "ALL", DecimalDigits = 0, Description = "ALL - Albanian Lek", IsCodeHidden = false, Name = "Albanian Lek" });
                currencies.Add(new CurrencyInfo(){ Code = "AMD", DecimalDigits = 0, Description = "AMD - Armenian Dram", IsCodeHidden = false, Name = "Armenian Dram" });
                // ANG maps to CW in CurrencyCountryMapping. Because the map is keyed by currency,
                // a code can point to only one region value there.
                currencies.Add(new CurrencyInfo(){ Code = "ANG", DecimalDigits = 0, Description = "ANG - Netherlands Antillies Guilder", IsCodeHidden = false, Name = "Netherlands Antillies Guilder" });
                currencies.Add(new CurrencyInfo(){ Code = "AOA", DecimalDigits = 0, Description = "AOA - Kwanza", IsCodeHidden = false, Name = "Kwanza" });
                // DecimalDigits takes only the values 0, 2 or 3 in this list. ARS gets 2, while
                // the six rows above it all get 0. The value is written per row and not computed
                // from the code, so each row must be checked on its own when the list is edited.
                currencies.Add(new CurrencyInfo(){ Code = "ARS", DecimalDigits = 2, Description = "ARS - Argentine Peso", IsCodeHidden = false, Name = "Argentine Peso" });
                currencies.Add(new CurrencyInfo(){ Code = "AUD", DecimalDigits = 2, Description = "AUD - Australian Dollar", IsCodeHidden = false, Name = "Australian Dollar" });
                currencies.Add(new CurrencyInfo(){ Code = "AWG", DecimalDigits = 0, Description = "AWG - Aruban Guilder", IsCodeHidden = false, Name = "Aruban Guilder" });
                currencies.Add(new CurrencyInfo(){ Code = "AZN", DecimalDigits = 2, Description = "AZN - Azerbaijanian Manat", IsCodeHidden = false, Name = "Azerbaijanian Manat" });
                currencies.Add(new CurrencyInfo(){ Code = "BAM", DecimalDigits = 0, Description = "BAM - Convertable Marks", IsCodeHidden = false, Name = "Convertable Marks" });
                currencies.Add(new CurrencyInfo(){ Code = "BBD", DecimalDigits = 2, Description = "BBD - Barbados Dollar", IsCodeHidden = false, Name = "Barbados Dollar" });
                currencies.Add(new CurrencyInfo(){ Code = "BDT", DecimalDigits = 0, Description = "BDT - Bangladesh Taka", IsCodeHidden = false, Name = "Bangladesh Taka" });
                currencies.Add(new CurrencyInfo(){ Code = "BGN", DecimalDigits = 2, Description = "BGN - Bulgarian Lev", IsCodeHidden = false, Name = "Bulgarian Lev" });
                // One of seven rows with DecimalDigits 3, together with CDF, IQD, KWD, LYD, OMR
                // and TND. Three places after the point means a value of 1.5 written to that
                // precision reads 1.500, where a two-digit row gives 1.50.
                currencies.Add(new CurrencyInfo(){ Code = "BHD", DecimalDigits = 3, Description = "BHD - Bahraini Dinar", IsCodeHidden = false, Name = "Bahraini Dinar" });
                currencies.Add(new CurrencyInfo(){ Code = "BIF", DecimalDigits = 0, Description = "BIF - Burundi Franc", IsCodeHidden = false, Name = "Burundi Franc" });
                currencies.Add(new CurrencyInfo(){ Code = "BMD", DecimalDigits = 2, Description = "BMD - Bermuda Dollar", IsCodeHidden = false, Name = "Bermuda Dollar" });
                currencies.Add(new CurrencyInfo(){ Code = "BND", DecimalDigits = 2, Description = "BND - Brunei Dollar", IsCodeHidden = false, Name = "Brunei Dollar" });
                currencies.Add(new CurrencyInfo(){ Code = "BOB", DecimalDigits = 2, Description = "BOB - Bolivian Boliviano", IsCodeHidden = false, Name = "Bolivian Boliviano" });
                currencies.Add(new CurrencyInfo(){ Code = "BRL", DecimalDigits = 2, Description = "BRL - Brazilian Real", IsCodeHidden = false, Name = "Brazilian Real" });
                currencies.Add(new CurrencyInfo(){ Code = "BSD", DecimalDigits = 2, Description = "BSD - Bahamian Dollar", IsCodeHidden = false, Name = "Bahamian Dollar" });
                currencies.Add(new CurrencyInfo(){ Code = "BTN", DecimalDigits = 0, Description = "BTN - Bhutan Ngultrum", IsCodeHidden = false, Name = "Bhutan Ngultrum" });
                currencies.Add(new CurrencyInfo(){ Code = "BWP", DecimalDigits = 2, Description = "BWP - Botswana Pula", IsCodeHidden = false, Name = "Botswana Pula" });
                currencies.Add(new CurrencyInfo(){ Code = "BYN", DecimalDigits = 0, Description = "BYN - Belarusian Ruble", IsCodeHidden = false, Name = "Belarusian Ruble" });
                currencies.Add(new CurrencyInfo(){ Code = "BZD", DecimalDigits = 2, Description = "BZD - Belize Dollar", IsCodeHidden = false, Name = "Belize Dollar" });
                currencies.Add(new CurrencyInfo(){ Code = "CAD", DecimalDigits = 2, Description = "CAD - Canadian Dollar", IsCodeHidden = false, Name = "Canadian Dollar" });
                // CDF is the only three-digit row outside the run of dinar, rial and similar
                // entries. It maps to CD in the map.
                currencies.Add(new CurrencyInfo(){ Code = "CDF", DecimalDigits = 3, Description = "CDF - Franc Congolais", IsCodeHidden = false, Name = "Franc Congolais" });
                currencies.Add(new CurrencyInfo(){ Code = "CHF", DecimalDigits = 2, Description = "CHF - Swiss Franc", IsCodeHidden = false, Name = "Swiss Franc" });
                currencies.Add(new CurrencyInfo(){ Code = "CLP", DecimalDigits = 0, Description = "CLP - Chilean Peso", IsCodeHidden = false, Name = "Chilean Peso" });
                currencies.Add(new CurrencyInfo(){ Code = "CNY", DecimalDigits = 0, Description = "CNY - Chinese Yuan", IsCodeHidden = false, Name = "Chinese Yuan" });
                currencies.Add(new CurrencyInfo(){ Code = "COP", DecimalDigits = 0, Description = "COP - Colombia Peso", IsCodeHidden = false, Name = "Colombia Peso" });
                currencies.Add(new CurrencyInfo(){ Code = "CRC", DecimalDigits = 0, Description = "CRC - Costa Rican Colon", IsCodeHidden = false, Name = "Costa Rican Colon" });
                currencies.Add(new CurrencyInfo(){ Code = "CUP", DecimalDigits = 2, Description = "CUP - Cuban Peso", IsCodeHidden = false, Name = "Cuban Peso" });
                currencies.Add(new CurrencyInfo(){ Code = "CVE", DecimalDigits = 0, Description = "CVE - Cape Verde Escudo", IsCodeHidden = false, Name = "Cape Verde Escudo" });
                currencies.Add(new CurrencyInfo(){ Code = "CZK", DecimalDigits = 0, Description = "CZK - Czech Koruna", IsCodeHidden = false, Name = "Czech Koruna" });
                currencies.Add(new CurrencyInfo(){ Code = "DJF", DecimalDigits = 0, Description = "DJF - Djibouti Franc", IsCodeHidden = false, Name = "Djibouti Franc" });
                currencies.Add(new CurrencyInfo(){ Code = "DKK", DecimalDigits = 0, Description = "DKK - Danish Krone", IsCodeHidden = false, Name = "Danish Krone" });
                currencies.Add(new CurrencyInfo(){ Code = "DOP", DecimalDigits = 0, Description = "DOP - Dominican Peso", IsCodeHidden = false, Name = "Dominican Peso" });
                currencies.Add(new CurrencyInfo(){ Code = "DZD", DecimalDigits = 0, Description = "DZD - Algerian Dinar", IsCodeHidden = false, Name = "Algerian Dinar" });
                currencies.Add(new CurrencyInfo(){ Code = "EGP", DecimalDigits = 2, Description = "EGP - Egyptian Pound", IsCodeHidden = false, Name = "Egyptian Pound" });
                currencies.Add(new CurrencyInfo(){ Code = "ERN", DecimalDigits = 0, Description = "ERN - Eritrea Nakfa", IsCodeHidden = false, Name = "Eritrea Nakfa" });
                currencies.Add(new CurrencyInfo(){ Code = "ETB", DecimalDigits = 0, Description = "ETB - Ethiopian Birr", IsCodeHidden = false, Name = "Ethiopian Birr" });
                // EUR maps to the single value EU in CurrencyCountryMapping, which names a region
                // rather than one country. Code that turns this row into a country through the map
                // gets EU, not the code of any member state.
                currencies.Add(new CurrencyInfo(){ Code = "EUR", DecimalDigits = 2, Description = "EUR - Euro", IsCodeHidden = false, Name = "Euro" });
                currencies.Add(new CurrencyInfo(){ Code = "FJD", DecimalDigits = 2, Description = "FJD - Fiji Dollar", IsCodeHidden = false, Name = "Fiji Dollar" });
                currencies.Add(new CurrencyInfo(){ Code = "FKP", DecimalDigits = 2, Description = "FKP - Falkland Islands Pound", IsCodeHidden = false, Name = "Falkland Islands Pound" });
                currencies.Add(new CurrencyInfo(){ Code = "GBP", DecimalDigits = 2, Description = "GBP - United kingdom Pound", IsCodeHidden = false, Name = "United kingdom Pound" });
                currencies.Add(new CurrencyInfo(){ Code = "GEL", DecimalDigits = 2, Description = "GEL - Georgian Lari", IsCodeHidden = false, Name = "Georgian Lari" });
                currencies.Add(new CurrencyInfo(){ Code = "GHS", DecimalDigits = 2, Description = "GHS - Ghana Cedi", IsCodeHidden = false, Name = "Ghana Cedi" });
                currencies.Add(new CurrencyInfo(){ Code = "GIP", DecimalDigits = 2, Description = "GIP - Gibraltar Pound", IsCodeHidden = false, Name = "Gibraltar Pound" });
                currencies.Add(new CurrencyInfo(){ Code = "GMD", DecimalDigits = 2, Description = "GMD - Gambian Dalasi", IsCodeHidden = false, Name = "Gambian Dalasi" });
                currencies.Add(new CurrencyInfo(){ Code = "GNF", DecimalDigits = 0, Description = "GNF - Guinea Franc", IsCodeHidden = false, Name = "Guinea Franc" });
                currencies.Add(new CurrencyInfo(){ Code = "GTQ", DecimalDigits = 2, Description = "GTQ - Guatemala Quetzal", IsCodeHidden = false, Name = "Guatemala Quetzal" });
                currencies.Add(new CurrencyInfo(){ Code = "GYD", DecimalDigits = 0, Description = "GYD - Guyana Dollar", IsCodeHidden = false, Name = "Guyana Dollar" });
                currencies.Add(new CurrencyInfo(){ Code = "HKD", DecimalDigits = 0, Description = "HKD - Hong Kong Dollar", IsCodeHidden = false, Name = "Hong Kong Dollar" });
                currencies.Add(new CurrencyInfo(){ Code = "HNL", DecimalDigits = 2, Description = "HNL - Honduran Lempira", IsCodeHidden = false, Name = "Honduran Lempira" });
                currencies.Add(new CurrencyInfo(){ Code = "HRK", DecimalDigits = 2, Description = "HRK - Croatian Kuna", IsCodeHidden = false, Name = "Croatian Kuna" });
                currencies.Add(new CurrencyInfo(){ Code = "HTG", DecimalDigits = 2, Description = "HTG - Haitian Gourde", IsCodeHidden = false, Name = "Haitian Gourde" });
                currencies.Add(new CurrencyInfo(){ Code = "HUF", DecimalDigits = 0, Description = "HUF - Hungarian Forint", IsCodeHidden = false, Name = "Hungarian Forint" });
                currencies.Add(new CurrencyInfo(){ Code = "IDR", DecimalDigits = 0, Description = "IDR - Indonesian Rupiah", IsCodeHidden = false, Name = "Indonesian Rupiah" });
                currencies.Add(new CurrencyInfo(){ Code = "INR", DecimalDigits = 0, Description = "INR - Indian Rupee", IsCodeHidden = false, Name = "Indian Rupee" });
                currencies.Add(new CurrencyInfo(){ Code = "IQD", DecimalDigits = 3, Description = "IQD - Iraqi Dinar", IsCodeHidden = false, Name = "Iraqi Dinar" });
                currencies.Add(new CurrencyInfo(){ Code = "IRR", DecimalDigits = 0, Description = "IRR - Iranian Rial", IsCodeHidden = false, Name = "Iranian Rial" });
                currencies.Add(new CurrencyInfo(){ Code = "ISK", DecimalDigits = 0, Description = "ISK - Iceland Krona", IsCodeHidden = false, Name = "Iceland Krona" });
                currencies.Add(new CurrencyInfo(){ Code = "JMD", DecimalDigits = 0, Description = "JMD - Jamaican Dollar", IsCodeHidden = false, Name = "Jamaican Dollar" });
                currencies.Add(new CurrencyInfo(){ Code = "JOD", DecimalDigits = 2, Description = "JOD - Jordanian Dinar", IsCodeHidden = false, Name = "Jordanian Dinar" });
                // A row with DecimalDigits 0 has no digits after the point at its stated
                // precision, so 1234 is shown whole and a fractional amount has to be rounded by
                // whatever reads this value.
                currencies.Add(new CurrencyInfo(){ Code = "JPY", DecimalDigits = 0, Description = "JPY - Japanese Yen", IsCodeHidden = false, Name = "Japanese Yen" });
                currencies.Add(new CurrencyInfo(){ Code = "KES", DecimalDigits = 0, Description = "KES - Kenyan Shilling", IsCodeHidden = false, Name = "Kenyan Shilling" });
                currencies.Add(new CurrencyInfo(){ Code = "KGS", DecimalDigits = 0, Description = "KGS - Kyrgyzstan Som", IsCodeHidden = false, Name = "Kyrgyzstan Som" });
                currencies.Add(new CurrencyInfo(){ Code = "KHR", DecimalDigits = 0, Description = "KHR - Cambodia Riel", IsCodeHidden = false, Name = "Cambodia Riel" });
                currencies.Add(new CurrencyInfo(){ Code = "KMF", DecimalDigits = 0, Description = "KMF - Comoro Franc", IsCodeHidden = false, Name = "Comoro Franc" });
                currencies.Add(new CurrencyInfo(){ Code = "KPW", DecimalDigits = 0, Description = "KPW - North Korean Won", IsCodeHidden = false, Name = "North Korean Won" });
                currencies.Add(new CurrencyInfo(){ Code = "KRW", DecimalDigits = 0, Description = "KRW - Korean Republic Won", IsCodeHidden = false, Name = "Korean Republic Won" });
                currencies.Add(new CurrencyInfo(){ Code = "KWD", DecimalDigits = 3, Description = "KWD - Kuwaiti Dinar", IsCodeHidden = false, Name = "Kuwaiti Dinar" });
                currencies.Add(new CurrencyInfo(){ Code = "KYD", DecimalDigits = 2, Description = "KYD - Cayman Islands Dollar", IsCodeHidden = false, Name = "Cayman Islands Dollar" });
                currencies.Add(new CurrencyInfo(){ Code = "KZT", DecimalDigits = 0, Description = "KZT - Kazakhstan Tenge", IsCodeHidden = false, Name = "Kazakhstan Tenge" });
                currencies.Add(new CurrencyInfo(){ Code = "LAK", DecimalDigits = 0, Description = "LAK - Laos Kip", IsCodeHidden = false, Name = "Laos Kip" });
                currencies.Add(new CurrencyInfo(){ Code = "LBP", DecimalDigits = 0, Description = "LBP - Lebanese Pound", IsCodeHidden = false, Name = "Lebanese Pound" });
                currencies.Add(new CurrencyInfo(){ Code = "LKR", DecimalDigits = 0, Description = "LKR - Sri Lanka Rupee", IsCodeHidden = false, Name = "Sri Lanka Rupee" });
                currencies.Add(new CurrencyInfo(){ Code = "LRD", DecimalDigits = 2, Description = "LRD - Liberian Dollar", IsCodeHidden = false, Name = "Liberian Dollar" });
                currencies.Add(new CurrencyInfo(){ Code = "LSL", DecimalDigits = 0, Description = "LSL - Lesotho Loti", IsCodeHidden = false, Name = "Lesotho Loti" });
                currencies.Add(new CurrencyInfo(){ Code = "LYD", DecimalDigits = 3, Description = "LYD - Libyan Dinar", IsCodeHidden = false, Name = "Libyan Dinar" });
                currencies.Add(new CurrencyInfo(){ Code = "MAD", DecimalDigits = 0, Description = "MAD - Moroccan Dirham", IsCodeHidden = false, Name = "Moroccan Dirham" });
                currencies.Add(new CurrencyInfo(){ Code = "MGA", DecimalDigits = 0, Description = "MGA - Malagasy Ariary", IsCodeHidden = false, Name = "Malagasy Ariary" });
                currencies.Add(new CurrencyInfo(){ Code = "MKD", DecimalDigits = 0, Description = "MKD - Macedonia Denar", IsCodeHidden = false, Name = "Macedonia Denar" });
                currencies.Add(new CurrencyInfo(){ Code = "MMK", DecimalDigits = 0, Description = "MMK - Myanmar Kyat", IsCodeHidden = false, Name = "Myanmar Kyat" });
                currencies.Add(new CurrencyInfo(){ Code = "MNT", DecimalDigits = 0, Description = "MNT - Mongolia Tughrik", IsCodeHidden = false, Name = "Mongolia Tughrik" });
                // IsCodeHidden is false on every row, including this one. A consumer filter on
                // that flag keeps all 153 rows, and setting it true on a row here is the only way
                // within this table to mark a code hidden.
                currencies.Add(new CurrencyInfo(){ Code = "MOP", DecimalDigits = 2, Description = "MOP - Macau Pataca", IsCodeHidden = false, Name = "Macau Pataca" });
                currencies.Add(new CurrencyInfo(){ Code = "MRO", DecimalDigits = 0, Description = "MRO - Mauritanian Ouguiya", IsCodeHidden = false, Name = "Mauritanian Ouguiya" });
                currencies.Add(new CurrencyInfo(){ Code = "MUR", DecimalDigits = 0, Description = "MUR - Mauritius Rupee", IsCodeHidden = false, Name = "Mauritius Rupee" });
                currencies.Add(new CurrencyInfo(){ Code = "MVR", DecimalDigits = 2, Description = "MVR - Maldives Rufiyaa", IsCodeHidden = false, Name = "Maldives Rufiyaa" });
                currencies.Add(new CurrencyInfo(){ Code = "MWK", DecimalDigits = 0, Description = "MWK - Malawi Kwacha", IsCodeHidden = false, Name = "Malawi Kwacha" });
                // Each row is its own object, and no two rows share an instance. Changing
                // DecimalDigits on the MXN row of one returned list from 0 to 2 affects only that
                // row in that caller's list, not later reads.
                currencies.Add(new CurrencyInfo(){ Code = "MXN", DecimalDigits = 0, Description = "MXN - Mexican Peso", IsCodeHidden = false, Name = "Mexican Peso" });
                currencies.Add(new CurrencyInfo(){ Code = "MYR", DecimalDigits = 2, Description = "MYR - Malaysian Ringgit", IsCodeHidden = false, Name = "Malaysian Ringgit" });
                currencies.Add(new CurrencyInfo(){ Code = "MZN", DecimalDigits = 0, Description = "MZN - Mozambique Metical", IsCodeHidden = false, Name = "Mozambique Metical" });
                currencies.Add(new CurrencyInfo(){ Code = "NAD", DecimalDigits = 0, Description = "NAD - Namibia Dollar", IsCodeHidden = false, Name = "Namibia Dollar" });
                currencies.Add(new CurrencyInfo(){ Code = "NGN", DecimalDigits = 0, Description = "NGN - Nigerian Naira", IsCodeHidden = false, Name = "Nigerian Naira" });
                currencies.Add(new CurrencyInfo(){ Code = "NIO", DecimalDigits = 2, Description = "NIO - Nicaragua Cordoba", IsCodeHidden = false, Name = "Nicaragua Cordoba" });
                currencies.Add(new CurrencyInfo(){ Code = "NOK", DecimalDigits = 0, Description = "NOK - Norwegian Krone", IsCodeHidden = false, Name = "Norwegian Krone" });
                currencies.Add(new CurrencyInfo(){ Code = "NPR", DecimalDigits = 0, Description = "NPR - Nepalese Rupee", IsCodeHidden = false, Name = "Nepalese Rupee" });
                currencies.Add(new CurrencyInfo(){ Code = "NZD", DecimalDigits = 2, Description = "NZD - New Zealand Dollar", IsCodeHidden = false, Name = "New Zealand Dollar" });
                currencies.Add(new CurrencyInfo(){ Code = "OMR", DecimalDigits = 3, Description = "OMR - Oman Rial", IsCodeHidden = false, Name = "Oman Rial" });
                currencies.Add(new CurrencyInfo(){ Code = "PAB", DecimalDigits = 2, Description = "PAB - Panamanian Balboa", IsCodeHidden = false, Name = "Panamanian Balboa" });
                currencies.Add(new CurrencyInfo(){ Code = "PEN", DecimalDigits = 2, Description = "PEN - Peruvian Nuevo Sol", IsCodeHidden = false, Name = "Peruvian Nuevo Sol" });
                currencies.Add(new CurrencyInfo(){ Code = "PGK", DecimalDigits = 2, Description = "PGK - Papua New Guinea Kina", IsCodeHidden = false, Name = "Papua New Guinea Kina" });
                currencies.Add(new CurrencyInfo(){ Code = "PHP", DecimalDigits = 0, Description = "PHP - Philippine Peso", IsCodeHidden = false, Name = "Philippine Peso" });
                currencies.Add(new CurrencyInfo(){ Code = "PKR", DecimalDigits = 0, Description = "PKR - Pakistan Rupee", IsCodeHidden = false, Name = "Pakistan Rupee" });
                currencies.Add(new CurrencyInfo(){ Code = "PLN", DecimalDigits = 2, Description = "PLN - Polish Zloty", IsCodeHidden = false, Name = "Polish Zloty" });
                currencies.Add(new CurrencyInfo(){ Code = "PYG", DecimalDigits = 0, Description = "PYG - Paraguayan Guarani", IsCodeHidden = false, Name = "Paraguayan Guarani" });
                // QAR gets 0 while its neighbour RON gets 2. Rows next to each other do not share
                // a digit count, so a bulk edit by alphabetical range would change unrelated
                // currencies.
                currencies.Add(new CurrencyInfo(){ Code = "QAR", DecimalDigits = 0, Description = "QAR - Qatari Rial", IsCodeHidden = false, Name = "Qatari Rial" });
                currencies.Add(new CurrencyInfo(){ Code = "RON", DecimalDigits = 2, Description = "RON - New Romanian Leu", IsCodeHidden = false, Name = "New Romanian Leu" });
                currencies.Add(new CurrencyInfo(){ Code = "RSD", DecimalDigits = 0, Description = "RSD - Serbian dinar", IsCodeHidden = false, Name = "Serbian dinar" });
                currencies.Add(new CurrencyInfo(){ Code = "RUB", DecimalDigits = 0, Description = "RUB - Russian Ruble", IsCodeHidden = false, Name = "Russian Ruble" });
                currencies.Add(new CurrencyInfo(){ Code = "RWF", DecimalDigits = 0, Description = "RWF - Rwanda Franc", IsCodeHidden = false, Name = "Rwanda Franc" });
                currencies.Add(new CurrencyInfo(){ Code = "SAR", DecimalDigits = 2, Description = "SAR - Saudi Riyal", IsCodeHidden = false, Name = "Saudi Riyal" });
                currencies.Add(new CurrencyInfo(){ Code = "SBD", DecimalDigits = 2, Description = "SBD - Solomon Islands Dollar", IsCodeHidden = false, Name = "Solomon Islands Dollar" });
                currencies.Add(new CurrencyInfo(){ Code = "SCR", DecimalDigits = 0, Description = "SCR - Seycelles Rupee", IsCodeHidden = false, Name = "Seycelles Rupee" });
                currencies.Add(new CurrencyInfo(){ Code = "SDG", DecimalDigits = 2, Description = "SDG - Sudanese Pound", IsCodeHidden = false, Name = "Sudanese Pound" });
                currencies.Add(new CurrencyInfo(){ Code = "SEK", DecimalDigits = 0, Description = "SEK - Swedish Krona", IsCodeHidden = false, Name = "Swedish Krona" });
                currencies.Add(new CurrencyInfo(){ Code = "SGD", DecimalDigits = 2, Description = "SGD - Singapore Dollar", IsCodeHidden = false, Name = "Singapore Dollar" });
                currencies.Add(new CurrencyInfo(){ Code = "SLL", DecimalDigits = 2, Description = "SLL - Sierra Leone Leone", IsCodeHidden = false, Name = "Sierra Leone Leone" });
                currencies.Add(new CurrencyInfo(){ Code = "SOS", DecimalDigits = 2, Description = "SOS - Somali Shilling", IsCodeHidden = false, Name = "Somali Shilling" });
                currencies.Add(new CurrencyInfo(){ Code = "SRD", DecimalDigits = 2, Description = "SRD - Surinam Dollar", IsCodeHidden = false, Name = "Surinam Dollar" });
                // SSP, like every other row here, has a key in the map (SSP to SS). A caller
                // indexing CurrencyCountryMapping with any Code from this list does not hit a
                // missing key.
                currencies.Add(new CurrencyInfo(){ Code = "SSP", DecimalDigits = 2, Description = "SSP - South Sudanese Pound", IsCodeHidden = false, Name = "South Sudanese Pound" });
                currencies.Add(new CurrencyInfo(){ Code = "STD", DecimalDigits = 0, Description = "STD - Sao Tome Dobra", IsCodeHidden = false, Name = "Sao Tome Dobra" });
                currencies.Add(new CurrencyInfo(){ Code = "SVC", DecimalDigits = 2, Description = "SVC - El Salvador Colon", IsCodeHidden = false, Name = "El Salvador Colon" });
                currencies.Add(new CurrencyInfo(){ Code = "SYP", DecimalDigits = 0, Description = "SYP - Syrian Pound", IsCodeHidden = false, Name = "Syrian Pound" });
                currencies.Add(new CurrencyInfo(){ Code = "SZL", DecimalDigits = 0, Description = "SZL - Swaziland Lilangeni", IsCodeHidden = false, Name = "Swaziland Lilangeni" });
                currencies.Add(new CurrencyInfo(){ Code = "THB", DecimalDigits = 0, Description = "THB - Thai Baht", IsCodeHidden = false, Name = "Thai Baht" });
                currencies.Add(new CurrencyInfo(){ Code = "TJS", DecimalDigits = 2, Description = "TJS - Tajikistan Somoni", IsCodeHidden = false, Name = "Tajikistan Somoni" });
                currencies.Add(new CurrencyInfo(){ Code = "TMT", DecimalDigits = 2, Description = "TMT - Turkmenistan New Manat", IsCodeHidden = false, Name = "Turkmenistan New Manat" });
                currencies.Add(new CurrencyInfo(){ Code = "TND", DecimalDigits = 3, Description = "TND - Tunisian Dinar", IsCodeHidden = false, Name = "Tunisian Dinar" });
                currencies.Add(new CurrencyInfo(){ Code = "TOP", DecimalDigits = 2, Description = "TOP - Tonga Pa Anga", IsCodeHidden = false, Name = "Tonga Pa Anga" });
                currencies.Add(new CurrencyInfo(){ Code = "TRY", DecimalDigits = 2, Description = "TRY - Turkey Lira", IsCodeHidden = false, Name = "Turkey Lira" });
                currencies.Add(new CurrencyInfo(){ Code = "TTD", DecimalDigits = 0, Description = "TTD - Trinidad Tobago Dollar", IsCodeHidden = false, Name = "Trinidad Tobago Dollar" });
                currencies.Add(new CurrencyInfo(){ Code = "TWD", DecimalDigits = 0, Description = "TWD - Taiwan New Dollar", IsCodeHidden = false, Name = "Taiwan New Dollar" });
                currencies.Add(new CurrencyInfo(){ Code = "TZS", DecimalDigits = 0, Description = "TZS - Tanzanian Shilling", IsCodeHidden = false, Name = "Tanzanian Shilling" });
                currencies.Add(new CurrencyInfo(){ Code = "UAH", DecimalDigits = 0, Description = "UAH - Ukrainian Hryvnia", IsCodeHidden = false, Name = "Ukrainian Hryvnia" });
                currencies.Add(new CurrencyInfo(){ Code = "UGX", DecimalDigits = 0, Description = "UGX - Uganda Shilling", IsCodeHidden = false, Name = "Uganda Shilling" });
                // USD maps to US in CurrencyCountryMapping. A caller can go from a CurrencyInfo to
                // a region string with CurrencyCountryMapping[row.Code], which here gives "US".
                // Each such read builds the whole dictionary again, so repeated joins benefit from
                // reading the map once into a local.
                currencies.Add(new CurrencyInfo(){ Code = "USD", DecimalDigits = 2, Description = "USD - US Dollar", IsCodeHidden = false, Name = "US Dollar" });
                currencies.Add(new CurrencyInfo(){ Code = "UYU", DecimalDigits = 2, Description = "UYU - Uruguay Peso", IsCodeHidden = false, Name = "Uruguay Peso" });
                currencies.Add(new CurrencyInfo(){ Code = "UZS", DecimalDigits = 0, Description = "UZS - Uzbekistan Som", IsCodeHidden = false, Name = "Uzbekistan Som" });
                currencies.Add(new CurrencyInfo(){ Code = "VEF", DecimalDigits = 2, Description = "VEF - Venezuelan Bolivar Fuerte", IsCodeHidden = false, Name = "Venezuelan Bolivar Fuerte" });
                currencies.Add(new CurrencyInfo(){ Code = "VND", DecimalDigits = 0, Description = "VND - Vietnamese Dong", IsCodeHidden = false, Name = "Vietnamese Dong" });
                currencies.Add(new CurrencyInfo(){ Code = "VUV", DecimalDigits = 0, Description = "VUV - Vanuatu Vatu", IsCodeHidden = false, Name = "Vanuatu Vatu" });
                currencies.Add(new CurrencyInfo(){ Code = "WST", DecimalDigits = 2, Description = "WST - Western Samoan Tala", IsCodeHidden = false, Name = "Western Samoan Tala" });
                // XAF, XCD, XOF and XPF are each shared by several territories. The map is keyed
                // by currency, so each points to exactly one value: XAF to CM, XCD to AI, XOF to
                // BJ and XPF to PF. A search of the map's values for another territory that uses
                // one of these codes finds no entry.
                currencies.Add(new CurrencyInfo(){ Code = "XAF", DecimalDigits = 0, Description = "XAF - CFA Franc Beac", IsCodeHidden = false, Name = "CFA Franc Beac" });
                // XCD maps to AI only, so a caller that derives a country from a currency gets AI
                // for every XCD amount, whichever territory it came from.
                currencies.Add(new CurrencyInfo(){ Code = "XCD", DecimalDigits = 2, Description = "XCD - E Caribbean Dollar", IsCodeHidden = false, Name = "E Caribbean Dollar" });
                currencies.Add(new CurrencyInfo(){ Code = "XOF", DecimalDigits = 0, Description = "XOF - CFA Franc Bceao", IsCodeHidden = false, Name = "CFA Franc Bceao" });
                currencies.Add(new CurrencyInfo(){ Code = "XPF", DecimalDigits = 0, Description = "XPF - CFP franc", IsCodeHidden = false, Name = "CFP franc" });
                currencies.Add(new CurrencyInfo(){ Code = "YER", DecimalDigits = 0, Description = "YER - Yemeni Rial", IsCodeHidden = false, Name = "Yemeni Rial" });
                currencies.Add(new CurrencyInfo(){ Code = "ZAR", DecimalDigits = 2, Description = "ZAR - South African Rand", IsCodeHidden = false, Name = "South African Rand" });
                currencies.Add(new CurrencyInfo(){ Code = "ZMW", DecimalDigits = 0, Description = "ZMW - Zambia Kwacha", IsCodeHidden = false, Name = "Zambia Kwacha" });
                // Last row. A new currency keeps the list in code order only if it is inserted at
                // its alphabetical place. If callers join the two tables, the new code also needs
                // a key in CurrencyCountryMapping, because that dictionary's indexer throws
                // KeyNotFoundException for a missing key.
                currencies.Add(new CurrencyInfo(){ Code = "ZWR", DecimalDigits = 2, Description = "ZWR - Zimbabwe Dollar", IsCodeHidden = false, Name = "Zimbabwe Dollar" });

                // Returned as a mutable List rather than a read-only view. Because the list is
                // rebuilt on every call, any Add, Remove or Sort a caller performs stays within
                // that caller's copy.
                return currencies;
            }
        }

        /// <summary>
        /// Expression-bodied, so like AllCurrencies it builds a new dictionary on every read. The
        /// collection initializer calls Add for each pair, so a duplicate key typed into this table
        /// would throw ArgumentException on each read of the property, not at compile time. Keys
        /// use the default ordinal, case-sensitive string comparer: ["USD"] gives "US", ["usd"]
        /// throws KeyNotFoundException, and TryGetValue returns false instead. Pairs are not
        /// written in key order, which has no effect on lookup. The values are plain two-letter
        /// strings, and XEU gives XE and XDR gives XD.
        /// </summary>
        public static Dictionary<string,string> CurrencyCountryMapping => new Dictionary<string, string>
        {
            { "AFN", "AF" },
            { "ALL", "AL" },
            { "DZD", "DZ" },
            { "AOA", "AO" },
            { "XCD", "AI" },
            { "ARS", "AR" },
            { "AMD", "AM" },
            { "AWG", "AW" },
            { "AUD", "AU" },
            { "AZN", "AZ" },
            { "BSD", "BS" },
            { "BHD", "BH" },
            { "BDT", "BD" },
            { "BBD", "BB" },
            { "BYN", "BY" },
            { "BZD", "BZ" },
            { "XOF", "BJ" },
            { "BMD", "BM" },
            { "BTN", "BT" },
            { "BOB", "BO" },
            { "BAM", "BA" },
            { "BWP", "BW" },
            { "BRL", "BR" },
            { "BND", "BN" },
            { "BGN", "BG" },
            { "BIF", "BI" },
            { "KHR", "KH" },
            { "XAF", "CM" },
            { "CAD", "CA" },
            { "CVE", "CV" },
            { "KYD", "KY" },
            { "CLP", "CL" },
            { "CNY", "CN" },
            { "COP", "CO" },
            { "KMF", "KM" },
            { "CDF", "CD" },
            { "CRC", "CR" },
            { "HRK", "HR" },
            { "CUP", "CU" },
            { "ANG", "CW" },
            { "CZK", "CZ" },
            { "DKK", "DK" },
            { "DJF", "DJ" },
            { "DOP", "DO" },
            { "EGP", "EG" },
            { "SVC", "SV" },
            { "ERN", "ER" },
            { "ETB", "ET" },
            { "EUR", "EU" },
            { "XEU", "XE" },
            { "FKP", "FK" },
            { "FJD", "FJ" },
            { "XPF", "PF" },
            { "GMD", "GM" },
            { "GEL", "GE" },
            { "GHS", "GH" },
            { "GIP", "GI" },
            { "GTQ", "GT" },
            { "GNF", "GN" },
            { "GYD", "GY" },
            { "HTG", "HT" },
            { "HNL", "HN" },
            { "HKD", "HK" },
            { "HUF", "HU" },
            { "ISK", "IS" },
            { "INR", "IN" },
            { "IDR", "ID" },
            { "IRR", "IR" },
            { "IQD", "IQ" },
            { "JMD", "JM" },
            { "JPY", "JP" },
            { "JOD", "JO" },
            { "KZT", "KZ" },
            { "KES", "KE" },
            { "KPW", "KP" },
            { "KRW", "KR" },
            { "KWD", "KW" },
            { "KGS", "KG" },
            { "LAK", "LA" },
            { "LBP", "LB" },
            { "LSL", "LS" },
            { "LRD", "LR" },
            { "LYD", "LY" },
            { "MOP", "MO" },
            { "MKD", "MK" },
            { "MGA", "MG" },
            { "MWK", "MW" },
            { "MYR", "MY" },
            { "MVR", "MV" },
            { "MRO", "MR" },
            { "MUR", "MU" },
            { "MXN", "MX" },
            { "MNT", "MN" },
            { "MAD", "MA" },
            { "MZN", "MZ" },
            { "MMK", "MM" },
            { "NAD", "NA" },
            { "NPR", "NP" },
            { "NZD", "NZ" },
            { "NIO", "NI" },
            { "NGN", "NG" },
            { "NOK", "NO" },
            { "OMR", "OM" },
            { "PKR", "PK" },
            { "PAB", "PA" },
            { "PGK", "PG" },
            { "PYG", "PY" },
            { "PEN", "PE" },
            { "PHP", "PH" },
            { "PLN", "PL" },
            { "QAR", "QA" },
            { "RON", "RO" },
            { "RUB", "RU" },
            { "RWF", "RW" },
            { "WST", "WS" },
            { "STD", "ST" },
            { "SAR", "SA" },
            { "RSD", "RS" },
            { "SCR", "SC" },
            { "SLL", "SL" },
            { "SGD", "SG" },
            { "SBD", "SB" },
            { "SOS", "SO" },
            { "ZAR", "ZA" },
            { "SSP", "SS" },
            { "XDR", "XD" },
            { "LKR", "LK" },
            { "SHP", "SH" },
            { "SDG", "SD" },
            { "SRD", "SR" },
            { "SZL", "SZ" },
            { "SEK", "SE" },
            { "CHF", "CH" },
            { "SYP", "SY" },
            { "TWD", "TW" },
            { "TJS", "TJ" },
            { "TZS", "TZ" },
            { "THB", "TH" },
            { "TOP", "TO" },
            { "TTD", "TT" },
            { "TND", "TN" },
            { "TRY", "TR" },
            { "TMT", "TM" },
            { "UGX", "UG" },
            { "UAH", "UA" },
            { "GBP", "GB" },
            { "USD", "US" },
            { "AED", "AE" },
            { "UYU", "UY" },
            { "UZS", "UZ" },
            { "VUV", "VU"},
            { "VEF", "VE" },
            { "VND", "VN" },
            { "YER", "YE" },
            { "ZMW", "ZM" },
            { "ZWR", "ZW" }
        };
    }
}
