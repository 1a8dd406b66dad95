/*
 * Models a car rental special equipment item by its three-letter code and keeps a built-in catalog
 * of known codes with full and short names. The public constructor checks the code's length, then
 * looks it up in a switch that holds the catalog and copies the full and short names from the
 * match; an unknown code still yields an object, only without names. Two static properties expose
 * the catalog as read-only lists, a full one and a smaller one for Garrino. Each list is built by
 * its own method on first read and then kept in a static field. Rate, currency, tax and charge
 * values are not filled by any constructor here; they have internal setters for other code in the
 * assembly.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Defines car special equipment.
    /// </summary>
    public sealed class VehicleSpecialEquipment
    {
        /// <summary>
        /// Cache behind AllVehicleSpecialEquipment. It is null until the first read of that
        /// property, after which it holds the same 52 entries as the switch in
        /// GetVehicleSpecialEquipment(string), in the same order.
        /// </summary>
        private static ReadOnlyCollection<VehicleSpecialEquipment> _vehicleSpecialEquipmentCollection;

        /// <summary>
        /// Built on the first read of AllVehicleSpecialEquipmentForGarrino. It is a separate list
        /// with its own instances, not a view over the general list.
        /// </summary>
        private static ReadOnlyCollection<VehicleSpecialEquipment> _vehicleSpecialEquipmentForGarrinoCollection;

        /// <summary>
        /// Initializes a new instance of the <see cref="VehicleSpecialEquipment"/> class.
        /// </summary>
        /// <param name="code">The three-letter code of thr special equipment.</param>
        public VehicleSpecialEquipment(string code)
        {
            // The check runs before Trim, so the length counted is that of the raw input: null,
            // empty, "NV" or "NAVS" all throw, and only exactly three characters pass.
            if (string.IsNullOrEmpty(code) || code.Length != 3)
            {
                // The exception names the code parameter and is thrown before any property is set,
                // so no partly built object is returned.
                throw new ArgumentException("Code must be three characters", "code");
            }

            this.Code = code.Trim();

            // The lookup builds a fresh instance only so its two names can be read. That temporary
            // object is dropped once they are copied, so the new object shares no instance with
            // either catalog list.
            VehicleSpecialEquipment vehicleEquipment = GetVehicleSpecialEquipment(this.Code);

            // No match means the code is not in the switch. The object is still created with its
            // code, but Name and ShortName stay null, so Description for "XYZ" reads "XYZ - ".
            if (vehicleEquipment == null)
            {
                return;
            }

            // For "NAV" this copies Name "Hand Held Navigation System" and ShortName "Hand Held
            // Navig".
            this.Name = vehicleEquipment.Name;
            this.ShortName = vehicleEquipment.ShortName;
        }

        private VehicleSpecialEquipment()
        {
            this.Code = "000";
            this.Name = string.Empty;
            this.ShortName = string.Empty;
        }

        /// <summary>
        /// Used by the switch and both list builders. It checks the length the same way but neither
        /// trims nor looks up, storing the three values exactly as given; every literal code passed
        /// in those tables is three letters long, so none of them throws.
        /// </summary>
        private VehicleSpecialEquipment(string code, string name, string shortName)
        {
            if (string.IsNullOrEmpty(code) || code.Length != 3)
            {
                throw new ArgumentException("Code must be three characters", "code");
            }
            
            this.Code = code;
            this.Name = name;
            this.ShortName = shortName;
        }

        /// <summary>
        /// Gets the rate/fee description e.g. "$6.00 DAILY".
        /// </summary>
        public string Label { get; internal set; }

        /// <summary>
        /// Gets the currency code for the rate/fee.
        /// </summary>
        public string CurrencyCode { get; internal set; }

        /// <summary>
        /// Gets the rate/fee.
        /// </summary>
        public string CurrencyValue { get; internal set; }

        /// <summary>
        /// Gets the car special equipment code.
        /// </summary>
        public string Code { get; internal set; }

        /// <summary>
        /// Gets the car special equipment short name.
        /// </summary>
        /// <remarks>An abbreviated name for the equipment suitable for reports.</remarks>
        public string ShortName { get; internal set; }

        /// <summary>
        /// Gets the car special equipment name.
        /// </summary>
        public string Name { get; internal set; }

        /// <summary>
        /// Gets the description of car special equipment.
        /// </summary>
        public string Description
        {
            get
            {
                // Joins code and name with a spaced dash, e.g. "SKR - Ski Rack". String
                // concatenation treats a null Name as empty, so an object with an unknown code
                // gives "XYZ - " here rather than an exception.
                return this.Code + " - " + this.Name;
            }
        }

        /// <summary>
        /// Gets a value indicating whether taxes apply.
        /// </summary>
        /// <remarks>Only supported by Apollo and Elsavan. For Sabre, always false.</remarks>
        public bool TaxesApply { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether to include the surcharge fees in the rate cost.
        /// </summary>
        /// <remarks>Only supported by Apollo and Elsavan. For Sabre, always NotIncluded.</remarks>
        public CarRentalSurchargeIncludedType SurchargeIncludedIn { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether to apply the charge once per rental or on a daily basis.
        /// </summary>
        /// <remarks>Only supported by Apollo and Elsavan. For Sabre, always PerRental.</remarks>
        public CarRentalChargeType ChargeType { get; internal set; }

        /// <summary>
        /// Gets a list of defined car special equipment.
        /// </summary>
        /// <remarks>This information does not necessarily represent that assigned by a GDS and may not be up-to-date.</remarks>
        public static ReadOnlyCollection<VehicleSpecialEquipment> AllVehicleSpecialEquipment
        {
            get
            {
                // Lazy build: the first read calls the list builder and wraps its result, and
                // later reads return that stored wrapper with the same item instances, so every
                // caller sees shared objects.
                if (_vehicleSpecialEquipmentCollection == null)
                {
                    // The wrapper blocks adding and removing entries, but the items keep internal
                    // setters, so assembly code that sets Label or CurrencyValue on an entry taken
                    // from this list changes what every later reader of the list sees.
                    _vehicleSpecialEquipmentCollection = new ReadOnlyCollection<VehicleSpecialEquipment>(GetVehicleSpecialEquipment());
                }

                return _vehicleSpecialEquipmentCollection;
            }
        }

        /// <summary>
        /// Gets a list of defined car special equipment for Garrino.
        /// </summary>
        /// <remarks>This information does not necessarily represent that assigned by Garrino and may not be up-to-date.</remarks>
        public static ReadOnlyCollection<VehicleSpecialEquipment> AllVehicleSpecialEquipmentForGarrino
        {
            // The Garrino list has the general list's order without CAM, DIE, HCH, HNS, INF, LDP,
            // LFA, NVP and SVE. Every other code and name is the same.
            get
            {
                // Same lazy pattern as the general list but with its own field, so reading one of
                // the two properties never builds the other.
                if (_vehicleSpecialEquipmentForGarrinoCollection == null)
                {
                    // Builds 43 entries, the 52 of the general list minus the nine left out.
                    _vehicleSpecialEquipmentForGarrinoCollection = new ReadOnlyCollection<VehicleSpecialEquipment>(GetVehicleSpecialEquipmentForGarrino());
                }

                return _vehicleSpecialEquipmentForGarrinoCollection;
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Returns only the code, unlike Description, which appends the name; for a NAV object
            // this gives "NAV".
            return this.Code;
        }

        /// <summary>
        /// Lookup used by the public constructor. Matching is by exact, case-sensitive string
        /// comparison, so "nav" or "Nav" falls through to null. Each call returns a new object
        /// built by the private three-value constructor, never an entry of the cached lists.
        /// </summary>
        private static VehicleSpecialEquipment GetVehicleSpecialEquipment(string code)
        {
            switch (code)
            {
                case "BBS":
                    // Cases run in alphabetical code order, the same order as the entries of the
                    // general list builder below.
                    return new VehicleSpecialEquipment("BBS", "Baby Stroller", "Baby Stroller");
                case "BST":
                    return new VehicleSpecialEquipment("BST", "Booster Seat", "Booster Seat");
                case "BYC":
                    return new VehicleSpecialEquipment("BYC", "Bicycle rack", "Bicycle rack");
                case "CAM":
                    return new VehicleSpecialEquipment("CAM", "Camcorder", "Camcorder");
                case "CBB":
                    // Every short name in these tables is at most 15 characters long, and several
                    // read as cut mid-word, as "Cargo Barrier B" does here.
                    return new VehicleSpecialEquipment("CBB", "Cargo Barrier Back", "Cargo Barrier B");
                case "CBF":
                    return new VehicleSpecialEquipment("CBF", "Cargo Barrier Front", "Cargo Barrier F");
                case "CBS":
                    return new VehicleSpecialEquipment("CBS", "Child Booster Seat", "Child Seat");
                case "CSB":
                    return new VehicleSpecialEquipment("CSB", "Child Seat/Baby", "Child Seat/Baby");
                case "CSI":
                    return new VehicleSpecialEquipment("CSI", "Child seat/Infant", "Infant seat");
                case "CSR":
                    return new VehicleSpecialEquipment("CSR", "Satellite/Digital Radio", "Satellite Radio");
                case "CST":
                    return new VehicleSpecialEquipment("CST", "Child seat/Toddler", "Toddler seat");
                case "DIE":
                    return new VehicleSpecialEquipment("DIE", "Diesel Vehicle", "Diesel Vehicle");
                case "DVD":
                    return new VehicleSpecialEquipment("DVD", "CD-DVD Player", "CD-DVD Player");
                case "FLH":
                    return new VehicleSpecialEquipment("FLH", "Flag Holder", "Flag Holder");
                case "HCH":
                    return new VehicleSpecialEquipment("HCH", "Hatchback Car", "Hatchback Car");
                case "HCL":
                    return new VehicleSpecialEquipment("HCL", "Hand Ctrl/Left", "Left hand ctrl");
                case "HCR":
                    return new VehicleSpecialEquipment("HCR", "Hand Ctrl/Right", "Right hand ctrl");
                case "HEL":
                    return new VehicleSpecialEquipment("HEL", "Motorcycle Helmet", "Motorcycle Helm");
                case "HNS":
                    // HNS and NAV share the full name "Hand Held Navigation System" and differ
                    // only in code and short name, so a search of the general list by Name finds
                    // two entries.
                    return new VehicleSpecialEquipment("HNS", "Hand Held Navigation System", "Hand Nav System");
                case "INF":
                    return new VehicleSpecialEquipment("INF", "Infant Car Seat", "Infant Car Seat");
                case "JAC":
                    return new VehicleSpecialEquipment("JAC", "Security Devices", "Security Device");
                case "JRC":
                    return new VehicleSpecialEquipment("JRC", "Jerrycan", "Jerrycan");
                case "LDP":
                    return new VehicleSpecialEquipment("LDP", "Laser disc player", "CD player");
                case "LFA":
                    return new VehicleSpecialEquipment("LFA", "Left foot accelerator", "Left foot accel");
                case "LRC":
                    return new VehicleSpecialEquipment("LRC", "Luggage Roof Case", "Luggage Roof Ca");
                case "LTR":
                    return new VehicleSpecialEquipment("LTR", "Luggage Trailer", "Luggage Trailer");
                case "LUG":
                    return new VehicleSpecialEquipment("LUG", "Luggage rack", "Luggage rack");
                case "MMS":
                    return new VehicleSpecialEquipment("MMS", "Multi Media Centre", "Multi Media Cen");
                case "NAV":
                    return new VehicleSpecialEquipment("NAV", "Hand Held Navigation System", "Hand Held Navig");
                case "NVP":
                    return new VehicleSpecialEquipment("NVP", "Navigation system with phone", "Navigation phon");
                case "NVS":
                    return new VehicleSpecialEquipment("NVS", "Navigational system", "Navigation");
                case "PHN":
                    return new VehicleSpecialEquipment("PHN", "Mobile phone", "Mobile phone");
                case "RPS":
                    return new VehicleSpecialEquipment("RPS", "Road Congestion Payment Scheme", "Road Congestion");
                case "SBE":
                    return new VehicleSpecialEquipment("SBE", "Seat Belt Extension", "Seat Belt Exten");
                case "SBR":
                    return new VehicleSpecialEquipment("SBR", "Snow Board Rack", "Snow Board Rack");
                case "SKB":
                    return new VehicleSpecialEquipment("SKB", "Ski Box", "Ski Box");
                case "SKR":
                    return new VehicleSpecialEquipment("SKR", "Ski Rack", "Ski Rack");
                case "SKV":
                    return new VehicleSpecialEquipment("SKV", "Ski Equipped Veh/European", "Ski Equipped");
                case "SNO":
                    return new VehicleSpecialEquipment("SNO", "Snow chains", "Snow chains");
                case "SNP":
                    return new VehicleSpecialEquipment("SNP", "Snow Packs", "Snow Packs");
                case "SPN":
                    return new VehicleSpecialEquipment("SPN", "Spinner Knobs", "Spinner Knobs");
                case "SRK":
                    return new VehicleSpecialEquipment("SRK", "Surf Rack", "Surf Rack");
                case "STC":
                    return new VehicleSpecialEquipment("STC", "Scooter Top Case", "Scooter Top");
                case "STR":
                    return new VehicleSpecialEquipment("STR", "Snow/Winter Tyres", "Snow Tyres");
                case "SVE":
                    return new VehicleSpecialEquipment("SVE", "Skierized Vehicles/European", "Skierized Ve/Eu");
                case "TEL":
                    return new VehicleSpecialEquipment("TEL", "Car Telephone", "Car Telephone");
                case "TOL":
                    return new VehicleSpecialEquipment("TOL", "Toll Pymt Tag-Pass", "Toll Pymt Pass");
                case "TRH":
                    return new VehicleSpecialEquipment("TRH", "Trailer Hitch", "Trailer Hitch");
                case "TYR":
                    return new VehicleSpecialEquipment("TYR", "Spare Tyre", "Spare Tire");
                case "WAR":
                    return new VehicleSpecialEquipment("WAR", "Wheelchair Access Ramp", "Wheelchair Ramp");
                case "WHC":
                    return new VehicleSpecialEquipment("WHC", "Wheel Chair", "Wheel Chair");
                case "WIF":
                    return new VehicleSpecialEquipment("WIF", "WIFI Access", "WIFI Access");
            }

            // Reached for any code without a case, including other letters or other letter case;
            // the public constructor treats null as leaving the names unset.
            return null;
        }

        /// <summary>
        /// Returns a new list on each call; within this class only the AllVehicleSpecialEquipment
        /// getter calls it, and that getter keeps the result.
        /// </summary>
        private static List<VehicleSpecialEquipment> GetVehicleSpecialEquipment()
        {
            List<VehicleSpecialEquipment> specialEquipmentList = new List<VehicleSpecialEquipment>();
            
            // Each entry goes through the private constructor, so a code written here with other
            // than three characters would throw only on the first read of
            // AllVehicleSpecialEquipment, not when the class loads.
            specialEquipmentList.Add(new VehicleSpecialEquipment("BBS", "Baby Stroller", "Baby Stroller"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("BST", "Booster Seat", "Booster Seat"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("BYC", "Bicycle rack", "Bicycle rack"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("CAM", "Camcorder", "Camcorder"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("CBB", "Cargo Barrier Back", "Cargo Barrier B"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("CBF", "Cargo Barrier Front", "Cargo Barrier F"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("CBS", "Child Booster Seat", "Child Seat"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("CSB", "Child Seat/Baby", "Child Seat/Baby"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("CSI", "Child seat/Infant", "Infant seat"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("CSR", "Satellite/Digital Radio", "Satellite Radio"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("CST", "Child seat/Toddler", "Toddler seat"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("DIE", "Diesel Vehicle", "Diesel Vehicle"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("DVD", "CD-DVD Player", "CD-DVD Player"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("FLH", "Flag Holder", "Flag Holder"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("HCH", "Hatchback Car", "Hatchback Car"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("HCL", "Hand Ctrl/Left", "Left hand ctrl"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("HCR", "Hand Ctrl/Right", "Right hand ctrl"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("HEL", "Motorcycle Helmet", "Motorcycle Helm"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("HNS", "Hand Held Navigation System", "Hand Nav System"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("INF", "Infant Car Seat", "Infant Car Seat"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("JAC", "Security Devices", "Security Device"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("JRC", "Jerrycan", "Jerrycan"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("LDP", "Laser disc player", "CD player"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("LFA", "Left foot accelerator", "Left foot accel"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("LRC", "Luggage Roof Case", "Luggage Roof Ca"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("LTR", "Luggage Trailer", "Luggage Trailer"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("LUG", "Luggage rack", "Luggage rack"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("MMS", "Multi Media Centre", "Multi Media Cen"));
            // NAV's row here carries the same text as its switch case. The public constructor
            // reads names from the switch, not from this list, so an edit made only here would
            // leave constructed NAV objects with the old names while the list shows the new ones.
            specialEquipmentList.Add(new VehicleSpecialEquipment("NAV", "Hand Held Navigation System", "Hand Held Navig"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("NVP", "Navigation system with phone", "Navigation phon"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("NVS", "Navigational system", "Navigation"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("PHN", "Mobile phone", "Mobile phone"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("RPS", "Road Congestion Payment Scheme", "Road Congestion"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("SBE", "Seat Belt Extension", "Seat Belt Exten"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("SBR", "Snow Board Rack", "Snow Board Rack"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("SKB", "Ski Box", "Ski Box"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("SKR", "Ski Rack", "Ski Rack"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("SKV", "Ski Equipped Veh/European", "Ski Equipped"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("SNO", "Snow chains", "Snow chains"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("SNP", "Snow Packs", "Snow Packs"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("SPN", "Spinner Knobs", "Spinner Knobs"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("SRK", "Surf Rack", "Surf Rack"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("STC", "Scooter Top Case", "Scooter Top"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("STR", "Snow/Winter Tyres", "Snow Tyres"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("SVE", "Skierized Vehicles/European", "Skierized Ve/Eu"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("TEL", "Car Telephone", "Car Telephone"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("TOL", "Toll Pymt Tag-Pass", "Toll Pymt Pass"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("TRH", "Trailer Hitch", "Trailer Hitch"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("TYR", "Spare Tyre", "Spare Tire"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("WAR", "Wheelchair Access Ramp", "Wheelchair Ramp"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("WHC", "Wheel Chair", "Wheel Chair"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("WIF", "WIFI Access", "WIFI Access"));

            // The list has 52 entries, one per switch case, in the same order.
            return specialEquipmentList;
        }

        /// <summary>
        /// Holds the same entries and order as GetVehicleSpecialEquipment() minus the nine codes
        /// left out for Garrino. A change to a shared entry must be made in both lists and in the
        /// switch.
        /// </summary>
        private static List<VehicleSpecialEquipment> GetVehicleSpecialEquipmentForGarrino()
        {
            List<VehicleSpecialEquipment> specialEquipmentList = new List<VehicleSpecialEquipment>();

            specialEquipmentList.Add(new VehicleSpecialEquipment("BBS", "Baby Stroller", "Baby Stroller"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("BST", "Booster Seat", "Booster Seat"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("BYC", "Bicycle rack", "Bicycle rack"));
            // Positions differ between the two lists from here on, so an index into one does not
            // address the same code in the other: index 3 is CAM in the general list (after BBS,
            // BST, BYC) but CBB here.
            specialEquipmentList.Add(new VehicleSpecialEquipment("CBB", "Cargo Barrier Back", "Cargo Barrier B"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("CBF", "Cargo Barrier Front", "Cargo Barrier F"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("CBS", "Child Booster Seat", "Child Seat"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("CSB", "Child Seat/Baby", "Child Seat/Baby"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("CSI", "Child seat/Infant", "Infant seat"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("CSR", "Satellite/Digital Radio", "Satellite Radio"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("CST", "Child seat/Toddler", "Toddler seat"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("DVD", "CD-DVD Player", "CD-DVD Player"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("FLH", "Flag Holder", "Flag Holder"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("HCL", "Hand Ctrl/Left", "Left hand ctrl"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("HCR", "Hand Ctrl/Right", "Right hand ctrl"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("HEL", "Motorcycle Helmet", "Motorcycle Helm"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("JAC", "Security Devices", "Security Device"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("JRC", "Jerrycan", "Jerrycan"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("LRC", "Luggage Roof Case", "Luggage Roof Ca"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("LTR", "Luggage Trailer", "Luggage Trailer"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("LUG", "Luggage rack", "Luggage rack"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("MMS", "Multi Media Centre", "Multi Media Cen"));
            // NAV is the only "Hand Held Navigation System" entry in this list since HNS is
            // absent, so a search by Name finds a single entry here but two in the general list.
            specialEquipmentList.Add(new VehicleSpecialEquipment("NAV", "Hand Held Navigation System", "Hand Held Navig"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("NVS", "Navigational system", "Navigation"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("PHN", "Mobile phone", "Mobile phone"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("RPS", "Road Congestion Payment Scheme", "Road Congestion"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("SBE", "Seat Belt Extension", "Seat Belt Exten"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("SBR", "Snow Board Rack", "Snow Board Rack"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("SKB", "Ski Box", "Ski Box"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("SKR", "Ski Rack", "Ski Rack"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("SKV", "Ski Equipped Veh/European", "Ski Equipped"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("SNO", "Snow chains", "Snow chains"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("SNP", "Snow Packs", "Snow Packs"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("SPN", "Spinner Knobs", "Spinner Knobs"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("SRK", "Surf Rack", "Surf Rack"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("STC", "Scooter Top Case", "Scooter Top"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("STR", "Snow/Winter Tyres", "Snow Tyres"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("TEL", "Car Telephone", "Car Telephone"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("TOL", "Toll Pymt Tag-Pass", "Toll Pymt Pass"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("TRH", "Trailer Hitch", "Trailer Hitch"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("TYR", "Spare Tyre", "Spare Tire"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("WAR", "Wheelchair Access Ramp", "Wheelchair Ramp"));
            specialEquipmentList.Add(new VehicleSpecialEquipment("WHC", "Wheel Chair", "Wheel Chair"));
            // WIF closes both lists, as it closes the switch, so the alphabetical order holds to
            // the last entry.
            specialEquipmentList.Add(new VehicleSpecialEquipment("WIF", "WIFI Access", "WIFI Access"));

            // The returned list is wrapped and stored by the AllVehicleSpecialEquipmentForGarrino
            // getter, which is the only caller of this method in the class.
            return specialEquipmentList;
        }
    }
}
