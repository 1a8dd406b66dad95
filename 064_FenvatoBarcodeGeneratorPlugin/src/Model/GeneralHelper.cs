/*
 * Helpers for building and reading native XML transactions. CreateRootNode starts an empty request
 * document. GetWarningMessage maps error markers in a reply to a WarningMessage value.
 * ParseAvailabilityResponse turns an availability reply into an AirAvailabilityResponse: it
 * collects the info texts and builds one SegmentTimeTable per AvailFlt entry with
 * ParseSingleAirSegment. The helpers share no state, and each call works only on the node passed
 * in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Fenvato.TravelData;

namespace Fenvato.Barcode.Generator.Plugin.Model
{
    static class GeneralHelper
    {
        /// <summary>
        /// Builds a fresh document whose root element is named from the transaction and version.
        /// For example, "AirAvailability" and "19" give the root "AirAvailability_19". The root is
        /// appended to its document, so callers can reach the document through OwnerDocument.
        /// </summary>
        internal static XmlNode CreateRootNode(string transactionName, string transactionVersion)
        {
            string rootxpath = transactionName + "_" + transactionVersion;
            XmlDocument doc = new XmlDocument();
            XmlNode rootNode = doc.CreateElement(rootxpath);
            doc.AppendChild(rootNode);
            return rootNode;
        }

        #region Warning Messages

        /// <summary>
        /// Checks run in a fixed order. A header ErrMsg of "Y" wins over everything else. If
        /// neither an ARS code nor the transaction-specific node is present, the result is
        /// No_Errors. Otherwise the transaction node's ErrorCode is preferred over the ARS code,
        /// and the code text is mapped by the switch below.
        /// </summary>
        internal static WarningMessage GetWarningMessage(this XmlNode response, string transactionSpecificNodeName)
        {
            // ARS transactions
            XmlNode arsxml = response.SelectSingleNode("//TransactionErrorCode/Code");
            // PNR transactions
            XmlNode formOfPaymentResult = null;
            if (!string.IsNullOrEmpty(transactionSpecificNodeName))
            {
                formOfPaymentResult = response.SelectSingleNode("//" + transactionSpecificNodeName);
            }
            XmlNode ConnectionProblem = response.SelectSingleNode("//RespHeader");
            if (ConnectionProblem != null)
            {
                // ErrMsg in the header is a Y/N flag; only "Y" marks an error.
                if (string.Equals(ConnectionProblem.SelectSingleNode("ErrMsg")?.InnerText, "Y", StringComparison.OrdinalIgnoreCase))
                {
                    return WarningMessage.System_Error;
                }
            }
            // A transaction node that is present but has no ErrorCode still counts here. The code
            // then falls through to the ARS code or to No_Errors.
            if (arsxml == null && formOfPaymentResult == null)
            {
                return WarningMessage.No_Errors;
            }

            string errorCodeValue;
            if (formOfPaymentResult != null && formOfPaymentResult.SelectSingleNode("ErrorCode") != null)
            {
                // Only this path trims leading zeros. For example, "0019" becomes "19" and maps to
                // Warning_Message. "0000" becomes an empty string, which hits the default. ARS
                // codes are compared untrimmed.
                errorCodeValue = formOfPaymentResult.SelectSingleNode("ErrorCode").InnerText;
                // let's trim off any leading '0's, they're useless
                errorCodeValue = errorCodeValue.TrimStart(new char[] { '0' });
            }
            else if (arsxml != null)
                errorCodeValue = arsxml.InnerText;
            else
                return WarningMessage.No_Errors;

            switch (errorCodeValue)
            {
                case "1":
                    return WarningMessage.SegmentNotFound;
                case "19":
                    return WarningMessage.Warning_Message;
                case "20":
                    return WarningMessage.Need_Price_Exceeds_Limit; ;
                case "21":
                    return WarningMessage.No_Flights_Available_Directly_To_Destination;
                case "23":
                    return WarningMessage.Carrier_Sell_Not_Suppported; ;
                case "24":
                    return WarningMessage.Invalid_Code_Share; ;
                case "25":
                    return WarningMessage.No_Record_Began_In_Form_Or_Payment; ;
                case "26":
                    return WarningMessage.No_Flight_Sets; ;
                case "28":
                    return WarningMessage.Commands_Not_Separated_By_Semicolon; ;
                case "42":
                    return WarningMessage.SONG_Log; ;
                case "10000":
                    return WarningMessage.APISMissing;
                case "87":
                    return WarningMessage.InvalidFormOfPayment;
                case "88":
                    return WarningMessage.SecureFlightPassportMissing;
                case "89":
                    return WarningMessage.SecureFlightPassportExpired;
                case "90":
                    return WarningMessage.InvalidPassport;

                // Any code not listed, including an empty one, is reported as a generic warning
                // rather than as no error.
                default:
                    // use warning message as default
                    return WarningMessage.Warning_Message;
            }
        }

        #endregion Warning Messages

        #region Availability

        /// <summary>
        /// Reads the first StartAirp, EndAirp and JrnyTm children. If any of them is missing,
        /// Item(0) returns null and reading InnerText throws. JrnyTm is a count of minutes: an
        /// empty value gives zero, and "95" gives 1 hour 35 minutes. Equip is optional and leaves
        /// EquipmentType null when absent.
        /// </summary>
        private static SegmentTimeTable ParseSingleAirSegment(ref AirSegment previousSegment, XmlNode availFltNode)
        {
            SegmentTimeTable airSegment = new SegmentTimeTable();
            airSegment.OriginTerminal = new IataLocation((availFltNode.SelectNodes("StartAirp")).Item(0).InnerText);
            airSegment.DestinationTerminal = new IataLocation((availFltNode.SelectNodes("EndAirp")).Item(0).InnerText);
            string time = (availFltNode.SelectNodes("JrnyTm")).Item(0).InnerText;
            airSegment.JourneyTime = TimeSpan.FromMinutes(Convert.ToDouble(String.IsNullOrEmpty(time) ? "0" : time));

            if (availFltNode.SelectNodes("Equip").Count > 0)
            {
                airSegment.EquipmentType = new AirEquipment((availFltNode.SelectNodes("Equip")).Item(0).InnerText);
            }

            return airSegment;
        }

        /// <summary>
        /// A null node still returns a response, with the no-direct-flights warning set and no
        /// lists filled. The info text query starts with "//", so it searches the whole owning
        /// document, and empty texts are skipped. AvailFlt is matched only among the node's direct
        /// children. The built time tables go into SegementTimeTableList.
        /// </summary>
        internal static AirAvailabilityResponse ParseAvailabilityResponse(this XmlNode airAvailNode)
        {
            AirAvailabilityResponse response = new AirAvailabilityResponse();
            if (airAvailNode == null)
            {
                response.WarningMessage = WarningMessage.No_Flights_Available_Directly_To_Destination;
                return response;
            }

            List<string> infoMessages = new List<string>();
            foreach (XmlNode infoNode in airAvailNode.SelectNodes("//AvailText/Text"))
            {
                if (!string.IsNullOrEmpty(infoNode.InnerText))
                {
                    infoMessages.Add(infoNode.InnerText);
                }
            }
            response.InfoMessages = infoMessages.AsReadOnly();

            List<SegmentTimeTable> airSegments = new List<SegmentTimeTable>();
            AirSegment previousSegment = null;
            foreach (XmlNode availFltNode in airAvailNode.SelectNodes("AvailFlt"))
            {
                SegmentTimeTable airSegment = ParseSingleAirSegment(ref previousSegment, availFltNode);
                airSegments.Add(airSegment);
            }

            // Do not mix in with original response class
            response.SegementTimeTableList = airSegments;
            return response;
        }

        #endregion Availability
    }
}
