using System;
using System.Linq;

using Fenvato.CrypticConverter;
using Fenvato.DesktopHelper;
using Fenvato.TravelData.Search;
using Fenvato.TravelData;
using Fenvato.Smartpoint.Plugins.AirAvailability.Properties;
using System.Collections.ObjectModel;
using System.Xml;
using System.IO;

namespace Fenvato.Smartpoint.Plugins.AirAvailability
{
    /// <summary>
    /// This static class stores any default routings from the file DefaultAirAvailabilityRoutings.xml
    /// and inserts them into a search if it contains a match
    /// </summary>
    static class DefaultRoutings
    {
        //this is the name of the xml file containing the routings
        private static string routingsXmlFile = "DefaultAirAvailabilityRoutings.xml";
        //this variable controls if we attempt to load routings from the xml file
        private static bool routingsLoaded = false;
        //this is a collection of routings to use for search
        private static Collection<AvailabilityRouting> availabilityRoutings = new Collection<AvailabilityRouting>();

        /// <summary>
        /// This is the main public function.
        /// It loads the routings from the xml file on first call
        /// </summary>
        /// <param name="crypticRequest"></param>
        public static void AddDefaultConnectionPoints(ref AirAvailabilityCrypticRequest crypticRequest)
        {
            // The flag is set before the file is read, so a failed load is not retried and later
            // calls use whatever routings were added before the failure.
            if (!routingsLoaded)
            {
                LoadRoutings();
            }
            // The search object is changed in place; the ref on the request is not needed for
            // that.
            AirAvailabilitySearch search = crypticRequest.SearchRequest;            

            // Every matching routing is applied in turn, so two matching entries both add their
            // carriers and connection points to the same search.
            foreach (AvailabilityRouting routingDefault in availabilityRoutings)
            {
                // Routings without origin, destination or at least one first connection point are
                // skipped, as are searches without both ends.
                if (search.Origin != null && search.Destination != null && routingDefault.Origin != null && routingDefault.Destination != null && routingDefault.FirstConnectionLocations.Count > 0)
                {
                    AvailabilityRouting routing = routingDefault;

                    bool originDestinationMatch = IsOriginDestinationMatch(routing, search);

                    // The reverse is tried only when the forward direction fails, so a routing is
                    // never applied twice to one search.
                    if (!originDestinationMatch && routing.ApplyReverseDirection)
                    {
                        routing = GetReverseRouting(routingDefault);
                        originDestinationMatch = IsOriginDestinationMatch(routing, search);
                    }

                    //if it is match then add the default to search criteria in TEControl
                    if (originDestinationMatch)
                    {
                        AddRoutingToSearch(search, routing);
                    }
                }
            }
        }

        /// <summary>
        /// load defaults from xml file
        /// </summary>
        private static void LoadRoutings()
        {
            //load routings from the xml file
            try
            {
                // Any load failure is rethrown with the file name; only the message of the inner
                // exception is kept.
                LoadRoutingsfromXml(routingsXmlFile);
            }
            catch (Exception ex)
            {
                string errorMessage = "Failed to load " + routingsXmlFile + ":" + Environment.NewLine + Environment.NewLine + ex.Message;
                throw new Exception(errorMessage);
            }
        }

        /// <summary>
        /// from an xml file, read availability routing to default a connecting point
        /// </summary>
        /// <param name="fileName">the file to load from</param>
        private static void LoadRoutingsfromXml(string fileName)
        {
            // Set first so that no call, even after an exception, reads the file again.
            routingsLoaded = true;

            XmlDocument document = new XmlDocument();
            // No resolver, so external entities and DTDs named in the file are not fetched.
            document.XmlResolver = null;
            // A relative name resolves against the process working directory, not the add-in
            // folder.
            string path = System.IO.Path.GetFullPath(fileName);
            document.Load(path);

            //get all routing nodes
            XmlNodeList nodeList = document.GetElementsByTagName("Routing");
            for (int i = 0; i < nodeList.Count; i++)
            {
                // Each Routing element yields one entry, even if it is incomplete; incomplete
                // entries are filtered when matching.
                AvailabilityRouting currentRouting = GetRoutingFromNode(nodeList[i]);
                availabilityRoutings.Add(currentRouting);
            }
        }

        /// <summary>
        /// Refactored reads a routeing node and sets all routing
        /// variables from the xml node
        /// </summary>
        /// <param name="routingNode"></param>
        /// <returns></returns>
        private static AvailabilityRouting GetRoutingFromNode(XmlNode routingNode)
        {
            //create our routing ---
            AvailabilityRouting routing = new AvailabilityRouting();

            //Gets the origin code from the xml node and sets the origin of the routing
            XmlNode x = routingNode.SelectSingleNode("Origin");
            if (x != null)
            {
                // Every location is built as a city, and input is upper-cased but not trimmed, so
                // surrounding spaces stay in the code.
                routing.Origin = new IataLocation(x.InnerText.ToUpper(), LocationType.City);
            }


            //Gets the destination from the xml node and sets the origin of the routing
            XmlNode d = routingNode.SelectSingleNode("Destination");
            if (d != null)
            {
                routing.Destination = new IataLocation(d.InnerText.ToUpper(), LocationType.City);
            }

            //Gets the ApplyReverseDirection value from the xml node and sets the value of
            //ApplyReverseDirection in the routing.
            XmlNode a = routingNode.SelectSingleNode("ApplyReverseDirection");
            if (a != null)
            {
                // Only "Y" in any case turns reverse on; a missing or other value leaves it false.
                routing.ApplyReverseDirection = a.InnerText.Equals("Y", StringComparison.OrdinalIgnoreCase);
            }


            //Locates the Defaults sub node from the xml node. The Defaults node should include
            //child nodes with information used to setup the default routings
            XmlNode defaultsNode = routingNode.SelectSingleNode("Defaults");

            //From the Defaults node, gets the Carrier sub node
            XmlNode c = defaultsNode.SelectSingleNode("Carrier");

            //If the xml node packet includes the carrier node and there is text inside of it
            //then sets the carrier for the routing.
            string carrier;
            // A Defaults element is required: without it the lookups on defaultsNode throw.
            if (c != null)
            {
                carrier = c.InnerText.Trim();
                if (!string.IsNullOrEmpty(carrier))
                {
                    routing.Carrier = new AirVendor(carrier.ToUpper());
                }
            }

            XmlNode f = defaultsNode.SelectSingleNode("FirstConnectionPoint");
            if (f != null)
            {
                // Points from this element may only be used as the first connection.
                routing.FirstConnectionLocations = GetConnectionPoints(f, allowAsFirstPoint: true, allowAsSecondPoint: false);
            }

            XmlNode s = defaultsNode.SelectSingleNode("SecondConnectionPoint");
            // Second points are read only when first points exist, so a second list never stands
            // alone.
            if (routing.FirstConnectionLocations.Count > 0 && s != null)
            {
                routing.SecondConnectionLocations = GetConnectionPoints(s, allowAsFirstPoint: false, allowAsSecondPoint: true);
            }

            return routing;
        }

        /// <summary>
        /// from an xml file, read section that defines a connection point
        /// </summary>
        /// <param name="connectionPointNode">the section that defiens a connection point</param>
        /// <param name="allowAsFirstPoint">should this locaiton be used as the first connecting point</param>
        /// <param name="allowAsSecondPoint">should this locaiton be used as the second connecting point</param>
        private static Collection<ConnectionPointSearchItem> GetConnectionPoints(XmlNode connectionPointNode, bool allowAsFirstPoint, bool allowAsSecondPoint)
        {
            Collection<ConnectionPointSearchItem> connectionPoints = new Collection<ConnectionPointSearchItem>();

            // Up to three locations per point element; empty or missing entries are skipped, so
            // the list holds 0 to 3 items.
            XmlNode l1 = connectionPointNode.SelectSingleNode("Location1");
            if (l1 != null && !string.IsNullOrEmpty(l1.InnerText.Trim()))
            {
                ConnectionPointSearchItem connectionPoint = new ConnectionPointSearchItem();
                connectionPoint.AllowAsFirstPoint = allowAsFirstPoint;
                connectionPoint.AllowAsSecondPoint = allowAsSecondPoint;
                connectionPoint.Location = new IataLocation(l1.InnerText.ToUpper(), LocationType.City);
                connectionPoints.Add(connectionPoint);
            }

            XmlNode l2 = connectionPointNode.SelectSingleNode("Location2");
            if (l2 != null && !string.IsNullOrEmpty(l2.InnerText.Trim()))
            {
                ConnectionPointSearchItem connectionPoint = new ConnectionPointSearchItem();
                connectionPoint.AllowAsFirstPoint = allowAsFirstPoint;
                connectionPoint.AllowAsSecondPoint = allowAsSecondPoint;
                connectionPoint.Location = new IataLocation(l2.InnerText.ToUpper(), LocationType.City);
                connectionPoints.Add(connectionPoint);
            }

            XmlNode l3 = connectionPointNode.SelectSingleNode("Location3");
            if (l3 != null && !string.IsNullOrEmpty(l3.InnerText.Trim()))
            {
                ConnectionPointSearchItem connectionPoint = new ConnectionPointSearchItem();
                connectionPoint.AllowAsFirstPoint = allowAsFirstPoint;
                connectionPoint.AllowAsSecondPoint = allowAsSecondPoint;
                connectionPoint.Location = new IataLocation(l3.InnerText.ToUpper(), LocationType.City);
                connectionPoints.Add(connectionPoint);
            }

            return connectionPoints;
        }

        /// <summary>
        /// return true if origin is a match
        /// </summary>
        /// <param name="routing"></param>
        /// <param name="search"></param>
        /// <returns></returns>
        private static bool IsOriginDestinationMatch(AvailabilityRouting routing, AirAvailabilitySearch search)
        {
            // Both ends must match. An airport code on the routing needs the same airport in the
            // search; a city code matches any airport of that city, e.g. routing LON matches a
            // search from LHR.
            bool originMatches = false;
            bool destinationMatches = false;

            //do orgins match? match if: (1)City to City, (2)City to Airport(same city), (3)Airport to Airport
            if (routing.Origin.IsAirport)
            {
                if (routing.Origin.Code.Equals(search.Origin.Code, StringComparison.OrdinalIgnoreCase))
                {
                    originMatches = true;
                }
            }
            else
            {
                if (routing.Origin.CityCode.Equals(search.Origin.CityCode, StringComparison.OrdinalIgnoreCase))
                {
                    originMatches = true;
                }
            }

            if (routing.Destination.IsAirport)
            {
                if (routing.Destination.Code.Equals(search.Destination.Code, StringComparison.OrdinalIgnoreCase))
                {
                    destinationMatches = true;
                }
            }
            else
            {
                if (routing.Destination.CityCode.Equals(search.Destination.CityCode, StringComparison.OrdinalIgnoreCase))
                {
                    destinationMatches = true;
                }
            }

            return originMatches && destinationMatches;
        }

        /// <summary>
        /// return the default routing with orgin and destination swapped
        /// </summary>
        /// <param name="defaultRouting"></param>
        /// <returns></returns>
        private static AvailabilityRouting GetReverseRouting(AvailabilityRouting defaultRouting)
        {
            // Carrier and connection items are shared with the forward routing, not copied.
            AvailabilityRouting routing = new AvailabilityRouting();
            routing.Origin = defaultRouting.Destination;
            routing.Destination = defaultRouting.Origin;
            routing.Carrier = defaultRouting.Carrier;

            // With only first points the same list is reused, since a single connection point is
            // valid in either direction.
            if (defaultRouting.SecondConnectionLocations.Count == 0)
            {
                //no second connecton locations, so just copy first
                routing.FirstConnectionLocations = defaultRouting.FirstConnectionLocations;
            }
            else
            {
                //reverse the connecting point from second to first
                foreach (ConnectionPointSearchItem fcp in defaultRouting.SecondConnectionLocations)
                {
                    // Going backwards the second leg's points come first, e.g. A-X-Y-B becomes
                    // B-Y-X-A.
                    ConnectionPointSearchItem fcpNew = new ConnectionPointSearchItem();
                    fcpNew.AllowAsFirstPoint = true;
                    fcpNew.Location = fcp.Location;
                    routing.FirstConnectionLocations.Add(fcpNew);
                }

                foreach (ConnectionPointSearchItem scp in defaultRouting.FirstConnectionLocations)
                {
                    ConnectionPointSearchItem scpNew = new ConnectionPointSearchItem();
                    scpNew.AllowAsSecondPoint = true;
                    scpNew.Location = scp.Location;
                    routing.SecondConnectionLocations.Add(scpNew);
                }
            }
            return routing;
        }

        /// <summary>
        /// add the routing to the searhc object
        /// </summary>
        /// <param name="search"></param>
        /// <param name="routing"></param>
        private static void AddRoutingToSearch(AirAvailabilitySearch search, AvailabilityRouting routing)
        {
            //carrier
            if (routing.Carrier != null)
            {
                // Display type, so the carrier is added to the search and not excluded.
                CarrierSearchItem carrierSearchItem = new CarrierSearchItem(routing.Carrier);
                carrierSearchItem.SearchType = CarrierSearchType.IncludeCarrier;
                search.CarrierSearchItems.Add(carrierSearchItem);
            }

            //stops
            search.IncludeDirectFlights = false;
            // Direct flights are turned off: a preset connection point only makes sense with
            // connections.
            search.IncludeDirectNonstopFlights = false;
            search.AllowOneConnection = true;
            search.AllowTwoConnections = false;
            search.AllowThreeConnectionsAndMore = false;
            // Two connections are asked for only when a second point list exists; otherwise
            // exactly one.
            if (routing.SecondConnectionLocations.Count > 0)
            {
                search.AllowOneConnection = false;
                search.AllowTwoConnections = true;
            }

            //locations
            foreach (ConnectionPointSearchItem connectionPoint in routing.FirstConnectionLocations)
            {
                // Items are added without checking for duplicates already in the search.
                search.ConnectionPoints.Add(connectionPoint);
            }
            foreach (ConnectionPointSearchItem connectionPoint in routing.SecondConnectionLocations)
            {
                search.ConnectionPoints.Add(connectionPoint);
            }
        }
    }
}
