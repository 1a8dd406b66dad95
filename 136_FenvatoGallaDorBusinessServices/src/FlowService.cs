using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Business.Interfaces;
using Fenvato.GallaDor.Business.Properties;
using Fenvato.GallaDor.Data.Interfaces;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.GallaDor.Utils.Logging;
using Fenvato.TravelData;

namespace Fenvato.GallaDor.Business.Services
{
    /// <summary>
    /// <see cref="IFlowService"/> implementation
    /// </summary>
    public class FlowService : IFlowService
    {
        /// <summary>
        /// Prevoius flow
        /// </summary>
        private CorporateAccount previousFlow;

        // Flow Service Interfaces
        /// <summary>
        /// Booking file service
        /// </summary>
        private IBookingFileService bookingFileService;

        /// <summary>
        /// Current flow
        /// </summary>
        private CorporateAccount currentFlow = null;

        /// <summary>
        /// Flow repository
        /// </summary>
        private IFlowRepository flowRepository;

        /// <summary>
        /// Tenant repository
        /// </summary>
        private ITenantRepository tenantRepository;

        /// <summary>
        /// Traveldata service
        /// </summary>
        private ITraveldataService traveldataService;

        /// <summary>
        /// Activity action repository
        /// </summary>
        private IActivityActionRepository activityActionRepository;

        /// <summary>
        /// PNR Assist core service
        /// </summary>
        private ISmartpointCoreService smartpointCoreService;

        /// <summary>
        /// Prevoius record locator
        /// </summary>
        private string previousRecordLocator;

        /// <summary>
        /// Initializes a new instance of the <see cref="FlowService"/> class.
        /// </summary>
        /// <param name="flowRepository">The flow repository</param>
        /// <param name="tenantRepository">The tenant repository</param>
        /// <param name="bookingFileService">The booking file service</param>
        /// <param name="traveldataService">The travel data service</param>
        /// <param name="activityActionRepository">The activity action repository</param>
        /// <param name="smartpointCoreService">The Pnr Assist core service</param>
        public FlowService(
            IFlowRepository flowRepository,
            ITenantRepository tenantRepository,
            IBookingFileService bookingFileService,
            ITraveldataService traveldataService,
            IActivityActionRepository activityActionRepository,
            ISmartpointCoreService smartpointCoreService)
        {
            this.tenantRepository = tenantRepository;
            this.flowRepository = flowRepository;
            this.bookingFileService = bookingFileService;
            this.traveldataService = traveldataService;
            this.activityActionRepository = activityActionRepository;
            this.smartpointCoreService = smartpointCoreService;
        }

        /// <summary>
        /// Gets the current record flow.
        /// </summary>
        /// <value>
        /// The current record flow.
        /// </value>
        public CorporateAccount CurrentFlow
        {
            get
            {
                // Recomputed on every read from the current booking file, so the result follows
                // whatever booking is loaded; the previousFlow and currentFlow fields are not
                // consulted here.
                return this.GetFlowByBookingFile(this.bookingFileService.CurrentBookingFile);
            }
        }

        /// <summary>
        /// Gets the default flow.
        /// </summary>
        /// <returns></returns>
        public CorporateAccount GetDefaultFlow()
        {
            Tenant currentTenant = this.tenantRepository.GetCurrentTenant();
            
            // A null flag counts as false, so the default flow is returned only when the tenant
            // explicitly sets it to true.
            if (currentTenant.UseDefaultIdentifiableCorporateAccount.HasValue && currentTenant.UseDefaultIdentifiableCorporateAccount.Value)
            {
                return this.flowRepository.GetFlowByName(Resource.DEFAULT_FLOW_NAME);
            }

            return null;
        }

        /// <summary>
        /// Gets the flow id for the bookdingfile.
        /// </summary>
        /// <param name="bookingFile">
        /// The record flow.
        /// </param>
        /// <returns>
        /// The flow, or null when none applies.
        /// </returns>
        public CorporateAccount GetFlowByBookingFile(BookingFile bookingFile)
        {
            // Every return below is null when the tenant is null, including the default-flow
            // fallback, because that setting lives on the tenant.
            Tenant currentTenant = this.tenantRepository.GetCurrentTenant();

            // If no tenant is controlling the behavior, no flow is essential.
            if (currentTenant == null)
            {
                return null;
            }

            List<CorporateAccount> listFlow = null;
            
            CorporateAccount flow = null;
            string markerParValue = string.Empty;
            string markerBarValue = string.Empty;

            if (bookingFile != null)
            {
                string barMarking;
                string parMarking;
                // Throws ArgumentException for any GDS other than Apollo or Elsavan, even before
                // any marking is read.
                this.GetFlowMarkings(currentTenant, out parMarking, out barMarking);

                if (!string.IsNullOrEmpty(parMarking))
                {
                    markerParValue = this.bookingFileService.GetTextFromMarking(parMarking, bookingFile);
                }

                if (!string.IsNullOrEmpty(barMarking))
                {
                    markerBarValue = this.bookingFileService.GetTextFromMarking(barMarking, bookingFile);
                }

                // The flow list is looked up only when a bar marking is configured; a par marking
                // on its own never selects a flow here.
                if (!string.IsNullOrEmpty(barMarking))
                {
                    listFlow = this.flowRepository.GetFlowByBarMarking(markerBarValue);

                    if (!string.IsNullOrEmpty(markerParValue))
                    {
                        // Prefers the flow whose par identifier equals the par marking text and
                        // otherwise takes the first flow for the bar value. SingleOrDefault throws
                        // if two flows in the list share that par identifier.
                        flow = listFlow.SingleOrDefault(f => !string.IsNullOrEmpty(f.ParIdentifier) && f.ParIdentifier.Equals(markerParValue))
                            ?? listFlow.FirstOrDefault();
                    }
                    else
                    {
                        flow = listFlow.FirstOrDefault();
                    }
                }
            }

            // Reached when the booking file is null, no bar marking is configured, or nothing
            // matched; only then does the tenant default flow apply.
            if (flow == null)
            {
                if (currentTenant.UseDefaultIdentifiableCorporateAccount.HasValue && currentTenant.UseDefaultIdentifiableCorporateAccount.Value)
                {
                    flow = this.flowRepository.GetFlowByName(Resource.DEFAULT_FLOW_NAME);
                }
            }

            return flow;
        }

        /// <summary>
        /// Gets the flow id for the bookdingfile when there is an exception found valid during a commit or move.
        /// </summary>
        /// <param name="bookingFile">The record flow.</param>
        /// <param name="activity">The activity.</param>
        /// <returns>
        /// The flow, or null depending on the existence of the marking.
        /// </returns>
        public CorporateAccount GetFlowByExceptionMarking(BookingFile bookingFile, Activity activity)
        {
            string exceptionMark;
            // The exception mark comes from the activity and not from the tenant, so each activity
            // can point at its own marking.
            if (this.traveldataService.CurrentGds == Gds.Apollo)
            {
                exceptionMark = activity.ApolloMarkingElement + activity.ApolloMarkingText;
            }
            else if (this.traveldataService.CurrentGds == Gds.Elsavan)
            {
                exceptionMark = activity.ElsavanMarkingElement + activity.ElsavanMarkingText;
            }
            else
            {
                // Only Apollo and Elsavan are handled; any other GDS fails instead of returning
                // null.
                throw new System.ArgumentException("GDS not supported");
            }

            if (string.IsNullOrEmpty(exceptionMark))
            {
                return null;
            }

            string markerValue = this.bookingFileService.GetTextFromMarking(exceptionMark, bookingFile);

            if (string.IsNullOrEmpty(markerValue))
            {
                return null;
            }

            // Only the bar lookup is used, and with several flows for the same value the first is
            // returned without any par preference.
            return this.flowRepository.GetFlowByBarMarking(markerValue).FirstOrDefault();
        }

        /// <summary>
        /// Gets the flow id from the clientfileline
        /// </summary>
        /// <param name="clientFileLines">The clientfilelines</param>
        /// <returns>The flow depending on the existence of the client file lines.</returns>
        public CorporateAccount GetFlowFromClientFileLines(List<ClientFileLine> clientFileLines)
        {
            Tenant currentTenant = this.tenantRepository.GetCurrentTenant();

            // As in GetFlowByBookingFile, no tenant means no flow.
            if (currentTenant == null)
            {
                return null;
            }

            string parMarking;
            string barMarking;
            this.GetFlowMarkings(currentTenant, out parMarking, out barMarking);

            // The marking is inserted into the pattern unescaped, so regex metacharacters in it
            // act as pattern syntax. For example, marking "CA-" gives "^CA-(?<value>.*)", and the
            // line "ca-ACME" yields "ACME" because matching ignores case.
            string patternToMap = "^{0}(?<{1}>.*)";

            // Par lines are tried before bar lines; the first line whose value maps to a flow
            // wins, and lines whose value has no flow are skipped.
            if (!string.IsNullOrEmpty(parMarking))
            {
                Regex regexPattern = new Regex(string.Format(patternToMap, parMarking, "value"), RegexOptions.Compiled | RegexOptions.IgnoreCase);
                foreach (var clientFileLine in clientFileLines.Where(x => x.Text != null))
                {
                    if (regexPattern.IsMatch(clientFileLine.Text))
                    {
                        string markerValue = regexPattern.Match(clientFileLine.Text).Groups["value"].Value;
                        if (!string.IsNullOrEmpty(markerValue))
                        {
                            var flow = this.flowRepository.GetFlowByParMarking(markerValue);
                            if (flow != null)
                            {
                                return flow;
                            }
                        }
                    }
                }
            }

            if (!string.IsNullOrEmpty(barMarking))
            {
                Regex regexPattern = new Regex(string.Format(patternToMap, barMarking, "value"), RegexOptions.Compiled | RegexOptions.IgnoreCase);
                foreach (ClientFileLine clientFileLine in clientFileLines.Where(c => !string.IsNullOrEmpty(c.Text)))
                {
                    // A non-matching line yields an empty group value and is skipped. The first
                    // line that matches ends the search, even when no flow exists for it.
                    string markerValue = regexPattern.Match(clientFileLine.Text).Groups["value"].Value;
                    if (!string.IsNullOrEmpty(markerValue))
                    {
                        // A flow without a par identifier is preferred for a bar-only match;
                        // otherwise the first flow is taken. The repository is queried twice when
                        // the first pick is null.
                        return this.flowRepository.GetFlowByBarMarking(markerValue)
                                   .FirstOrDefault(f => string.IsNullOrEmpty(f.ParIdentifier))
                               ?? this.flowRepository.GetFlowByBarMarking(markerValue).FirstOrDefault();
                    }
                }
            }

            // Fallback used when no line identifies a flow and the tenant has opted into the
            // default flow.
            if (currentTenant.UseDefaultIdentifiableCorporateAccount.HasValue && currentTenant.UseDefaultIdentifiableCorporateAccount.Value)
            {
                return this.flowRepository.GetFlowByName(Resource.DEFAULT_FLOW_NAME);
            }

            return null;
        }

        /// <summary>
        /// Returns the conflicts associated to the given flow.
        /// </summary>
        /// <param name="flow">The flow to which to retrieve the conflicts.</param>
        /// <returns>Returns the conflicts associated to the given flow to be used when running the overwrite statements.</returns>
        public List<ProfileMoveElement> GetClientFileOverwrites(CorporateAccount flow)
        {
            return this.flowRepository.GetFlowConflicts(flow);
        }

        /// <summary>
        /// Returns the actions to apply to the received PNR depending on the current flow.
        /// </summary>
        /// <returns>The actions to apply to the received PNR depending on the current flow.</returns>
        public List<AccountActivityAction> GetFlowActions()
        {
            // CurrentFlow is resolved twice here, and each read recomputes it from the current
            // booking file.
            if (this.CurrentFlow != null)
            {
                return this.activityActionRepository.GetActionsByFlowId(this.CurrentFlow.Id);
            }
            
            // An empty list, not null, is returned when no flow applies, so callers can enumerate
            // it without checking.
            return new List<AccountActivityAction>();
        }

        /// <summary>
        /// The element and text are concatenated into a single marking prefix. Empty parts give an
        /// empty marking, which callers treat as not configured.
        /// </summary>
        private void GetFlowMarkings(Tenant currentTenant, out string parMarking, out string barMarking)
        {
            if (this.traveldataService.CurrentGds == Gds.Apollo)
            {
                parMarking = currentTenant.ApolloParMarkingElement + currentTenant.ApolloParMarkingText;
                barMarking = currentTenant.ApolloBarMarkingElement + currentTenant.ApolloBarMarkingText;
            }
            else if (this.traveldataService.CurrentGds == Gds.Elsavan)
            {
                parMarking = currentTenant.ElsavanParMarkingElement + currentTenant.ElsavanParMarkingText;
                barMarking = currentTenant.ElsavanBarMarkingElement + currentTenant.ElsavanBarMarkingText;
            }
            else
            {
                string errMsg = "GDS not supported";
                throw new ArgumentException(errMsg);
            }
        }
    }
}
