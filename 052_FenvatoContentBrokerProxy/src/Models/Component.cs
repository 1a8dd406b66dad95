/*
 * Describes one element of a booking form: its kind, label, value or values, input limits,
 * options, charges, image, triggers and links to journeys and control groups. The constants are
 * string tags sharing one prefix; Type is a free string, and nothing here checks that it matches
 * one of them. Only Children is created by the constructor; every other list and reference starts
 * null.
 */
using System.Collections.Generic;

namespace Fenvato.ContentBrokerProxy.Models
{
    public class Component
    {
        public const string INPUT_TEXT = "booking-assistant/component-types/INPUT_TEXT";
        public const string INPUT_CHECKBOX = "booking-assistant/component-types/INPUT_CHECKBOX";
        public const string DROPDOWN = "booking-assistant/component-types/DROPDOWN";
        public const string EDITABLE_DROPDOWN = "booking-assistant/component-types/EDITABLE_DROPDOWN";
        public const string DATEPICKER = "booking-assistant/component-types/DATEPICKER";
        public const string FINAL_PRICES = "booking-assistant/component-types/FINAL_PRICES";
        public const string PRICE_VALIDATION = "booking-assistant/component-types/PRICE_VALIDATION";
        public const string CONTAINER = "booking-assistant/component-types/CONTAINER";
        public const string TABS = "booking-assistant/component-types/TABS";
        public const string TAB_ITEM = "booking-assistant/component-types/TAB_ITEM";
        public const string ACCORDION = "booking-assistant/component-types/ACCORDION";
        public const string PANEL_CONTENT = "booking-assistant/component-types/PANEL_CONTENT";
        public const string ANCILLARIES_CONTENT = "booking-assistant/component-types/ANCILLARIES_CONTENT";
        public const string HIDDEN = "booking-assistant/component-types/HIDDEN";

        public int Id { get; set; }
        public string Title { get; set; }
        public string Type { get; set; }
        public string Label { get; set; }
        public string Value { get; set; }
        public List<string> Values { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsRequired { get; set; }
        public bool IsDate { get; set; }
        /// <summary>
        /// Children holds int values, the same type as Id, rather than Component objects, so
        /// reaching a child's data takes a lookup by that number.
        /// </summary>
        public List<int> Children { get; set; }
        public List<ItemModel> ItemAry { get; set; }
        public List<ChargeModel> ChargesAry { get; set; }
        public KeyAryModel KeyAry { get; set; }
        public bool Visible { get; set; }
        public string ToolTipShown { get; set; }
        public string Format { get; set; }
        public string AssociationGroup { get; set; }
        public int StepId { get; set; }
        public string Name { get; set; }
        public string Pax { get; set; }
        public string ControlGroupName { get; set; }
        public bool PerPax { get; set; }
        public bool PerDir { get; set; }
        public string AssocParam { get; set; }
        public bool IsOpt { get; set; }
        public string TypeDescription { get; set; }
        public string ProviderDefinedType { get; set; }
        public string TypeDisplay { get; set; }
        public string FamilyId { get; set; }
        /// <summary>
        /// DisplayRow is a nullable bool with three states: true, false and unset (null).
        /// </summary>
        public bool? DisplayRow { get; set; }
        public ImageModel Image { get; set; }
        public List<TriggerModel> Triggers { get; set; }
        public JourneyGroupModel JourneyGroup { get; set; }
        public GroupControlModel GroupControl { get; set; }
        /// <summary>
        /// MinLength and MaxLength are null when no limit is given, which differs from a limit of
        /// 0.
        /// </summary>
        public int? MinLength { get; set; }
        public int? MaxLength { get; set; }
        /// <summary>
        /// Pattern is kept as text only; nothing in this class compiles or applies it.
        /// </summary>
        public string Pattern { get; set; }
        public string Placeholder { get; set; }

        public Component()
        {
            // An empty list lets callers add child ids right after construction without a null
            // check; assigning null later removes that guarantee.
            this.Children = new List<int>();
        }
    }
}
