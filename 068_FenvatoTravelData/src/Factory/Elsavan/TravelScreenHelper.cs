/*
 * Builds TravelScreen requests that ask the host for stored sell preferences for a hotel or car
 * booking, or for stored forms of payment, and parses the TSStatus replies into
 * TravelScreenSellPreferences or ProfileFormOfPayment. Every request has a TravelScreen root with
 * the caller's version and one TSStatusMods child naming the query. The hotel and car parsers read
 * their own fields first. They then both hand their options node to ParseAdditionalSellPreferences
 * for the shared corporate discount, special information, credit card and frequent flyer fields.
 * The form of payment parser runs AddFormOfPayments once over the business list and once over the
 * personal list.
 */
using System.Xml;
using Fenvato.CommonLibrary.Helpers;
using Fenvato.TravelData.Converters;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Factory.Elsavan
{
      /// <summary>
      /// Helper class for performing Travel Screen Queries
      /// </summary>
      internal static class TravelScreenHelper
      {
            #region METHODS : INTERNAL
            /// <summary>
            /// Create the Hotel Sell Preferences retrieval request
            /// </summary>
            /// <param name="property">The Hotel vendor used in a sell request.</param>
            /// <returns>The request XML</returns>
            internal static XmlNode CreateHotelSellPreferencesRetrievalRequest(HotelProperty property, string version)
            {
                  XmlNode requestRootNode = GeneralHelper.CreateRootNode("TravelScreen", version);
                  XmlNode tsStatusModsNode = requestRootNode.AddNode("TSStatusMods");
                  XmlNode htlSellOptsNode = tsStatusModsNode.AddNode("GetHtlSellOpts");

                  // Each identifier is only added when present, so a property with no location,
                  // vendor or property number yields a GetHtlSellOpts element with no children.
                  if (property.Location != null)
                        htlSellOptsNode.AddNode("Pt", property.Location.Code);

                  if (property.Vendor != null)
                        htlSellOptsNode.AddNode("HtlV", property.Vendor.Code);

                  if (property.PropertyIdentifier != null)
                        htlSellOptsNode.AddNode("HtlPropNum", property.PropertyIdentifier);

                  return requestRootNode;
            }

            /// <summary>
            /// Create the Car Sell Preferences retrieval request
            /// </summary>
            /// <param name="vendor">The Car vendor used in a sell request.</param>
            /// <returns>The request XML</returns>
            internal static XmlNode CreateCarSellPreferencesRetrievalRequest(CarRentalVendor vendor, IataLocation location, string version)
            {
                  XmlNode requestRootNode = GeneralHelper.CreateRootNode("TravelScreen", version);
                  XmlNode tsStatusModsNode = requestRootNode.AddNode("TSStatusMods");
                  XmlNode carSellOptsNode = tsStatusModsNode.AddNode("GetCarSellOpts");

                  // A null location or vendor is simply omitted; with both null the request asks
                  // for car options with neither Pt nor CarV.
                  if (location != null)
                        carSellOptsNode.AddNode("Pt", location.Code);

                  if (vendor != null)
                        carSellOptsNode.AddNode("CarV", vendor.Code);

                  return requestRootNode;
            }

            /// <summary>
            /// Create the Get Form of Payment Request
            /// </summary>
            /// <returns>The request XML</returns>
            internal static XmlNode CreateGetFormOfPaymentPreferencesRetreivalRequest(string version)
            {
                  // The root element name here matches the other TravelScreen requests.
                  XmlNode requestRootNode = GeneralHelper.CreateRootNode("TravelScreen", version);
                  XmlNode tsStatusModsNode = requestRootNode.AddNode("TSStatusMods");
                  // GetFOP carries no parameters; the query is identified by the element alone.
                  tsStatusModsNode.AddNode("GetFOP");

                  return requestRootNode;
            }

            /// <summary>
            /// Parse the Hotel Sell Preferences retrieve Response
            /// </summary>
            /// <param name="response">The response node</param>
            /// <returns>The parsed response object</returns>
            internal static TravelScreenSellPreferences ParseHotelSellPreferencesResponse(XmlNode response)
            {
                  TravelScreenSellPreferences sellPreferences = new TravelScreenSellPreferences();
                  XmlNode hotelSellPreferencesNode = response.SelectSingleNode("//TSStatus/HtlSellOpts");
                  // The hotel rate code is read from NegotiatedRate, whereas the car parser reads
                  // RateCode.
                  sellPreferences.RateCode = hotelSellPreferencesNode.ToString("NegotiatedRate");

                  string hotelFrequentGuestNumber = hotelSellPreferencesNode.ToString("HtlFreqCustAcct");
                  // A frequent guest account is only created when an account number is present.
                  // The vendor is attached only when HtlV trims to exactly two characters, so "XY
                  // " becomes "XY" while a three-letter value leaves Vendor unset.
                  if (!string.IsNullOrEmpty(hotelFrequentGuestNumber))
                  {
                        FrequentHotelGuest frequentHotelGuest = new FrequentHotelGuest();
                        frequentHotelGuest.GuestNumber = hotelFrequentGuestNumber.Trim();

                        string hotelVendorCodeString = hotelSellPreferencesNode.ToString("HtlV");
                        if (!string.IsNullOrEmpty(hotelVendorCodeString) && hotelVendorCodeString.Trim().Length == 2)
                              frequentHotelGuest.Vendor = new HotelVendor(hotelVendorCodeString.Trim());

                        sellPreferences.FrequentGuestAccount = frequentHotelGuest;
                  }

                  // Called after the hotel-specific fields, so the shared fields are added to the
                  // same object.
                  ParseAdditionalSellPreferences(sellPreferences, hotelSellPreferencesNode);
                  return sellPreferences;
            }

            /// <summary>
            /// Parse the Car Sell Preferences retrieve Response
            /// </summary>
            /// <param name="response">The response node</param>
            /// <returns>The parsed response object</returns>
            internal static TravelScreenSellPreferences ParseCarSellPreferencesResponse(XmlNode response)
            {
                  TravelScreenSellPreferences sellPreferences = new TravelScreenSellPreferences();
                  XmlNode carSellPreferencesNode = response.SelectSingleNode("//TSStatus/CarSellOpts");
                  sellPreferences.RateCode = carSellPreferencesNode.ToString("RateCode");
                  sellPreferences.SpecialEquipment = carSellPreferencesNode.ToString("SpclEquip");

                  string carFrequentCarRenterCardNumber = carSellPreferencesNode.ToString("CarFreqCustAcct");
                  // As in the hotel case, no CarFreqCustAcct means no FrequentCarRenterAccount,
                  // and CarV must trim to two characters to become the vendor.
                  if (!string.IsNullOrEmpty(carFrequentCarRenterCardNumber))
                  {
                        FrequentCarRenterOrCorporateDiscount frequentCarRenter = new FrequentCarRenterOrCorporateDiscount();
                        frequentCarRenter.CardNumber = carFrequentCarRenterCardNumber.Trim();

                        string carVendorCodeString = carSellPreferencesNode.ToString("CarV");
                        if (!string.IsNullOrEmpty(carVendorCodeString) && carVendorCodeString.Trim().Length == 2)
                              frequentCarRenter.Vendor = new CarRentalVendor(carVendorCodeString.Trim());

                        sellPreferences.FrequentCarRenterAccount = frequentCarRenter;
                  }

                  ParseAdditionalSellPreferences(sellPreferences, carSellPreferencesNode);

                  return sellPreferences;
            }

            /// <summary>
            /// Parse the Additional Sell Preferences from the Hotel or Car Sell Preferences retrieval
            /// </summary>
            /// <param name="sellPreferences">The parsed sell preferences object</param>
            /// <param name="sellOptsNode">The response node</param>
            private static void ParseAdditionalSellPreferences(TravelScreenSellPreferences sellPreferences, XmlNode sellOptsNode)
            {
                  // These two values are copied as returned, with no trimming or empty check.
                  sellPreferences.CorporateDiscountNumber = sellOptsNode.ToString("CDAcct");
                  sellPreferences.SpecialInformation = sellOptsNode.ToString("SpclInfo");

                  // If all of the necessary things are in the response, create a credit card object.
                  string ccAcct = sellOptsNode.ToString("CCAcct");
                  int ccExpMonth = sellOptsNode.ToInt("ExpMonth");
                  int ccExpYear = sellOptsNode.ToInt("ExpYear");
                  string ccv = sellOptsNode.ToString("CCV");

                  // A card is only built when every part passes: a non-empty account, a month of 1
                  // to 12, a year strictly between 2000 and 2100, and a CCV value that trims to
                  // two characters. Failing any one leaves CreditCard unset.
                  if (!string.IsNullOrEmpty(ccAcct) && ccExpMonth > 0 && ccExpMonth < 13 && ccExpYear > 2000 && ccExpYear < 2100 && !string.IsNullOrEmpty(ccv) && ccv.Trim().Length == 2)
                  {
                        CreditCardIssuer issuer = CreditCardIssuerConverter.ToCreditCardIssuer(ccv.Trim());
                        // The year is reduced to two digits before the card is built, so 2027
                        // becomes 27; AddFormOfPayments passes ExpYear without this step.
                        ccExpYear = ccExpYear - 2000;

                        // The account number is trimmed, and an empty string is passed as the last
                        // CreditCard argument.
                        sellPreferences.CreditCard = new CreditCard(issuer, ccAcct.Trim(), ccExpMonth, ccExpYear, string.Empty);
                  }

                  string airFrequentFlyerNumber = sellOptsNode.ToString("AirFreqCustAcct");
                  string airFrequentFlyerVendor = sellOptsNode.ToString("AirV");

                  // A frequent flyer account needs both a number and an AirV value that trims to
                  // two characters; otherwise FrequentFlyerAccount stays unset.
                  if (!string.IsNullOrEmpty(airFrequentFlyerNumber) && !string.IsNullOrEmpty(airFrequentFlyerVendor) && airFrequentFlyerVendor.Trim().Length == 2)
                  {
                        FrequentFlyer frequentFlyer = new FrequentFlyer();
                        frequentFlyer.Number = airFrequentFlyerNumber.Trim();
                        frequentFlyer.Airline = new AirVendor(airFrequentFlyerVendor.Trim());
                        sellPreferences.FrequentFlyerAccount = frequentFlyer;
                  }
            }

            /// <summary>
            /// Parse the Form of Payment Response
            /// </summary>
            /// <param name="response">The raw xml response</param>
            /// <returns>The Profile FormofPayment object</returns>
            internal static ProfileFormOfPayment ParseFormOfPaymentResponse(XmlNode response)
            {
                  ProfileFormOfPayment profileFormofPayment = new ProfileFormOfPayment();
                  // Business and personal entries are read from separate paths and added to their
                  // own collections on the result.
                  XmlNodeList businessFormOfPaymentNodeList = response.SelectNodes("//TSStatus/BusinessFOP/FOPInfoAry/FOPInfo");
                  AddFormOfPayments(profileFormofPayment.BusinessFormOfPayment, businessFormOfPaymentNodeList);

                  XmlNodeList personalFormOfPaymentNodeList = response.SelectNodes("//TSStatus/PersonalFOP/FOPInfoAry/FOPInfo");
                  AddFormOfPayments(profileFormofPayment.PersonalFormOfPayment, personalFormOfPaymentNodeList);

                  return profileFormofPayment;
            }

            /// <summary>
            /// Add the Form of Payments to the collections.
            /// </summary>
            /// <param name="formOfPayments">The form of payment collection object</param>
            /// <param name="nodeList">The xml nodes</param>
            private static void AddFormOfPayments(System.Collections.Generic.List<FormOfPayment> formOfPayments, XmlNodeList nodeList)
            {
                  // A null node list is skipped, and an empty one adds nothing.
                  if (nodeList != null)
                  {
                        foreach (XmlNode node in nodeList)
                        {
                              string ccv = node.ToString("CCV");
                              string accountNumber = node.ToString("CCAcct");

                              // A non-empty CCV marks a card entry, and only when it is empty is
                              // the account number checked for "CK", so each node yields at most
                              // one payment.
                              if (!string.IsNullOrEmpty(ccv))
                              {
                                    int expiryMonth = node.ToInt("ExpMonth");
                                    int expiryYear = node.ToInt("ExpYear");
                                    // Entries with a month outside 1 to 12 are skipped without
                                    // notice. Unlike ParseAdditionalSellPreferences, the year is
                                    // neither range-checked nor shortened here, and CCV and the
                                    // account number are not trimmed.
                                    if (expiryMonth > 0 && expiryMonth <= 12)
                                    {
                                          CreditCard creditCard = new CreditCard(CreditCardIssuerConverter.ToCreditCardIssuer(ccv), accountNumber, expiryMonth, expiryYear, string.Empty);

                                          // Before the payment is added, IssuerCode is filled from
                                          // the code of the card's issuer.
                                          FormOfPayment creditCardPayment = new FormOfPayment(TypeOfPayment.CreditCard, creditCard);
                                          creditCardPayment.TypeOfPayment = TypeOfPayment.CreditCard;

                                          //workaround for Amex DI Issue
                                          creditCardPayment.IssuerCode = creditCardPayment.Issuer.ToCode();

                                          formOfPayments.Add(creditCardPayment);
                                    }
                              }
                              else if (accountNumber == "CK")
                              {
                                    // A cheque entry carries no card details; nodes that are
                                    // neither a card nor "CK" add nothing.
                                    formOfPayments.Add(new FormOfPayment(TypeOfPayment.Cheque, null));
                              }
                        }
                  }
            }
            #endregion
      }
}
