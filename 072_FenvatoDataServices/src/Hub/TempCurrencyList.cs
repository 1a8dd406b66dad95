/*
 * Builds a fixed catalogue of 184 currency entries through one static, get-only property, creating
 * a new List<CurrencyInfo> on every read. Each entry is made with an object initializer that sets
 * a three-letter Code, a DecimalDigits value from 0 to 3, a Description, an IsCodeHidden flag that
 * is false on every entry, and a Name. In every entry the Description literal is the Code, a
 * space, a hyphen, a space and then the Name. The class has no fields, so calls share no state and
 * need no setup or order: each read runs the same Add calls from scratch. Entries are added in
 * strictly ascending Code order, so the returned list comes back sorted and each Code appears only
 * once.
 */
namespace Fenvato.DataServices.Hub
{
    using System.Collections.Generic;

    using Fenvato.Core.Domain;

    /// <summary>
    /// A temporary list of currencies
    /// </summary>
    public static class TempCurrencyList
    {
        /// <summary>
        /// The all currencies.
        /// </summary>
        public static List<CurrencyInfo> AllCurrencies
        {
            // Each access allocates a new list and 184 new CurrencyInfo objects. A caller can
            // sort, remove from or edit the result without changing what the next read returns.
            // Two reads never return the same reference, so comparing two results with == or
            // ReferenceEquals gives false even though their contents match. Code that reads the
            // property inside a loop rebuilds the whole list on every pass.
            get
            {
                // The list is a local created with the default capacity, so it grows as the 184
                // items are appended. Nothing outside this getter holds it. Two threads reading
                // the property at the same time each build and receive their own list, with no
                // shared object between them.
                List<CurrencyInfo> all = new List<CurrencyInfo>();
                // Add appends to the end, so an entry's index equals its place in this sequence.
                // ADP is at index 0 and ZWR, the last entry, is at index 183. Description is a
                // separate literal rather than being computed, so editing Code or Name here does
                // not update it. For example, "ADP" and "Andorran Peseta" must be kept in step
                // with "ADP - Andorran Peseta" by hand. IsCodeHidden is false on every entry, so
                // filtering the list on that flag removes nothing.
                all.Add(new CurrencyInfo { Code = "ADP", DecimalDigits = 0, Description = "ADP - Andorran Peseta", IsCodeHidden = false, Name = "Andorran Peseta" });
                all.Add(new CurrencyInfo { Code = "AED", DecimalDigits = 0, Description = "AED - UAE Dirham", IsCodeHidden = false, Name = "UAE Dirham" });
                all.Add(new CurrencyInfo { Code = "AFN", DecimalDigits = 0, Description = "AFN - Afghanistan Afghani", IsCodeHidden = false, Name = "Afghanistan Afghani" });
                all.Add(new CurrencyInfo { Code = "ALL", DecimalDigits = 0, Description = "ALL - Albanian Lek", IsCodeHidden = false, Name = "Albanian Lek" });
                all.Add(new CurrencyInfo { Code = "AMD", DecimalDigits = 0, Description = "AMD - Armenian Dram", IsCodeHidden = false, Name = "Armenian Dram" });
                all.Add(new CurrencyInfo { Code = "ANG", DecimalDigits = 0, Description = "ANG - Netherlands Antillies Guilder", IsCodeHidden = false, Name = "Netherlands Antillies Guilder" });
                all.Add(new CurrencyInfo { Code = "AOA", DecimalDigits = 0, Description = "AOA - Kwanza", IsCodeHidden = false, Name = "Kwanza" });
                // ARS is the first entry with DecimalDigits 2. The seven entries before it, ADP
                // through AOA, all carry 0. Digit values are therefore mixed throughout the list
                // rather than grouped, and code that reads this property must handle any of them
                // at any index.
                all.Add(new CurrencyInfo { Code = "ARS", DecimalDigits = 2, Description = "ARS - Argentine Peso", IsCodeHidden = false, Name = "Argentine Peso" });
                all.Add(new CurrencyInfo { Code = "ATS", DecimalDigits = 2, Description = "ATS - Austrian Schilling", IsCodeHidden = false, Name = "Austrian Schilling" });
                all.Add(new CurrencyInfo { Code = "AUD", DecimalDigits = 2, Description = "AUD - Australian Dollar", IsCodeHidden = false, Name = "Australian Dollar" });
                all.Add(new CurrencyInfo { Code = "AWG", DecimalDigits = 0, Description = "AWG - Aruban Guilder", IsCodeHidden = false, Name = "Aruban Guilder" });
                all.Add(new CurrencyInfo { Code = "AZN", DecimalDigits = 2, Description = "AZN - Azerbaijanian Manat", IsCodeHidden = false, Name = "Azerbaijanian Manat" });
                all.Add(new CurrencyInfo { Code = "BAM", DecimalDigits = 0, Description = "BAM - Convertable Marks", IsCodeHidden = false, Name = "Convertable Marks" });
                all.Add(new CurrencyInfo { Code = "BBD", DecimalDigits = 2, Description = "BBD - Barbados Dollar", IsCodeHidden = false, Name = "Barbados Dollar" });
                all.Add(new CurrencyInfo { Code = "BDT", DecimalDigits = 0, Description = "BDT - Bangladesh Taka", IsCodeHidden = false, Name = "Bangladesh Taka" });
                all.Add(new CurrencyInfo { Code = "BEF", DecimalDigits = 0, Description = "BEF - Belgian Franc", IsCodeHidden = false, Name = "Belgian Franc" });
                all.Add(new CurrencyInfo { Code = "BGN", DecimalDigits = 2, Description = "BGN - Bulgarian Lev", IsCodeHidden = false, Name = "Bulgarian Lev" });
                // BHD is the first of seven entries whose DecimalDigits is 3. The others are CDF,
                // IQD, KWD, LYD, OMR and TND. Any switch or lookup table keyed on DecimalDigits
                // has to cover 3 as well as 0 and 2.
                all.Add(new CurrencyInfo { Code = "BHD", DecimalDigits = 3, Description = "BHD - Bahraini Dinar", IsCodeHidden = false, Name = "Bahraini Dinar" });
                all.Add(new CurrencyInfo { Code = "BIF", DecimalDigits = 0, Description = "BIF - Burundi Franc", IsCodeHidden = false, Name = "Burundi Franc" });
                all.Add(new CurrencyInfo { Code = "BMD", DecimalDigits = 2, Description = "BMD - Bermuda Dollar", IsCodeHidden = false, Name = "Bermuda Dollar" });
                all.Add(new CurrencyInfo { Code = "BND", DecimalDigits = 2, Description = "BND - Brunei Dollar", IsCodeHidden = false, Name = "Brunei Dollar" });
                all.Add(new CurrencyInfo { Code = "BOB", DecimalDigits = 2, Description = "BOB - Bolivian Boliviano", IsCodeHidden = false, Name = "Bolivian Boliviano" });
                all.Add(new CurrencyInfo { Code = "BRL", DecimalDigits = 2, Description = "BRL - Brazilian Real", IsCodeHidden = false, Name = "Brazilian Real" });
                all.Add(new CurrencyInfo { Code = "BSD", DecimalDigits = 2, Description = "BSD - Bahamian Dollar", IsCodeHidden = false, Name = "Bahamian Dollar" });
                all.Add(new CurrencyInfo { Code = "BTN", DecimalDigits = 0, Description = "BTN - Bhutan Ngultrum", IsCodeHidden = false, Name = "Bhutan Ngultrum" });
                all.Add(new CurrencyInfo { Code = "BWP", DecimalDigits = 2, Description = "BWP - Botswana Pula", IsCodeHidden = false, Name = "Botswana Pula" });
                // BYN and the next entry, BYR, both use the Name "Belarusian Ruble" (and so the
                // same text after the hyphen in Description). Name is therefore not a unique key.
                // A search by Name finds BYN first because it comes earlier in list order.
                // ToDictionary keyed on Name would throw ArgumentException on the second
                // occurrence. Code stays unique, so keying on Code works for both entries.
                all.Add(new CurrencyInfo { Code = "BYN", DecimalDigits = 0, Description = "BYN - Belarusian Ruble", IsCodeHidden = false, Name = "Belarusian Ruble" });
                all.Add(new CurrencyInfo { Code = "BYR", DecimalDigits = 0, Description = "BYR - Belarusian Ruble", IsCodeHidden = false, Name = "Belarusian Ruble" });
                all.Add(new CurrencyInfo { Code = "BZD", DecimalDigits = 2, Description = "BZD - Belize Dollar", IsCodeHidden = false, Name = "Belize Dollar" });
                all.Add(new CurrencyInfo { Code = "CAD", DecimalDigits = 2, Description = "CAD - Canadian Dollar", IsCodeHidden = false, Name = "Canadian Dollar" });
                // CDF carries DecimalDigits 3. Its neighbours CAD and CHF carry 2, which shows
                // again that adjacent entries in Code order do not share a digit value.
                all.Add(new CurrencyInfo { Code = "CDF", DecimalDigits = 3, Description = "CDF - Franc Congolais", IsCodeHidden = false, Name = "Franc Congolais" });
                all.Add(new CurrencyInfo { Code = "CHF", DecimalDigits = 2, Description = "CHF - Swiss Franc", IsCodeHidden = false, Name = "Swiss Franc" });
                all.Add(new CurrencyInfo { Code = "CLP", DecimalDigits = 0, Description = "CLP - Chilean Peso", IsCodeHidden = false, Name = "Chilean Peso" });
                all.Add(new CurrencyInfo { Code = "CNY", DecimalDigits = 0, Description = "CNY - Chinese Yuan", IsCodeHidden = false, Name = "Chinese Yuan" });
                all.Add(new CurrencyInfo { Code = "COP", DecimalDigits = 0, Description = "COP - Colombia Peso", IsCodeHidden = false, Name = "Colombia Peso" });
                all.Add(new CurrencyInfo { Code = "CRC", DecimalDigits = 0, Description = "CRC - Costa Rican Colon", IsCodeHidden = false, Name = "Costa Rican Colon" });
                // CSD and RSD (further down) have different Names, "Serbia Dinar" and "Serbian
                // dinar". A Name-based match, even one that ignores case, treats them as two
                // separate currencies.
                all.Add(new CurrencyInfo { Code = "CSD", DecimalDigits = 2, Description = "CSD - Serbia Dinar", IsCodeHidden = false, Name = "Serbia Dinar" });
                all.Add(new CurrencyInfo { Code = "CUP", DecimalDigits = 2, Description = "CUP - Cuban Peso", IsCodeHidden = false, Name = "Cuban Peso" });
                all.Add(new CurrencyInfo { Code = "CVE", DecimalDigits = 0, Description = "CVE - Cape Verde Escudo", IsCodeHidden = false, Name = "Cape Verde Escudo" });
                all.Add(new CurrencyInfo { Code = "CYP", DecimalDigits = 0, Description = "CYP - Cyprus Pound", IsCodeHidden = false, Name = "Cyprus Pound" });
                all.Add(new CurrencyInfo { Code = "CZK", DecimalDigits = 0, Description = "CZK - Czech Koruna", IsCodeHidden = false, Name = "Czech Koruna" });
                all.Add(new CurrencyInfo { Code = "DEM", DecimalDigits = 2, Description = "DEM - Deutsche Mark", IsCodeHidden = false, Name = "Deutsche Mark" });
                all.Add(new CurrencyInfo { Code = "DJF", DecimalDigits = 0, Description = "DJF - Djibouti Franc", IsCodeHidden = false, Name = "Djibouti Franc" });
                all.Add(new CurrencyInfo { Code = "DKK", DecimalDigits = 0, Description = "DKK - Danish Krone", IsCodeHidden = false, Name = "Danish Krone" });
                all.Add(new CurrencyInfo { Code = "DOP", DecimalDigits = 0, Description = "DOP - Dominican Peso", IsCodeHidden = false, Name = "Dominican Peso" });
                all.Add(new CurrencyInfo { Code = "DZD", DecimalDigits = 0, Description = "DZD - Algerian Dinar", IsCodeHidden = false, Name = "Algerian Dinar" });
                all.Add(new CurrencyInfo { Code = "EEK", DecimalDigits = 2, Description = "EEK - Estonian Kroon", IsCodeHidden = false, Name = "Estonian Kroon" });
                all.Add(new CurrencyInfo { Code = "EGP", DecimalDigits = 2, Description = "EGP - Egyptian Pound", IsCodeHidden = false, Name = "Egyptian Pound" });
                all.Add(new CurrencyInfo { Code = "ERN", DecimalDigits = 0, Description = "ERN - Eritrea Nakfa", IsCodeHidden = false, Name = "Eritrea Nakfa" });
                all.Add(new CurrencyInfo { Code = "ESP", DecimalDigits = 0, Description = "ESP - Spanish Pesetas", IsCodeHidden = false, Name = "Spanish Pesetas" });
                all.Add(new CurrencyInfo { Code = "ETB", DecimalDigits = 0, Description = "ETB - Ethiopian Birr", IsCodeHidden = false, Name = "Ethiopian Birr" });
                // Worked lookup: Find(c => c.Code == "EUR") returns this entry, with DecimalDigits
                // 2, Name "Euro" and Description "EUR - Euro". String == in C# is ordinal and
                // case-sensitive. Because every Code here is upper case, searching for "eur" finds
                // nothing unless the comparison ignores case.
                all.Add(new CurrencyInfo { Code = "EUR", DecimalDigits = 2, Description = "EUR - Euro", IsCodeHidden = false, Name = "Euro" });
                all.Add(new CurrencyInfo { Code = "FIM", DecimalDigits = 2, Description = "FIM - Finnish Markka", IsCodeHidden = false, Name = "Finnish Markka" });
                all.Add(new CurrencyInfo { Code = "FJD", DecimalDigits = 2, Description = "FJD - Fiji Dollar", IsCodeHidden = false, Name = "Fiji Dollar" });
                all.Add(new CurrencyInfo { Code = "FKP", DecimalDigits = 2, Description = "FKP - Falkland Islands Pound", IsCodeHidden = false, Name = "Falkland Islands Pound" });
                all.Add(new CurrencyInfo { Code = "FRF", DecimalDigits = 2, Description = "FRF - French Franc", IsCodeHidden = false, Name = "French Franc" });
                // The Name and Description keep their casing exactly as written, here a lower-case
                // "kingdom". Any display or comparison that uses these strings sees that spelling
                // as it is.
                all.Add(new CurrencyInfo { Code = "GBP", DecimalDigits = 2, Description = "GBP - United kingdom Pound", IsCodeHidden = false, Name = "United kingdom Pound" });
                all.Add(new CurrencyInfo { Code = "GEL", DecimalDigits = 2, Description = "GEL - Georgian Lari", IsCodeHidden = false, Name = "Georgian Lari" });
                all.Add(new CurrencyInfo { Code = "GHS", DecimalDigits = 2, Description = "GHS - Ghana Cedi", IsCodeHidden = false, Name = "Ghana Cedi" });
                all.Add(new CurrencyInfo { Code = "GIP", DecimalDigits = 2, Description = "GIP - Gibraltar Pound", IsCodeHidden = false, Name = "Gibraltar Pound" });
                all.Add(new CurrencyInfo { Code = "GMD", DecimalDigits = 2, Description = "GMD - Gambian Dalasi", IsCodeHidden = false, Name = "Gambian Dalasi" });
                all.Add(new CurrencyInfo { Code = "GNF", DecimalDigits = 0, Description = "GNF - Guinea Franc", IsCodeHidden = false, Name = "Guinea Franc" });
                all.Add(new CurrencyInfo { Code = "GRD", DecimalDigits = 0, Description = "GRD - Greek Drachma", IsCodeHidden = false, Name = "Greek Drachma" });
                all.Add(new CurrencyInfo { Code = "GTQ", DecimalDigits = 2, Description = "GTQ - Guatemala Quetzal", IsCodeHidden = false, Name = "Guatemala Quetzal" });
                all.Add(new CurrencyInfo { Code = "GWP", DecimalDigits = 2, Description = "GWP - Guinea-Bissau Peso", IsCodeHidden = false, Name = "Guinea-Bissau Peso" });
                all.Add(new CurrencyInfo { Code = "GYD", DecimalDigits = 0, Description = "GYD - Guyana Dollar", IsCodeHidden = false, Name = "Guyana Dollar" });
                all.Add(new CurrencyInfo { Code = "HKD", DecimalDigits = 0, Description = "HKD - Hong Kong Dollar", IsCodeHidden = false, Name = "Hong Kong Dollar" });
                all.Add(new CurrencyInfo { Code = "HNL", DecimalDigits = 2, Description = "HNL - Honduran Lempira", IsCodeHidden = false, Name = "Honduran Lempira" });
                all.Add(new CurrencyInfo { Code = "HRK", DecimalDigits = 2, Description = "HRK - Croatian Kuna", IsCodeHidden = false, Name = "Croatian Kuna" });
                all.Add(new CurrencyInfo { Code = "HTG", DecimalDigits = 2, Description = "HTG - Haitian Gourde", IsCodeHidden = false, Name = "Haitian Gourde" });
                all.Add(new CurrencyInfo { Code = "HUF", DecimalDigits = 0, Description = "HUF - Hungarian Forint", IsCodeHidden = false, Name = "Hungarian Forint" });
                all.Add(new CurrencyInfo { Code = "IDR", DecimalDigits = 0, Description = "IDR - Indonesian Rupiah", IsCodeHidden = false, Name = "Indonesian Rupiah" });
                all.Add(new CurrencyInfo { Code = "IEP", DecimalDigits = 2, Description = "IEP - Irish Pound", IsCodeHidden = false, Name = "Irish Pound" });
                all.Add(new CurrencyInfo { Code = "ILS", DecimalDigits = 0, Description = "ILS - Israeli Shekel", IsCodeHidden = false, Name = "Israeli Shekel" });
                all.Add(new CurrencyInfo { Code = "INR", DecimalDigits = 0, Description = "INR - Indian Rupee", IsCodeHidden = false, Name = "Indian Rupee" });
                all.Add(new CurrencyInfo { Code = "IQD", DecimalDigits = 3, Description = "IQD - Iraqi Dinar", IsCodeHidden = false, Name = "Iraqi Dinar" });
                all.Add(new CurrencyInfo { Code = "IRR", DecimalDigits = 0, Description = "IRR - Iranian Rial", IsCodeHidden = false, Name = "Iranian Rial" });
                all.Add(new CurrencyInfo { Code = "ISK", DecimalDigits = 0, Description = "ISK - Iceland Krona", IsCodeHidden = false, Name = "Iceland Krona" });
                all.Add(new CurrencyInfo { Code = "ITL", DecimalDigits = 0, Description = "ITL - Italian Lira", IsCodeHidden = false, Name = "Italian Lira" });
                all.Add(new CurrencyInfo { Code = "JMD", DecimalDigits = 0, Description = "JMD - Jamaican Dollar", IsCodeHidden = false, Name = "Jamaican Dollar" });
                all.Add(new CurrencyInfo { Code = "JOD", DecimalDigits = 2, Description = "JOD - Jordanian Dinar", IsCodeHidden = false, Name = "Jordanian Dinar" });
                all.Add(new CurrencyInfo { Code = "JPY", DecimalDigits = 0, Description = "JPY - Japanese Yen", IsCodeHidden = false, Name = "Japanese Yen" });
                all.Add(new CurrencyInfo { Code = "KES", DecimalDigits = 0, Description = "KES - Kenyan Shilling", IsCodeHidden = false, Name = "Kenyan Shilling" });
                all.Add(new CurrencyInfo { Code = "KGS", DecimalDigits = 0, Description = "KGS - Kyrgyzstan Som", IsCodeHidden = false, Name = "Kyrgyzstan Som" });
                all.Add(new CurrencyInfo { Code = "KHR", DecimalDigits = 0, Description = "KHR - Cambodia Riel", IsCodeHidden = false, Name = "Cambodia Riel" });
                all.Add(new CurrencyInfo { Code = "KMF", DecimalDigits = 0, Description = "KMF - Comoro Franc", IsCodeHidden = false, Name = "Comoro Franc" });
                all.Add(new CurrencyInfo { Code = "KPW", DecimalDigits = 0, Description = "KPW - North Korean Won", IsCodeHidden = false, Name = "North Korean Won" });
                all.Add(new CurrencyInfo { Code = "KRW", DecimalDigits = 0, Description = "KRW - Korean Republic Won", IsCodeHidden = false, Name = "Korean Republic Won" });
                // KWD carries DecimalDigits 3 and sits between KRW (0) and KYD (2) in Code order.
                all.Add(new CurrencyInfo { Code = "KWD", DecimalDigits = 3, Description = "KWD - Kuwaiti Dinar", IsCodeHidden = false, Name = "Kuwaiti Dinar" });
                all.Add(new CurrencyInfo { Code = "KYD", DecimalDigits = 2, Description = "KYD - Cayman Islands Dollar", IsCodeHidden = false, Name = "Cayman Islands Dollar" });
                all.Add(new CurrencyInfo { Code = "KZT", DecimalDigits = 0, Description = "KZT - Kazakhstan Tenge", IsCodeHidden = false, Name = "Kazakhstan Tenge" });
                all.Add(new CurrencyInfo { Code = "LAK", DecimalDigits = 0, Description = "LAK - Laos Kip", IsCodeHidden = false, Name = "Laos Kip" });
                all.Add(new CurrencyInfo { Code = "LBP", DecimalDigits = 0, Description = "LBP - Lebanese Pound", IsCodeHidden = false, Name = "Lebanese Pound" });
                all.Add(new CurrencyInfo { Code = "LKR", DecimalDigits = 0, Description = "LKR - Sri Lanka Rupee", IsCodeHidden = false, Name = "Sri Lanka Rupee" });
                all.Add(new CurrencyInfo { Code = "LRD", DecimalDigits = 2, Description = "LRD - Liberian Dollar", IsCodeHidden = false, Name = "Liberian Dollar" });
                all.Add(new CurrencyInfo { Code = "LSL", DecimalDigits = 0, Description = "LSL - Lesotho Loti", IsCodeHidden = false, Name = "Lesotho Loti" });
                all.Add(new CurrencyInfo { Code = "LTL", DecimalDigits = 0, Description = "LTL - Lithuanian Litas", IsCodeHidden = false, Name = "Lithuanian Litas" });
                all.Add(new CurrencyInfo { Code = "LUF", DecimalDigits = 0, Description = "LUF - Luxembourg Franc", IsCodeHidden = false, Name = "Luxembourg Franc" });
                all.Add(new CurrencyInfo { Code = "LVL", DecimalDigits = 2, Description = "LVL - Latvian Lats", IsCodeHidden = false, Name = "Latvian Lats" });
                // LYD is another entry with DecimalDigits 3. It is placed by its code between LVL
                // and MAD, not grouped with the other three-digit entries.
                all.Add(new CurrencyInfo { Code = "LYD", DecimalDigits = 3, Description = "LYD - Libyan Dinar", IsCodeHidden = false, Name = "Libyan Dinar" });
                all.Add(new CurrencyInfo { Code = "MAD", DecimalDigits = 0, Description = "MAD - Moroccan Dirham", IsCodeHidden = false, Name = "Moroccan Dirham" });
                all.Add(new CurrencyInfo { Code = "MDL", DecimalDigits = 2, Description = "MDL - Moldovan Leu", IsCodeHidden = false, Name = "Moldovan Leu" });
                all.Add(new CurrencyInfo { Code = "MGA", DecimalDigits = 0, Description = "MGA - Malagasy Ariary", IsCodeHidden = false, Name = "Malagasy Ariary" });
                all.Add(new CurrencyInfo { Code = "MKD", DecimalDigits = 0, Description = "MKD - Macedonia Denar", IsCodeHidden = false, Name = "Macedonia Denar" });
                all.Add(new CurrencyInfo { Code = "MMK", DecimalDigits = 0, Description = "MMK - Myanmar Kyat", IsCodeHidden = false, Name = "Myanmar Kyat" });
                all.Add(new CurrencyInfo { Code = "MNT", DecimalDigits = 0, Description = "MNT - Mongolia Tughrik", IsCodeHidden = false, Name = "Mongolia Tughrik" });
                all.Add(new CurrencyInfo { Code = "MOP", DecimalDigits = 2, Description = "MOP - Macau Pataca", IsCodeHidden = false, Name = "Macau Pataca" });
                all.Add(new CurrencyInfo { Code = "MRO", DecimalDigits = 0, Description = "MRO - Mauritanian Ouguiya", IsCodeHidden = false, Name = "Mauritanian Ouguiya" });
                all.Add(new CurrencyInfo { Code = "MTL", DecimalDigits = 2, Description = "MTL - Maltese Lira", IsCodeHidden = false, Name = "Maltese Lira" });
                all.Add(new CurrencyInfo { Code = "MUR", DecimalDigits = 0, Description = "MUR - Mauritius Rupee", IsCodeHidden = false, Name = "Mauritius Rupee" });
                all.Add(new CurrencyInfo { Code = "MVR", DecimalDigits = 2, Description = "MVR - Maldives Rufiyaa", IsCodeHidden = false, Name = "Maldives Rufiyaa" });
                all.Add(new CurrencyInfo { Code = "MWK", DecimalDigits = 0, Description = "MWK - Malawi Kwacha", IsCodeHidden = false, Name = "Malawi Kwacha" });
                all.Add(new CurrencyInfo { Code = "MXN", DecimalDigits = 0, Description = "MXN - Mexican Peso", IsCodeHidden = false, Name = "Mexican Peso" });
                all.Add(new CurrencyInfo { Code = "MYR", DecimalDigits = 2, Description = "MYR - Malaysian Ringgit", IsCodeHidden = false, Name = "Malaysian Ringgit" });
                all.Add(new CurrencyInfo { Code = "MZN", DecimalDigits = 0, Description = "MZN - Mozambique Metical", IsCodeHidden = false, Name = "Mozambique Metical" });
                all.Add(new CurrencyInfo { Code = "NAD", DecimalDigits = 0, Description = "NAD - Namibia Dollar", IsCodeHidden = false, Name = "Namibia Dollar" });
                all.Add(new CurrencyInfo { Code = "NGN", DecimalDigits = 0, Description = "NGN - Nigerian Naira", IsCodeHidden = false, Name = "Nigerian Naira" });
                all.Add(new CurrencyInfo { Code = "NIO", DecimalDigits = 2, Description = "NIO - Nicaragua Cordoba", IsCodeHidden = false, Name = "Nicaragua Cordoba" });
                all.Add(new CurrencyInfo { Code = "NLG", DecimalDigits = 2, Description = "NLG - Netherlands Guilder", IsCodeHidden = false, Name = "Netherlands Guilder" });
                all.Add(new CurrencyInfo { Code = "NOK", DecimalDigits = 0, Description = "NOK - Norwegian Krone", IsCodeHidden = false, Name = "Norwegian Krone" });
                all.Add(new CurrencyInfo { Code = "NPR", DecimalDigits = 0, Description = "NPR - Nepalese Rupee", IsCodeHidden = false, Name = "Nepalese Rupee" });
                all.Add(new CurrencyInfo { Code = "NZD", DecimalDigits = 2, Description = "NZD - New Zealand Dollar", IsCodeHidden = false, Name = "New Zealand Dollar" });
                // OMR carries DecimalDigits 3. It is the only entry whose code starts with O, so
                // it falls between NZD and PAB.
                all.Add(new CurrencyInfo { Code = "OMR", DecimalDigits = 3, Description = "OMR - Oman Rial", IsCodeHidden = false, Name = "Oman Rial" });
                all.Add(new CurrencyInfo { Code = "PAB", DecimalDigits = 2, Description = "PAB - Panamanian Balboa", IsCodeHidden = false, Name = "Panamanian Balboa" });
                all.Add(new CurrencyInfo { Code = "PEN", DecimalDigits = 2, Description = "PEN - Peruvian Nuevo Sol", IsCodeHidden = false, Name = "Peruvian Nuevo Sol" });
                all.Add(new CurrencyInfo { Code = "PGK", DecimalDigits = 2, Description = "PGK - Papua New Guinea Kina", IsCodeHidden = false, Name = "Papua New Guinea Kina" });
                all.Add(new CurrencyInfo { Code = "PHP", DecimalDigits = 0, Description = "PHP - Philippine Peso", IsCodeHidden = false, Name = "Philippine Peso" });
                all.Add(new CurrencyInfo { Code = "PKR", DecimalDigits = 0, Description = "PKR - Pakistan Rupee", IsCodeHidden = false, Name = "Pakistan Rupee" });
                all.Add(new CurrencyInfo { Code = "PLN", DecimalDigits = 2, Description = "PLN - Polish Zloty", IsCodeHidden = false, Name = "Polish Zloty" });
                all.Add(new CurrencyInfo { Code = "PSZ", DecimalDigits = 2, Description = "PSZ - Palestinian Zits", IsCodeHidden = false, Name = "Palestinian Zits" });
                // PTE is the only entry with DecimalDigits 1. The full set of values in the list
                // is therefore 0, 1, 2 and 3, and code that branches on this field must handle all
                // four.
                all.Add(new CurrencyInfo { Code = "PTE", DecimalDigits = 1, Description = "PTE - Portuguese Escudo", IsCodeHidden = false, Name = "Portuguese Escudo" });
                all.Add(new CurrencyInfo { Code = "PYG", DecimalDigits = 0, Description = "PYG - Paraguayan Guarani", IsCodeHidden = false, Name = "Paraguayan Guarani" });
                all.Add(new CurrencyInfo { Code = "QAR", DecimalDigits = 0, Description = "QAR - Qatari Rial", IsCodeHidden = false, Name = "Qatari Rial" });
                all.Add(new CurrencyInfo { Code = "RON", DecimalDigits = 2, Description = "RON - New Romanian Leu", IsCodeHidden = false, Name = "New Romanian Leu" });
                // RSD is kept separate from the earlier CSD entry by both Code and Name. Each has
                // its own DecimalDigits value, 0 here and 2 on CSD.
                all.Add(new CurrencyInfo { Code = "RSD", DecimalDigits = 0, Description = "RSD - Serbian dinar", IsCodeHidden = false, Name = "Serbian dinar" });
                all.Add(new CurrencyInfo { Code = "RUB", DecimalDigits = 0, Description = "RUB - Russian Ruble", IsCodeHidden = false, Name = "Russian Ruble" });
                all.Add(new CurrencyInfo { Code = "RWF", DecimalDigits = 0, Description = "RWF - Rwanda Franc", IsCodeHidden = false, Name = "Rwanda Franc" });
                all.Add(new CurrencyInfo { Code = "SAR", DecimalDigits = 2, Description = "SAR - Saudi Riyal", IsCodeHidden = false, Name = "Saudi Riyal" });
                all.Add(new CurrencyInfo { Code = "SBD", DecimalDigits = 2, Description = "SBD - Solomon Islands Dollar", IsCodeHidden = false, Name = "Solomon Islands Dollar" });
                all.Add(new CurrencyInfo { Code = "SCR", DecimalDigits = 0, Description = "SCR - Seycelles Rupee", IsCodeHidden = false, Name = "Seycelles Rupee" });
                // SDD and SDG are adjacent and both have DecimalDigits 2, but their Names differ
                // ("Sudan Dinar" and "Sudanese Pound"). A lookup by either Code or Name finds
                // exactly one of them.
                all.Add(new CurrencyInfo { Code = "SDD", DecimalDigits = 2, Description = "SDD - Sudan Dinar", IsCodeHidden = false, Name = "Sudan Dinar" });
                all.Add(new CurrencyInfo { Code = "SDG", DecimalDigits = 2, Description = "SDG - Sudanese Pound", IsCodeHidden = false, Name = "Sudanese Pound" });
                all.Add(new CurrencyInfo { Code = "SEK", DecimalDigits = 0, Description = "SEK - Swedish Krona", IsCodeHidden = false, Name = "Swedish Krona" });
                all.Add(new CurrencyInfo { Code = "SGD", DecimalDigits = 2, Description = "SGD - Singapore Dollar", IsCodeHidden = false, Name = "Singapore Dollar" });
                all.Add(new CurrencyInfo { Code = "SIT", DecimalDigits = 2, Description = "SIT - Slovenia Tolar", IsCodeHidden = false, Name = "Slovenia Tolar" });
                all.Add(new CurrencyInfo { Code = "SKK", DecimalDigits = 2, Description = "SKK - Slovak Koruna", IsCodeHidden = false, Name = "Slovak Koruna" });
                all.Add(new CurrencyInfo { Code = "SLL", DecimalDigits = 2, Description = "SLL - Sierra Leone Leone", IsCodeHidden = false, Name = "Sierra Leone Leone" });
                all.Add(new CurrencyInfo { Code = "SOS", DecimalDigits = 2, Description = "SOS - Somali Shilling", IsCodeHidden = false, Name = "Somali Shilling" });
                all.Add(new CurrencyInfo { Code = "SRD", DecimalDigits = 2, Description = "SRD - Surinam Dollar", IsCodeHidden = false, Name = "Surinam Dollar" });
                all.Add(new CurrencyInfo { Code = "SSP", DecimalDigits = 2, Description = "SSP - South Sudanese Pound", IsCodeHidden = false, Name = "South Sudanese Pound" });
                all.Add(new CurrencyInfo { Code = "STD", DecimalDigits = 0, Description = "STD - Sao Tome Dobra", IsCodeHidden = false, Name = "Sao Tome Dobra" });
                all.Add(new CurrencyInfo { Code = "SVC", DecimalDigits = 2, Description = "SVC - El Salvador Colon", IsCodeHidden = false, Name = "El Salvador Colon" });
                all.Add(new CurrencyInfo { Code = "SYP", DecimalDigits = 0, Description = "SYP - Syrian Pound", IsCodeHidden = false, Name = "Syrian Pound" });
                all.Add(new CurrencyInfo { Code = "SZL", DecimalDigits = 0, Description = "SZL - Swaziland Lilangeni", IsCodeHidden = false, Name = "Swaziland Lilangeni" });
                all.Add(new CurrencyInfo { Code = "THB", DecimalDigits = 0, Description = "THB - Thai Baht", IsCodeHidden = false, Name = "Thai Baht" });
                all.Add(new CurrencyInfo { Code = "TJS", DecimalDigits = 2, Description = "TJS - Tajikistan Somoni", IsCodeHidden = false, Name = "Tajikistan Somoni" });
                all.Add(new CurrencyInfo { Code = "TMM", DecimalDigits = 2, Description = "TMM - Turkmenistan Manat", IsCodeHidden = false, Name = "Turkmenistan Manat" });
                // TMT follows TMM, and the Names differ only by the word "New". An exact Name
                // match tells them apart, but a contains-style text search for "Turkmenistan
                // Manat" matches both, in the order TMM then TMT.
                all.Add(new CurrencyInfo { Code = "TMT", DecimalDigits = 2, Description = "TMT - Turkmenistan New Manat", IsCodeHidden = false, Name = "Turkmenistan New Manat" });
                // TND is the last of the seven entries with DecimalDigits 3.
                all.Add(new CurrencyInfo { Code = "TND", DecimalDigits = 3, Description = "TND - Tunisian Dinar", IsCodeHidden = false, Name = "Tunisian Dinar" });
                all.Add(new CurrencyInfo { Code = "TOP", DecimalDigits = 2, Description = "TOP - Tonga Pa Anga", IsCodeHidden = false, Name = "Tonga Pa Anga" });
                all.Add(new CurrencyInfo { Code = "TRY", DecimalDigits = 2, Description = "TRY - Turkey Lira", IsCodeHidden = false, Name = "Turkey Lira" });
                all.Add(new CurrencyInfo { Code = "TTD", DecimalDigits = 0, Description = "TTD - Trinidad Tobago Dollar", IsCodeHidden = false, Name = "Trinidad Tobago Dollar" });
                all.Add(new CurrencyInfo { Code = "TWD", DecimalDigits = 0, Description = "TWD - Taiwan New Dollar", IsCodeHidden = false, Name = "Taiwan New Dollar" });
                all.Add(new CurrencyInfo { Code = "TZS", DecimalDigits = 0, Description = "TZS - Tanzanian Shilling", IsCodeHidden = false, Name = "Tanzanian Shilling" });
                all.Add(new CurrencyInfo { Code = "UAH", DecimalDigits = 0, Description = "UAH - Ukrainian Hryvnia", IsCodeHidden = false, Name = "Ukrainian Hryvnia" });
                all.Add(new CurrencyInfo { Code = "UGX", DecimalDigits = 0, Description = "UGX - Uganda Shilling", IsCodeHidden = false, Name = "Uganda Shilling" });
                // Worked lookup: Code "USD" gives DecimalDigits 2, Name "US Dollar" and
                // Description "USD - US Dollar". The entry sits at index 166 because 166 entries
                // come before it in this sequence.
                all.Add(new CurrencyInfo { Code = "USD", DecimalDigits = 2, Description = "USD - US Dollar", IsCodeHidden = false, Name = "US Dollar" });
                all.Add(new CurrencyInfo { Code = "UYU", DecimalDigits = 2, Description = "UYU - Uruguay Peso", IsCodeHidden = false, Name = "Uruguay Peso" });
                all.Add(new CurrencyInfo { Code = "UZS", DecimalDigits = 0, Description = "UZS - Uzbekistan Som", IsCodeHidden = false, Name = "Uzbekistan Som" });
                all.Add(new CurrencyInfo { Code = "VEB", DecimalDigits = 2, Description = "VEB - Venezuelan Bolivar", IsCodeHidden = false, Name = "Venezuelan Bolivar" });
                // VEB and VEF both carry DecimalDigits 2. Their Names share the prefix "Venezuelan
                // Bolivar", so a starts-with search on that text returns both, VEB first.
                all.Add(new CurrencyInfo { Code = "VEF", DecimalDigits = 2, Description = "VEF - Venezuelan Bolivar Fuerte", IsCodeHidden = false, Name = "Venezuelan Bolivar Fuerte" });
                all.Add(new CurrencyInfo { Code = "VND", DecimalDigits = 0, Description = "VND - Vietnamese Dong", IsCodeHidden = false, Name = "Vietnamese Dong" });
                all.Add(new CurrencyInfo { Code = "VUV", DecimalDigits = 0, Description = "VUV - Vanuatu Vatu", IsCodeHidden = false, Name = "Vanuatu Vatu" });
                all.Add(new CurrencyInfo { Code = "WST", DecimalDigits = 2, Description = "WST - Western Samoan Tala", IsCodeHidden = false, Name = "Western Samoan Tala" });
                all.Add(new CurrencyInfo { Code = "XAF", DecimalDigits = 0, Description = "XAF - CFA Franc Beac", IsCodeHidden = false, Name = "CFA Franc Beac" });
                all.Add(new CurrencyInfo { Code = "XCD", DecimalDigits = 2, Description = "XCD - E Caribbean Dollar", IsCodeHidden = false, Name = "E Caribbean Dollar" });
                all.Add(new CurrencyInfo { Code = "XOF", DecimalDigits = 0, Description = "XOF - CFA Franc Bceao", IsCodeHidden = false, Name = "CFA Franc Bceao" });
                all.Add(new CurrencyInfo { Code = "XPF", DecimalDigits = 0, Description = "XPF - CFP franc", IsCodeHidden = false, Name = "CFP franc" });
                // This entry's Name does not follow the place-and-unit wording of the entries
                // around it. Its Code still has three upper-case letters and sorts between XPF and
                // YER, so it keeps the list in ascending order.
                all.Add(new CurrencyInfo { Code = "XXX", DecimalDigits = 0, Description = "XXX - Air Canada Flight Pass", IsCodeHidden = false, Name = "Air Canada Flight Pass" });
                all.Add(new CurrencyInfo { Code = "YER", DecimalDigits = 0, Description = "YER - Yemeni Rial", IsCodeHidden = false, Name = "Yemeni Rial" });
                all.Add(new CurrencyInfo { Code = "ZAR", DecimalDigits = 2, Description = "ZAR - South African Rand", IsCodeHidden = false, Name = "South African Rand" });
                // ZMK ("Zambian Kwacha", 2 digits) and ZMW ("Zambia Kwacha", 0 digits) have
                // different Names. Unlike BYN and BYR, they do not collide on a Name-keyed
                // dictionary.
                all.Add(new CurrencyInfo { Code = "ZMK", DecimalDigits = 2, Description = "ZMK - Zambian Kwacha", IsCodeHidden = false, Name = "Zambian Kwacha" });
                all.Add(new CurrencyInfo { Code = "ZMW", DecimalDigits = 0, Description = "ZMW - Zambia Kwacha", IsCodeHidden = false, Name = "Zambia Kwacha" });
                // ZWR is the last entry, and the list now holds 184 items. A new entry inserted at
                // its alphabetical place keeps the ascending, duplicate-free Code order. That is
                // the order a BinarySearch or a Code-keyed dictionary over this list needs.
                // Appending a new entry out of place would break the sort, and reusing an existing
                // Code would break the uniqueness.
                all.Add(new CurrencyInfo { Code = "ZWR", DecimalDigits = 2, Description = "ZWR - Zimbabwe Dollar", IsCodeHidden = false, Name = "Zimbabwe Dollar" });

                // The freshly built local is handed to the caller, who then owns it. Nothing in
                // this class keeps a reference, so the same list is never returned twice.
                return all;
            }
        }
    }
}
