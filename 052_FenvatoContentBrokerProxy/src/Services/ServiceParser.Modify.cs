/*
 * Builds the modify part of a vendor specific data request from the modify operation stored under
 * "CurrentSearchDetails". Each operation detail becomes one operation holding its current and new
 * segments.
 */
namespace Fenvato.ContentBrokerProxy.Services
{
    using System.Collections.Generic;
    using Fenvato.ContentBrokerProxy.Models.VSD.Modify;
    using Fenvato.TravelData.ContentBroker.Models;

    public partial class ServiceParser
    {
        /// <summary>
        /// The modify operations of the current search (the ModifyOperationModel under
        /// "CurrentSearchDetails") for the vendor specific data request: the booking reference
        /// and, per changed segment, its action and direction with the current segment and the new
        /// one, each only when it has an origin.
        /// </summary>
        private ModifyMods GetModifyMods(Dictionary<string, object> parameters)
        {
            var modifyMods = new ModifyMods();
            // The indexer throws KeyNotFoundException when the key is absent; a value of another
            // type becomes null through as.
            var currentOperation = parameters["CurrentSearchDetails"] as ModifyOperationModel;
            if (currentOperation == null)
            {
                // With no modify operation the result has no booking reference and no operations
                // added.
                return modifyMods;
            }

            modifyMods.BookingRef = currentOperation.BookingReference;
            // Null details still yield the booking reference, with no operations.
            if (currentOperation.OperationDetails != null)
            {
                foreach (var detail in currentOperation.OperationDetails)
                {
                    // Action and SegmentDirection go out as the names of their enum members.
                    var operation = new Operation
                    {
                        Type = detail.Action.ToString(),
                        Direction = detail.SegmentDirection.ToString()
                    };

                    // Only the origin decides whether a segment is written; the destination goes
                    // out as given, even when empty.
                    if (!string.IsNullOrEmpty(detail.CurrentOrigin))
                    {
                        operation.Segment.Add(new Segment
                        {
                            Type = "Current",
                            OriginLocationCode = detail.CurrentOrigin,
                            DestinationLocationCode = detail.CurrentDestination,
                            DepartureDateTime = detail.CurrentDepartureDateTime.ToString("s")
                        });
                    }

                    if (!string.IsNullOrEmpty(detail.NewOrigin))
                    {
                        operation.Segment.Add(new Segment
                        {
                            Type = "New",
                            OriginLocationCode = detail.NewOrigin,
                            DestinationLocationCode = detail.NewDestination,
                            DepartureDateTime = detail.NewDepartureDateTime.ToString("s")
                        });
                    }

                    // An operation is added even when both origins are empty and it holds no
                    // segments.
                    modifyMods.Operation.Add(operation);
                }
            }

            return modifyMods;
        }
    }
}
