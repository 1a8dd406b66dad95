/*
 * Models one generated form control whose ControlType string decides which typed value it carries:
 * text, dropdown choice, checkbox or date. SetValue routes a raw string into the matching value.
 * For certain filled fields or priced items it also clears IsEnabled so the value stays locked.
 * The other classes group these controls per origin-destination into seat lists and
 * ICollectionView-backed groups, and hold value-change arguments, seat-map data and
 * additional-charge text. The model references WPF types such as BitmapImage and ICollectionView.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using Currency = Fenvato.TravelData.Currency;

namespace Fenvato.ContentBrokerProxy.Models
{
    public class RequiredControlModel
    {
        /// <summary>
        /// SetValue writes only the backing value that matches ControlType; the others keep their
        /// defaults unless set directly.
        /// </summary>
        private string dropDownValue;
        private string toolTipText;
        private string textBoxValue;
        private DateTime? datePickerValue;
        private bool checkBoxValue;
        private bool _isEnabled;

        #region "Methods"
        /// <summary>
        /// Parses a raw string into the value property chosen by ControlType and may lock the
        /// control. The labels are compared case-sensitively, so a ControlType of "DropDown"
        /// matches no case and nothing is stored. IsEnabled is only ever cleared here, never set
        /// back to true.
        /// </summary>
        public void SetValue(string value)
        {
            switch (ControlType)
            {
                case "TextBox":
                    {
                        // Null is stored as an empty string, so TextBoxValue is never null after
                        // this path.
                        TextBoxValue = value ?? string.Empty;
                        // Name is read only for non-empty input: the three name fields lock once
                        // filled, while an empty value leaves IsEnabled as it was.
                        if (!string.IsNullOrEmpty(TextBoxValue) && (Name.Equals("MiddleName")
                            || Name.Equals("FirstName") || Name.Equals("LastName")))
                        {
                            IsEnabled = false;
                        }
                        break;
                    }
                case "Dropdown":
                    {
                        // Without an item list there is nothing to match against, so the value is
                        // ignored.
                        if (ItemAry != null)
                            SetDropDownValue(value);
                        break;
                    }
                case "CheckBox":
                    {
                        // bool.TryParse ignores case and surrounding spaces, so "True" or " true "
                        // checks the box, while null, "1" or "yes" leaves it unchecked.
                        CheckBoxValue = bool.TryParse(value, out var check) && check;
                        // A priced item overrides the parsed input: it is forced on and locked
                        // even when value was "false".
                        if (IsPriced)
                        {
                            CheckBoxValue = true;
                            IsEnabled = false;
                        }
                        break;
                    }
                case "DatePicker":
                    {
                        // Both unparsable text and DateTime.MinValue clear the date, so text that
                        // parses to the minimum date ends as null. Parsing follows the current
                        // culture, so the same text can yield different dates on differently
                        // configured machines.
                        if (DateTime.TryParse(value, out var date) && date != DateTime.MinValue)
                        {
                            DatePickerValue = date;
                            // Only a successfully parsed birth date locks the control.
                            if (Name.Equals("DateOfBirth"))
                            {
                                IsEnabled = false;
                            }
                        }
                        else
                        {
                            DatePickerValue = null;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Accepts the value only when some item's Value equals it exactly, with case counting.
        /// Otherwise DropdownValue keeps its previous contents, so an unknown code never replaces
        /// an earlier valid choice.
        /// </summary>
        private void SetDropDownValue(string value)
        {
            if (ItemAry.Any(x => x.Value.Equals(value)))
            {
                DropdownValue = value ?? string.Empty;
                // An empty string that matches an item is stored, but it does not lock Gender or
                // Age.
                if (!string.IsNullOrEmpty(DropdownValue))
                {
                    if ((Name.Equals("Gender") || Name.Equals("Age")))
                    {
                        IsEnabled = false;
                    }
                }
            }
        }
        #endregion
        #region "Properties"
        public JourneyGroupModel JourneyGroup { get; set; }
        public GroupControlModel GroupControl { get; set; }

        public bool HideWhenEmptyAndReadOnly { get; set; }
        public string FamilyId { get; set; }
        public string Name { get; set; }
        public string DisplayText { get; set; }
        public string DisplayTextRaw { get; set; }
        public bool PerPax { get; set; }
        public bool PerDir { get; set; }
        public string VisibilityByPassengers { get; set; }
        public string ControlGroupName { set; get; }
        public bool IsOpt { get; set; }
        public bool HasTooltip { set; get; }
        /// <summary>
        /// Reading prefers the text inside square brackets in DisplayTextRaw: "Bag [up to 23 kg]"
        /// splits into "Bag ", "up to 23 kg" and "", and the middle part is returned. Without a
        /// bracket the split yields one piece, and the stored toolTipText is returned instead.
        /// DisplayTextRaw must be set before this is read.
        /// </summary>
        public string TooltipText
        {
            set { toolTipText = value; }
            get
            {
                var tooltipTextStringAry = DisplayTextRaw.Split('[', ']');
                if (tooltipTextStringAry != null && tooltipTextStringAry.Length > 1)
                {
                    return tooltipTextStringAry[1];
                }
                return toolTipText;
            }
        }
        public string IsOptAdt { get; set; }
        public string AssocParam { get; set; }
        public int MinLength { get; set; }
        public int MaxLength { get; set; }
        public string ControlType { get; set; }
        //Values for Textbox
        public string TextBoxValue
        {
            get => textBoxValue;
            set
            {
                var rckcevargs = new RequiredControlValueChangedEventArgs();
                rckcevargs.Value = value;
                rckcevargs.OldValue = textBoxValue;
                rckcevargs.PropertyName = "TextBoxValue";
                textBoxValue = value;
            }
        }
        //Values for DropDown
        public string DropdownValue
        {
            set
            {
                var rckcevargs = new RequiredControlValueChangedEventArgs();
                rckcevargs.Value = value;
                rckcevargs.OldValue = dropDownValue;
                rckcevargs.PropertyName = "DropDownValue";
                dropDownValue = value;
            }
            get => dropDownValue;
        }
        //Values for DatePicker
        public DateTime? DatePickerValue
        {
            set
            {
                var rckcevargs = new RequiredControlValueChangedEventArgs();
                rckcevargs.Value = value;
                rckcevargs.OldValue = datePickerValue;
                rckcevargs.PropertyName = "DatePickerValue";
                datePickerValue = value;
            }
            get => datePickerValue;
        }
        public string Format { get; set; }
        public ImageModel Image { get; set; }
        //Values for CheckBox
        public bool CheckBoxValue
        {
            set
            {
                var rckcevargs = new RequiredControlValueChangedEventArgs();
                rckcevargs.Value = value;
                rckcevargs.OldValue = checkBoxValue;
                rckcevargs.PropertyName = "CheckBoxValue";
                checkBoxValue = value;
            }
            get => checkBoxValue;
        }
        public bool CanOverWrite { get; set; }
        //Values for Dropdown
        public List<ItemModel> ItemAry { get; set; }
        public List<ChargeModel> ChargesAry { get; set; }
        public KeyAryModel KeyAry { get; set; }
        public List<CheckBoxValueModel> CheckBoxAry { get; set; }
        /// <summary>
        /// Starts false on a new instance; SetValue only ever clears it.
        /// </summary>
        public bool IsEnabled
        {
            get => _isEnabled;
            set { _isEnabled = value; }
        }
        public List<SeatMapModel> seatMapModel { get; set; }
        public XElement seatMapXML { set; get; }
        public List<String> Key { get; set; }
        public string ToolTipShown { get; set; }
        public bool HasToolTipShown { get; set; }
        public string ProviderDefinedType { get; set; }

        public string CheckBoxChargeDisplay { get; set; }
        public string ExtraServiceOriginDestination { set; get; }
        public int UniqueControlKey { set; get; }
        public bool InfantApply { set; get; }
        public BitmapImage ExtraServiceImageSource { set; get; }
        public string ExtraServiceType { set; get; }
        public string Origin { set; get; }
        public string Destination { set; get; }
        public string PaxType { set; get; }
        public string OriginalValue { get; set; }
        public Dictionary<string, string> ValueAry { get; set; }
        public string ExtraServicesTypeDescription { get; set; }
        public bool IsPriced { get; set; }
        public List<ChargesDetails> ExtraServiceTaxesDetails { get; set; }
        public bool TaxesToolTipDisplay { get; set; }
        public string ShortDisplayText { set; get; }
        public BitmapImage BrandImageSource { set; get; }
        public string DisplayInTwoColumsCode { get; set; }
        public string DisplayInTwoColumnsOrder { set; get; }
        public bool Encryption { set; get; }
        public List<RequiredControlModel> TriggeredControls { set; get; }
        public List<TriggerModel> TriggersList { get; set; }
        public string Pattern { get; set; }

        /// <summary>
        /// Keeps the PlaceHolder field from the created in WPF.
        /// </summary>
        public string PlaceHolder { set; get; }

        #endregion
    }
    /// <summary>
    /// Value and OldValue are typed as object so the same type can carry the string, bool or
    /// nullable date of any control kind.
    /// </summary>
    public class RequiredControlValueChangedEventArgs : EventArgs
    {
        #region "Properties"
        public object Value { get; set; }
        public object OldValue { get; set; }
        public string PropertyName { get; set; }
        #endregion
    }
    /// <summary>
    /// Groups one origin-destination's controls into seats and grouped others.
    /// </summary>
    public class ControlsPerType
    {
        #region "Properties"
        public string ExtraOriginDestination { get; set; }
        public List<RequiredControlModel> SeatsCollection { set; get; }
        public List<OthersCollectionGrouped> OthersCollectionGruop { set; get; }
        #endregion
    }
    public class OthersCollectionGrouped
    {
        #region "Properties"
        public string ExtraOriginDestination { set; get; }
        /// <summary>
        /// IsSingle and IsMultiple are independent flags; nothing here stops both from being true
        /// or both false.
        /// </summary>
        public bool IsSingle { set; get; }
        public bool IsMultiple { set; get; }
        /// <summary>
        /// An ICollectionView lets a bound view group, sort or filter the controls without changing
        /// the source list.
        /// </summary>
        public ICollectionView GroupedControlsPerType { get; set; }

        #endregion
    }
    public class AdditionalChargesModel
    {
        #region "Properties"
        public string AdditionalChargeDescription { get; set; }
        #endregion
        #region "Constructors"
        /// <summary>
        /// This is the only constructor, so every instance is built with its description.
        /// </summary>
        public AdditionalChargesModel(string additionalChargeDescription)
        {
            AdditionalChargeDescription = additionalChargeDescription;
        }
        #endregion
    }
    public class SeatMapModel
    {
        /// <summary>
        /// Currency here is the alias for Fenvato.TravelData.Currency, while the Currency property
        /// below is a plain string, so the two are different types.
        /// </summary>
        public Currency SeatPrice { get; set; }

        public string SeatSelected { set; get; }
        public string Currency { set; get; }
        public string Flight { set; get; }
        public string DisplayText { set; get; }
        public string Name { set; get; }
        public string Amount { set; get; }
        public bool perPax { get; set; }
        public string Group { get; set; }
    }
}
