/*
 * Bundles rail options in one object: origin, destination, two via stations, flexibility and
 * connection choices with their selected flags, and the IsSingle and IsDouble flags.
 */
namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    using Fenvato.Smartpanel.Enumerations;

    public class RailModifiersModel
    {
        /// <summary>
        /// There is no parameterless constructor, so all ten values must be supplied, with isSingle
        /// before isDouble. Each value is stored as given with no checks, and every property stays
        /// settable afterwards.
        /// </summary>
        public RailModifiersModel(RailStation origin, RailStation destination, RailStation singleVia, RailStation doubleVia, FlexibilityType flexibilityType, bool isFlexibilitySelected, ConnectionType connectionType, bool isConnectionsSelected, bool isSingle, bool isDouble)
        {
            Origin = origin;
            Destination = destination;
            SingleVia = singleVia;
            DoubleVia = doubleVia;
            FlexibilityType = flexibilityType;
            IsFlexibilitySelected = isFlexibilitySelected;
            ConnectionType = connectionType;
            IsConnectionsSelected = isConnectionsSelected;
            IsSingle = isSingle;
            IsDouble = isDouble;
        }

        public RailStation Origin { get; set; }
        public RailStation Destination { get; set; }
        public RailStation SingleVia { get; set; }
        public RailStation DoubleVia { get; set; }
        public FlexibilityType FlexibilityType { get; set; }
        public bool IsFlexibilitySelected { get; set; }
        public ConnectionType ConnectionType { get; set; }
        public bool IsConnectionsSelected { get; set; }
        public bool IsDouble { get; set; }
        public bool IsSingle { get;set;}
    }
}
