/*
 * Keeps a named, in-memory list of air search templates backed by binary files in a per-user
 * folder, and builds a template from the current booking file. Loading checks Templates by
 * case-insensitive name before it deserializes a .bin file, and saving serializes and then adds to
 * the same list, so that list acts as a shared cache. Deleting asks the user first, removes the
 * file and then drops the list entry. GetCurrentBookingFileTemplate turns the booking file's
 * segments, passengers and remarks into a template, applies policies to a deep copy, keeps a
 * policy-derived entry in Templates in step, and stores the result as CurrentBookingFileTemplate.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using Fenvato.Smartpanel.Core.Helpers;
using Fenvato.Smartpanel.Core.Interfaces;
using Fenvato.Smartpanel.Core.Properties;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.Smartpanel.Interfaces.Models;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpanel.Interfaces.Models.Passenger;
using Fenvato.Smartpanel.Models;
using Fenvato.Smartpanel.Models.Air;
using Fenvato.Smartpanel.Models.Passenger;
using Fenvato.Smartpoint;
using Fenvato.Smartpoint.Enterprise.Extensions;
using Fenvato.Smartpoint.Logging;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.TravelData;

namespace Fenvato.Smartpanel.Core.Services
{
    /// <summary>
    /// All mutable state lives in the templates list and currentBookingFileTemplate, and nothing
    /// here synchronizes access to them.
    /// </summary>
    public class TemplateManager : ITemplateManager
    {
        #region Private Variables

        private readonly IBookingFileService bookingFileService;
        private readonly ITemplateModel templateModel;
        /// <summary>
        /// Its PassengerType list is the set of codes that GetPassengerTypeCode accepts; any code
        /// not found there is replaced or ignored.
        /// </summary>
        private readonly IPassengerModel passengerModel;
        /// <summary>
        /// Every template file is read from and written to this folder, which is fixed at
        /// construction.
        /// </summary>
        private readonly string baseDirectory;
        private string localAppDataFolder;
        /// <summary>
        /// Set only when GetCurrentBookingFileTemplate receives a non-null booking file; otherwise
        /// it keeps its previous value.
        /// </summary>
        private ITemplateModel currentBookingFileTemplate;
        /// <summary>
        /// Keys are template names as passed in; DeleteTemplate finds entries by the reference of
        /// their value, not by key.
        /// </summary>
        private ObservableCollection<KeyValuePair<string, ITemplateModel>> templates;
        private readonly ISmartpointCoreService smartpointCoreService;

        #endregion Private Variables

        #region Constructor

        public TemplateManager(IBookingFileService bookingFileService,
            ITemplateModel templateModel,
            IPassengerModel passengerModel,
            ISmartpointCoreService smartpointCoreService)
        {
            this.bookingFileService = bookingFileService;
            this.templateModel = templateModel;
            this.passengerModel = passengerModel;
            this.Templates = new ObservableCollection<KeyValuePair<string, ITemplateModel>>();
            this.smartpointCoreService = smartpointCoreService;
            // The folder is not created here; SaveTemplate creates it on the first save.
            this.baseDirectory = this.smartpointCoreService.LocalAppDataFolder.FullName + "\\" + Settings.Default.SmartPanelFolder;
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Replacing the collection through the setter swaps the whole instance, so anything
        /// holding the old instance no longer sees later adds or removals.
        /// </summary>
        public ObservableCollection<KeyValuePair<string, ITemplateModel>> Templates
        {
            get { return this.templates; }
            set { this.templates = value; }
        }

        public ITemplateModel CurrentBookingFileTemplate
        {
            get
            {
                return this.currentBookingFileTemplate;
            }
        }
        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Returns null when neither a .bin nor an .xml file exists, or when deserialization throws
        /// a SerializationException, which is logged; a .bin file takes priority over an .xml one.
        /// </summary>
        public ITemplateModel LoadTemplate(string templateName)
        {
            ITemplateModel retVal = null;

            // string.Normalize applies Unicode normalization (form C) to the combined path before
            // the existence check.
            var bindingFilePath = Path.Combine(this.baseDirectory,
                            templateName + ".bin").Normalize();
            
            if (File.Exists(bindingFilePath))
            {
                try
                {
                    // A cached entry is returned without reading the file again; both sides are
                    // lower-cased, so "Default" and "default" hit the same entry.
                    if (templates.Any(x => x.Key.ToLower() == templateName.ToLower()))
                    {
                        retVal = templates.Single(x => x.Key.ToLower() == templateName.ToLower()).Value;
                    }
                    else
                    {
                        // Reached only when the file exists and no entry is cached; the
                        // deserialized object is cached under templateName exactly as passed.
                        using (FileStream fs = new FileStream(bindingFilePath,
                            FileMode.Open))
                        {
                            IFormatter formatter = new BinaryFormatter();
                            this.templates.Add(
                                new KeyValuePair<string, ITemplateModel>(
                                    templateName,
                                    formatter.Deserialize(fs) as ITemplateModel));
                            // Add appends, so Last is the entry just added.
                            retVal = this.templates.Last().Value;
                        }
                    }
                }
                catch (SerializationException ex)
                {
                    // Only serialization failures are caught here; I/O errors from opening the
                    // file propagate to the caller.
                    Logger.LogException(ex);
                }
            }
            else if (File.Exists(this.baseDirectory + "\\" + templateName + ".xml"))
            {
                retVal = this.LoadLegacyFile(templateName);
            }

            return retVal;
        }

        /// <summary>
        /// The first parameter is a model, not a name: its key is found by reference equality on
        /// Value. Returns true only when the user answers Yes and a matching .xml or .bin file was
        /// deleted, with .xml checked first.
        /// </summary>
        public bool DeleteTemplate(ITemplateModel templateName, string ConfirmationMSG)
        {
            bool isTemlateDeleted = false;
            var isDeleteYes = false;
            // No is passed as the default result, so dismissing the box counts as a refusal.
            isDeleteYes = this.smartpointCoreService.ShowMessageBox(ConfirmationMSG, MessageBoxButton.YesNo,
                     MessageBoxImage.Warning,
                     MessageBoxResult.No) == MessageBoxResult.Yes ? true : false;

            if (isDeleteYes)
            {
                if (File.Exists(this.baseDirectory + Path.DirectorySeparatorChar + this.Templates.First(x => x.Value == templateName).Key + ".xml"))
                {
                    File.Delete(this.baseDirectory + Path.DirectorySeparatorChar + this.Templates.First(x => x.Value == templateName).Key + ".xml");
                    isTemlateDeleted = true;
                }
                else if (
                    File.Exists(
                    this.baseDirectory + Path.DirectorySeparatorChar + this.Templates.First(x => x.Value == templateName).Key + ".bin"))
                {
                    File.Delete(
                            this.baseDirectory + Path.DirectorySeparatorChar +
                            this.Templates.First(x => x.Value == templateName).Key + ".bin");
                    isTemlateDeleted = true;
                }
                else
                {
                    // Reached for an entry with no file in the folder, such as a policy template
                    // added by GetCurrentBookingFileTemplate; the entry stays in Templates.
                    this.smartpointCoreService.ShowMessageBox(NonLocalizableResources.CORPORATE_TEMPLATE_CANNOT_BE_REMOVED, "Alert",
                            MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                }

                if (isTemlateDeleted)
                {
                    // The list entry is dropped only after its file was deleted, using the same
                    // reference lookup.
                    this.Templates.Remove(
    this.Templates.First(x => x.Value == templateName));
                }
            }
            return isTemlateDeleted;
        }

        /// <summary>
        /// When a .bin file already exists, overwriting needs confirmation; a new name is written
        /// without a prompt. Every path, including a declined overwrite, ends by executing the
        /// Close command.
        /// </summary>
        public void SaveTemplate(ITemplateModel saveTemplateModel, string fileName)
        {
            if (!Directory.Exists(this.baseDirectory))
            {
                Directory.CreateDirectory(this.baseDirectory);
            }

            if (File.Exists(this.baseDirectory + "//" + fileName + ".bin"))
            {
                // LoadTemplate also caches the template if it is not yet listed, which lets
                // DeleteTemplate's reference lookup find its entry. DeleteTemplate then both
                // prompts and removes the old file and entry.
                ITemplateModel templateToFind = this.LoadTemplate(fileName);
                bool canOverwrite = templateToFind != null
                    ? this.DeleteTemplate(templateToFind, Resources.UPDATE_TEMPLATE_CONFIRMATION_MESSAGE)
                    : this.smartpointCoreService.ShowMessageBox(Resources.UPDATE_TEMPLATE_CONFIRMATION_MESSAGE, MessageBoxButton.YesNo,
                        MessageBoxImage.Warning,
                        MessageBoxResult.No) == MessageBoxResult.Yes;
                if (canOverwrite)
                {
                    using (FileStream fs = new FileStream(
                                this.baseDirectory + "//" + fileName + ".bin",
                                FileMode.OpenOrCreate))
                    {
                        IFormatter formatter = new
                            BinaryFormatter();

                        formatter.Serialize(fs, saveTemplateModel);
                    }

                    // After DeleteTemplate removed the old entry, the new model is added under
                    // fileName; this key check is case-sensitive, unlike LoadTemplate's.
                    if (this.Templates.All(x => x.Key != fileName))
                    {
                        this.Templates.Add(new KeyValuePair<string, ITemplateModel>(fileName, saveTemplateModel));
                    }
                }
            }
            else
            {
                using (FileStream fs = new FileStream(
                            this.baseDirectory + "//" + fileName + ".bin",
                            FileMode.OpenOrCreate))
                {
                    IFormatter formatter = new
                        BinaryFormatter();

                    formatter.Serialize(fs, saveTemplateModel);
                }

                if (this.Templates.All(x => x.Key != fileName))
                {
                    this.Templates.Add(new KeyValuePair<string, ITemplateModel>(fileName, saveTemplateModel));
                }
            }

            // RoutedCommand.Execute with a null target routes the command from the element that
            // has keyboard focus.
            ApplicationCommands.Close.Execute(null, null);
        }

        /// <summary>
        /// With a null booking file this returns an empty template and leaves Templates and
        /// CurrentBookingFileTemplate untouched. Reassigning selectedTemplate inside only steers
        /// which policy data is copied and is not visible to the caller.
        /// </summary>
        public ITemplateModel GetCurrentBookingFileTemplate(ITemplateModel selectedTemplate, BookingFile currentBookingFile)
        {
            var templateFromBookingFile = new TemplateModel(
                    new ColumnsVisibilityModel(ColumnsVisibilityModality.AirSearchVisibilityMode),
                    new AirPricingModifiersModel()
                    );

            if (currentBookingFile != null)
            {
                // A single blank leg keeps the itinerary non-empty when the booking file has no
                // air segments; it is replaced below when segments exist.
                templateFromBookingFile.AirSearchItinerary = new List<IAirLegModel>() { this.ResolveIAirLegModel() };
                if (currentBookingFile.AirSegments != null && currentBookingFile.AirSegments.Any())
                {
                    var airItineranary = new List<IAirLegModel>();
                    foreach (var item in currentBookingFile.AirSegments)
                    {
                        var airLegItem = this.ResolveIAirLegModel();
                        airLegItem.SegmentNumber = item.SegmentNumber;
                        airLegItem.From = item.Origin.Code;
                        airLegItem.To = item.Destination.Code;
                        airLegItem.FromLocation = item.Origin;
                        airLegItem.ToLocation = item.Destination;
                        airLegItem.DepartureDate = item.StartDateTime;
                        // The carrier code and flight number are concatenated, e.g. carrier "AB"
                        // and flight "123" give "AB123".
                        airLegItem.FlightNumber = string.Format("{0}{1}", item.Carrier.Code, item.FlightNumber);
                        airLegItem.BookingClass = item.BookingClass;
                        airItineranary.Add(airLegItem);
                    }

                    templateFromBookingFile.AirSearchItinerary = new List<IAirLegModel>(airItineranary);
                }

                // Pricing passengers get one entry per person, while search passengers are grouped
                // by type code; both lists are rebuilt on every call.
                templateFromBookingFile.AirPricingPassengers = new List<IPassengerPricingModel>();
                templateFromBookingFile.AirSearchPassengers = new List<IPassengerModel>();
                if (currentBookingFile.Passengers != null && currentBookingFile.Passengers.Any())
                {
                    var index = 0;
                    foreach (var p in currentBookingFile.Passengers)
                    {
                        // index is the passenger's position in the booking file and becomes
                        // AutomationIndex; in the grouped list only the first passenger of each
                        // type keeps its index.
                        this.SetPassenger(index, p, templateFromBookingFile.AirPricingPassengers);
                        this.SetGroupedPassenger(index, p, templateFromBookingFile.AirSearchPassengers);
                        index++;
                    }
                }

                var gds = this.smartpointCoreService.CurrentTEControl.Connection.ConnectionType.Gds;

                // Policies are applied to a deep copy, so templateFromBookingFile still reflects
                // only the booking file until a policy template is chosen below.
                // CommonHelper.SetLocationsToClonedBookingFile gets both objects before the
                // policies run.
                var cloneBookingFileTemplated = templateFromBookingFile.DeepCopy();
                CommonHelper.SetLocationsToClonedBookingFile(templateFromBookingFile, cloneBookingFileTemplated);

                PolicyIntegrationHelper.Instance.ApplyPoliciesIntoTemplate(cloneBookingFileTemplated, gds);

                // If the policy entry's description changed, it is replaced by the new copy, and
                // only if that copy is still policy-derived. If the description is the same, the
                // existing entry object is updated in place, so references already held to it see
                // the new data.
                if (Templates.Any(x => x.Value.LoadedFromPolicy))
                {
                    var policyTemplate = Templates.First(x => x.Value.LoadedFromPolicy);
                    if (policyTemplate.Value.TemplateDescription != cloneBookingFileTemplated.TemplateDescription)
                    {
                        this.templates.Remove(policyTemplate);
                        if (cloneBookingFileTemplated.LoadedFromPolicy)
                        {
                            // An empty description falls back to the POLICY_TEMPLATE resource as
                            // the list key.
                            var templateName = !string.IsNullOrEmpty(cloneBookingFileTemplated.TemplateDescription) ? cloneBookingFileTemplated.TemplateDescription : NonLocalizableResources.POLICY_TEMPLATE;
                            this.templates.Add(new KeyValuePair<string, ITemplateModel>(templateName, cloneBookingFileTemplated));
                            selectedTemplate = cloneBookingFileTemplated;
                        }
                    }
                    else
                    {
                        // These assignments share the clone's objects by reference rather than
                        // copying them.
                        policyTemplate.Value.AirPricingModifiers = cloneBookingFileTemplated.AirPricingModifiers;
                        policyTemplate.Value.AirSearchItinerary = cloneBookingFileTemplated.AirSearchItinerary;
                        policyTemplate.Value.AirPricingPassengers = cloneBookingFileTemplated.AirPricingPassengers;
                        policyTemplate.Value.AirSearchPassengers = cloneBookingFileTemplated.AirSearchPassengers;
                        policyTemplate.Value.AirSearchColumnsVisibility = cloneBookingFileTemplated.AirSearchColumnsVisibility;
                        policyTemplate.Value.AirSearchAction = cloneBookingFileTemplated.AirSearchAction;
                        SetPolicyData(cloneBookingFileTemplated, policyTemplate.Value);
                        // A selected policy template is redirected to the refreshed list entry so
                        // the copy step below uses current data.
                        if (selectedTemplate != null && selectedTemplate.LoadedFromPolicy)
                        {
                            selectedTemplate = policyTemplate.Value;
                        }
                    }
                }
                else if (cloneBookingFileTemplated != null && cloneBookingFileTemplated.LoadedFromPolicy)
                {
                    var templateName = !string.IsNullOrEmpty(cloneBookingFileTemplated.TemplateDescription) ? cloneBookingFileTemplated.TemplateDescription : NonLocalizableResources.POLICY_TEMPLATE;
                    this.templates.Add(new KeyValuePair<string, ITemplateModel>(templateName, cloneBookingFileTemplated));
                    selectedTemplate = cloneBookingFileTemplated;
                }

                // The booking-file template takes the policy's modifiers, pricing passengers,
                // column visibility and action but keeps its own itinerary; SetPolicyData then
                // copies leg-level settings onto each of its legs.
                if (selectedTemplate != null && selectedTemplate.LoadedFromPolicy)
                {
                    templateFromBookingFile.AirPricingModifiers = selectedTemplate.AirPricingModifiers;
                    templateFromBookingFile.AirPricingPassengers = selectedTemplate.AirPricingPassengers;
                    templateFromBookingFile.AirSearchColumnsVisibility = selectedTemplate.AirSearchColumnsVisibility;
                    templateFromBookingFile.AirSearchAction = selectedTemplate.AirSearchAction;
                    SetPolicyData(selectedTemplate, templateFromBookingFile);
                }

                // Account codes from remarks are applied last so they land on the final itinerary,
                // after any policy leg data.
                this.SetAccountCodesFromPnr(currentBookingFile, templateFromBookingFile);

                this.currentBookingFileTemplate = templateFromBookingFile;
            }

            return templateFromBookingFile;
        }
        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Only the first source leg is used, and its values go onto every target leg, sharing the
        /// account code list and modifier objects by reference. This does nothing when either
        /// itinerary is null or the source itinerary is empty. SelectedAccountCode changes only
        /// when the source leg has account codes.
        /// </summary>
        private static void SetPolicyData(ITemplateModel sourcePolicyTemplate, ITemplateModel currentPolicyTemplate)
        {
            if (sourcePolicyTemplate.AirSearchItinerary != null && currentPolicyTemplate.AirSearchItinerary != null)
            {
                var sourceAirLegModel = sourcePolicyTemplate.AirSearchItinerary.FirstOrDefault();
                if (sourceAirLegModel != null)
                {
                    foreach (var item in currentPolicyTemplate.AirSearchItinerary)
                    {
                        item.TimeOfDay = sourceAirLegModel.TimeOfDay;
                        item.SelectedTimeOfDayValue = sourceAirLegModel.SelectedTimeOfDayValue;
                        item.AirAvailabilityModifiers = sourceAirLegModel.AirAvailabilityModifiers;
                        item.FareType = sourceAirLegModel.FareType;
                        item.AccountCodes = sourceAirLegModel.AccountCodes;
                        item.AirPricingModifiers = sourceAirLegModel.AirPricingModifiers;
                        item.SelectedClassServiceValue = sourceAirLegModel.SelectedClassServiceValue;
                        if (sourceAirLegModel.AccountCodes != null && sourceAirLegModel.AccountCodes.Any())
                        {
                            item.SelectedAccountCode = sourceAirLegModel.AccountCodes.FirstOrDefault();
                        }
                    }
                }
            }
        }

        private ITemplateModel LoadLegacyFile(string templateName)
        {
            if (!string.IsNullOrEmpty(templateName))
            {
                var xDoc = new System.Xml.XmlDocument { XmlResolver = null };
                xDoc.Load(
                        this.baseDirectory + "\\" +
                        templateName + ".xml");
            }

            return this.templateModel;
        }

        /// <summary>
        /// Keeps one entry per type code: passengers typed ADT, ADT and C05 at indexes 0 to 2 give
        /// ADT with NumPassengers 2 and AutomationIndex 0, plus C05 with 1 and index 2.
        /// </summary>
        private void SetGroupedPassenger(int index, Fenvato.TravelData.Person passenger, List<IPassengerModel> passengersCollection)
        {
            string passengerType = this.GetPassengerTypeCode(passenger);
            if (passengersCollection.Any(p => p.SelectedPassengerTypeValue == passengerType))
            {
                passengersCollection.Single(p => p.SelectedPassengerTypeValue == passengerType).NumPassengers++;
                return;
            }

            var passengerModel = new PassengerModel();
            passengerModel.NumPassengers = 1;
            passengerModel.AutomationIndex = index;
            passengerModel.SelectedPassengerTypeValue = passengerType;

            passengersCollection.Add(passengerModel);
        }

        private void SetAirSearchPassenger(ReadOnlyCollection<Fenvato.TravelData.Person> passenger, List<IPassengerModel> passengersCollection)
        {
            var passengerModel = new PassengerModel();
            passengerModel.NumPassengers = passenger.Count(p => !string.Equals(p.SpecificPassengerTypeCode, "INF", StringComparison.InvariantCultureIgnoreCase));
            passengersCollection.Add(passengerModel);
        }

        /// <summary>
        /// Adds one pre-selected pricing entry per person, carrying its passenger, last-name and
        /// first-name numbers so the entry maps back to that person.
        /// </summary>
        private void SetPassenger(int index, Fenvato.TravelData.Person passenger, List<IPassengerPricingModel> pricingPassengersCollection)
        {
            var sPPttypeCode = this.GetPassengerTypeCode(passenger);
            var passengerPricingModel = new PassengerPricingModel();
            passengerPricingModel.IsSelected = true;
            passengerPricingModel.AutomationIndex = index;
            passengerPricingModel.PassengerNumber = passenger.PassengerNumber;
            passengerPricingModel.SelectedPassengerTypeValue = sPPttypeCode;
            passengerPricingModel.LastNameNumber = passenger.LastNameNumber;
            passengerPricingModel.FirstNameNumber = passenger.FirstNameNumber;
            pricingPassengersCollection.Add(passengerPricingModel);
        }

        /// <summary>
        /// The result stays ADT unless the name remark changes it. A "P-C" plus two digits match is
        /// kept if listed, otherwise ADT; without that match an infant gets INF. A listed code
        /// found after the leading "P-" then overrides either result.
        /// </summary>
        private string GetPassengerTypeCode(Person passenger)
        {
            // Initialize with default value
            string passengerType = "ADT";

            if (!string.IsNullOrEmpty(passenger.NameRemark))
            {
                // For example the remark "P-C05" matches; removing "P-" gives "C05", which is kept
                // only if passengerModel lists it.
                Regex regex = new Regex(@"P-C\d{2}", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                Match match = regex.Match(passenger.NameRemark);

                if (match.Success)
                {
                    // Strip out 'p-' and just add the valid characters 'C' and numerical value.
                    passengerType = match.Value.Replace("P-", string.Empty);

                    // Verify if this passenger type exists in our control list, if not, we just
                    // assign it to the default (ADT)
                    if (this.passengerModel.PassengerType.FirstOrDefault(p => p.Code == passengerType) == null)
                    {
                        passengerType = "ADT";
                    }
                }
                else if (passenger.PassengerType == PassengerType.Infant)
                {
                    passengerType = "INF";
                }

                // Only a leading "P-" is removed, so for a non-infant the whole rest of the remark
                // must equal a listed code; "P-C05 X" gives "C05 X", which fails the final check
                // and leaves the earlier result.
                string ptcRemark = System.Text.RegularExpressions.Regex.Replace(passenger.NameRemark, "^P-", string.Empty, System.Text.RegularExpressions.RegexOptions.Compiled);

                if (passenger.PassengerType == PassengerType.Infant && ptcRemark.Length > 0)
                {
                    // For infants the three word characters after "P-" are used instead, e.g.
                    // "P-ABC 12" gives "ABC", so trailing text no longer blocks the final check.
                    Match ptcRemarkMatch = System.Text.RegularExpressions.Regex.Match(passenger.NameRemark, @"P-(?<ptc>\w{3})", RegexOptions.Compiled);
                    if (ptcRemarkMatch.Groups["ptc"].Success)
                    {
                        ptcRemark = ptcRemarkMatch.Groups["ptc"].Value;
                    }
                }

                // The comparison is exact and case-sensitive, and a match here overrides the
                // earlier result, including the INF fallback.
                if (this.passengerModel.PassengerType.Select(p => p.Code).Any(ptcType => ptcType.Equals(ptcRemark)))
                {
                    passengerType = ptcRemark;
                }
            }

            return passengerType;
        }

        /// <summary>
        /// Runs only when remarks yield at least one code and no leg carries policy account codes,
        /// so policy codes always win. Each leg gets a fresh PnrAccountCodes list holding only the
        /// codes this call appended.
        /// </summary>
        private void SetAccountCodesFromPnr(BookingFile currentBookingFile, ITemplateModel currentTemplate)
        {
            var accountCodes = this.LoadAccountCodes(currentBookingFile);

            if (accountCodes.Any())
            {
                if (currentTemplate.AirSearchItinerary.All(a => !Enumerable.Any(a.PolicyAccountCodes)))
                {
                    foreach (var airLegModel in currentTemplate.AirSearchItinerary)
                    {
                        airLegModel.PnrAccountCodes = new List<string>();
                        // Where is evaluated lazily while codes are added, so a code repeated in
                        // the remarks is appended once.
                        foreach (string accountCode in accountCodes.Where(accountCode => !airLegModel.AccountCodes.Contains(accountCode)))
                        {
                            airLegModel.AccountCodes.Add(accountCode);
                            airLegModel.PnrAccountCodes.Add(accountCode);
                        }

                        if (airLegModel.AccountCodes.Any())
                        {
                            // A single code is preselected; with several, the selection is
                            // cleared, e.g. codes X1 and X2 give an empty SelectedAccountCode.
                            airLegModel.SelectedAccountCode = airLegModel.AccountCodes.Count == 1 ? airLegModel.AccountCodes.First() : string.Empty;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns an empty list for a null booking file, no remarks, or an empty pattern.
        /// CommonHelper.IsApolloConnection chooses which pair of pattern and category settings
        /// applies, and only the first pattern match in each remark counts.
        /// </summary>
        private List<string> LoadAccountCodes(BookingFile currentBookingFile)
        {
            var accountCodes = new List<string>();
            if (currentBookingFile != null && currentBookingFile.Remarks != null && currentBookingFile.Remarks.Any())
            {
                var isteApllo = CommonHelper.IsApolloConnection();
                var accountCodePattern = isteApllo ? Settings.Default.AirAccountCodeApolloPattern : Settings.Default.AirAccountCodeElsavanPattern;
                string categories = isteApllo ? Settings.Default.AirAccountCodeApolloCategory : Settings.Default.AirAccountCodeElsavanCategory;

                if (!string.IsNullOrEmpty(accountCodePattern))
                {
                    // The category setting is pipe-separated, e.g. "A|B" allows remarks whose
                    // Category equals "A" or "B" exactly.
                    var remarksCategories = categories.Split(new char[] { '|' }).ToList();

                    accountCodes =
                        currentBookingFile.Remarks.Where(r => remarksCategories.Contains(r.Category)).Select(r => new { r, match = Regex.Match(r.Text, accountCodePattern) }).Where(a => a.match.Success).Select(a => new { a, accountCode = this.GetMatchedAccountCode(a.match) }).Where(a => !string.IsNullOrEmpty(a.accountCode)).Select(a => a.accountCode).
                        ToList();
                }
            }

            return accountCodes;
        }

        /// <summary>
        /// Reads the named groups ACCOUNTCODE and VENDORCODE; a group the pattern lacks reports
        /// Success false. A vendor code alone yields an empty string, which LoadAccountCodes drops.
        /// </summary>
        private string GetMatchedAccountCode(Match accountCodeMatch)
        {
            string result = string.Empty;
            if (accountCodeMatch.Groups["ACCOUNTCODE"].Success && !accountCodeMatch.Groups["VENDORCODE"].Success)
            {
                result = accountCodeMatch.Groups["ACCOUNTCODE"].Value;
            }
            else if (accountCodeMatch.Groups["VENDORCODE"].Success && accountCodeMatch.Groups["ACCOUNTCODE"].Success)
            {
                string vendorCode = accountCodeMatch.Groups["VENDORCODE"].Value;
                string accountCode = accountCodeMatch.Groups["ACCOUNTCODE"].Value;

                if (!string.IsNullOrEmpty(Settings.Default.AccountCodeFormat))
                {
                    // AccountCodeFormat receives the vendor code as {0} and the account code as
                    // {1}.
                    result = string.Format(Settings.Default.AccountCodeFormat, vendorCode, accountCode);
                }
                else
                {
                    // Without a format the parts are joined directly, e.g. vendor "V1" and account
                    // "123" give "V1123".
                    result = vendorCode + accountCode;
                }
            }

            return result;
        }

        /// <summary>
        /// ClassOfService.Unknown is set only when the service's current booking file has air
        /// segments; it checks bookingFileService, not the booking file passed to
        /// GetCurrentBookingFileTemplate.
        /// </summary>
        private IAirLegModel ResolveIAirLegModel()
        {
            IAirLegModel airLegItem = new AirLegModel();

            if (this.bookingFileService.CurrentBookingFile != null &&
                this.bookingFileService.CurrentBookingFile.AirSegments != null &&
                this.bookingFileService.CurrentBookingFile.AirSegments.Any())
            {
                airLegItem.SelectedClassServiceValue = ClassOfService.Unknown;
            }

            return airLegItem;
        }
        #endregion Private Methods
    }
}
