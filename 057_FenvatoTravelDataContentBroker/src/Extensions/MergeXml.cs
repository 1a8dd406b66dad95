/*
 * Merges several fare-quote XML responses into one and reshapes the result. GetConnections groups
 * each AirAvail's AvailFlt elements into connections, chaining flights while Conx is "Y".
 * InsertFareInfosFrom uses those groups to copy a later response's missing flights into the merged
 * AirAvails and rewrite its FareInfos' IndexNum references to match. FareInfoExistsIn and
 * GetFKeyFromFareInfo filter out fares already present. MergeResponsesOptimized drives this over a
 * list of transactions and ends with SortByFareInfo, which orders FareInfos by TotalAmountFareInfo
 * and cuts them to a count. ApplyCompressor folds fares that share the same flight references into
 * one FareInfo carrying the others' quotes as alternatives.
 */
using Fenvato.TravelData.ContentBroker.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Fenvato.TravelData.ContentBroker.Extensions;

namespace Fenvato.TravelData.ContentBroker.Extensions 
{
    /// <summary>
    /// Metodos de Extensión
    /// </summary>
    public static class MergeXml
    {
        /// <summary>
        /// Metodo de extension, dado un Xml devuelve una colección de Conexiones de dicho Xml
        /// </summary>
        /// <param name="xelement">Xml</param>
        /// <returns>Colección de conexiones</returns>
        public static IEnumerable<Connection> GetConnections(this XElement xelement)
        {
            // Builds one Connection per flight chain per AirAvail. ODNum is the AirAvail's 1-based
            // position, and FlightSequence is the 1-based position of the chain's first AvailFlt
            // within it. flightSequence is reset for every AirAvail and counts every flight,
            // including the inner legs of a chain.
            int flightSequence = 1;
            List<Connection> GolobalConnections = new List<Connection>();

            try
            {
                // The root name must start with this prefix, which is why MergeResponsesOptimized
                // names its AirAvail holder FareQuoteSuperBB_ before passing it here.
                if (!xelement.Name.LocalName.StartsWith("FareQuoteSuperBB_"))
                {
                    throw new Exception("XML Transaction is invalid.",new Exception("XML Transaction is invalid"));
                }

                var airAvails = xelement.Descendants("AirAvail");
                if (airAvails.Count() > 0)
                {
                    int odnum = 1;
                    foreach (var airAvail in airAvails)
                    {
                        var availFlts = airAvail.Descendants("AvailFlt");

                        if (availFlts.Count() > 0)
                        {
                            // EvaluarPadre is true while no chain is open. A Conx of "Y" opens a
                            // chain that stays open until a flight with Conx "N" closes it; only
                            // then is it added. Example: flights with Conx N, Y, N, N give
                            // connections at sequence 1 (flight 1), 2 (flights 2 and 3) and 4
                            // (flight 4). A chain whose last flight in the AirAvail still has Conx
                            // "Y" is never added, and a flight without a Conx element throws
                            // NullReferenceException.
                            bool EvaluarPadre = true;
                            Connection connection = null;
                            flightSequence = 1;

                            foreach (var availFlt in availFlts)
                            {
                                if (EvaluarPadre && availFlt.Element("Conx").Value == "N")
                                {
                                    connection = new Connection() { ODNum = odnum, FlightSequence = flightSequence };
                                    flightSequence++;
                                    connection.Flights = new List<XElement>();
                                    connection.Flights.Add(availFlt);
                                    GolobalConnections.Add(connection);
                                }
                                else if (EvaluarPadre && availFlt.Element("Conx").Value == "Y")
                                {
                                    connection = new Connection() { ODNum = odnum, FlightSequence = flightSequence };
                                    flightSequence++;
                                    connection.Flights = new List<XElement>();
                                    connection.Flights.Add(availFlt);
                                    EvaluarPadre = false;
                                }
                                else if (!EvaluarPadre && connection != null)
                                {
                                    connection.Flights.Add(availFlt);
                                    flightSequence++;
                                    if (availFlt.Element("Conx").Value == "N")
                                    {
                                        GolobalConnections.Add(connection);
                                        EvaluarPadre = true;
                                    }
                                }
                            }

                            odnum++;
                            continue;
                        }

                        // An AirAvail with no AvailFlt adds no connections but still keeps its
                        // position, so later AirAvails get the right odnum.
                        odnum++;
                    }

                    return GolobalConnections;
                }

                // With no AirAvail at all the result is null, not an empty sequence; the callers
                // in this class only pass XML they have checked contains AirAvail.
                return null;
            }

            catch (NullReferenceException e)
            {
                throw e;
            }
            catch (ArgumentNullException e)
            {
                throw e;
            }
            catch (OverflowException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Método de extensión
        /// Dado un FareInfo devuelve un Double que sería el costo total de las tarifas (Adulto + Niño + Infante)
        /// </summary>
        /// <param name="fareInfo">FareInfo</param>
        /// <returns>double</returns>
        public static double TotalAmountFareInfo(this XElement fareInfo)
        {
            try
            {
                // Sums TotAmt times passenger count over every GenQuoteDetails, pairing each with
                // the PsgrTypes of the same UniqueKey and reading its PICPsgrs. Example: 100.50
                // for key 1 (PICPsgrs 2) plus 40 for key 2 (PICPsgrs 1) gives 241. TotAmt is
                // parsed with the invariant culture, so a period is the decimal separator.
                double totalAmount = 0;

                foreach (XElement genQuoteDetail in fareInfo.Descendants("GenQuoteDetails"))
                {
                    double totAmt = Convert.ToDouble(genQuoteDetail.Element("TotAmt").Value, CultureInfo.InvariantCulture);
                    // If no PsgrTypes has a matching UniqueKey, psgrsElement is null and the next
                    // line throws NullReferenceException.
                    var psgrsElement = fareInfo.Descendants("PsgrTypes").Where(p => Convert.ToInt32(p.Element("UniqueKey").Value) == Convert.ToInt32(genQuoteDetail.Element("UniqueKey").Value)).FirstOrDefault();
                    int psgrTotal = Convert.ToInt32(psgrsElement.Element("PICPsgrs").Value);
                    totalAmount += totAmt * psgrTotal;
                }

                return totalAmount;
            }

            catch (NullReferenceException e)
            {
                throw e;
            }
            catch (ArgumentNullException e)
            {
                throw e;
            }
            catch (ArgumentException e)
            {
                throw e;
            }
            catch (OverflowException e)
            {
                throw e;
            }
            catch (FormatException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Método de extensión 
        /// Dado un Xml lo reduce al numero de FareInfos indicados
        /// </summary>
        /// <param name="superResponse">Xml</param>
        /// <param name="numberOfFaresToCut">fareInfos finales a tomar</param>
        public static void ReduceSuperResponse(this XElement superResponse, int numberOfFaresToCut)
        {
            try
            {
                // Keeps the first numberOfFaresToCut FareInfos in document order and removes the
                // rest; nothing changes when there are that many or fewer.
                if (superResponse.Descendants("FareInfo").Count() > numberOfFaresToCut)
                {
                    superResponse.Descendants("FareInfo").Skip(numberOfFaresToCut).Remove();
                }
            }

            catch (ArgumentNullException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Método de extensión
        /// Dado un FareInfo evalua si existe en un Xml,
        /// si fareFamilyApply sera true en la comparación se obviara el faremarkup, solo se tomaran en cuenta el precio total y las conexiones
        /// </summary>
        /// <param name="fareInfo">FareInfo</param>
        /// <param name="superResponse">Xml</param>
        /// <param name="fareFamilyApply">Determina si se tomara en cuenta el faremarkup aplicado</param>
        /// <returns>bool</returns>
        public static bool ExistsIn(this XElement fareInfo, XElement superResponse, bool fareFamilyApply)
        {
            try
            {
                // The first TotAmt is compared before the key, which also starts with it, so the
                // key is only built for fares with an equal amount. With fareFamilyApply true,
                // only the check for a FareInfo without TotAmt can return true.
                string fareInfoSting = fareInfo.Descendants("TotAmt").FirstOrDefault().Value;
                string fareInfoKeys = fareInfo.GetFKeyFromFareInfo();

                foreach (XElement fareInfoAlreadyRequested in superResponse.Descendants("FareInfo"))
                {
                    var totamount = fareInfoAlreadyRequested.Descendants("TotAmt");
                    // Any FareInfo in superResponse that has no TotAmt makes the method return
                    // true at once, whatever fareInfo holds.
                    if (totamount.Count() == 0)
                    {
                        return true;
                    }

                    if (totamount.FirstOrDefault().Value.Equals(fareInfoSting) && fareInfoAlreadyRequested.GetFKeyFromFareInfo().Equals(fareInfoKeys) && !fareFamilyApply)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (NullReferenceException e)
            {
                throw e;
            }
            catch (ArgumentNullException e)
            {
                throw e;
            }
            catch (ArgumentException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Método de extensión
        /// Dado un FareInfo genera su llave para realizar comparaciones
        /// </summary>
        /// <param name="fareInfo">FareInfo</param>
        /// <returns>string</returns>
        public static string GetFKeyFromFareInfo(this XElement fareInfo)
        {
            // The key is the first TotAmt, then every FIC value, then every ODNumLegs value,
            // joined in document order with no separator. For TotAmt 250.00, FICs Y1 and Y2 and
            // ODNumLegs 1 and 2, it is "250.00Y1Y212". A FareInfo with no TotAmt throws
            // NullReferenceException.
            string keys = string.Empty;

            try
            {
                keys += fareInfo.Descendants("TotAmt").FirstOrDefault().Value;

                foreach (var fic in fareInfo.Descendants("FIC"))
                {
                    keys += fic.Value;
                }

                foreach (var item in fareInfo.Descendants("ODNumLegs"))
                {
                    keys += item.Value;
                }
            }

            catch (NullReferenceException e)
            {
                throw e;
            }
            catch (ArgumentNullException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }

            return keys;
        }

        /// <summary>
        /// Metodo de extensión
        /// Dada una lista de Solicitudes a GWS devuelve una Xml Superrespuesta
        /// FareQuoteSuperBB_ 
        /// Implementa el Algoritmo de fusión optimizado
        /// </summary>
        public static XElement MergeResponsesOptimized(this List<Transaction> listOfRequestsToGws, int numberOfFaresToMarkup)
        {
            // mergedResponse takes the first usable response's root name, airAvailRoot collects
            // the merged AirAvails, and superFareInfos holds the fares kept so far. The set
            // compares XElements by reference, so duplicates by content are kept out by
            // FareInfoExistsIn, not by the set.
            XElement mergedResponse = null;
            XElement airAvailRoot = null;
            HashSet<XElement> superFareInfos = null;
            try
            {
                foreach (var requestToGws in listOfRequestsToGws)
                {
                    // Null transactions and those with an Error are skipped. The first one whose
                    // Response contains AirAvail becomes the base; later ones are merged into it.
                    if (requestToGws != null && requestToGws.Error == null)
                    {
                        if (mergedResponse == null)
                        {
                            if (requestToGws.Response.Descendants("AirAvail").Any())
                            {
                                mergedResponse = new XElement(requestToGws.Response.Name);
                                // The FareQuoteSuperBB_ name lets GetConnections accept this
                                // holder when InsertFareInfosFrom reads it.
                                airAvailRoot = new XElement("FareQuoteSuperBB_");

                                // LINQ to XML clones content that already has a parent, so
                                // airAvailRoot holds copies and the base response is not changed
                                // by later flight insertions.
                                airAvailRoot.Add(requestToGws.Response.Descendants("AirAvail"));
                                // The base response's FareInfos go in with no duplicate check and
                                // no IndexNum rewriting; the copied AirAvails keep that response's
                                // flight order, so its IndexNums stay valid.
                                superFareInfos = new HashSet<XElement>(requestToGws.Response.Descendants("FareInfo"));
                            }
                        }
                        else
                        {
                            if (requestToGws.Response != null && requestToGws.Response.Descendants("AirAvail").Any())
                            {
                                // Each later response's missing flights are added to airAvailRoot.
                                // Only its FareInfos not already in superFareInfos come back, with
                                // IndexNums renumbered against airAvailRoot.
                                var superFareInfosToAdd = InsertFareInfosFrom(airAvailRoot, requestToGws.Response, requestToGws.FareFamilyApply, superFareInfos);
                                if (superFareInfosToAdd.Count > 0)
                                {
                                    superFareInfosToAdd.ToList().ForEach(fareInfo =>
                                    {
                                        superFareInfos.Add(fareInfo);
                                    });
                                }                                
                            }
                        }
                    }
                }

                if (mergedResponse != null && airAvailRoot != null)
                {
                    // AddFirst places the AirAvails before the FareInfos; both are cloned here
                    // because they still have parents. When no transaction had AirAvail, the
                    // method returns null.
                    mergedResponse.AddFirst(airAvailRoot.Descendants("AirAvail"));
                    mergedResponse.Add(superFareInfos);
                    // A numberOfFaresToMarkup of zero or less sorts without cutting.
                    mergedResponse = SortByFareInfo(mergedResponse, numberOfFaresToMarkup);
                }
            }
            catch (ArgumentNullException e)
            {
                throw e;
            }
            catch (OverflowException e)
            {
                throw e;
            }
            catch (ArgumentException e)
            {
                throw e;
            }
            catch (FormatException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }

            return mergedResponse;
        }

        /// <summary>
        /// Metodo Interno
        /// Dado un Xml con un AirAvail y una respuesta de tarifas, inserta en AirAvail todas las conexiones existentes en el Xml de respuesta de tarifas
        /// </summary>
        /// <param name="airAvailsResponse">Xml Respuesta</param>
        /// <param name="responseTransaction">Xml con las respuestas de las consultas (otaTransactionResponse)</param>
        /// <returns>Todas las FareInfos validas</returns>
        internal static HashSet<XElement> InsertFareInfosFrom(XElement airAvailsResponse, XElement responseTransaction, bool fareFamilyApply, HashSet<XElement> superFareInfos)
        {
            // Returns only the new FareInfos, taken from a copy of responseTransaction with
            // IndexNum values rewritten to point into airAvailsResponse, which gains any flights
            // it lacked. odnum tracks which AirAvail the current FlightItemCrossRef refers to, and
            // sequence holds the merged position of the next leg of the current connection.
            var fareInfos = new HashSet<XElement>();

            int odnum = 1;
            int sequence = 0;
            bool getConnectionsOrigine = true;
            IEnumerable<Connection> mergedConnections = null;
            IEnumerable<Connection> connectionToInsert = null;

            try
            {
                // Working on a copy keeps the IndexNum rewrites out of the caller's response.
                // connectionsR lists the copy's flight chains by ODNum and first-flight position.
                XElement responseTransactionCopy = new XElement(responseTransaction);
                var connectionsR = responseTransactionCopy.GetConnections();

                foreach (var fareInfo in responseTransactionCopy.Descendants("FareInfo"))
                {
                    // Fares judged already present are skipped entirely, so none of their flights
                    // are copied.
                    if (!FareInfoExistsIn(fareInfo, superFareInfos, fareFamilyApply))
                    {
                        odnum = 1;

                        foreach (var flightItemCrossRef in fareInfo.Descendants("FlightItemCrossRef"))
                        {
                            // Each FlightItemCrossRef stands for the next AirAvail in order, so
                            // odnum rises by one after each. The code treats each run of ODNumLegs
                            // IndexNum entries as one connection.
                            var odNumLegs = Convert.ToInt16(flightItemCrossRef.Descendants("ODNumLegs").FirstOrDefault().Value);

                            foreach (var indexNum in flightItemCrossRef.Descendants("IndexNum"))
                            {
                                var indexValue = Convert.ToInt16(indexNum.Value);
                                // At the first leg of a connection, the merged connections are
                                // recomputed, because flights appended for earlier legs or fares
                                // change the merged AirAvails. The response connection starting at
                                // this flight is then looked up by Key among them.
                                if (getConnectionsOrigine)
                                {
                                    getConnectionsOrigine = false;
                                    mergedConnections = airAvailsResponse.GetConnections();
                                    Connection connectionR = (connectionsR.Where(i => i.ODNum == odnum && i.FlightSequence == indexValue)).FirstOrDefault();
                                    if (connectionR != null)
                                    {
                                        connectionToInsert = mergedConnections.Where(c => c.Key == connectionR.Key);
                                        if (connectionToInsert.Count() > 0)
                                        {
                                            // A match means the connection's flights already
                                            // exist. sequence becomes the merged position of its
                                            // first flight, and the following legs take
                                            // consecutive positions: a two-leg match at merged
                                            // position 3 rewrites the IndexNums to 3 and 4.
                                            sequence = (connectionToInsert.FirstOrDefault()).FlightSequence;
                                        }
                                    }
                                    else
                                    {
                                        connectionToInsert = null;
                                    }
                                }

                                // With no match, or no response connection starting at this
                                // flight, each leg's flight is copied from the response to the end
                                // of merged AirAvail odnum, and IndexNum becomes the new flight
                                // count. A two-leg connection added to an AirAvail of 5 flights
                                // gets IndexNums 6 and 7.
                                if (connectionToInsert != null && connectionToInsert.Count() > 0)
                                {
                                    indexNum.Value = sequence.ToString();
                                    sequence++;
                                }
                                else
                                {
                                    XElement flightToInsert = responseTransactionCopy.Descendants("AirAvail").Skip(odnum - 1).FirstOrDefault().Descendants("AvailFlt").Skip(indexValue - 1).FirstOrDefault();
                                    airAvailsResponse.Descendants("AirAvail").Skip(odnum - 1).FirstOrDefault().Add(flightToInsert);
                                    int numberOfFlightsForODNum = airAvailsResponse.Descendants("AirAvail").Skip(odnum - 1).FirstOrDefault().Descendants("AvailFlt").Count();
                                    indexNum.Value = numberOfFlightsForODNum.ToString();
                                    sequence = Convert.ToInt16(indexNum.Value) + 1;
                                }

                                odNumLegs--;

                                // After the last leg of a connection, the next IndexNum starts a
                                // new lookup and the leg count is reloaded from ODNumLegs.
                                if (odNumLegs == 0)
                                {
                                    getConnectionsOrigine = true;
                                    odNumLegs = Convert.ToInt16(flightItemCrossRef.Descendants("ODNumLegs").FirstOrDefault().Value);
                                }
                            }

                            odnum++;
                        }

                        fareInfos.Add(fareInfo);
                    }
                }
            }
            catch (NullReferenceException e)
            {
                throw e;
            }
            catch (ArgumentNullException e)
            {
                throw e;
            }
            catch (OverflowException e)
            {
                throw e;
            }
            catch (ArgumentException e)
            {
                throw e;
            }
            catch (FormatException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }

            return fareInfos;
        }

        /// <summary>
        /// Metodo Interno
        /// Evalua si un FareInfo se encuentra en una un conjunto de FareInfos
        /// </summary>
        /// <param name="fareInfo">FareInfo</param>
        /// <param name="superFareInfosResponse">Colección de FareInfos</param>
        /// <returns>bool</returns>
        internal static bool FareInfoExistsIn(XElement fareInfo, HashSet<XElement> superFareInfosResponse, bool fareFamilyApply)
        {
            try
            {
                // Works like ExistsIn but over the kept set, with one difference. When
                // fareFamilyApply is true, a fare with the same TotAmt and key still counts as
                // present if it has no TokenAry, so only fares with TokenAry pass through again.
                string fareInfoSting = fareInfo.Descendants("TotAmt").FirstOrDefault().Value;
                string fareInfoKeys = fareInfo.GetFKeyFromFareInfo();
                string keysIter = string.Empty;

                foreach (XElement fareInfoAlreadyRequested in superFareInfosResponse)
                {
                    var totamount = fareInfoAlreadyRequested.Descendants("TotAmt");
                    // A kept FareInfo without TotAmt makes every candidate count as present, so
                    // nothing from that response is added.
                    if (totamount.Count() == 0)
                    {
                        return true;
                    }

                    if (totamount.FirstOrDefault().Value.Equals(fareInfoSting))
                    {
                        keysIter = fareInfoAlreadyRequested.GetFKeyFromFareInfo();
                        if ((keysIter.Equals(fareInfoKeys) && !fareFamilyApply) || (keysIter.Equals(fareInfoKeys) && fareInfo.Descendants("TokenAry").Count() == 0))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (NullReferenceException e)
            {
                throw e;
            }
            catch (ArgumentNullException e)
            {
                throw e;
            }
            catch (ArgumentException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Metodo Interno
        /// Ordena los FareInfos de una superRespuesta por el precio total, ademas de eliminar los FareInfos para dejar la cantidad indicada
        /// </summary>
        /// <param name="superResponse">Xml</param>
        /// <param name="numberOfFaresToCut">Cantidad Final</param>
        /// <returns>Xml</returns>
        internal static XElement SortByFareInfo(XElement superResponse, int numberOfFaresToCut)
        {
            try
            {
                XElement clone = new XElement(superResponse);

                // The ordering query is lazy and reads superResponse, not the clone, so removing
                // the clone's FareInfos on the next line does not empty it. OrderBy is stable, so
                // equal totals keep document order, and superResponse itself keeps its original
                // order.
                var fareInfoOrder = superResponse.Descendants("FareInfo").OrderBy(c => TotalAmountFareInfo(c));
                clone.Descendants("FareInfo").Remove();
                // The sorted FareInfos are cloned in as direct children at the end of the root,
                // after the AirAvails, wherever they sat before.
                clone.Add(fareInfoOrder);

                // Zero or a negative count keeps every fare.
                if (numberOfFaresToCut > 0)
                {
                    ReduceSuperResponse(clone, numberOfFaresToCut);
                }

                return clone;
            }
            catch (NullReferenceException e)
            {
                throw e;
            }
            catch (ArgumentNullException e)
            {
                throw e;
            }
            catch (ArgumentException e)
            {
                throw e;
            }
            catch (OverflowException e)
            {
                throw e;
            }
            catch (FormatException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Metodo Interno
        /// Dado una superRespuesta aplica el compresor para comprimir las fareInfos que esten regidas por la misma conjunto de banderas, conexiones, etc
        /// </summary>
        /// <param name="superResponse">Xml</param>
        /// <returns>Xml Compreso</returns>
        internal static XElement ApplyCompressor(this XElement superResponse, int faresToRender)
        {
            // dicFareCompressed maps each group leader's FareInfoNum to its flight-reference list,
            // so later fares with the same list are recognized as already folded in.
            Dictionary<string, IEnumerable<string>> dicFareCompressed = new Dictionary<string, IEnumerable<string>>();
            var farecounter = 1;
            // Numbers every FareInfo from 1 in document order, writing FareInfoNum into
            // superResponse itself; the number lets a fare be told apart from the others when
            // comparing.
            superResponse.Descendants("FareInfo").ToList().ForEach(f => 
            {
                
                f.SetElementValue("FareInfoNum", farecounter);
                farecounter++;
            });
            XElement compattedSuperResponse = new XElement(superResponse.Name);
            compattedSuperResponse.Add(superResponse.Descendants("AirAvail"));
            // FareInfos without TokenAry are copied through uncompressed. Only fares with both
            // SegmentRef and TokenAry are candidates below, so a fare with TokenAry but no
            // SegmentRef appears in neither set.
            compattedSuperResponse.Add(superResponse.Descendants("FareInfo").Where(f => f.Descendants("TokenAry").Count() == 0));
            var compressedFareInfos = new XElement("CompressedFareInfos");
            // Candidates are ordered by the integer CabinOrder, so within a group the fare with
            // the lowest CabinOrder is met first and becomes the leader that keeps the others as
            // alternatives. A missing or non-numeric CabinOrder throws.
            var fareInfosSorted = superResponse.Descendants("FareInfo").Where(fareInf => fareInf.Descendants("SegmentRef").Any() && fareInf.Descendants("TokenAry").Any()).OrderBy(c => int.Parse(c.Element("CabinOrder").Value));
            foreach (var fareInfo in fareInfosSorted)
            {
                XElement alternativeGenQuotes = new XElement("AltGenQuoteDetails");

                // A fare's grouping identity is the ordered list of the first FlightDetailsRef in
                // each SegRelatedInfo. Two fares group only if these lists match element by
                // element, in order.
                var flighsRefs = fareInfo.Descendants("SegRelatedInfo").Select(sgr => sgr.Descendants("FlightDetailsRef").FirstOrDefault().Value);
                
                bool fareInfoIsEqualToBeCompressed = false; bool allowAddFareInfo = true;

                // A fare whose list already belongs to a recorded group was folded into that
                // group's leader and is dropped.
                if (!FareInfoAlreadyCompressed(flighsRefs, dicFareCompressed))
                {
                    foreach (var fareInfoToCompare in fareInfosSorted)
                    {
                        // Comparing FareInfoNum keeps a fare from matching itself. Every other
                        // candidate with the same list, at any position, contributes its
                        // GenQuoteDetails wrapped in Atl elements.
                        if (int.Parse(fareInfo.Element("FareInfoNum").Value) != int.Parse(fareInfoToCompare.Element("FareInfoNum").Value))
                        {
                            var flightRefsToCompare = fareInfoToCompare.Descendants("SegRelatedInfo").Select(sgr => sgr.Descendants("FlightDetailsRef").FirstOrDefault().Value);
                            if (flighsRefs.SequenceEqual(flightRefsToCompare))
                            {
                                fareInfoIsEqualToBeCompressed = true;
                                foreach (var fareInfoAlternative in fareInfoToCompare.Descendants("GenQuoteDetails"))
                                {
                                    XElement genQuote = new XElement("Atl", fareInfoAlternative);
                                    alternativeGenQuotes.Add(genQuote);
                                }
                            }
                        }
                    }   
                }
                else
                {
                    allowAddFareInfo = false;
                }
                
                if (fareInfoIsEqualToBeCompressed)
                {
                    // Each of the leader's own GenQuoteDetails receives an AltGenQuoteDetails
                    // holding the gathered quotes with the same UniqueKey, each wrapped in Alt.
                    // Example: if fares 1 and 3 share a list, fare 1's key-2 quote gets fare 3's
                    // key-2 quote as its alternative.
                    foreach (var mainGenQuote in fareInfo.Descendants("GenQuoteDetails").ToList())
                    {
                        XElement newaltGenQD = new XElement("AltGenQuoteDetails");
                        alternativeGenQuotes.Descendants("GenQuoteDetails").Where(alternativeG => alternativeG.Element("UniqueKey").Value.Equals(mainGenQuote.Element("UniqueKey").Value)).ToList().ForEach(alt =>
                        {   
                            XElement altt = new XElement("Alt");
                            altt.Add(alt);
                            newaltGenQD.Add(altt);
                        });

                        mainGenQuote.Add(newaltGenQD);
                    }

                    // Every DefaultSelection under the first GenQuoteDetails' FareRemarkAry is set
                    // to true, both for leaders and for fares kept on their own.
                    if (fareInfo.Descendants("FareRemarkAry").Count() > 0)
                    {
                        fareInfo.Element("GenQuoteDetails").Element("FareRemarkAry").Descendants("DefaultSelection").ToList().ForEach(element =>
                        {
                           element.SetValue("true"); 
                        });
                    }
                    // The leader is changed in place in superResponse before it is added, so the
                    // copy in compressedFareInfos carries the alternatives. Its list is then
                    // recorded so the other group members are skipped.
                    compressedFareInfos.Add(fareInfo);
                    dicFareCompressed.Add(fareInfo.Element("FareInfoNum").Value, flighsRefs);
                }
                else if (allowAddFareInfo) {
                    // A fare with no matching partner and no earlier group is kept alone,
                    // unchanged apart from DefaultSelection.
                    if(fareInfo.Descendants("FareRemarkAry").Count() > 0){
                        fareInfo.Element("GenQuoteDetails").Element("FareRemarkAry").Descendants("DefaultSelection").ToList().ForEach(element =>
                        {
                           element.SetValue("true"); 
                        });
                    }
                    compressedFareInfos.Add(fareInfo);
                }
            }

            compattedSuperResponse.Add(compressedFareInfos.Descendants("FareInfo"));
            // Helper elements used only for numbering, grouping and ordering are stripped from the
            // result; superResponse still keeps them.
            compattedSuperResponse.Descendants("FareInfoNum").Remove();
            compattedSuperResponse.Descendants("FlightDetailsRef").Remove();
            compattedSuperResponse.Descendants("SegmentRef").Remove();
            compattedSuperResponse.Descendants("LegKey").Remove();
            compattedSuperResponse.Descendants("CabinOrder").Remove();

            // The result is sorted by total amount and cut to faresToRender; zero or less keeps
            // all fares.
            return SortByFareInfo(compattedSuperResponse, faresToRender);
        }

        private static bool FareInfoAlreadyCompressed(IEnumerable<string> list, Dictionary<string, IEnumerable<string>> dicAlreadyCompressed)
        {
            // Returns true when any recorded list equals the given one element by element, in
            // order; with no groups recorded it returns false.
            var isAlreadyInDictionary = false;
            if (dicAlreadyCompressed.Count > 0)
            {
                if (dicAlreadyCompressed.Values.Where(v => v.SequenceEqual(list)).Count() > 0)
                {
                    isAlreadyInDictionary = true;
                }
            }

            return isAlreadyInDictionary;
        }
    }
}
