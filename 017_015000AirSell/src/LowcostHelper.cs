/*
 * Decides through host plugin commands whether carriers, whole segment lists or command entries
 * count as low-cost, and runs follow-up plugin work after a host booking. Every yes/no query goes
 * through InvokeMethod, which sends a named command with a parameter dictionary to
 * App.HostContainer and reads one boolean key from the reply. A missing key, a value that is not
 * true, or an exception all become false. The combined checks ask the interceptor plugin first and
 * fall back to the Universal API plugin only when no interceptor is present. Passive marking
 * changes the segments in place without any plugin call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.TravelData;
using System.Collections.ObjectModel;
using Fenvato.Smartpoint;
using Fenvato.Smartpoint.Common;
using System.Windows;
using Fenvato.Smartpoint.Helpers;

namespace _0150._00.AirSell
{
    public class LowcostHelper
    {
        #region LowCostCarrier Services based on Interceptor Pluggins (New)
        /// <summary>
        /// True only when the list is non-empty and every segment's carrier is low-cost, so an
        /// empty list gives false. Because of the &amp;&amp; short-circuit, once one carrier fails
        /// the rest are not queried: for three segments where the second is not low-cost, the third
        /// carrier's plugin checks never run.
        /// </summary>
        internal static Boolean IsLowCostCarrierSegments(Collection<AirSegment> segments)
        {
            bool isLowCostCarrier = false;
            if (segments.Count > 0)
            {
                isLowCostCarrier = true;
                segments.ToList().ForEach(segment => isLowCostCarrier = isLowCostCarrier && IsLowCostCarrierSegment(segment.Carrier.Code));
            }
            return isLowCostCarrier;
        }

        /// <summary>
        /// Presence is checked again on every call, so each carrier costs up to three plugin round
        /// trips. When the interceptor is present, its answer is final even if the Universal API
        /// plugin would say otherwise. When neither plugin is present, the result is false.
        /// </summary>
        internal static Boolean IsLowCostCarrierSegment(string carrierCode)
        {
            bool isLowCost = false;

            if (IsLccInterceptorPresent())
            {
                isLowCost = IsLowCostInterceptorCarrier(carrierCode);
            }
            else if (IsLowCostCarrierUniversalApiPresent())
            {
                isLowCost = IsLowCostUniversalApiCarrier(carrierCode);
            }
            return isLowCost;
        }

        /// <summary>
        /// Uses the same all-segments rule as IsLowCostCarrierSegments, but asks only the
        /// interceptor plugin and skips both presence checks.
        /// </summary>
        internal static Boolean IsLowCostCarrierInterceptorSegments(Collection<AirSegment> segments)
        {
            bool isLowCostCarrier = false;
            if (segments.Count > 0)
            {
                isLowCostCarrier = true;
                segments.ToList().ForEach(segment => isLowCostCarrier = isLowCostCarrier && IsLowCostInterceptorCarrier(segment.Carrier.Code));
            }
            return isLowCostCarrier;
        }
        #endregion

        #region LowCost Carrier services based on Universal Api Pluggins (Old)

        internal static Boolean IsLowCostCarrierUniversalApiPresent()
        {
            return InvokeMethod("IsLowCostUapiPlugginPressent", new Dictionary<string, object>(), "IsPressent");
        }

        internal static Boolean IsLowCostUniversalApiCarrier(string carrierCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("Carrier", carrierCode);
            return InvokeMethod("IsLowCostUapiCarrier", parameters, "IsLowCost");
        }

        /// <summary>
        /// Universal API variant of the all-segments rule: an empty list gives false, and the first
        /// carrier that is not low-cost stops further plugin queries.
        /// </summary>
        internal static bool IsLowCostCarrierUniversalApiSegments(Collection<AirSegment> segments)
        {
            bool isLowCostCarrier = false;
            if (segments.Count > 0)
            {
                isLowCostCarrier = true;
                segments.ToList().ForEach(segment => isLowCostCarrier = isLowCostCarrier && IsLowCostUniversalApiCarrier(segment.Carrier.Code));
            }
            return isLowCostCarrier;
        }
        #endregion

        #region LowCost Carrier services based on Interceptor Pluggin (New)

        internal static bool IsLccInterceptorPresent()
        {
            /*
             * Checks whether LccInterceptor SellAir interceptor is loaded in smartpoint.
            */
            return InvokeMethod("IsLowCostInterceptorPlugginPressent", new Dictionary<string, object>(), "IsPressent");
        }

        internal static bool IsLowCostInterceptorCarrier(string carrierCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("Carrier", carrierCode);
            return InvokeMethod("IsLowCostInterceptorCarrier", parameters, "IsLowCost");
        }

        /// <summary>
        /// Asks whether a raw command entry, rather than a carrier code, is a low-cost entry. Any
        /// failure of the plugin call reads as false.
        /// </summary>
        internal static bool IsLowCostInterceptorEntry(string command)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("Command", command);
            return InvokeMethod("IsLowCostEntry", parameters, "IsLowCostEntry");
        }

        #endregion

        #region Invoke Plugin Method
        /// <summary>
        /// Returns true only when the reply holds resultKey and its value casts to true. A null
        /// reply, a value that is not a bool, or any exception thrown by the host is swallowed by
        /// the empty catch, so callers cannot tell a carrier that is not low-cost from a missing or
        /// failed plugin.
        /// </summary>
        private static bool InvokeMethod(string method, Dictionary<string, object> parameters, string resultKey)
        {
            bool isNonUapiLowCost = false;
            try
            {
                Dictionary<string, object> resultParameters = App.HostContainer.InvokePluginCommand(method, parameters);
                if (resultParameters.ContainsKey(resultKey) && (bool)resultParameters[resultKey])
                {
                    isNonUapiLowCost = true;
                }
            }
            catch (Exception)
            {
            }
            return isNonUapiLowCost;
        }
                #endregion
        #region NUAPI LCC Booking after successfull Host Book

        /// <summary>
        /// Sends each segment in its own call, so a failing call is logged and the remaining
        /// segments are still sent.
        /// </summary>
        internal static void StoreLowCostCarrierUniversalApiSegments(Collection<AirSegment> segments)
        {
            foreach (AirSegment segment in segments)
            {
                StoreLowCostCarrierUniversalApiSegment(segment);
            }
        }

        internal static void StoreLowCostCarrierUniversalApiSegment(AirSegment segment)
        {
            try
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("Segment", segment);
                // The plugin's reply is ignored. Only a thrown exception is noticed, and it is
                // logged rather than passed to the caller.
                App.HostContainer.InvokePluginCommand("AddUapiLccSegment", parameters);
            }
            catch (Exception ex)
            {
                HostContainerClass.Log("Invoking AddUapiLccSegment: " + ex.ToString());
            }
        }
                #endregion
        #region Passive Booking after successfull host book

        /// <summary>
        /// Marks every segment Passive in place with no plugin call, so the caller's own segment
        /// objects are changed.
        /// </summary>
        internal static void SetPassiveLowCostCarrierUniversalApiSegments(Collection<AirSegment> segments)
        {
            foreach (AirSegment segment in segments)
            {
                SetPassiveLowCostCarrierUniversalApiSegment(segment);
            }
        }

        private static void SetPassiveLowCostCarrierUniversalApiSegment(AirSegment segment)
        {
            segment.RequestStatus = AirSegmentRequestStatus.Passive;
        }
                #endregion
        #region Multiple Booking Clasee support

        /// <summary>
        /// Returns the reply's BookingClass value as text. The result is null when the key is
        /// absent, when the value is null (its ToString throws and is caught), or when the call
        /// fails; failures are also logged.
        /// </summary>
        internal static string GetCarrierSpecificBookingClass(string carrierCode)
        {
            string bookingClass = null;
            try
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("CarrierCode", carrierCode);
                Dictionary<string, object> resultParameters = App.HostContainer.InvokePluginCommand("GetCarrierSpecificBookingClass", parameters);
                if (resultParameters.ContainsKey("BookingClass"))
                {
                    bookingClass = resultParameters["BookingClass"].ToString();
                }
            }
            catch (Exception ex)
            {
                HostContainerClass.Log("Invoking GetCarrierSpecificBookingClass: " + ex.ToString());
            }
            return bookingClass;
        }
                #endregion
    }

}
