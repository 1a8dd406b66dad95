using System.Xml;
using Fenvato.CommonLibrary.Helpers;

namespace Fenvato.TravelData.Factory.Elsavan
{
    internal static partial class BookingFileCreationHelper
    {
        /// <summary>
        /// This node is present in every response with the RecID containing the ERROR or WARN details.
        /// Parsing it and adding response error or warning messages.
        /// </summary>
        /// <param name="nameParentNode">The name parent node.</param>
        /// <param name="node">The node.</param>
        /// <param name="bookingFileResponse">The booking file response</param>
        private static void ParseEndNodeResponse(string nameParentNode, XmlNode node, BookingFileResponse bookingFileResponse)
        {
            if (node == null)
            {
                return;
            }

            // An end node with no children counts as a successful booking step.
            if (node.ChildNodes.Count == 0)
            {
                bookingFileResponse.Successful = true;
                return;
            }

            // The leading ".//" limits this XPath search to this node's descendants, so only the
            // first RecID within this end node decides the outcome.
            XmlNode recId = node.SelectSingleNode(".//RecID");

            // Without a RecID, Successful is left as it was and only ErrText below is checked.
            if (recId != null)
            {
                // The comparison is exact and case-sensitive, so only "WARN" and "EROR" are
                // matched and any other value is recorded as information.
                if (recId.InnerText.Equals("WARN"))
                {
                    if (!string.IsNullOrEmpty(node.ToString("Text")))
                    {
                        // Each message goes both to the typed list with its source and to a flat
                        // list where the source name is prefixed with no separator.
                        bookingFileResponse.ErrorInformationMessages.Add(new ErrorInformation(ErrorType.Warning,
                            nameParentNode,
                            node.ToString("Text")
                                .Trim()));

                        bookingFileResponse.WarningMessageList.Add(nameParentNode + node.ToString("Text")
                                                                       .Trim());
                    }

                    // A warning still counts as success, even when it has no text.
                    bookingFileResponse.Successful = true;
                }
                else if (recId.InnerText.Equals("EROR"))
                {
                    if (!string.IsNullOrEmpty(node.ToString("Text")))
                    {
                        bookingFileResponse.ErrorInformationMessages.Add(new ErrorInformation(ErrorType.Error,
                            nameParentNode,
                            node.ToString("Text")
                                .Trim()));

                        bookingFileResponse.ErrorMessageList.Add(nameParentNode + node.ToString("Text")
                                                                     .Trim());
                    }

                    bookingFileResponse.Successful = false;
                }
                else
                {
                    if (!string.IsNullOrEmpty(node.ToString("Text")))
                    {
                        bookingFileResponse.ErrorInformationMessages.Add(new ErrorInformation(ErrorType.Information,
                            nameParentNode,
                            node.ToString("Text")
                                .Trim()));

                        bookingFileResponse.InformationMessageList.Add(nameParentNode + node.ToString("Text")
                                                                       .Trim());
                    }

                    bookingFileResponse.Successful = true;
                }
            }

            // this is to fetch the error details where PNR is ignored and also in some other scenarios as well.
            // an example of response is included below.
            // <ErrText Text="NOT ACCESSIBLE NOR TICKETED" />
            XmlNode responseErrorTextNode = node.SelectSingleNode(".//ErrText");

            // ErrText is added as an error whatever the RecID was, and it does not change
            // Successful.
            if (responseErrorTextNode != null)
            {
                bookingFileResponse.ErrorInformationMessages.Add(new ErrorInformation(ErrorType.Error,
                    nameParentNode,
                    responseErrorTextNode.ToString("Text")
                        .Trim()));

                bookingFileResponse.ErrorMessageList.Add(nameParentNode + responseErrorTextNode.ToString("Text")
                                                             .Trim());
            }
        }

        private static void ParseEndNodeResponse(XmlNode node, BookingFileResponse bookingFileResponse)
        {
            // With an empty source name, the flat-list entries hold only the message text.
            ParseEndNodeResponse(string.Empty, node, bookingFileResponse);
        }
    }
}
