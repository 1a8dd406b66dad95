/*
 * Builds XML request nodes for a queue-processing service and turns its XML replies into queue,
 * category and booking-file objects. Each internal Create method passes an action code to one of
 * three private builders. Each builder starts from a "QueueProcessing" root made by
 * GeneralHelper.CreateRootNode with the given transaction version and adds a "QueueMods" child
 * beneath it. The two parse methods read the reply shapes those requests get back. No state is
 * held between calls, so requests can be built and parsed in any order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Xml;

using Fenvato.CommonLibrary.Helpers;
using Fenvato.TravelData.Search;

namespace Fenvato.TravelData.Factory.Elsavan
{
    internal static class QueueHelper
    {
        internal static XmlNode CreateListQueuesRequest(string pcc, string transactionVersion)
        {
            // A queue number of -1 together with an empty category and a zero date range makes the
            // builder omit QNum, QCat and DtRange, so only the PCC is sent.
            return CreateGenericQueueRequest("QCT", pcc, -1, string.Empty, 0, transactionVersion);
        }

        /// <summary>
        /// This overload adds one PCCInfo per search item and writes QNum for every item. It sends
        /// no GetMoreInd element, unlike the single-PCC builder.
        /// </summary>
        internal static XmlNode CreateListQueuesRequest(IEnumerable<QueueSearchItem> searchItems, string transactionVersion)
        {
            return CreateGenericQueueRequest("QCT", searchItems, transactionVersion);
        }

        /// <summary>
        /// The getMore flag becomes GetMoreInd "Y" or "N". Set it after
        /// ParseListBookingFilesResponse reports more files to ask for the next batch.
        /// </summary>
        internal static XmlNode CreateListBookingFilesRequest(string pcc, int queueNumber, string queueCategoryCode, int dateRange, string transactionVersion, bool getMore)
        {
            return CreateGenericQueueRequest("QLD", pcc, queueNumber, queueCategoryCode, dateRange, transactionVersion, getMore);
        }

        internal static XmlNode CreateQueueSignonRequest(string pcc, int queueNumber, string transactionVersion)
        {
            return CreateGenericQueueRequest("Q", pcc, queueNumber, string.Empty, 0, transactionVersion);
        }

        internal static XmlNode CreateQueueSignonRequest(string pcc, int queueNumber, string queueCategoryCode, string transactionVersion)
        {
            return CreateGenericQueueRequest("Q", pcc, queueNumber, queueCategoryCode, 0, transactionVersion);
        }

        internal static XmlNode CreateQueueSignonRequest(string pcc, int queueNumber, string queueCategoryCode, int dateRange, string transactionVersion)
        {
            return CreateGenericQueueRequest("Q", pcc, queueNumber, queueCategoryCode, dateRange, transactionVersion);
        }

        internal static XmlNode CreateQueueSignoffRequest(string transactionVersion)
        {
            // The sign-off and remove requests share one builder that writes only the Action
            // element under QueueRemoveSignOutMods.
            return CreateGenericQueueRemoveRequest("QXI", transactionVersion);
        }

        internal static XmlNode CreateQueueRemoveRequest(string transactionVersion)
        {
            return CreateGenericQueueRemoveRequest("QR", transactionVersion);
        }

        internal static QueueListResponse ParseListQueuesResponse(XmlNode response)
        {
            var queueItems = new List<QueueItem>();

            // Each HeaderCount under the root's QueueCount element becomes one QueueItem.
            XmlNodeList queueCountNodes = response.SelectNodes("/*/QueueCount/HeaderCount");
            foreach (XmlNode queueCountNode in queueCountNodes)
            {
                var queueItem = new QueueItem();
                queueItem.Pcc = queueCountNode.ToString("PCC").Trim();
                queueItem.Number = queueCountNode.ToInt("QNum");
                queueItem.Name = queueCountNode.ToString("QTitle");
                queueItem.TotalPnrCount = queueCountNode.ToInt("TotPNRBFCnt");
                queueItem.QueuePnrCount = queueCountNode.ToInt("QPNRBFCnt");

                // Categories are not children of HeaderCount but the sibling nodes that follow it.
                // The walk relies on document order: HeaderCount, then CategoryDataCount nodes,
                // each of which may be followed by DateRangeCount nodes. It stops at the first
                // sibling with any other name.
                XmlNode currentNode = queueCountNode.NextSibling;
                var categories = new List<QueueCategory>();
                while (currentNode != null && currentNode.Name.Equals("CategoryDataCount", StringComparison.OrdinalIgnoreCase))
                {
                    var category = new QueueCategory();
                    category.Code = currentNode.ToString("Cat");
                    category.PnrCount = currentNode.ToInt("CatPNRCnt");
                    category.Name = currentNode.ToString("CatTitle");
                    // The total starts at the category's own count, and date-range counts are
                    // added on top. For example, CatPNRCnt 4 followed by date ranges of 2 and 3
                    // gives a TotalPnrCount of 9.
                    category.TotalPnrCount = category.PnrCount;
                    categories.Add(category);
                    currentNode = currentNode.NextSibling;

                    // This loop moves currentNode past the DateRangeCount siblings, so the outer
                    // while resumes at the next CategoryDataCount.
                    for (; currentNode != null && currentNode.Name.Equals("DateRangeCount", StringComparison.OrdinalIgnoreCase); currentNode = currentNode.NextSibling)
                    {
                        XmlNodeList dateRangeInfoNodes = currentNode.SelectNodes("DtRangeAry/DtRangeInfo");

                        var dateRanges = new List<QueueDateRangeInfo>();
                        foreach (XmlNode dateRangeInfoNode in dateRangeInfoNodes)
                        {
                            var dateRange = new QueueDateRangeInfo();
                            dateRange.Number = dateRangeInfoNode.ToInt("DtRange");
                            dateRange.PnrCount = dateRangeInfoNode.ToInt("DtRangePNRCnt");
                            category.TotalPnrCount += dateRange.PnrCount;
                            dateRange.Name = dateRangeInfoNode.ToString("DtRangeTitle");
                            dateRanges.Add(dateRange);
                        }

                        // When several DateRangeCount siblings follow one category, each one
                        // replaces DateRanges. The list then holds only the last one's entries,
                        // while TotalPnrCount keeps the sum from all of them.
                        category.DateRanges = dateRanges.AsReadOnly();
                    }
                }

                queueItem.Categories = categories.AsReadOnly();
                queueItems.Add(queueItem);
            }

            var result = new QueueListResponse();
            result.Items = queueItems.AsReadOnly();

            // Error text is set alongside any items already parsed, so a result can carry both
            // items and an ErrorMessage.
            XmlNode errorMessageNode = response.SelectSingleNode("/*/QueueErrText/TextMsg/Txt");
            if (errorMessageNode != null)
            {
                result.ErrorMessage = errorMessageNode.InnerText;
            }

            return result;
        }

        internal static ReadOnlyCollection<QueueBookingFile> ParseListBookingFilesResponse(XmlNode response, out bool areMoreBookingFiles)
        {
            var bookingFiles = new List<QueueBookingFile>();
            // The value defaults to "N", so a reply with no PNRList nodes reports that no further
            // files exist.
            string moreBookingFiles = "N";

            // The branch depends on whether ToString on "//QueueErrText" returns null. In the
            // error case the same text is read again below.
            if (response.ToString("//QueueErrText") == null)
            {
                XmlNodeList pnrListNodes = response.SelectNodes("//QueuePNRList/PNRList");
                foreach (XmlNode pnrListNode in pnrListNodes)
                {
                    // Every PNRList overwrites this value, so the last PNRList's MorePNRInd
                    // decides the out flag.
                    moreBookingFiles = pnrListNode.ToString("MorePNRInd");
                    XmlNodeList recLocNodes = pnrListNode.SelectNodes("RecLocAry/RecLoc");
                    foreach (XmlNode recLocNode in recLocNodes)
                    {
                        var bookingFile = new QueueBookingFile();
                        bookingFile.RecordLocator = recLocNode.ToString("RLoc");
                        bookingFile.TravelerName = recLocNode.ToString("Surname");
                        // TravDt is converted only when it is non-empty, so a blank or missing
                        // date leaves TravelDate at its default.
                        if (!String.IsNullOrEmpty(recLocNode.ToString("TravDt")))
                        {
                            bookingFile.TravelDate = recLocNode.ToDate("TravDt");
                        }
                        bookingFiles.Add(bookingFile);
                    }
                }
            }
            else
            {
                string errorMessage = response.ToString("//QueueErrText");

                // An error comes back as a one-entry list whose only set field is ErrorMessage,
                // not as an exception, so callers must check that field.
                var bookingFile = new QueueBookingFile();
                bookingFile.ErrorMessage = errorMessage;
                bookingFiles.Add(bookingFile);
            }

            // Only the exact string "Y" counts as true. Lowercase "y", null or any other value
            // gives false.
            areMoreBookingFiles = moreBookingFiles == "Y" ? true : false;

            return bookingFiles.AsReadOnly();
        }

        private static XmlNode CreateGenericQueueRequest(string command, string pcc, int queueNumber, string queueCategoryCode, int dateRange, string transactionVersion, bool getMore = false)
        {
            XmlNode rootNode = GeneralHelper.CreateRootNode("QueueProcessing", transactionVersion);
            XmlNode queueModsNode = rootNode.AddNode("QueueMods");
            XmlNode querySignInCountsNode = queueModsNode.AddNode("QueueSignInCountListMods");
            querySignInCountsNode.AddNode("Action", command);
            querySignInCountsNode.AddNode("GetMoreInd", getMore ? "Y" : "N");

            XmlNode pccInfoNode = querySignInCountsNode.AddNode("PCCAry");
            XmlNode history = pccInfoNode.AddNode("PCCInfo");
            history.AddNode("PCC", GetValidPcc(pcc));
            // A negative queue number leaves out QNum; the list-queues overload passes -1 for this
            // reason.
            if (queueNumber >= 0)
            {
                history.AddNode("QNum", queueNumber.ToString(NumberFormatInfo.InvariantInfo));
            }
            if (!string.IsNullOrEmpty(queueCategoryCode))
            {
                history.AddNode("QCat", queueCategoryCode);
            }
            // A zero or negative date range leaves out DtRange.
            if (dateRange > 0)
            {
                history.AddNode("DtRange", dateRange.ToString(NumberFormatInfo.InvariantInfo));
            }

            return rootNode;
        }

        private static XmlNode CreateGenericQueueRequest(string command, IEnumerable<QueueSearchItem> searchItems, string transactionVersion)
        {
            XmlNode rootNode = GeneralHelper.CreateRootNode("QueueProcessing", transactionVersion);
            XmlNode queueModsNode = rootNode.AddNode("QueueMods");
            XmlNode querySignInCountsNode = queueModsNode.AddNode("QueueSignInCountListMods");
            querySignInCountsNode.AddNode("Action", command);

            XmlNode pccInfoNode = querySignInCountsNode.AddNode("PCCAry");
            foreach (QueueSearchItem searchItem in searchItems)
            {
                XmlNode history = pccInfoNode.AddNode("PCCInfo");
                history.AddNode("PCC", GetValidPcc(searchItem.Pcc));
                history.AddNode("QNum", searchItem.Number);
                if (!string.IsNullOrEmpty(searchItem.Category))
                {
                    history.AddNode("QCat", searchItem.Category);
                }
                if (searchItem.DateRange > 0)
                {
                    history.AddNode("DtRange", searchItem.DateRange.ToString(NumberFormatInfo.InvariantInfo));
                }
            }

            return rootNode;
        }

        private static XmlNode CreateGenericQueueRemoveRequest(string command, string transactionVersion)
        {
            XmlNode rootNode = GeneralHelper.CreateRootNode("QueueProcessing", transactionVersion);
            XmlNode queueModsNode = rootNode.AddNode("QueueMods");
            // The remove and sign-off actions go under QueueRemoveSignOutMods, not under the
            // sign-in/list element the other builders use.
            XmlNode querySignInCountsNode = queueModsNode.AddNode("QueueRemoveSignOutMods");
            querySignInCountsNode.AddNode("Action", command);

            return rootNode;
        }

        private static string GetValidPcc(string pcc)
        {
            // A three-character PCC that starts with "0" gets one more leading zero, so "0AB"
            // becomes "00AB". Null, empty and any other values are returned unchanged.
            if (!string.IsNullOrEmpty(pcc) && pcc.Length == 3 && pcc.StartsWith("0", StringComparison.OrdinalIgnoreCase))
            {
                return "0" + pcc;
            }

            return pcc;
        }
    }

}
