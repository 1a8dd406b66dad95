/*
 * Builds a hotel booking segment from one of two XML layouts and exposes its values as read-only
 * properties, plus a formatted one-line segment text. The single-argument constructor reads
 * elements such as NumPersons, RateAmt and RateDecPos, scales the raw rate by its decimal-position
 * count, and collects optional fields from an immediately following HtlSegOptFlds sibling. The
 * two-argument constructor reads upper-case elements such as SEG_NUM and CHK_IN_DAT, fixes the
 * rate decimal places at "0" and derives the night count from the two dates. City and vendor names
 * are fetched from DBAccess on first read and cached in fields. FocalpointSegmentText joins the
 * parsed values, the rate formatting and the optional fields into one string.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Fenvato.LocalData;
using System.Globalization;

namespace Fenvato.GDTools
{
   public class HotelSegment : Segment
   {
      int numberOfAdults;
      int numberOfNights;
      int numberOfRooms;
      HotelLocation ig;
      /// <summary>
      /// Holds the already scaled rate. For example, RateAmt "12500" with RateDecPos "2" is stored
      /// as 125.0. The two-argument constructor never sets it, so there it stays 0.
      /// </summary>
      double rateAmount = 0;
      string currency = string.Empty;
      string rateCode = string.Empty;
      /// <summary>
      /// Both dates stay DateTime.MinValue when their text is empty or when parsing throws. Callers
      /// can test for that value.
      /// </summary>
      DateTime startDate = DateTime.MinValue;
      DateTime endDate = DateTime.MinValue;      
      string Pt = string.Empty;
      string propName = string.Empty;
      string cityCode = string.Empty;
      /// <summary>
      /// Cache for CityName. While it is empty, each read of CityName repeats the database lookup.
      /// </summary>
      string cityName = string.Empty;
      string confNum = string.Empty;
      string status = string.Empty;
      string guaranteeCode = string.Empty;
      string statusText = string.Empty;
      string startDateText = string.Empty;
      string endDateText = string.Empty;
      string htlPropNum = string.Empty;
      string htlV = string.Empty;
      /// <summary>
      /// Cache for VendorName, filled the same way as cityName.
      /// </summary>
      string vendorName = string.Empty;
      string decimalPoints = string.Empty;
      string extraChargesDecimalPoints = string.Empty;

      List<OptionalField> optionalFields = new List<OptionalField>();

      /// <summary>
      /// A fixed en-US format keeps '.' as the decimal separator in amounts formatted with it,
      /// whatever the current culture.
      /// </summary>
      private NumberFormatInfo usaNumberFormat = new CultureInfo("en-US", false).NumberFormat;

      public HotelSegment(XmlNode hotelNode) : base(SegmentType.Hotel, hotelNode)
      {
         // Convert.ToInt32 throws on text that is not an integer, and that exception leaves the
         // constructor. Only the date parsing below is guarded.
         numberOfAdults = System.Convert.ToInt32(Utilities.GetChildNodeText(hotelNode, "NumPersons"));
         decimalPoints = Utilities.GetChildNodeText(hotelNode, "RateDecPos");
         extraChargesDecimalPoints = Utilities.GetChildNodeText(hotelNode, "ExtraChargesDecPos");
         string rateText = Utilities.GetChildNodeText(hotelNode, "RateAmt");
         // decimalPoints must be read before this call, because the raw rate is divided by 10 to
         // the power of that count.
         rateAmount = this.getRateAmount(rateText, decimalPoints);
         numberOfNights = System.Convert.ToInt32(Utilities.GetChildNodeText(hotelNode, "NumNights"));
         // Optional fields are taken only from the very next sibling, and only if it is named
         // HtlSegOptFlds. Otherwise the list stays empty and the segment text gets no optional
         // sections.
         if (hotelNode.NextSibling != null && hotelNode.NextSibling.Name == "HtlSegOptFlds")
         {
            this.buildOptionalFields(hotelNode.NextSibling);
         }
         currency = Utilities.GetChildNodeText(hotelNode, "Currency");
         // The city code comes from the "Pt" element.
         cityCode = Utilities.GetChildNodeText(hotelNode, "Pt");
         propName = Utilities.GetChildNodeText(hotelNode, "PropName");
         rateCode = Utilities.GetChildNodeText(hotelNode, "RateCode");
         StatusCode = Utilities.GetChildNodeText(hotelNode, "Status");
         guaranteeCode = Utilities.GetChildNodeText(hotelNode, "RateGuarInfo");
         confNum = Utilities.GetChildNodeText(hotelNode, "ConfNum");
         numberOfRooms = System.Convert.ToInt32(Utilities.GetChildNodeText(hotelNode, "NumRooms"));         
         startDateText = Utilities.GetChildNodeText(hotelNode, "StartDt");
         htlV = Utilities.GetChildNodeText(hotelNode, "HtlV");
         htlPropNum = Utilities.GetChildNodeText(hotelNode, "HtlPropNum");
         endDateText = Utilities.GetChildNodeText(hotelNode, "EndDt");
         // A parse failure is swallowed, so endDate keeps MinValue rather than stopping
         // construction.
         if (endDateText != "")
         {
            try {
               endDate = Utilities.GetDateTime(endDateText, null);
            } catch(Exception) {}
            
         }
         if (startDateText != "")
         {
            try {
               startDate = Utilities.GetDateTime(startDateText, null);
            } catch(Exception) {}
         }
      }

      public HotelSegment(XmlNode hotelNode, bool isWShotel) : base(SegmentType.Hotel, hotelNode)
      {
          // int.Parse throws if SEG_NUM is missing or not numeric.
          SegmentNumber = int.Parse(Utilities.GetChildNodeText(hotelNode, "SEG_NUM"));
          numberOfAdults = System.Convert.ToInt32(Utilities.GetChildNodeText(hotelNode, "NUM_PTY"));
          StatusCode = Utilities.GetChildNodeText(hotelNode, "SEG_STA");
         confNum = Utilities.GetChildNodeText(hotelNode, "CFO_NUM");
         numberOfRooms = System.Convert.ToInt32(Utilities.GetChildNodeText(hotelNode, "NUM_RM"));

         // With "0", RateAmountString prints only the integer part of the rate.
         decimalPoints = "0";

         startDateText = Utilities.GetChildNodeText(hotelNode, "CHK_IN_DAT");
         endDateText = Utilities.GetChildNodeText(hotelNode, "CHK_OUT_DAT");
         if (endDateText != "")
         {
            try {
               endDate = Utilities.GetWSDateTime(endDateText);
            } catch(Exception) {}
         }
         if (startDateText != "")
         {
            try {
               startDate = Utilities.GetWSDateTime(startDateText);
            } catch(Exception) {}
         }

         // Nights are the whole days between check-out and check-in. For example, check-in on the
         // 10th and check-out on the 13th gives 3. If both dates failed to parse, both are
         // MinValue and the result is 0.
         TimeSpan timeSpan = endDate.Subtract(startDate);
         numberOfNights = timeSpan.Days;
      }

      /// <summary>
      /// Start date in DDMMMYY format
      /// Read from DAT
      /// </summary>
      public string StartDateText
      {
         get
         {
            return startDateText;
         }
      }
      
      /// <summary>
      /// End date in DDMMMYY forma.
      /// Read from DAT
      /// </summary>
      public string EndDateText
      {
         get
         {
            return endDateText;
         }
      }

      public DateTime StartDate
      {
         get
         {
            return startDate;
         }
      }
      public DateTime EndDate
      {
         get
         {
            return endDate;
         }
      }

      public override DateTime GetStartDate()
      {
         return startDate;
      }

      public override DateTime GetEndDate()
      {
         return endDate;
      }

      public string CityCode
      {
         get
         {
            return cityCode;
         }
      }
      /// <summary>
      /// City name
      /// Read from local DB
      /// </summary>
      public string CityName
      {
         get
         {
            // The lookup runs only when a city code exists and no name has been cached yet.
            if (this.cityName == string.Empty && CityCode != string.Empty)
            {
               this.cityName = DBAccess.GetCityName(CityCode);
            }
            return cityName;
         }
      }
      public string VendorCode
      {
         get
         {
           return htlV;
         }
      }
      /// <summary>
      /// Vendor name
      /// Read from local DB
      /// </summary>
      public string VendorName
      {
         get
         {
            // Same lazy pattern as CityName, using the hotel vendor lookup.
            if (this.vendorName == string.Empty && VendorCode != string.Empty)
            {
               this.vendorName = DBAccess.GetVendorNameHotel(VendorCode);
            }
            return vendorName;
         }
      }
      public string PropertyNumber
      {
         get
         {
            return htlPropNum;
         }
      }
      public int NumberOfAdults
      {
         get
         {
            return numberOfAdults;
         }
      }

      public string GuaranteeCode
      {
         get
         {
            return guaranteeCode;
         }
      }

      public string TotalStayAmount
      {
         get
         {
            // Total is the nightly rate times the number of nights. For example, 125.0 × 3 = 375,
            // which is returned as "375.00".
            double totalStayAmount = rateAmount * numberOfNights;
            return string.Format(usaNumberFormat, "{0:0.00}", totalStayAmount);
         }
      }

      /// <summary>
      /// String representation of room rate based on the decimal places value that comes with rate amount
      /// when making the booking
      /// </summary>
      public string RateAmountString
      {
         get
         {
            // Without a decimal count the rate is shown with two places in en-US format.
            if (string.IsNullOrEmpty(this.decimalPoints))
            {
               return string.Format(usaNumberFormat, "{0:0.00}", rateAmount);
            }
            else
            {
               string amountString = string.Empty;
               // "0" truncates through the int cast, so 125.75 becomes "125". "1" to "3" use the F
               // formats under the current culture, not usaNumberFormat. Any other value, such as
               // "4", falls through and returns an empty string.
               switch (decimalPoints)
               {
                  case "0":
                     amountString = ((int)rateAmount).ToString();
                     break;
                  case "1":
                     amountString = rateAmount.ToString("F1");
                     break;
                  case "2":
                     amountString = rateAmount.ToString("F2");
                     break;
                  case "3":
                     amountString = rateAmount.ToString("F3");
                     break;
               }
               return amountString;
            }
         }
      }

      public double RateAmount
      {
         get
         {
            return rateAmount;
         }
      }
      public string RateCode
      {
         get
         {
            return rateCode;
         }
      }
      public string Currency
      {
         get
         {
            return currency;
         }
      }

      public string FocalpointSegmentText
      {
         get
         {
            // The fixed part lists segment number, vendor, status plus room count, city, the date
            // range as upper-cased ddMMM in the current culture (e.g. 10MAR-13MAR), nights,
            // property, and the rate block. The room count appears twice: after the status and
            // before the rate code.
            string sid =  " " + SegmentNumber + ". HHL " + VendorCode
							+ " " + StatusCode+ this.NumberOfRooms
							+ " "+ this.CityCode + " "
                            + StartDate.ToString("ddMMM").ToUpper()  +"-" + this.EndDate.ToString("ddMMM").ToUpper()
							+"  "+ NumberOfNights+ "NT " + PropertyNumber + " " + PropName 
							+ "    " +  this.NumberOfRooms + RateCode + "-" + NumberOfAdults 
                            + "/" + GuaranteeCode + "-" + Currency + this.RateAmountString;

            string agt = string.Empty;
            string si = string.Empty;
            string ft = string.Empty;
            string fg = string.Empty;
            string cd = string.Empty;
            string grp = string.Empty;
            string nml = string.Empty;
            string ntf = string.Empty;
            string ext = string.Empty;
            string ech = string.Empty;

            
            // For BS, SI, FT, FG, CD, GT and NL, a later field with the same key replaces an
            // earlier one. NF, EX and EC append, so every occurrence is kept in list order.
            foreach (OptionalField of in optionalFields)
            {
                switch (of.Key)
                {
                    case "BS":
                        agt = "/AGT" + of.value.ToUpper();
                        break;

                    case "SI":
                        si = "/SI-" + of.value.ToUpper();
                        break;

                    case "FT":
                        ft = "/FT-" + of.value.ToUpper();
                        break;

                    case "FG":
                        fg = "/FG-" + of.value.ToUpper();
                        break;

                    case "CD":
                        cd = "/CD-" + of.value.ToUpper();
                        break;

                    case "GT":
                        grp = "/G-" + of.value.ToUpper();
                        break;
                    case "NL":
                        nml = "/NM-" + of.value.ToUpper();
                        break;
                    case "NF":
                        ntf = ntf + "/NF-" + of.value.ToUpper();
                        break;
                    case "EX":
                        string valueEX = of.value.ToUpper();
                        // The last nine characters are the amount and the rest is the description.
                        // For example, "PARKING000002500" with ExtraChargesDecPos "2" gives 2500 /
                        // 100 = 25, so the section is "/EX-25.00-PARKING". A value shorter than
                        // nine characters makes Substring throw.
                        string extraChargeAmountEX = valueEX.Substring(valueEX.Length - 9);
                        double exChargeAmountEX = this.getExtraChargesAmount(extraChargeAmountEX);
                        string descEX = valueEX.Substring(0, valueEX.Length - 9);
                        ext = ext + "/EX-" + String.Format(usaNumberFormat, "{0:0.00}", exChargeAmountEX) + "-" + descEX;
                        break;
                    case "EC":
                        string value = of.value.ToUpper();
                        // Same split and scaling as EX, written under the /EC- prefix.
                        string extraChargeAmount = value.Substring(value.Length - 9);
                        double exChargeAmount = this.getExtraChargesAmount(extraChargeAmount);
                        string desc = value.Substring(0, value.Length - 9);
                        ech = ech + "/EC-" + String.Format(usaNumberFormat, "{0:0.00}", exChargeAmount) + "-" + desc;
                        break;
                }
            }
            // The sections are appended in a fixed order, whatever their order in the list, and
            // the confirmation number always comes last.
            sid = sid + agt + si + ft + fg + cd + grp + nml + ntf + ext + ech + "/CF-" + confNum;

            return sid;
         }
      }

      /// <summary>
      /// Decimal places to be used when showing extra charges amounts
      /// </summary>
      public string ExtraChargesDecimalPlaces
      {
         get
         {
            return extraChargesDecimalPoints;
         }
      }

      /// <summary>
      /// Get the amount correct value considering the number of decimals to use
      /// </summary>
      /// <param name="charge"></param>
      /// <returns></returns>
      private double getExtraChargesAmount(string charge)
      {
         double amount = 0;
         try
         {
            // The decimal count comes from ExtraChargesDecPos, read in the single-argument
            // constructor. The two-argument constructor leaves it empty, and converting an empty
            // string throws here.
            double decimals = System.Convert.ToDouble(this.extraChargesDecimalPoints);
            double charges = System.Convert.ToDouble(charge);
            amount = charges / System.Math.Pow(10, decimals);
         }
         catch (Exception) { }
         return amount;
      }

      /// <summary>
      /// Get the amount correct value considering the number of decimals to use
      /// </summary>
      /// <param name="rateAmount"></param>
      /// <param name="decimals"></param>
      /// <returns></returns>
      private double getRateAmount(string rateAmount, string decimals)
      {
         double amount = 0;
         try
         {
            double dec = System.Convert.ToDouble(decimals);
            double rateAmt = System.Convert.ToDouble(rateAmount);
            amount = rateAmt / System.Math.Pow(10, dec);
         }
         catch (Exception) { }
         return amount;
      }

      private void buildOptionalFields(XmlNode optNode)
      {
         // The XPath is relative to the HtlSegOptFlds node. Each Fld gives one entry from its ID
         // and Contents children, and duplicates are kept in document order.
         XmlNodeList fieldList = optNode.SelectNodes("FldAry/Fld");
         foreach (XmlNode fieldNode in fieldList)
         {
            string key = Utilities.GetChildNodeText(fieldNode, "ID");
            string value = Utilities.GetChildNodeText(fieldNode, "Contents");
            OptionalField of = new OptionalField();
            of.Key = key;
            of.value = value;
            this.optionalFields.Add(of);
         }
      }
      /// <summary>
      /// List of optional fields attacted to the hotel segment
      /// </summary>
      public List<OptionalField> OptionalFields
      {
         get
         {
            // The live list is returned, so changes made by callers show up in
            // FocalpointSegmentText.
            return this.optionalFields;
         }
      }
      /// <summary>
      /// Hotel chain name
      /// </summary>
      public string PropName
      {
         get
         {
            return propName;
         }
      }
      /// <summary>
      /// Confirmation number
      /// </summary>
      public string ConfNum
      {
         get
         {
            return confNum;
         }
      }
      /// <summary>
      /// Number of stay nights
      /// </summary>
      public int NumberOfNights
      {
         get
         {
            return numberOfNights;
         }
      }
      /// <summary>
      /// Number of booked rooms
      /// </summary>
      public int NumberOfRooms
      {
         get
         {
            return numberOfRooms;
         }
      }
      /// <summary>
      /// RateAmountString for details see RateAmount
      /// </summary>
      public string RateDecimalPlaces
      {
         get
         {
            return decimalPoints;
         }
      }

      /// <summary>
      /// Get the parsed hotel description
      /// </summary>
      public HotelLocation HotelDescription
      {
         get
         {
            // Neither constructor sets this value, so it is null until the setter is called.
            return this.ig;
         }
         set
         {
            this.ig = value;
         }
      }

      /// <summary>
      /// Replaced by RateAmount
      /// </summary>
      [Obsolete("Replaced by RateAmount")]
      public double RateAmt
      {
         get
         {
            return rateAmount;
         }
      }
      /// <summary>
      /// Replaced by VendorCode
      /// </summary>
      [Obsolete("Replaced by VendorCode")]
      public string HtlV
      {
         get
         {
            return htlV;
         }
      }
      /// <summary>
      /// Replaced by PropertyNumber
      /// </summary>
      [Obsolete("Replaced by PropertyNumber")]
      public string HtlPropNum
      {
         get
         {
            return htlPropNum;
         }
      }
      /// <summary>
      /// Replaced by Status
      /// </summary>
      [Obsolete("Replaced by Status")]
      public string StatusText
      {
         get
         {
            // "HK" maps to "Confirmed", and any other code is returned unchanged. The statusText
            // field is overwritten on every read.
            switch (StatusCode)
            {
               case "HK":
                  statusText = "Confirmed";
                  break;
               default:
                  statusText = StatusCode;
                  break;
            }
            return statusText;
         }
      }

   }
}
