/*
 * Builds a Universal API air reservation request from a NewBookingFile and reads the record
 * locator back from the host's reply. CreateBookingFile validates the booking file and then
 * assembles the request. The request holds a pricing solution, one action status, an optional
 * credit-card payment, OSI remarks and general remarks. Inside the pricing solution,
 * CreateSegmentArray gives each segment a key if it lacks one and fills a host-token list supplied
 * by the caller. The quoted booking infos are then linked to those keys by position, so the
 * segments must be built first. ParseBookingFileResponse is separate and maps only the locator.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Factory.UniversalApi
{
  using Fenvato.TravelData.UniversalApiAir;
  using FormOfPayment = Fenvato.TravelData.UniversalApiAir.FormOfPayment;

  internal static class BookingFileCreationHelper
  {
    internal static AirCreateReservationReq CreateBookingFile(NewBookingFile bookingFile)
    {
      //Checks all mandatory fields are not null, rasies an exception if they are
      bookingFile.ValidateParameters();

      AirCreateReservationReq req = new AirCreateReservationReq();
      req.AirPricingSolution = CreatePricingSolutionSegmentsOnly(bookingFile);
      req.ActionStatus = new ActionStatus[1];
      req.ActionStatus[0] = new ActionStatus();
      req.ActionStatus[0].Type = ActionStatusType.NA;      
      // A form of payment is attached only when a credit card is present; otherwise the request
      // carries none.
      if (bookingFile.Payment != null && bookingFile.Payment.CreditCard != null)
      {
        req.FormOfPayment = new FormOfPayment[1];
        req.FormOfPayment[0] = CreateFormOfPayment(bookingFile);
      }
      // Both remark builders return zero-length arrays, not null, when the booking has no remarks.
      req.OSI = CreateOsiRemarks(bookingFile);
      req.GeneralRemark = CreateNotepadRemarks(bookingFile);
      return req;
    }

    internal static AirSegment[] CreateSegmentArray(IEnumerable<Fenvato.TravelData.AirSegment> segments, List<HostToken> hostTokens)
    {
      // The array is sized from one enumeration of the segments, and count then serves as both the
      // array index and the source of default keys.
      AirSegment[] airSegments = new AirSegment[segments.Count()];
      int count = 0;
      foreach (var segment in segments)
      {
        AirSegment airSegment = new AirSegment();

        // A missing key is filled from the segment's position and written back onto the input
        // segment, because the pricing solution later copies FactoryKey into each booking info's
        // SegmentRef.
        if (string.IsNullOrWhiteSpace(segment.FactoryKey))
        {
          segment.FactoryKey = count.ToKey();
        }
        
        airSegment.Key = segment.FactoryKey;
        airSegment.Group = segment.RouteGroup;
        airSegment.Carrier = segment.Carrier.Code;
        airSegment.FlightNumber = segment.FlightNumber.ToString(NumberFormatInfo.InvariantInfo);
        airSegment.Origin = segment.Origin.Code;
        airSegment.Destination = segment.Destination.Code;
        // The "o" round-trip format writes an ISO 8601 timestamp that does not depend on the
        // current culture.
        airSegment.DepartureTime = segment.StartDateTime.ToString("o", DateTimeFormatInfo.InvariantInfo);
        airSegment.ArrivalTime = segment.EndDateTime.ToString("o", DateTimeFormatInfo.InvariantInfo);
        airSegment.FlightTime = segment.Duration.TotalMinutes.ToString(DateTimeFormatInfo.InvariantInfo);
        airSegment.ClassOfService = segment.BookingClass;
        airSegment.ProviderCode = segment.FactoryProviderCode;
        airSegments[count] = airSegment;

        airSegment.CodeshareInfo = new CodeshareInfo();
        if (segment.OperatedBy != null)
        {          
          airSegment.CodeshareInfo.OperatingCarrier = segment.OperatedBy.Code;
        }
        else
        {          
          airSegment.CodeshareInfo.OperatingCarrier = segment.Carrier.Code;
        }

        // Finds the position of the booked class in the availability list and defaults to 0 when
        // no entry matches; for example, availability Y, B, M with M booked gives index 2.
        int hostTokenIndex = 0;
        for (int i = 0; i < segment.BookingClassAvailability.Count; i++)
        {
          if (segment.BookingClassAvailability[i].BookingClass == segment.BookingClass)
          {
            hostTokenIndex = i;
            break;
          }
        }

        HostToken hostToken = new HostToken();
        int counter = 0;
        // The host-token values are walked in order until the entry at the chosen position is
        // reached. If there are fewer entries than that, the token stays without a key or value
        // and HostTokenRef is left unset.
        foreach (var hostTokenItem in segment.FactoryHostTokenValues)
        {          
          if (counter == hostTokenIndex)
          {
            airSegment.HostTokenRef = hostTokenItem.Key;
            hostToken.Key = hostTokenItem.Key;
            hostToken.Value = hostTokenItem.Value;
            break;
          }
          counter++;          
        }

        // One token is appended per segment, including unfilled ones, so the caller's list stays
        // aligned with the segment order.
        hostTokens.Add(hostToken);
        count++;
      }
      return airSegments;
    }

    /// <summary>
    /// When the reply has no universal record, the response is returned with its locator left at
    /// the default value.
    /// </summary>
    internal static BookingFileResponse ParseBookingFileResponse(AirCreateReservationRsp hostResponse)
    {
      BookingFileResponse response = new BookingFileResponse();
      UniversalRecord universalRecord = hostResponse.Item;
      if (universalRecord != null)
      {
        response.RecordLocator = universalRecord.LocatorCode;
      }
      return response;
    }

    #region Private Methods

    private static GeneralRemark[] CreateNotepadRemarks(NewBookingFile bookingFile)
    {
      GeneralRemark[] generalRemarks = new GeneralRemark[bookingFile.NotepadRemarks.Count()];
      int count = 0;
      foreach (var remark in bookingFile.NotepadRemarks)
      {
        GeneralRemark generalRemark = new GeneralRemark();
        generalRemark.Key = count.ToKey();
        generalRemark.Category = remark.Category;
        generalRemark.Value = remark.Text;
        generalRemark.TypeInGds = typeGdsRemark.Basic;
        generalRemarks[count] = generalRemark;
        count++;
      }
      return generalRemarks;
    }

    private static OptionalServices CreateOptionalServices(NewBookingFile bookingFile)
    {
      // Returning null leaves the optional-services element out of the pricing solution instead of
      // sending an empty one.
      if (bookingFile.OptionalServices.Count == 0)
        return null;

      OptionalServices services = new OptionalServices();
      services.OptionalService = new OptionalService[bookingFile.OptionalServices.Count];
      int count = 0;
      foreach (var service in bookingFile.OptionalServices)
      {
        OptionalService optionalService = new OptionalService();
        optionalService.ProviderCode = service.OptionalService.ProviderCode;
        optionalService.SupplierCode = service.OptionalService.SupplierCode;
        // Enum.Parse maps by member name, so the service type's text must match a
        // typeMerchandisingService name exactly, or an ArgumentException is thrown.
        optionalService.Type = (typeMerchandisingService)Enum.Parse(typeof(typeMerchandisingService), service.OptionalService.ServiceType.ToString());
        optionalService.SecondaryType = service.OptionalService.SecondaryServiceType;
        optionalService.ServiceStatus = (typeServiceStatus)Enum.Parse(typeof(typeServiceStatus), service.OptionalService.Status.ToString());
        optionalService.ServiceStatusSpecified = true;

        optionalService.Quantity = "1"; 
        optionalService.ServiceInfo = new ServiceInfo();
        optionalService.ServiceInfo.Description = service.OptionalService.Description;
        // The price text is the currency code followed by a two-decimal invariant amount; for
        // example, GBP with 12.5 gives "GBP12.50".
        optionalService.TotalPrice = service.OptionalService.TotalAmountCurrency + service.OptionalService.TotalAmount.ToString("0.00", CultureInfo.InvariantCulture);
        optionalService.BasePrice = service.OptionalService.BaseAmountCurrency + service.OptionalService.BaseAmount.ToString("0.00", CultureInfo.InvariantCulture);

        services.OptionalService[count] = optionalService;
        count++;
      }
      return services;
    }

    private static OSI[] CreateOsiRemarks(NewBookingFile bookingFile)
    {
      OSI[] osiRemarks = new OSI[bookingFile.OsiRemarks.Count()];
      int count = 0;
      foreach (var remark in bookingFile.OsiRemarks)
      {
        OSI osi = new OSI();
        osi.Key = count.ToKey();
        osi.Carrier = remark.Carrier.Code;
        osi.Text = remark.Message;
        osiRemarks[count] = osi;
        count++;
      }
      return osiRemarks;
    }

    private static FormOfPayment CreateFormOfPayment(NewBookingFile bookingFile)
    {
      FormOfPayment fop = new FormOfPayment();

      CreditCard card = new CreditCard();
      var creditCard = bookingFile.Payment.CreditCard;
      // The card type is parsed by name from the issuer's code, so an issuer code with no matching
      // typePaymentCardType member throws.
      card.Type = (typePaymentCardType)Enum.Parse(typeof(typePaymentCardType), creditCard.Issuer.ToCode());
      card.TypeSpecified = true;
      card.Number = creditCard.CardNumber;
      card.Name = creditCard.NameOnCard;
      card.CVV = creditCard.CardSecurityCode;
      // Years below 2000 are treated as two-digit years, so 27 becomes 2027 and, with month 3,
      // ExpDate reads "2027-03". The adjusted year is assigned back to ExpiryYear on the card
      // object taken from the booking's payment.
      if (creditCard.ExpiryYear < 2000)
      {
        creditCard.ExpiryYear += 2000;
      }
      card.ExpDate = creditCard.ExpiryYear.ToString(NumberFormatInfo.InvariantInfo) + "-" + creditCard.ExpiryMonth.ToString("00", NumberFormatInfo.InvariantInfo);
      card.BillingAddress = new typeStructuredAddress();
      card.BillingAddress.Street = bookingFile.Payment.AddressLines.ToArray();
      card.BillingAddress.AddressName = bookingFile.Payment.AddressName;
      card.BillingAddress.PostalCode = bookingFile.Payment.PostalCode;
      card.BillingAddress.City = bookingFile.Payment.City;

      // The state element is created only when a state value is given, so addresses without a
      // state omit it entirely.
      if (!string.IsNullOrEmpty(bookingFile.Payment.State))
      {
        card.BillingAddress.State = new State();
        card.BillingAddress.State.Value = bookingFile.Payment.State;
      }

      card.BillingAddress.Country = bookingFile.Payment.Country;     

      fop.Type = FormOfPaymentType.Credit;
      fop.Item = card;
      return fop;
    }

    private static AirPricingSolution CreatePricingSolutionSegmentsOnly(NewBookingFile bookingFile)
    {
      AirPricingSolution airPricingSolution = new AirPricingSolution();
      airPricingSolution.Key = "1T";
      List<HostToken> hostTokens = new List<HostToken>();
      // The segments must be built here, before the booking infos are linked below, because that
      // linking reads the FactoryKey values this call fills in.
      airPricingSolution.AirSegment = CreateSegmentArray(bookingFile.AirSegments, hostTokens);
      airPricingSolution.AirPricingInfo = bookingFile.AirfareQuote.AirPricingSolution.AirPricingInfo;

      foreach (var info in airPricingSolution.AirPricingInfo)
      {
        //Assume the booking information is set correctly
        for (int i = 0; i < info.BookingInfo.Count(); i++)
        {
          // The i-th booking info is tied to the i-th segment, so each pricing info's booking list
          // must follow segment order and be no longer than AirSegments.
          info.BookingInfo[i].SegmentRef = bookingFile.AirSegments[i].FactoryKey;
        }
      }
      airPricingSolution.FeeInfo = bookingFile.AirfareQuote.AirPricingSolution.FeeInfo;

      // The tokens collected while building the segments become the solution's host-token array,
      // in the same order as the segments.
      airPricingSolution.HostToken = hostTokens.ToArray();
      airPricingSolution.OptionalServices = CreateOptionalServices(bookingFile);
      return airPricingSolution;
    }

    #endregion
  }
}
