/*
 * Fetches data from an external web service described by an ExternalConnection and returns it as a
 * DataTable, optionally caching the replies in memory. A request is built from the connection's
 * Input parameters. Their values are resolved against global variables, the current booking file
 * and replacements from the caller. The request is then sent through a Connector along with a
 * response shape built from the Output parameters. Cached replies stay until a terminal entry of
 * #RESETCACHE clears them. The class also returns the current tenant's WSDL connections and their
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Data.Common;
using System.Windows.Threading;

using Fenvato.Smartpoint.CommonLibrary;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Business.Interfaces;
using Fenvato.GallaDor.Data.Interfaces;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.GallaDor.Models.Interfaces;
using Fenvato.UniversalConnector;
using Fenvato.GallaDor.Business.Properties;

namespace Fenvato.GallaDor.Business.Services
{
    public class WebServiceService : IWebServiceService
    {
        #region Constructor
        private readonly IBookingFileService bookingFileService;
        /// <summary>
        /// Maps a request key, built by GenerateKey, to the table returned for that request.
        /// GetWebServiceData locks it while reading or writing.
        /// </summary>
        private readonly Dictionary<string, DataTable> cache;
        private readonly IGeneralVariableResolverService globalVariableResolver;
        private readonly ISmartpointCoreService smartpointCoreService;
        private ITerminalPopupAlertService terminalPopupAlertService;
        /// <summary>
        /// Matches a slash or dot followed by letters and captures the letters as ChildNode; for
        /// example, "Fare/Amount" yields "Amount".
        /// </summary>
        private const string ChildNodeParamExp = @"(\/|\.)(?<ChildNode>[A-Za-z]+)";

        public WebServiceService(IBookingFileService bookingFileService, IGeneralVariableResolverService globalVariableResolver,
                                 ISmartpointCoreService smartpointCoreService, ITerminalPopupAlertService terminalPopupAlertService,
                                 ITqWsdlConnectionRepository tqWsdlConnectionRepository, ITenantRepository tenantRepository)
        {
            this.cache = new Dictionary<string, DataTable>();
            this.bookingFileService = bookingFileService;
            this.globalVariableResolver = globalVariableResolver;
            this.smartpointCoreService = smartpointCoreService;
            this.terminalPopupAlertService = terminalPopupAlertService;
            this.tqWsdlConnectionRepository = tqWsdlConnectionRepository;
            this.tenantRepository = tenantRepository;
            // Subscribing here passes every terminal entry through ResetCache before it is sent.
            this.smartpointCoreService.OnTerminalPreSend += ResetCache;
        }
        #endregion

        #region Metodos Publicos

        private readonly ITqWsdlConnectionRepository tqWsdlConnectionRepository;
        private readonly ITenantRepository tenantRepository;

        public List<WsdlConnection> GetWsdlConnectionsForCurrentTenant()
        {
            var currentTenant = tenantRepository.GetCurrentTenant();

            // Both tenant methods return null, not an empty list, when no tenant is current.
            return currentTenant != null ?
                tqWsdlConnectionRepository.GetWsdlConnections(currentTenant) :
                null;
        }

        public List<WsdlConnectionParameter> GetWsdlConnectionParametersForCurrentTenant(WsdlConnection wsdlConnection)
        {
            var currentTenant = tenantRepository.GetCurrentTenant();

            return currentTenant != null ?
                tqWsdlConnectionRepository.GetWsdlConnectionParameters(currentTenant, wsdlConnection) :
                null;
        }

        /// <summary>
        /// Method for getting external web service data.
        /// </summary>
        /// <param name="connection">Connection to a web service.</param>
        /// <param name="aditionalReplacements">Aditional replacements</param>
        /// <returns>A DataTable with the data returned by web service.</returns>
        public DataTable GetWebServiceData(ExternalConnection connection, Dictionary<string, string> aditionalReplacements)
        {
            // Values are resolved before the cache key is built, so one template that resolves to
            // different values gets a separate cache entry for each.
            var wsRequest = GetRequest(connection);
            ReplaceVariableValues(aditionalReplacements, wsRequest);

            ConnectorResponse connectorResponse;

            if (connection.Cached)
            {
                var key = GenerateKey(wsRequest);
                lock (cache)
                {
                    // This lookup compares keys exactly, while the check before adding ignores
                    // case.
                    var cachedKey = cache.Keys.SingleOrDefault(k => k.Equals(key));

                    if (cachedKey != null)
                    {
                        // Only non-null replies are stored, so a hit is returned without calling
                        // the service again.
                        return cache[cachedKey];
                    }
                }
            }

            // The service call runs outside the lock, so concurrent identical requests can each
            // reach the service. The first reply to finish is the one stored.
            var connector = new Connector
            {
                WSRequestParameters = wsRequest,
                WSResponseParameters = CreateResponse(connection)
            };
            connectorResponse = connector.GetData();
            DataTable connectionResponse = null;

            // A null response shows a popup on the UI thread and still falls through, but it is
            // not stored in the cache, so a later identical call reaches the service again.
            if (connectorResponse == null)
            {
                //dispatch the call on the UI thread for thread safety.
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                terminalPopupAlertService.ShowPopup("WARNING", "WEB SERVICE CALL FAILED", 2)));
            }
            else
            {
                connectionResponse = connectorResponse.CollectionResponse;
            }

            if (connection.Cached && connectionResponse != null)
            {
                lock (cache)
                {
                    var key = GenerateKey(wsRequest);
                    // This check is needed because Dictionary.Add throws on a key that is already
                    // present, and another thread may have added the key in the meantime.
                    var cachedKey = cache.Keys.SingleOrDefault(k => k.Equals(key, StringComparison.InvariantCultureIgnoreCase));

                    if (cachedKey == null)
                    {
                        cache.Add(key, connectionResponse);
                    }
                }
            }

            return connectionResponse;
        }
        #endregion

        #region Metodos Privados

        /// <summary>
        /// Concatenates the URL, the method name and each parameter's name and value in order, with
        /// no separators. For URL "u", method "M" and parameters (a,1),(b,2), the key is "uMa1b2".
        /// </summary>
        private String GenerateKey(WSRequestParameters wsRequest)
        {
            var sb = new StringBuilder();
            sb.Append(wsRequest.URL);
            sb.Append(wsRequest.MethodName);

            wsRequest.Parameters.ForEach(p => sb.Append(string.Concat(p.Name, p.Value)));

            return sb.ToString();
        }

        private WSResponseParameters CreateResponse(ExternalConnection connection)
        {
            // Asks for all data under the repeating node named by the connection, with empty ID
            // and value node names.
            var wsrespParam = new WSResponseParameters
            {
                GetAllData = true,
                RepeatingNodeName = connection.ResponseNodeName,
                IDNodeName = new WSParameter { Name = string.Empty },
                ValueNodeName = new WSParameter { Name = string.Empty },
                Parameters = new List<WSParameter>()
            };

            // Output parameters are taken in RowOrder, and the type is matched without regard to
            // case.
            var outputs = connection.ExternalConnectionParameter.Where(p => p.ParameterType.Equals("Output", StringComparison.InvariantCultureIgnoreCase))
                                     .OrderBy(p => p.RowOrder);

            if (outputs != null)
            {
                foreach (ExternalConnectionParameter conParameter in outputs)
                {
                    var childNode = string.Empty;

                    //check if outputparam has .
                    if (Regex.IsMatch(conParameter.ParameterName, ChildNodeParamExp))
                    {
                        // Only the first separator-and-letters match is used: "Trip.Leg.Code"
                        // gives "Leg".
                        childNode = Regex.Match(conParameter.ParameterName, ChildNodeParamExp).Groups["ChildNode"].Value.Trim();
                    }

                    // Outputs with no slash or dot in their name add no response parameter.
                    if (childNode != string.Empty)
                    {
                        // The full parameter name is kept as Name, and the extracted child node
                        // becomes the Value.
                        var wsParam = new WSParameter { Name = conParameter.ParameterName, Value = childNode, ObjectNS = string.Empty, Object = string.Empty };
                        wsrespParam.Parameters.Add(wsParam);
                    }
                }
            }

            return wsrespParam;
        }

        private void ReplaceVariableValues(Dictionary<string, string> aditionalReplacements, WSRequestParameters wsRequest)
        {
            // Parameters with a null Value are left as they are. Every other value is turned into
            // a string by ToString and replaced by the resolved text.
            foreach (var wsParam in wsRequest.Parameters.Where(p => p.Value != null))
            {
                var text = wsParam.Value.ToString();
                // Global variables are resolved first and composite markings second, so any
                // markings that the first step inserts are also expanded.
                text = globalVariableResolver.ResolveText(text);
                text = bookingFileService.GetTextFromCompositeMarking(text, bookingFileService.CurrentBookingFile);

                // Additional replacements are plain, case-sensitive substring swaps applied in
                // dictionary order, so a later key can match text that an earlier value inserted.
                // Blank keys are skipped, and the dictionary must not be null whenever a parameter
                // has a value.
                foreach (var keyValuePair in aditionalReplacements)
                {
                    if (!string.IsNullOrWhiteSpace(keyValuePair.Key))
                    {
                        text = text.Replace(keyValuePair.Key, keyValuePair.Value);
                    }
                    
                }
                wsParam.Value = text;
            }
        }

        private void ResetCache(object sender, Fenvato.Smartpoint.Common.TerminalEventArgs terminalEventArgs)
        {
            // The command is matched without regard to case. Clearing the cache drops every stored
            // table, so the next cached call of each connection reaches the service again.
            if (terminalEventArgs.TerminalEntry.Equals("#RESETCACHE", StringComparison.InvariantCultureIgnoreCase))
            {
                cache.Clear();
                terminalEventArgs.Handled = true;
                terminalEventArgs.TerminalEntry = string.Empty;
                smartpointCoreService.ClearCurrentTEControl();
                smartpointCoreService.SetMessageInCurrentTerminal(Resource.Web_service_cache_reset.ToUpper());
            }
        }

        private WSRequestParameters GetRequest(ExternalConnection connection)
        {
            var wsRequest = new WSRequestParameters
            {
                URL = connection.WebServiceURL,
                MethodName = connection.WebMethod,
                NameSpace = connection.Namespace,
                SoapNamespace = connection.SOAPNamespace,
                Parameters = new List<WSParameter>()
            };

            // Input parameters are added in RowOrder. Each carries the connection's request object
            // name and namespace along with its unresolved value, which ReplaceVariableValues
            // resolves afterwards.
            var inputs = connection.ExternalConnectionParameter.Where(p => p.ParameterType.Equals("Input", StringComparison.InvariantCultureIgnoreCase))
                                      .OrderBy(p => p.RowOrder);

            foreach (ExternalConnectionParameter conParameter in inputs)
            {
                var wsParam = new WSParameter
                {
                    Name = conParameter.ParameterName,
                    Value = conParameter.ParameterValue,
                    ObjectNS = connection.RequestObjectNamespace,
                    Object = connection.RequestObjectName
                };

                wsRequest.Parameters.Add(wsParam);
            }

            return wsRequest;
        }
        #endregion
    }
}
