/*
 * Turns cryptic car-rental entries into a CarRentalSegment and CarBookingParameters by matching
 * each entry against a regular expression and copying the named groups onto those two objects. A
 * direct sell goes through PopulateCarBookingParametersForSell. A sell from a previous
 * availability search picks its segment with GetCarRentalSegment and builds its parameters with
 * GetSearchObject. A modify entry is split by ParseModificationTypes and then applied by
 * PopulateCarObjectsForModify. The sell paths, and an optional-info modification, hand their
 * trailing text to EvaluateOptionalFields, which peels recognised options off one by one and
 * rejects whatever is left. The parser keeps no state of its own; text it cannot match ends in
 * InvalidCrypticEntryException, UnsupportedCrypticEntryException, or an exception a helper hands
 * back.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory.Elsavan;
using Fenvato.TravelData.Search;

namespace Fenvato.CrypticConverter
{
	/// <summary>
	/// Holds no fields, so one instance can serve any number of entries; each call works only on
	/// the objects passed to it.
	/// </summary>
	internal class CarSellParser
	{
		/// <summary>
		/// Parses a direct-sell entry into vendor, status, car count, pickup city and location
		/// number, dates and car type on the segment, and marks the parameters as a direct sell.
		/// For example, 0CARAB2LAX15MAR-20MARABCD gives vendor AB, no status, 2 cars, city LAX,
		/// dates 15MAR and 20MAR, car type ABCD and empty optional text. An entry the pattern
		/// rejects throws InvalidCrypticEntryException before anything is written.
		/// </summary>
		public void PopulateCarBookingParametersForSell(string command, CarRentalSegment carRentalSegment, CarBookingParameters carBookingParameters)
		{
			// The status code can only appear together with a car count because both sit in one
			// optional group; the pickup location is one letter and two digits directly after the
			// city, and the optionalFields group is .*, so it always matches, possibly empty.
			var commandMatch = new Regex(@"^(?<segment>/\d\+)?0(CAR|CCR)(?<vendor>[A-Z]{2})((?<statusCode>[A-Z]{2})?(?<numOfCars>\d{1,2}))?(?<pickupCity>[A-Z]{3})(?<pickupLocation>[A-Z]{1}[0-9]{2})?(?<startDate>\d{1,2})(?<startMonth>[A-Z]{3})-(?<endDate>\d{1,2})(?<endMonth>[A-Z]{3})(?<carType>[A-Z]{4})(?<optionalFields>.*)", RegexOptions.Compiled);
			Match matchedResult = commandMatch.Match(command);
			if(matchedResult.Success)
			{
				// Set first, so if a later step throws, this flag and any fields already written
				// stay on the objects.
				carBookingParameters.IsDirectSell = true;

				carRentalSegment.Vendor = new CarRentalVendor(matchedResult.Groups["vendor"].ToString());

				// An absent status group yields the empty string, which also differs from NN, so
				// SegmentStatus is then set to empty; only an explicit NN leaves it untouched.
				if(matchedResult.Groups["statusCode"].ToString() != "NN")
				{
					carRentalSegment.SegmentStatus = matchedResult.Groups["statusCode"].ToString();
				}

				if(matchedResult.Groups["numOfCars"].Success)
				{
					// Cannot fail to convert, because the group holds one or two digits, giving 0
					// to 99.
					carRentalSegment.SegmentNumberOfCars = Convert.ToInt32(matchedResult.Groups["numOfCars"].ToString());
				}

				else
				{
					// With no count in the entry, one car is assumed.
					carRentalSegment.SegmentNumberOfCars = 1;
				}
				carRentalSegment.Location = new IataLocation(matchedResult.Groups["pickupCity"].ToString(), LocationType.City);
				if(matchedResult.Groups["pickupLocation"].Success)
				{
					// Drops the leading letter and keeps the two digits, so T05 gives 5; the
					// letter is not stored here. The pattern guarantees two digits, so TryParse
					// succeeds whenever this group matched.
					string locationTypeandNumber = matchedResult.Groups["pickupLocation"].ToString().Substring(1, 2);
					int locationNumber = 0;
					if(int.TryParse(locationTypeandNumber, out locationNumber))
					{
						carRentalSegment.LocationNumber = locationNumber;
					}
				}

				// Builds day-plus-month text such as 15MAR for CustomConverter.ToDateTime; the
				// entry carries no year or time.
				string startDateTime = matchedResult.Groups["startDate"].ToString() + matchedResult.Groups["startMonth"];
				string endDateTime = matchedResult.Groups["endDate"].ToString() + matchedResult.Groups["endMonth"];

				carRentalSegment.StartDateTime = CustomConverter.ToDateTime(startDateTime);
				carRentalSegment.EndDateTime = CustomConverter.ToDateTime(endDateTime);
				carRentalSegment.CarType = new CarType(matchedResult.Groups["carType"].ToString());
				// Runs even for empty text, because the .* group always takes part in the match,
				// so a sell with no options still passes through the leftover-text check.
				if(matchedResult.Groups["optionalFields"].Success) EvaluateOptionalFields(matchedResult.Groups["optionalFields"].ToString(), carBookingParameters, carRentalSegment);
				return;
			}
			throw new InvalidCrypticEntryException("INVALID CAR DIRECT SELL ENTRY");
		}


		/// <summary>
		/// Applies each parsed modification to the existing segment and parameters after checking
		/// its data against the pattern for its kind. Fields the entry does not name keep their old
		/// values. The first modification whose data fails its pattern throws, but modifications
		/// handled earlier in the loop have already been applied.
		/// </summary>
		public void PopulateCarObjectsForModify(Dictionary<HotelAndCarModifyType, string> modifications, CarBookingParameters carBookingParameters, CarRentalSegment carRentalSegment)
		{
			foreach(KeyValuePair<HotelAndCarModifyType, string> modificationType in modifications)
			{
				// For a key outside the four cases, the pattern stays empty, which matches any
				// text, and no branch below acts on it.
				string keyString = string.Empty;
				switch(modificationType.Key)
				{
					case HotelAndCarModifyType.Date:
						// Every part is optional and the pattern is anchored at both ends: a
						// pickup day and month, then a dash with a drop-off day and month, then
						// /ARR- with either four digits or one or two digits plus A, P or N,
						// optionally followed by a dash and a two-letter flight with up to four
						// digits. For example, -25MAR/ARR-1030-AB123 sets only the drop-off date,
						// the arrival time and the flight.
						keyString = @"^(?<pickUp>(?<startDate>\d{1,2})(?<startMonth>[A-Z]{3}))?(?<dropOff>-(?<endDate>\d{1,2})(?<endMonth>[A-Z]{3}))?(/ARR-(?<arrival>([0-9]{4})|([0-9]{1,2}[APN]))(-(?<flight>[A-Z]{2}\d{1,4}))?)?$";
						break;
					case HotelAndCarModifyType.Type:
						keyString = @"^[A-Z]{4}$";
						break;
					case HotelAndCarModifyType.ModifyOptionalInfo:
						// .* matches any text, including empty, so optional-info data always
						// reaches the success branch.
						keyString = @".*";
						break;
					case HotelAndCarModifyType.DeleteOptionalInfo:
						keyString = @".*";
						break;
				}
				string commandToBeParsed = modificationType.Value;
				var commandMatch = new Regex(keyString, RegexOptions.Compiled);
				Match matchedResult = commandMatch.Match(commandToBeParsed);
				if(matchedResult.Success)
				{
					string startDateTime;
					string endDateTime;

					if(modificationType.Key == HotelAndCarModifyType.Date)
					{
						startDateTime = matchedResult.Groups["startDate"].ToString() + matchedResult.Groups["startMonth"];
						// When a date group is absent, its halves are empty strings, so the text
						// holds only whatever part was given.
						endDateTime = matchedResult.Groups["endDate"].ToString() + matchedResult.Groups["endMonth"];

						// A date that is not given keeps the segment's own; an entry that gives
						// no part at all still goes through the converter, which refuses it.
						var depDate = matchedResult.Groups["pickUp"].Success || matchedResult.Length == 0 ? CustomConverter.ToDateTime(startDateTime) : carRentalSegment.StartDateTime;
						var depTime = matchedResult.Groups["dropOff"].Success || matchedResult.Length == 0 ? CustomConverter.ToDateTime(endDateTime) : carRentalSegment.EndDateTime;
						// Only the date is replaced; the hour, minute and second already on the
						// segment are kept, so a date change does not reset pickup or drop-off
						// times. The depTime value holds the new drop-off date.
						carRentalSegment.StartDateTime = new DateTime(depDate.Year, depDate.Month, depDate.Day, carRentalSegment.StartDateTime.Hour, carRentalSegment.StartDateTime.Minute, carRentalSegment.StartDateTime.Second);
						carRentalSegment.EndDateTime = new DateTime(depTime.Year, depTime.Month, depTime.Day, carRentalSegment.EndDateTime.Hour, carRentalSegment.EndDateTime.Minute, carRentalSegment.EndDateTime.Second);

						// Arrival data changes the pickup time, not the drop-off time, and is
						// applied after the date so that it lands on the new pickup date.
						string arrivalTime = matchedResult.Groups["arrival"].ToString();
						if(!string.IsNullOrEmpty(arrivalTime))
						{
							// If GetTime reports no match, the pickup time stays as it was and no
							// error is raised.
							CrypticCommandMatchResponse<DateTime> result = CrypticCommandHelper.GetTime(arrivalTime);
							if(result.IsMatch)
							{
								carRentalSegment.StartDateTime = new DateTime(carRentalSegment.StartDateTime.Year, carRentalSegment.StartDateTime.Month, carRentalSegment.StartDateTime.Day, result.ReturnObject.Hour, result.ReturnObject.Minute, result.ReturnObject.Second);
							}
						}
						string arrivalFlightNumber = matchedResult.Groups["flight"].ToString();
						if(!string.IsNullOrEmpty(arrivalFlightNumber))
						{
							CrypticCommandMatchResponse<List<object>> flightDetailsMatch = CrypticCommandHelper.GetFlightDetails(arrivalFlightNumber);
							if(flightDetailsMatch.IsMatch)
							{
								// The helper's list is read by position: item 0 as an AirVendor
								// and item 1 through a direct cast, which needs a boxed int.
								carRentalSegment.ArrivalAirVendor = flightDetailsMatch.ReturnObject[0] as AirVendor;
								carRentalSegment.ArrivalFlightNumber = (int)flightDetailsMatch.ReturnObject[1];
							}
						}
					}
					else if(modificationType.Key == HotelAndCarModifyType.Type)
					{
						// The raw value is stored; the pattern above has already held it to
						// exactly four capital letters.
						carRentalSegment.CarType = new CarType(modificationType.Value);
					}
					else if(modificationType.Key == HotelAndCarModifyType.ModifyOptionalInfo)
					{
						// Optional info goes through the same routine as on a sell, so it can also
						// change times, rates, currency and other fields.
						EvaluateOptionalFields(modificationType.Value, carBookingParameters, carRentalSegment);
					}
				}
				else
				{
					if(modificationType.Key == HotelAndCarModifyType.Date)
					{
						// Each kind has its own message; throwing ends the loop, so any
						// modification not yet reached is never applied.
						throw new InvalidCrypticEntryException("INVALID DATE FORMAT");
					}
					else if(modificationType.Key == HotelAndCarModifyType.Type)
					{
						throw new InvalidCrypticEntryException("INVALID FORMAT SPECIFIED");
					}
					else if(modificationType.Key == HotelAndCarModifyType.ModifyOptionalInfo)
					{
						throw new InvalidCrypticEntryException("INVALID OPTIONAL DATA SPECIFIED");
					}
					else if(modificationType.Key == HotelAndCarModifyType.DeleteOptionalInfo)
					{
						throw new InvalidCrypticEntryException("INVALID OPTIONAL DATA SPECIFIED");
					}
				}
			}

		}

		/// <summary>
		/// Finds the segment an entry such as 01A2 refers to; the number after A is 1-based, so 2
		/// selects index 1. The pattern has no end anchor, so any text after that number is ignored
		/// here.
		/// </summary>
		public CarRentalSegment GetCarRentalSegment(string command, IEnumerable<CarRentalSegment> carRentalSegments)
		{
			string keyString = @"^((0|N)(\d{1,2}))(A(?<SegmentNum>\d{1,2}))";
			var commandMatch = new Regex(keyString, RegexOptions.Compiled);
			Match matchedResult = commandMatch.Match(command);
			if(matchedResult.Success)
			{
				CarRentalSegment carRentalSegment = this.GetCarRentalSegment(matchedResult, carRentalSegments as IList<CarRentalSegment>);
				return carRentalSegment;
			}

			throw new InvalidCrypticEntryException("INVALID CAR REFERENCE SELL ENTRY");
		}

		public CarBookingParameters GetSearchObject(string command, CarAvailabilitySearch previousCarAvailabilitySearch, CarRentalSegment carRentalSegment)
		{
			// Same prefix as in GetCarRentalSegment, but everything after the A number is captured
			// as optional modifiers, possibly empty.
			string keyString = @"^((0|N)(\d{1,2}))(A(\d{1,2}))(?<optionalModifiers>.*)";
			var commandMatch = new Regex(keyString, RegexOptions.Compiled);
			var parameters = new CarBookingParameters();
			Match matchedResult = commandMatch.Match(command);
			if(matchedResult.Success)
			{
				// Availability values go in first, so a corporate discount or drop location given
				// in the entry's modifiers replaces them.
				this.PopulateCarBookingParametersFromAvailability(parameters, previousCarAvailabilitySearch, carRentalSegment);
				this.EvaluateOptionalFields(matchedResult.Groups["optionalModifiers"].ToString(), parameters, carRentalSegment);
			}
			else
			{
				throw new InvalidCrypticEntryException("INVALID CAR REFERENCE SELL ENTRY");
			}

			return parameters;
		}

		private CarRentalSegment GetCarRentalSegment(Match match, IList<CarRentalSegment> carRentalSegments)
		{
			// SegmentNum holds one or two digits, so the index runs from -1 to 98; no range check
			// is made, and the list's indexer decides what happens for 0 or a number past its end.
			int index = Convert.ToInt32(match.Groups["SegmentNum"].ToString()) - 1;
			CarRentalSegment carRentalSegment = carRentalSegments[index];

			return carRentalSegment;
		}
		/// <summary>
		/// Copies from the earlier search the arrival segment and the discount number of the first
		/// identifier whose Vendor == the segment's vendor, stopping at that first hit. It also
		/// copies the segment's drop location code when the segment has one; otherwise both
		/// parameters keep their previous values.
		/// </summary>
		private void PopulateCarBookingParametersFromAvailability(CarBookingParameters carBookingParameters, CarAvailabilitySearch previousCarAvailabilitySearch, CarRentalSegment carRentalSegment)
		{
			carBookingParameters.ArrivalAirSegment = previousCarAvailabilitySearch.ArrivalSegment;
			foreach(FrequentCarRenterOrCorporateDiscount frDiscount in previousCarAvailabilitySearch.FrequentRenterOrCorporateDiscountIdentifiers)
			{
				if(frDiscount.Vendor == carRentalSegment.Vendor)
				{
					carBookingParameters.CorporateDiscountNumber = frDiscount.CorporateDiscountNumber;
					break;
				}
			}
			if(carRentalSegment.DropLocation != null)
			{
				string code = carRentalSegment.DropLocation.Code;
				carBookingParameters.DropLocation = code;
			}
		}

		/// <summary>
		/// Reads options out of the free text in a fixed order, each with its own
		/// CrypticCommandHelper call on whatever text remains. A recognised option is applied and
		/// its matched text cut out. An exception reported by a helper is rethrown at once,
		/// skipping the rest, and fields written before it stay written. Text left after every step
		/// throws UnsupportedCrypticEntryException, while empty or null text passes.
		/// </summary>
		private void EvaluateOptionalFields(string optionalData, CarBookingParameters carBookingParameters, CarRentalSegment carRentalSegment)
		{
			CrypticCommandMatchResponse<DateTime> returnDropOffTime = CrypticCommandHelper.GetDropoffTime(optionalData);
			if(returnDropOffTime.IsMatch)
			{
				// Only the time of day changes; the drop-off date already on the segment stays.
				carRentalSegment.EndDateTime = new DateTime(carRentalSegment.EndDateTime.Year, carRentalSegment.EndDateTime.Month, carRentalSegment.EndDateTime.Day, returnDropOffTime.ReturnObject.Hour, returnDropOffTime.ReturnObject.Minute, returnDropOffTime.ReturnObject.Second);
				// Replace removes every occurrence of the matched text, not only the first, so no
				// later helper sees it again.
				optionalData = optionalData.Replace(returnDropOffTime.MatchedString, string.Empty);
			}
			else if(returnDropOffTime.Exception != null)
			{
				throw returnDropOffTime.Exception;
			}


			CrypticCommandMatchResponse<List<object>> returnArrivalTime = CrypticCommandHelper.GetArrivalTime(optionalData);
			if(returnArrivalTime.IsMatch)
			{
				// Item 0 is the pickup time, which is applied to the existing pickup date.
				DateTime timeOfPickup = Convert.ToDateTime(returnArrivalTime.ReturnObject[0]);
				carRentalSegment.StartDateTime = new DateTime(carRentalSegment.StartDateTime.Year, carRentalSegment.StartDateTime.Month, carRentalSegment.StartDateTime.Day, timeOfPickup.Hour, timeOfPickup.Minute, timeOfPickup.Second);

				// A third item means a flight was also given: item 1 is the vendor and item 2 the
				// flight number.
				if(returnArrivalTime.ReturnObject.Count == 3)
				{
					carRentalSegment.ArrivalAirVendor = returnArrivalTime.ReturnObject[1] as AirVendor;
					carRentalSegment.ArrivalFlightNumber = Convert.ToInt32(returnArrivalTime.ReturnObject[2]);
				}

				optionalData = optionalData.Replace(returnArrivalTime.MatchedString, string.Empty);
			}
			else if(returnArrivalTime.Exception != null)
			{
				throw returnArrivalTime.Exception;
			}

			CrypticCommandMatchResponse<string> returnBookingSource = CrypticCommandHelper.GetBookingSource(optionalData);
			if(returnBookingSource.IsMatch)
			{
				carRentalSegment.BookingSource = returnBookingSource.ReturnObject;
				optionalData = optionalData.Replace(returnBookingSource.MatchedString, string.Empty);
			}
			else if(returnBookingSource.Exception != null)
			{
				throw returnBookingSource.Exception;
			}

			CrypticCommandMatchResponse<string> returnCorporateDiscount = CrypticCommandHelper.GetCorporateDiscount(optionalData);
			if(returnCorporateDiscount.IsMatch)
			{
				// Overrides any discount number copied from the availability search, since
				// GetSearchObject calls this routine afterwards.
				carBookingParameters.CorporateDiscountNumber = returnCorporateDiscount.ReturnObject;
				optionalData = optionalData.Replace(returnCorporateDiscount.MatchedString, string.Empty);
			}
			else if(returnCorporateDiscount.Exception != null)
			{
				throw returnCorporateDiscount.Exception;
			}

			CrypticCommandMatchResponse<string> returnConfirmationNumber = CrypticCommandHelper.GetConfirmationNumber(optionalData);
			if(returnConfirmationNumber.IsMatch)
			{
				carRentalSegment.ConfirmationNumber = returnConfirmationNumber.ReturnObject;
				optionalData = optionalData.Replace(returnConfirmationNumber.MatchedString, string.Empty);
			}
			else if(returnConfirmationNumber.Exception != null)
			{
				throw returnConfirmationNumber.Exception;
			}

			CrypticCommandMatchResponse<string> returnDropOffLocation = CrypticCommandHelper.GetDropoffLocation(optionalData);
			if(returnDropOffLocation.IsMatch)
			{
				// Overrides a drop location copied from the segment by
				// PopulateCarBookingParametersFromAvailability.
				carBookingParameters.DropLocation = returnDropOffLocation.ReturnObject;
				optionalData = optionalData.Replace(returnDropOffLocation.MatchedString, string.Empty);
			}
			else if(returnDropOffLocation.Exception != null)
			{
				throw returnDropOffLocation.Exception;
			}

			CrypticCommandMatchResponse<List<object>> returnPickUpLocation = CrypticCommandHelper.GetPickupLocation(optionalData);
			if(returnPickUpLocation.IsMatch)
			{
				// Item 0 is cast directly to CarPickupLocation and item 1 becomes the location
				// number, replacing one parsed from a sell entry.
				carRentalSegment.LocationCategory = (CarPickupLocation)returnPickUpLocation.ReturnObject[0];
				carRentalSegment.LocationNumber = Convert.ToInt32(returnPickUpLocation.ReturnObject[1]);
				optionalData = optionalData.Replace(returnPickUpLocation.MatchedString, string.Empty);
			}
			else if(returnPickUpLocation.Exception != null)
			{
				throw returnPickUpLocation.Exception;
			}

			CrypticCommandMatchResponse<FrequentFlyer> returnFrequentFlyer = CrypticCommandHelper.GetFrequentFlyer(optionalData);
			if(returnFrequentFlyer.IsMatch)
			{
				carBookingParameters.FrequentTravelerNumber = returnFrequentFlyer.ReturnObject;
				optionalData = optionalData.Replace(returnFrequentFlyer.MatchedString, string.Empty);
			}
			else if(returnFrequentFlyer.Exception != null)
			{
				throw returnFrequentFlyer.Exception;
			}

			CrypticCommandMatchResponse<string> returnRateGuarantee = CrypticCommandHelper.GetRateGuaranteeForCar(optionalData);
			if(returnRateGuarantee.IsMatch)
			{
				carBookingParameters.Guarantee = returnRateGuarantee.ReturnObject;
				optionalData = optionalData.Replace(returnRateGuarantee.MatchedString, string.Empty);
			}
			else if(returnRateGuarantee.Exception != null)
			{
				throw returnRateGuarantee.Exception;
			}

			CrypticCommandMatchResponse<string> returnTourCode = CrypticCommandHelper.GetTourNumber(optionalData);
			if(returnTourCode.IsMatch)
			{
				carRentalSegment.TourNumber = returnTourCode.ReturnObject;
				optionalData = optionalData.Replace(returnTourCode.MatchedString, string.Empty);
			}
			else if(returnTourCode.Exception != null)
			{
				throw returnTourCode.Exception;
			}

			CrypticCommandMatchResponse<List<string>> returnNameOverride = CrypticCommandHelper.GetNameOverride(optionalData);
			if(returnNameOverride.IsMatch)
			{
				// The name list is positional: item 0 is the last name and item 1 the first name.
				carBookingParameters.LastNameOverride = returnNameOverride.ReturnObject[0];
				carBookingParameters.FirstNameOverride = returnNameOverride.ReturnObject[1];
				optionalData = optionalData.Replace(returnNameOverride.MatchedString, string.Empty);
			}
			else if(returnNameOverride.Exception != null)
			{
				throw returnNameOverride.Exception;
			}

			CrypticCommandMatchResponse<string> returnPrePaymentInfo = CrypticCommandHelper.GetPrepaymentInfo(optionalData);
			if(returnPrePaymentInfo.IsMatch)
			{
				carRentalSegment.PrePaymentInformation = returnPrePaymentInfo.ReturnObject;
				optionalData = optionalData.Replace(returnPrePaymentInfo.MatchedString, string.Empty);
			}
			else if(returnPrePaymentInfo.Exception != null)
			{
				throw returnPrePaymentInfo.Exception;
			}

			CrypticCommandMatchResponse<string> returnRateCode = CrypticCommandHelper.GetRateCode(optionalData);
			if(returnRateCode.IsMatch)
			{
				carRentalSegment.RateCode = returnRateCode.ReturnObject;
				optionalData = optionalData.Replace(returnRateCode.MatchedString, string.Empty);
			}
			else if(returnRateCode.Exception != null)
			{
				throw returnRateCode.Exception;
			}

			CrypticCommandMatchResponse<string> returnSpecialServiceInformation = CrypticCommandHelper.GetSpecialServiceinformation(optionalData);
			if(returnSpecialServiceInformation.IsMatch)
			{
				carBookingParameters.SpecialServiceInformation = returnSpecialServiceInformation.ReturnObject;
				optionalData = optionalData.Replace(returnSpecialServiceInformation.MatchedString, string.Empty);
			}
			else if(returnSpecialServiceInformation.Exception != null)
			{
				throw returnSpecialServiceInformation.Exception;
			}

			CrypticCommandMatchResponse<string> returnSpecialEquipment = CrypticCommandHelper.GetSpecialEquipment(optionalData);
			if(returnSpecialEquipment.IsMatch)
			{
				carBookingParameters.SpecialEquipment = returnSpecialEquipment.ReturnObject;
				optionalData = optionalData.Replace(returnSpecialEquipment.MatchedString, string.Empty);
			}
			else if(returnSpecialEquipment.Exception != null)
			{
				throw returnSpecialEquipment.Exception;
			}

			CrypticCommandMatchResponse<List<string>> returnRateOverride = CrypticCommandHelper.GetRateOverride(optionalData);
			if(returnRateOverride.IsMatch)
			{
				// The override list is positional: 0 is the currency, 1 the unit rate, 2 the rate
				// type, and 3 either an extra mileage rate or the literal UNL FM.
				carRentalSegment.Currency = new Currency(returnRateOverride.ReturnObject[0]);
				carRentalSegment.UnitRateAmount = Convert.ToDouble(returnRateOverride.ReturnObject[1]);
				carRentalSegment.RateType = EnumHelper.ConvertToCarRateType(returnRateOverride.ReturnObject[2]);
				string extraMileageRateString = returnRateOverride.ReturnObject[3];
				// With UNL FM only the unlimited flag is set and items 4 and 5 are not read;
				// otherwise items 3, 4 and 5 give the extra mileage rate, distance unit and
				// included mileage per day.
				if(extraMileageRateString == "UNL FM")
				{
					carRentalSegment.IncludedMileagePerDayIsUnlimited = true;
				}
				else
				{
					carRentalSegment.ExtraMileageRate = Convert.ToInt32(returnRateOverride.ReturnObject[3]);
					carRentalSegment.IncludedMileagePerDayUnit = EnumHelper.ConvertToDistanceUnit(returnRateOverride.ReturnObject[4]);
					carRentalSegment.IncludedMileagePerDay = Convert.ToInt32(returnRateOverride.ReturnObject[5]);
				}
				optionalData = optionalData.Replace(returnRateOverride.MatchedString, string.Empty);
			}
			else if(returnRateOverride.Exception != null)
			{
				throw returnRateOverride.Exception;
			}

			CrypticCommandMatchResponse<List<object>> returnElectronicVoucherType = CrypticCommandHelper.GetElectronicVoucherType(optionalData);
			if(returnElectronicVoucherType.IsMatch)
			{
				// Currency and amount, items 1 and 2, are read only for a specified-value voucher;
				// other voucher types set just the type.
				carBookingParameters.ElectronicVoucherType = (CarElectronicVoucherType)returnElectronicVoucherType.ReturnObject[0];
				if(carBookingParameters.ElectronicVoucherType == CarElectronicVoucherType.SpecifiedValueVoucher)
				{
					carBookingParameters.ElectronicVoucherCurrency = returnElectronicVoucherType.ReturnObject[1] as Currency;
					carBookingParameters.ElectronicVoucherAmount = Convert.ToDouble(returnElectronicVoucherType.ReturnObject[2].ToString());
				}
				optionalData = optionalData.Replace(returnElectronicVoucherType.MatchedString, string.Empty);
			}
			else if(returnElectronicVoucherType.Exception != null)
			{
				throw returnElectronicVoucherType.Exception;
			}

			CrypticCommandMatchResponse<string> returnElectronicVoucherBillingNumber = CrypticCommandHelper.GetElectronicVoucherBillingNumber(optionalData);
			if(returnElectronicVoucherBillingNumber.IsMatch)
			{
				carBookingParameters.ElectronicVoucherBillingNumber = returnElectronicVoucherBillingNumber.ReturnObject;
				optionalData = optionalData.Replace(returnElectronicVoucherBillingNumber.MatchedString, string.Empty);
			}
			else if(returnElectronicVoucherBillingNumber.Exception != null)
			{
				throw returnElectronicVoucherBillingNumber.Exception;
			}

			CrypticCommandMatchResponse<string> returnBillingReferenceNumber = CrypticCommandHelper.GetBillingReferenceNumber(optionalData);
			if(returnBillingReferenceNumber.IsMatch)
			{
				carBookingParameters.BillingReference = returnBillingReferenceNumber.ReturnObject;
				optionalData = optionalData.Replace(returnBillingReferenceNumber.MatchedString, string.Empty);
			}
			else if(returnBillingReferenceNumber.Exception != null)
			{
				throw returnBillingReferenceNumber.Exception;
			}

			CrypticCommandMatchResponse<CarAddress> returnDeliveryAddress = CrypticCommandHelper.GetCarDeliveryAddress(optionalData);
			if(returnDeliveryAddress.IsMatch)
			{
				carBookingParameters.DeliveryAddress = returnDeliveryAddress.ReturnObject;
				optionalData = optionalData.Replace(returnDeliveryAddress.MatchedString, string.Empty);
			}
			else if(returnDeliveryAddress.Exception != null)
			{
				throw returnDeliveryAddress.Exception;
			}

			CrypticCommandMatchResponse<CarAddress> returnCollectionAddress = CrypticCommandHelper.GetCarCollectionAddress(optionalData);
			if(returnCollectionAddress.IsMatch)
			{
				carBookingParameters.CollectionAddress = returnCollectionAddress.ReturnObject;
				optionalData = optionalData.Replace(returnCollectionAddress.MatchedString, string.Empty);
			}
			else if(returnCollectionAddress.Exception != null)
			{
				throw returnCollectionAddress.Exception;
			}

			CrypticCommandMatchResponse<string> returnPromotionalCode = CrypticCommandHelper.GetPromotionalCode(optionalData);
			if(returnPromotionalCode.IsMatch)
			{
				carRentalSegment.PromotionalCode = returnPromotionalCode.ReturnObject;
				optionalData = optionalData.Replace(returnPromotionalCode.MatchedString, string.Empty);
			}
			else if(returnPromotionalCode.Exception != null)
			{
				throw returnPromotionalCode.Exception;
			}

			CrypticCommandMatchResponse<Currency> returnAlternateCurrencyCode = CrypticCommandHelper.GetAlternateCurrencyCode(optionalData);
			if(returnAlternateCurrencyCode.IsMatch)
			{
				// Runs after the rate override, so an alternate currency code replaces the
				// currency that override set.
				carRentalSegment.Currency = returnAlternateCurrencyCode.ReturnObject;
				optionalData = optionalData.Replace(returnAlternateCurrencyCode.MatchedString, string.Empty);
			}
			else if(returnAlternateCurrencyCode.Exception != null)
			{
				throw returnAlternateCurrencyCode.Exception;
			}

			CrypticCommandMatchResponse<string> returnCustomerIDNumber = CrypticCommandHelper.GetCustomerIdNumber(optionalData);
			if(returnCustomerIDNumber.IsMatch)
			{
				carBookingParameters.FrequentRenterNumber = returnCustomerIDNumber.ReturnObject;
				optionalData = optionalData.Replace(returnCustomerIDNumber.MatchedString, string.Empty);
			}
			else if(returnCustomerIDNumber.Exception != null)
			{
				throw returnCustomerIDNumber.Exception;
			}

			CrypticCommandMatchResponse<List<object>> returnRates = CrypticCommandHelper.GetRate(optionalData);
			if(returnRates.IsMatch)
			{
				// With two or more items, item 0 is a currency used only when none is set yet, for
				// example by the rate override or the alternate currency code, and item 1 is the
				// drop charge. A single item is the drop charge alone.
				if(returnRates.ReturnObject.Count > 1)
				{
					if(carRentalSegment.Currency == null)
					{
						carRentalSegment.Currency = returnRates.ReturnObject[0] as Currency;
					}

					carRentalSegment.DropCharge = Convert.ToDouble(returnRates.ReturnObject[1]);
				}
				else
				{
					carRentalSegment.DropCharge = Convert.ToDouble(returnRates.ReturnObject[0]);
				}
				optionalData = optionalData.Replace(returnRates.MatchedString, string.Empty);
			}
			else if(returnRates.Exception != null)
			{
				throw returnRates.Exception;
			}

			CrypticCommandMatchResponse<List<string>> returnPassiveRemarks = CrypticCommandHelper.GetPassiveRemarks(optionalData);
			if(returnPassiveRemarks.IsMatch)
			{
				foreach(string remark in returnPassiveRemarks.ReturnObject)
				{
					// Each remark is added to the segment's existing remarks rather than replacing
					// them.
					carRentalSegment.AssociateRemarks.Add(new BookingFileRemark(remark));
				}

				optionalData = optionalData.Replace(returnPassiveRemarks.MatchedString, string.Empty);
			}
			else if(returnPassiveRemarks.Exception != null)
			{
				throw returnPassiveRemarks.Exception;
			}

			// Anything still here matched none of the helpers above.
			if(!String.IsNullOrEmpty(optionalData))
			{
				throw new UnsupportedCrypticEntryException("UNSUPPORTED OPTIONAL PARAMETER. CHECK FORMAT");
			}
		}

		/// <summary>
		/// Splits a modify entry on + and maps each D/, T/, O/ or X/ part to its kind, with the
		/// text after the slash as its data. For example, D/20MAR-25MAR+T/ABCD gives Date
		/// 20MAR-25MAR and Type ABCD. Empty parts from doubled or trailing + are dropped, so an
		/// empty command gives an empty map. Data may be empty, as in T/, and is only checked later
		/// by PopulateCarObjectsForModify.
		/// </summary>
		public Dictionary<HotelAndCarModifyType, string> ParseModificationTypes(string command)
		{
			var modificationList = new Dictionary<HotelAndCarModifyType, string>();
			string[] commandParts = command.Split("+".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			foreach(string part in commandParts)
			{
				var modificationTypeMatch = new Regex(@"^(?<modifier>(D|T|O|X))/(?<data>.*)", RegexOptions.Compiled);
				Match matchedResult = modificationTypeMatch.Match(part);
				if(matchedResult.Success)
				{
					try
					{
						string modificationType = matchedResult.Groups["modifier"].ToString();
						switch(modificationType)
						{
							case "D":
								modificationList.Add(HotelAndCarModifyType.Date, matchedResult.Groups["data"].ToString());
								break;
							case "T":
								modificationList.Add(HotelAndCarModifyType.Type, matchedResult.Groups["data"].ToString());
								break;
							case "O":
								modificationList.Add(HotelAndCarModifyType.ModifyOptionalInfo, matchedResult.Groups["data"].ToString());
								break;
							case "X":
								modificationList.Add(HotelAndCarModifyType.DeleteOptionalInfo, matchedResult.Groups["data"].ToString());
								break;
						}
					}
					catch(ArgumentException)
					{
						// Dictionary.Add throws ArgumentException on a repeated key, so a second
						// D/ in one command lands here.
						throw new InvalidCrypticEntryException("CHECK COMMAND. EACH MODIFICATION TYPE CAN ONLY BE SPECIFIED ONCE IN A COMMAND");
					}
				}
				else
				{
					// A part that does not start with one of the four letters and a slash rejects
					// the whole command, even if earlier parts were valid.
					throw new InvalidCrypticEntryException("INVALID FORMAT");
				}
			}
			return modificationList;
		}
	}
}
