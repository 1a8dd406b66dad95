/*
 * Lays out a hotel detail panel whose overview, amenities, loyalty and rate-rule tabs are flow
 * documents assembled in code from blocks declared in the XAML. When the data context becomes a
 * HotelDetailsInfoViewModel, its HotelDetailsUpdated event rebuilds the overview, amenities and
 * loyalty tabs, and its HotelRatesUpdated event rebuilds the rate rules. The tab control's width
 * picks a one- or two-column layout: above 450 pixels, property details, top amenities and the
 * amenity list are split into two columns. Resizing re-runs the same layout methods. An image
 * gallery keeps its arrow buttons' visibility in step with the list selection and the scroll
 * offsets of two scroll viewers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Microsoft.Maps.MapControl.WPF;
using Fenvato.Controls.ViewModels;
using Fenvato.Core.Domain;
using Fenvato.Controls.Models.Interfaces;
using System.Collections.ObjectModel;
using Fenvato.Controls.Models;
using Fenvato.Controls.Converters;
using Fenvato.Controls.Controls.Spinner;

namespace Fenvato.Controls.Views;

/// <summary>
/// Interaction logic for HotelDetailsInfoView.xaml
/// </summary>
public partial class HotelDetailsInfoView : UserControl
{
    #region Constructors

    /// <summary>
    /// Hooks the data context, resize and gallery selection events, then maps each top amenity type
    /// to its text paragraph and its spacer element; the maps are built after InitializeComponent
    /// because the named XAML elements are only assigned there.
    /// </summary>
    public HotelDetailsInfoView()
    {
        InitializeComponent();
        DataContextChanged += HandleDataContextChanged;
        Tabs.SizeChanged += TabsSizeChanged;
        ImagesListView.SelectionChanged += OnImagesListViewSelectionChanged;

        _amenitiesText = new Dictionary<TopAmenityType, Paragraph>
        {
            { TopAmenityType.AirportShuttle, AirportShuttleText },
            { TopAmenityType.BreakfastIncluded, BreakfastIncludedText },
            { TopAmenityType.FitnessCenter, FitnessCenterText },
            { TopAmenityType.Parking, FreeParkingText },
            { TopAmenityType.Pool, PoolText },
            { TopAmenityType.Wifi, FreeWifiText }
        };

        _amenitiesTextOffsets = new Dictionary<TopAmenityType, FrameworkElement>
        {
            { TopAmenityType.AirportShuttle, AirportShuttleTextOffset },
            { TopAmenityType.BreakfastIncluded, BreakfastTextOffset },
            { TopAmenityType.FitnessCenter, FitnessCenterTextOffset },
            { TopAmenityType.Parking, ParkingTextOffset },
            { TopAmenityType.Pool, PoolTextOffset },
            { TopAmenityType.Wifi, WifiTextOffset }
        };
    }

    /// <summary>
    /// Runs on every size change of the tab control and re-lays out all three two-column sections.
    /// It does nothing until hotel information is loaded.
    /// </summary>
    private void TabsSizeChanged(object sender, SizeChangedEventArgs e)
    {
        var hotelInformation = ((HotelDetailsInfoViewModel)DataContext).HotelInformation;

        if (hotelInformation != null)
        { 
            var propertyDetailsTable = OverviewOptions;
            var propertyDetails = GetPropertyDetails(hotelInformation);

            // The layout methods append row groups, so the old layout is cleared first to avoid
            // stacking a second copy of the rows.
            propertyDetailsTable.RowGroups.Clear();

            // The comparison is strict: a width of exactly 450 still gets the one-column layout.
            if (Tabs.ActualWidth > NormaSizeWidth)
            {
                OverviewOptionsSetMarkup2Columns(propertyDetails, propertyDetailsTable);
                SetTopAmenities2Columns();
                SetAmenitiesTable2Columns();
            }
            else
            {
                OverviewOptionsSetMarkup1Column(propertyDetails, propertyDetailsTable);
                SetTopAmenities1Column();
                SetAmenitiesTable1Column();
            }
        }
    }

    #endregion Constructors

    /// <summary>
    /// Subscribes to the update events of whichever view model becomes the data context and keeps
    /// it in _viewModel for the rate-rules and copy handlers.
    /// </summary>
    private void HandleDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        _viewModel = DataContext as HotelDetailsInfoViewModel;

        if (_viewModel != null)
        {
            _viewModel.HotelRatesUpdated += HotelRatesUpdated;
            _viewModel.HotelDetailsUpdated += HotelDetailsUpdated;
        }
    }

    /// <summary>
    /// Builds each tab in its own try block, so a failure in one tab does not stop the others or
    /// the scroll-button redraw. Each catch overwrites ex, so only the last failure is rethrown,
    /// and only after all the steps have run.
    /// </summary>
    private void HotelDetailsUpdated()
    {
        Exception ex = null;

        try
        {
            SetHotelOverviewTabMarkup();
        }
        catch (Exception exception)
        {
            ex = exception;
        }

        try
        {
            SetAmenitiesTabMarkup();
        }
        catch (Exception exception)
        {
            ex = exception;
        }

        try
        {
            SetLoyaltyTabMarkup();
        }
        catch (Exception exception)
        {
            ex = exception;
        }

        // New hotel data can change the image list, so the arrow visibility is recomputed.
        RedrawImageScrollButtons();

        if (ex != null)
        {
            throw ex;
        }
    }

    /// <summary>
    /// Rate data arrives separately from the hotel details and only touches the Rules tab.
    /// </summary>
    private void HotelRatesUpdated()
    {
        SetRateRulesTabMarkup();
    }

    /// <summary>
    /// Rebuilds the overview document from the named XAML blocks in a fixed order: property id,
    /// address, phones, property details, description. Each section is added only when its data is
    /// present.
    /// </summary>
    private void SetHotelOverviewTabMarkup()
    {
        var rt = OverviewTextbox;

        // Clearing first lets the same named blocks be re-added on every update without building
        // up duplicates.
        rt.Document.Blocks.Clear();

        if (DataContext is HotelDetailsInfoViewModel)
        {
            var hotelInformation = ((HotelDetailsInfoViewModel)DataContext).HotelInformation;

            if (hotelInformation != null)
            {
                if (!string.IsNullOrEmpty(hotelInformation.HotelId))
                {
                    rt.Document.Blocks.Add(PropertyIdHeader);
                    rt.Document.Blocks.Add(PropertyId);
                }

                if (!string.IsNullOrEmpty(hotelInformation.Address))
                {
                    rt.Document.Blocks.Add(AddressHeader);
                    rt.Document.Blocks.Add(Address);
                }

                // A null phone list counts as zero, so the phone section is skipped.
                if ((hotelInformation.PhoneNumbers?.Count ?? 0) > 0)
                {
                    rt.Document.Blocks.Add(PhoneNumbersHeader);
                    MarkupAddPhoneNumbers(rt, hotelInformation);
                }

                if (hotelInformation.HasPropertyDetails)
                {
                    MarkupAddPropertyDetails(rt, hotelInformation);
                }

                if (!string.IsNullOrEmpty(hotelInformation.Description))
                {
                    rt.Document.Blocks.Add(DescriptionHeader);
                    rt.Document.Blocks.Add(DescriptionContent);
                }
            }
        }
    }

    /// <summary>
    /// Replaces the loyalty document's content with the block collection that the view model
    /// provides.
    /// </summary>
    private void SetLoyaltyTabMarkup()
    {
        Loyalty.Document.Blocks.Clear();

        // Both the view model and its HotelInformation may be missing; either case leaves the tab
        // empty.
        ObservableCollection<Block> loyaltyTabContent =
            (DataContext as HotelDetailsInfoViewModel)?.HotelInformation?.LoyaltyTabContent;

        // If no content do not process further
        if (loyaltyTabContent == null)
        {
            return;
        }

        Loyalty.Document.Blocks.AddRange(loyaltyTabContent);
    }

    /// <summary>
    /// Fills the amenities tab. It swaps the yes/no icon into each top-amenity cell, then splits
    /// the full amenity list between two list columns and arranges them for the current width.
    /// </summary>
    private void SetAmenitiesTabMarkup()
    {
        // Removing the header and table, then re-adding them, leaves both at the end of the
        // document in header-then-table order.
        Amenities.Document.Blocks.Remove(AmenitiesTable);
        Amenities.Document.Blocks.Remove(AmenitiesTableHeader);

        var viewModel = DataContext as HotelDetailsInfoViewModel;
        AmenitiesListColumn1.ListItems.Clear();
        AmenitiesListColumn2.ListItems.Clear();

        Amenities.Document.Blocks.Add(AmenitiesTableHeader);
        Amenities.Document.Blocks.Add(AmenitiesTable);

        // The list columns are already cleared at this point, so a missing model leaves an empty
        // header and table.
        if (viewModel?.HotelInformation != null)
        {
            // The collection is indexed by each of the six amenity types, so every one of them
            // must have an entry.
            var topAmenities = viewModel.HotelInformation.TopAmenities;

            MarkupFillCell(PoolImages, PoolImagesHiddenYes, PoolImagesHiddenNo,
                topAmenities[TopAmenityType.Pool], TopAmenityType.Pool);
            MarkupFillCell(BreakfastIncludedImages, BreakfastIncludedImagesHiddenYes, BreakfastIncludedImagesHiddenNo,
                topAmenities[TopAmenityType.BreakfastIncluded], TopAmenityType.BreakfastIncluded);
            MarkupFillCell(FitnessCenterImages, FitnessCenterImagesHiddenYes, FitnessCenterImagesHiddenNo,
                topAmenities[TopAmenityType.FitnessCenter], TopAmenityType.FitnessCenter);
            MarkupFillCell(FreeWifiImages, FreeWifiImagesHiddenYes, FreeWifiImagesHiddenNo,
                topAmenities[TopAmenityType.Wifi], TopAmenityType.Wifi);
            MarkupFillCell(FreeParkingImages, FreeParkingImagesHiddenYes, FreeParkingImagesHiddenNo,
                topAmenities[TopAmenityType.Parking], TopAmenityType.Parking);
            MarkupFillCell(FreeAirportShuttleImages, FreeAirportShuttleImagesHiddenYes,
                FreeAirportShuttleImagesHiddenNo, topAmenities[TopAmenityType.AirportShuttle],
                TopAmenityType.AirportShuttle);

            // The top-amenity grid is rebuilt here because the content of its cells has just
            // changed.
            if (Tabs.ActualWidth > NormaSizeWidth)
            {
                SetTopAmenities2Columns();
            }
            else
            {
                SetTopAmenities1Column();
            }

            // Column 1 gets the larger half. For example, 7 amenities give Ceiling(3.5) = 4, so
            // indexes 0–3 go to column 1 and 4–6 to column 2; 0 amenities give 0, and both loops
            // add nothing.
            var hotelAmenitiesInfo = viewModel.HotelInformation?.HotelAmenities;
            // Kept in a field so that later switches between one and two columns know where to
            // split the list again.
            amenitiesColumnBreakdownIndex = hotelAmenitiesInfo != null
                ? (int)Math.Ceiling((double)(hotelAmenitiesInfo.Count) / 2)
                : 0;

            for (int i = 0; i < amenitiesColumnBreakdownIndex; i++)
            {
                AmenitiesListColumn1.ListItems.Add(
                    new ListItem(new Paragraph(new Run(viewModel.HotelInformation.HotelAmenities[i].Description)
                    {
                        Style =
                            Resources["AmenitiesListItem"] as Style
                    })));
            }

            // The upper bound is a nullable int; if the amenity list is null, the comparison is
            // false and the loop is skipped.
            for (int i = amenitiesColumnBreakdownIndex;
                 i < (viewModel.HotelInformation?.HotelAmenities?.Count);
                 i++)
            {
                AmenitiesListColumn2.ListItems.Add(
                    new ListItem(new Paragraph(new Run(viewModel.HotelInformation.HotelAmenities[i].Description)
                    {
                        Style =
                            Resources["AmenitiesListItem"] as Style
                    })));
            }

            // Arranges the two list columns into the table for the current width.
            if (Tabs.ActualWidth > NormaSizeWidth)
            {
                SetAmenitiesTable2Columns();
            }
            else
            {
                SetAmenitiesTable1Column();
            }
        }
    }

    /// <summary>
    /// Places the two amenity lists side by side in one table row with two 200-pixel columns.
    /// </summary>
    private void SetAmenitiesTable2Columns()
    {
        // After a one-column layout, column 2 is empty and column 1 holds every item. The items
        // from the split index on are moved back; for example, with 7 items and a split of 4,
        // items 4–6 return to column 2.
        if (!AmenitiesListColumn2.ListItems.Any() && amenitiesColumnBreakdownIndex > 0)
        {
            CopyListItems(AmenitiesListColumn1, AmenitiesListColumn2, amenitiesColumnBreakdownIndex);
        }

        AmenitiesTable.RowGroups.Clear();

        TableRowGroup rowGroup = new TableRowGroup();
        TableRow row = new TableRow();

        row.Cells.Add(new TableCell(AmenitiesListColumn1) { LineHeight = 1 });
        row.Cells.Add(new TableCell(AmenitiesListColumn2) { LineHeight = 1 });

        rowGroup.Rows.Add(row);
        AmenitiesTable.RowGroups.Add(rowGroup);

        MarkupSetTableColumnsWidth(table: AmenitiesTable, columnWidths: new[] { 200d, 200d });
    }

    /// <summary>
    /// Appends every item of column 2 to the end of column 1, keeping their order, and shows only
    /// column 1 in a single 200-pixel column.
    /// </summary>
    private void SetAmenitiesTable1Column()
    {
        CopyListItems(AmenitiesListColumn2, AmenitiesListColumn1, 0);

        AmenitiesTable.RowGroups.Clear();

        TableRowGroup rowGroup = new TableRowGroup();
        TableRow row = new TableRow();

        row.Cells.Add(new TableCell(AmenitiesListColumn1) { LineHeight = 1 });

        rowGroup.Rows.Add(row);
        AmenitiesTable.RowGroups.Add(rowGroup);

        MarkupSetTableColumnsWidth(table: AmenitiesTable, columnWidths: new[] { 200d });
    }

    /// <summary>
    /// Stacks the six top-amenity tables in one column, one row group per amenity.
    /// </summary>
    private void SetTopAmenities1Column()
    {
        TopAmenities.RowGroups.Clear();

        TopAmenitiesAddRow(FreeWiFi);
        TopAmenitiesAddRow(BreakfastIncluded);
        TopAmenitiesAddRow(FreeAirportShuttle);
        TopAmenitiesAddRow(FreeParking);
        TopAmenitiesAddRow(FitnessCenter);
        TopAmenitiesAddRow(Pool);

        MarkupSetTableColumnsWidth(table: TopAmenities, columnWidths: new[] { 200d });
    }

    /// <summary>
    /// Wraps one amenity table in a single-cell row inside its own row group and appends it to
    /// TopAmenities.
    /// </summary>
    private void TopAmenitiesAddRow(Table cellContent)
    {
        TableRowGroup rowGroup = new TableRowGroup();
        TableRow row = new TableRow();


        row.Cells.Add(new TableCell(cellContent) { LineHeight = 1 });

        rowGroup.Rows.Add(row);
        TopAmenities.RowGroups.Add(rowGroup);
    }

    /// <summary>
    /// Lays the same six tables out as three rows of two. Read down the first column and then down
    /// the second, they come in the same order as the one-column layout.
    /// </summary>
    private void SetTopAmenities2Columns()
    {
        TopAmenities.RowGroups.Clear();

        TopAmenitiesAdd2ColumnsRow(FreeWiFi, FreeParking);
        TopAmenitiesAdd2ColumnsRow(BreakfastIncluded, FitnessCenter);
        TopAmenitiesAdd2ColumnsRow(FreeAirportShuttle, Pool);

        MarkupSetTableColumnsWidth(table: TopAmenities, columnWidths: new[] { 200d, 200d });
    }

    private void TopAmenitiesAdd2ColumnsRow(Table cell1Content, Table cell2Content)
    {
        TableRowGroup rowGroup = new TableRowGroup();
        TableRow row = new TableRow();

        row.Cells.Add(new TableCell(cell1Content) { LineHeight = 1 });
        row.Cells.Add(new TableCell(cell2Content) { LineHeight = 1 });

        rowGroup.Rows.Add(row);
        TopAmenities.RowGroups.Add(rowGroup);
    }

    /// <summary>
    /// Rebuilds the Rules document from _viewModel. For each rate rule it adds a coloured name
    /// heading, then either the rule's plain text or, when breakdowns exist, a three-column table.
    /// </summary>
    private void SetRateRulesTabMarkup()
    {
        var viewModel = _viewModel;

        Rules.Document.Blocks.Clear();

        // No hotel information or no rate rules leaves the tab empty.
        if (viewModel.HotelInformation?.RateRules == null)
        {
            return;
        }

        foreach (var rule in viewModel.HotelInformation.RateRules)
        {
            var lbl = new Run(rule.Name);
            lbl.Style = FindResource("OveriewHeaderRun") as Style;
            // The heading colour comes from RateRulesColorConverter, which is given only the rule
            // name.
            lbl.Foreground = new RateRulesColorConverter().Convert(
                new object[] { rule.Name },
                typeof(Brush),
                null,
                CultureInfo.CurrentCulture) as Brush;

            var labelP = new Paragraph();
            labelP.Margin = new Thickness(0, 24, 0, 6);
            labelP.Padding = new Thickness(0, 0, 0, 0);

            labelP.Inlines.Add(lbl);
            Rules.Document.Blocks.Add(labelP);

            // The plain rule text is used only when there are no breakdowns; each CRLF in it is
            // replaced by a space followed by a carriage return.
            if (rule.RateBreakdowns == null || rule.RateBreakdowns.Count == 0)
            {
                if (!string.IsNullOrEmpty(rule.Rules))
                {
                    var ruleText = new Run(rule.Rules.Replace("\r\n", " \r"));

                    var ruleP = new Paragraph();
                    ruleP.Style = FindResource("RateRulesSimpleParagraphStyle") as Style;

                    ruleP.Inlines.Add(ruleText);
                    Rules.Document.Blocks.Add(ruleP);
                }
            }

            if (rule.RateBreakdowns == null || rule.RateBreakdowns.Count <= 0)
            {
                continue;
            }

            // Only rules with at least one breakdown reach this point, so the table is never
            // empty.
            var tbl = new Table();

            foreach (var ratebreakdown in rule.RateBreakdowns)
            {
                var group = new TableRowGroup();

                var row = new TableRow();

                // Each breakdown is indexed 0 to 2, so it must hold at least three entries.
                row.Cells.Add(new TableCell(new Paragraph(new Run(ratebreakdown[0]))));
                row.Cells.Add(new TableCell(new Paragraph(new Run(ratebreakdown[1]))));
                row.Cells.Add(new TableCell(new Paragraph(new Run(ratebreakdown[2]))));

                group.Rows.Add(row);
                tbl.RowGroups.Add(group);
            }

            // Star widths divide the table proportionally. Out of a total of 1.55, the columns get
            // about 13%, 23% and 65% of the width.
            MarkupSetTableColumnsWidth(table: tbl, columnWidths: new[] { .2, .35, 1d }, GridUnitType.Star);

            Rules.Document.Blocks.Add(tbl);
        }
    }

    /// <summary>
    /// Copies the rate rules as plain text, together with the phone numbers from the overview tab,
    /// through the view model.
    /// </summary>
    private void CopyRateRules(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        string rateRules = GetPlainText(richTextBox: Rules);
        // The phone table is added directly after the phone header in the overview, so the block
        // after that header is the table. Without a phone section, no header is found and the
        // phone text is empty.
        var phoneNumbersHeader = OverviewTextbox.Document.Blocks
                                                .FirstOrDefault(x => x.Name == PhoneNumbersHeader.Name)?.NextBlock;
        string phoneNumbers = phoneNumbersHeader != null ? GetPlainText(phoneNumbersHeader) : string.Empty;

        _viewModel?.CopyRateRules(rateRules, phoneNumbers);
    }

    private void CopyOverViewText(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        string overviewText = GetPlainText(richTextBox: OverviewTextbox);
        _viewModel?.CopyOverViewText(overviewText);
    }

    /// <summary>
    /// Builds a two-column table with one row per phone number and sizes each column to its widest
    /// cell plus 14 pixels of padding.
    /// </summary>
    private void MarkupAddPhoneNumbers(RichTextBox rt, IHotelOverviewDisplayModel hotelInformation)
    {
        var tbl = new Table();
        var grp = new TableRowGroup();

        foreach (var item in hotelInformation.PhoneNumbers)
        {
            MarkupAddPhoneNumber(grp, item);
        }

        tbl.Margin = new Thickness(0);
        tbl.Padding = new Thickness(0);
        tbl.BorderThickness = new Thickness(0);

        tbl.RowGroups.Add(grp);
        MarkupTableAutoresizeColumns(tbl, 14);

        rt.Document.Blocks.Add(tbl);
    }

    /// <summary>
    /// Adds one row to the phone table: the phone type label in the first cell and the formatted
    /// number in the second.
    /// </summary>
    private void MarkupAddPhoneNumber(TableRowGroup tableRowGroup, PhoneInfo item)
    {
        var typeLabel = new Run(item.PhoneType);
        typeLabel.Style = Resources["PhoneTypeRunTextStyle"] as Style;

        var phoneNumber = new Run(item.FormattedPhoneNumber);
        phoneNumber.Style = Resources["PhoneNumberRunTextStyle"] as Style;

        var paragraphTypePhoneNumber = new Paragraph();

        paragraphTypePhoneNumber.Inlines.Add(typeLabel);
        paragraphTypePhoneNumber.Margin = new Thickness(0, 0, 0, 6d);
        paragraphTypePhoneNumber.Padding = new Thickness(0);

        var paragraphPhoneNumber = new Paragraph();

        paragraphPhoneNumber.Inlines.Add(phoneNumber);
        paragraphPhoneNumber.Margin = new Thickness(0, 0, 0, 0);
        paragraphPhoneNumber.Padding = new Thickness(0);

        var row = new TableRow();

        row.Cells.Add(new TableCell(paragraphTypePhoneNumber));
        row.Cells.Add(new TableCell(paragraphPhoneNumber));

        tableRowGroup.Rows.Add(row);
    }

    /// <summary>
    /// Adds the property-details header and the shared OverviewOptions table to the overview. The
    /// table's layout is rebuilt for the current width.
    /// </summary>
    private void MarkupAddPropertyDetails(RichTextBox rt, IHotelOverviewDisplayModel hotelInformation)
    {
        rt.Document.Blocks.Add(PropertyDetailsHeader);
        var propertyDetails = GetPropertyDetails(hotelInformation);
        var propertyDetailsTable = OverviewOptions;

        // OverviewOptions is the same table on every call, so its old rows are removed before the
        // layout methods append new ones.
        OverviewOptions.RowGroups.Clear();

        
        if (Tabs.ActualWidth > NormaSizeWidth)
        {
            OverviewOptionsSetMarkup2Columns(propertyDetails, propertyDetailsTable);
        }
        else
        {
            OverviewOptionsSetMarkup1Column(propertyDetails, propertyDetailsTable);
        }

        propertyDetailsTable.Margin = new Thickness(0);
        propertyDetailsTable.Padding = new Thickness(0);
        propertyDetailsTable.BorderThickness = new Thickness(0);

        rt.Document.Blocks.Add(propertyDetailsTable);
    }

    /// <summary>
    /// Collects the detail tables whose counts are positive, in the fixed order guest rooms,
    /// meeting rooms, restaurants, floors. A hotel with none of them gives an empty list.
    /// </summary>
    private List<Table> GetPropertyDetails(IHotelOverviewDisplayModel hotelInformation)
    {
        List<Table> propertyDetails = new List<Table>();

        if (hotelInformation.TotalGuestRoomsCount > 0)
        {
            propertyDetails.Add(TotalRoomsCount);
        }

        if (hotelInformation.TotalMeetingRoomsCount > 0)
        {
            propertyDetails.Add(MeetingRoomsCount);
        }

        if (hotelInformation.TotalRestaurantsCount > 0)
        {
            propertyDetails.Add(RestaurantsCount);
        }

        if (hotelInformation.TotalFloorsCount > 0)
        {
            propertyDetails.Add(FloorsCount);
        }

        return propertyDetails;
    }

    /// <summary>
    /// Puts each property detail in its own row of a single 200-pixel column.
    /// </summary>
    private void OverviewOptionsSetMarkup1Column(List<Table> propertyDetails, Table table)
    {
        foreach (var it in propertyDetails)
        {
            TableRowGroup group = new TableRowGroup();
            TableRow row = new TableRow();
            row.Cells.Add(new TableCell(it) { LineHeight = 1d });
            group.Rows.Add(row);
            table.RowGroups.Add(group);
        }

        MarkupSetTableColumnsWidth(table: table, columnWidths: new[] { 200d});
    }

    /// <summary>
    /// Fills a 2×2 grid row by row and pads missing slots with empty cells. For example, 3 details
    /// give [rooms, meeting rooms] and [restaurants, empty]. The first row is always added, even
    /// with no details.
    /// </summary>
    private void OverviewOptionsSetMarkup2Columns(List<Table> propertyDetails, Table table)
    {
        TableRowGroup group = new TableRowGroup();
        TableRow row = new TableRow();
        row.Cells.Add(propertyDetails.Count > 0 ? new TableCell(propertyDetails[0]) { LineHeight = 1D } : new TableCell());
        row.Cells.Add(propertyDetails.Count > 1 ? new TableCell(propertyDetails[1]) { LineHeight = 1D } : new TableCell());
        group.Rows.Add(row);
        table.RowGroups.Add(group);

        // A second row is created only when a third detail exists, so one or two details produce a
        // single row.
        if (propertyDetails.Count > 2)
        {
            TableRowGroup group2 = new TableRowGroup();
            TableRow row2 = new TableRow();
            row2.Cells.Add(new TableCell(propertyDetails[2]) { LineHeight = 1d });
            if (propertyDetails.Count > 3)
            {
                row2.Cells.Add(new TableCell(propertyDetails[3]) { LineHeight = 1d });
            }
            else
            {
                row2.Cells.Add(new TableCell());
            }
            group2.Rows.Add(row2);
            table.RowGroups.Add(group2);
        }

        MarkupSetTableColumnsWidth(table: table, columnWidths: new[] { 200d, 200d});
    }

    /// <summary>
    /// Adds two auto columns and sizes them from the measured cell text, with width as padding.
    /// </summary>
    private void MarkupTableAutoresizeColumns(Table table, int width)
    {
        table.Columns.Add(new TableColumn());
        table.Columns.Add(new TableColumn());
        MarkupAutoresizeColumns(table, width);
    }

    /// <summary>
    /// Sets each column to the widest measured text among its cells plus the padding. For example,
    /// cells of 60 and 85 pixels with a padding of 14 give a column width of 99. Only the first row
    /// group is scanned.
    /// </summary>
    private void MarkupAutoresizeColumns(Table table, int width)
    {
        var cols = table.Columns;
        var rows = table.RowGroups[0].Rows;
        int numCols = cols.Count;
        int numRows = rows.Count;
        int cellCount = 0;
        double[] maximumCellWidths = new double[numCols];
        double textLength;
        TableCellCollection currentCells;
        TableCell currentCell;

        for (int i = 0; i < numRows; i++)
        {
            currentCells = rows[i].Cells;
            cellCount = currentCells.Count;
            // Rows with fewer cells than there are columns are measured only as far as their cells
            // go, so the missing cells contribute nothing.
            for (int j = 0; j < numCols && j < cellCount; j++)
            {
                currentCell = currentCells[j];

                // get desired width + padding
                textLength = MarkupGetDesiredWidth(new TextRange(currentCell.ContentStart, currentCell.ContentEnd)) + width;
                if (textLength > maximumCellWidths[j])
                {
                    maximumCellWidths[j] = textLength;
                }
            }
        }

        // A column with no measured cells keeps a width of 0 from the array's default.
        for (int j = 0; j < numCols; j++)
        {
            cols[j].Width = new GridLength(maximumCellWidths[j]);
        }
    }

    /// <summary>
    /// Replaces all columns of the table with one column per given width, measured in pixels unless
    /// another unit is passed.
    /// </summary>
    private void MarkupSetTableColumnsWidth(Table table, IEnumerable<double> columnWidths, GridUnitType type = GridUnitType.Pixel)
    {
        var columnWidthsList = columnWidths.ToList();

        table.Columns.Clear();

        for (int i = 0; i < columnWidthsList.Count; i++)
        {
            table.Columns.Add(new TableColumn());
            table.Columns[i].Width = new GridLength(columnWidthsList[i],type);
        }
    }

    /// <summary>
    /// Measures the text of a range as one line, using the range's font family, style, weight and
    /// size, with normal stretch. The control's DPI is used so the width matches how the text
    /// renders.
    /// </summary>
    private double MarkupGetDesiredWidth(TextRange textRange)
    {
        double pixelsPerDip = VisualTreeHelper.GetDpi(this).PixelsPerDip;

        return new FormattedText(
            textToFormat: textRange.Text,
            culture: CultureInfo.CurrentCulture,
            flowDirection: FlowDirection.LeftToRight,
            typeface: new Typeface(
                fontFamily: textRange.GetPropertyValue(TextElement.FontFamilyProperty) as FontFamily,
                style: (FontStyle)textRange.GetPropertyValue(TextElement.FontStyleProperty),
                weight: (FontWeight)textRange.GetPropertyValue(TextElement.FontWeightProperty),
                stretch: FontStretches.Normal
            ),
            emSize: (double)textRange.GetPropertyValue(TextElement.FontSizeProperty),
            foreground: Brushes.Black,
            numberSubstitution: null,
            textFormattingMode: TextFormattingMode.Display,
            pixelsPerDip: pixelsPerDip
        ).Width;
    }

    /// <summary>
    /// Moves the yes or no icon into the visible cell. Each icon sits in exactly one of three
    /// paragraphs: the cell, the hidden "yes" paragraph or the hidden "no" paragraph. If the wanted
    /// icon is already in the cell, its hidden paragraph is empty and nothing moves.
    /// </summary>
    private void MarkupFillCell(Paragraph cellParagraph, Paragraph hiddenParagraphYes, Paragraph hiddenParagraphNo, TopAmenity amenity, TopAmenityType amenityType)
    {
        // hidden holds the icon to show; otherHidden is where the icon currently shown goes back
        // to.
        var hidden = amenity.HasAmenity ? hiddenParagraphYes : hiddenParagraphNo;
        var otherHidden = amenity.HasAmenity ? hiddenParagraphNo : hiddenParagraphYes;

        if (hidden.Inlines.Count > 0)
        {
            // The cell's first inline is assumed to be the icon currently shown; it is returned to
            // the other hidden paragraph before the new one is moved in.
            if (cellParagraph.Inlines.OfType<InlineUIContainer>().Any())
            {
                var imageInline = cellParagraph.Inlines.FirstInline;

                cellParagraph.Inlines.Remove(imageInline);
                otherHidden.Inlines.Add(imageInline);
            }

            var cellInline = hidden.Inlines.FirstInline;

            hidden.Inlines.Remove(cellInline);
            cellParagraph.Inlines.Add(cellInline);
        }

        // The text is updated even when no icon moved, so the placement note always matches the
        // current amenity.
        SetTopAmenityText(cellParagraph, amenityType, amenity);
    }

    /// <summary>
    /// For parking, fitness centre and pool, writes the placement description into the run tagged
    /// "Proximity" of that amenity's text paragraph. It also adds or removes the line break before
    /// the run and adjusts the spacer height to match.
    /// </summary>
    private void SetTopAmenityText(Paragraph paragraph, TopAmenityType type, TopAmenity amenity)
    {
        var inlines = _amenitiesText[type].Inlines;

        if (type == TopAmenityType.Parking ||
            type == TopAmenityType.FitnessCenter ||
            type == TopAmenityType.Pool)
        {
            // Amenities whose paragraph has no run tagged "Proximity" are left unchanged.
            var proxinity = inlines.OfType<Run>().FirstOrDefault(r => r.Tag?.ToString() == "Proximity");
            if (proxinity != null)
            {
                // A description "Indoor" becomes " (Indoor)" on its own line, and the spacer
                // collapses to 0 to make room for the extra line.
                if (!string.IsNullOrEmpty(amenity.AmenityPlacementDescription))
                {
                    proxinity.Text = $" ({amenity.AmenityPlacementDescription})";

                    // The line break is inserted only once, so repeated updates do not stack up
                    // blank lines.
                    if (!inlines.OfType<LineBreak>().Any())
                    {
                        inlines.InsertBefore(proxinity, new LineBreak());
                    }

                    _amenitiesTextOffsets[type].Height = 0;
                }
                else
                {
                    proxinity.Text = string.Empty;
                    // When no line break exists, a new, unattached LineBreak is passed to Remove
                    // so the call never gets null.
                    inlines.Remove(inlines.OfType<LineBreak>().FirstOrDefault() ?? new LineBreak());

                    _amenitiesTextOffsets[type].Height = 8;
                }
            }
        }
    }

    /// <summary>
    /// Returns the plain text of a single flow element, or an empty string for null.
    /// </summary>
    private string GetPlainText(TextElement textElement)
    {
        if (textElement == null)
        {
            return string.Empty;
        }

        return GetPlainText(textElement.ContentStart, textElement.ContentEnd);
    }

    private string GetPlainText(RichTextBox richTextBox)
    {
        if (richTextBox == null)
        {
            return string.Empty;
        }

        return GetPlainText(richTextBox.Document.ContentStart, richTextBox.Document.ContentEnd);
    }

    /// <summary>
    /// Saves the range in the text format to a memory stream and decodes the bytes with the system
    /// default encoding. One trailing newline is removed so the copied text does not end with a
    /// blank line.
    /// </summary>
    private string GetPlainText(TextPointer contentStart, TextPointer contentEnd)
    {
         TextRange textRange = new TextRange(contentStart, contentEnd);

        using (MemoryStream ms = new MemoryStream())
        {
            textRange.Save(ms, DataFormats.Text);
            string resultText = Encoding.Default.GetString(ms.ToArray());
            if (resultText.EndsWith(Environment.NewLine))
            {
                resultText = resultText.Substring(0, resultText.Length - Environment.NewLine.Length);
            }
            return resultText;
        }
    }

    /// <summary>
    /// Moves every item of fromList from startFromIndex on to the end of toList, in order. The loop
    /// ends only as fromList shrinks, so each Add has to take the item out of fromList.
    /// </summary>
    private static void CopyListItems(List fromList, List toList, int startFromIndex)
    {
        while (fromList.ListItems.Count > startFromIndex)
        {
            if (startFromIndex == 0)
            { 
                toList.ListItems.Add(fromList.ListItems.First());
            }
            else
            {
                toList.ListItems.Add(fromList.ListItems.Skip(startFromIndex).First());
            }
        }
    }

    /// <summary>
    /// Any selection change can move the selection to either end of the list, so the arrow
    /// visibility is recomputed.
    /// </summary>
    private void OnImagesListViewSelectionChanged(object sender, EventArgs e)
    {
        RedrawImageScrollButtons();
    }

    /// <summary>
    /// Steps the selection one image back, stopping at 0, and scrolls the image into view. If the
    /// step would not move below the current selection, for example when already at 0, the index is
    /// resynced with the list instead.
    /// </summary>
    private void ButtonScrollImageLeft_OnClick(object sender, RoutedEventArgs e)
    {
        selectedItemIndex = Math.Max(selectedItemIndex - 1, 0);

        if (selectedItemIndex < ImagesListView.SelectedIndex)
        {
            ImagesListView.SelectedIndex = selectedItemIndex;
            ImagesListView.ScrollIntoView(ImagesListView.Items[selectedItemIndex]);
        }
        else
        {
            selectedItemIndex = ImagesListView.SelectedIndex;
        }
    }

    /// <summary>
    /// Steps the selection one image forward, capped at the last index. With one image the cap is
    /// 0, and with none it is -1; in both cases the index is resynced with the list.
    /// </summary>
    private void ButtonScrollImageRight_OnClick(object sender, RoutedEventArgs e)
    {
        selectedItemIndex = Math.Min(selectedItemIndex + 1, ImagesListView.Items.Count - 1);

        if (selectedItemIndex > 0)
        {
            ImagesListView.SelectedIndex = selectedItemIndex;
            ImagesListView.ScrollIntoView(ImagesListView.Items[selectedItemIndex]);
        }
        else
        {
            selectedItemIndex = ImagesListView.SelectedIndex;
        }
    }

    /// <summary>
    /// Scrolls both image strips forward by at most 400 pixels, or by their visible width when that
    /// is smaller.
    /// </summary>
    private void ButtonScrollBlockImageRight_OnClick(object sender, RoutedEventArgs e)
    {
        double offset = Math.Min(ImageBlockWidth, ImagesRightScrollViewer.ActualWidth);
        ImagesRightScrollViewer.ScrollToHorizontalOffset(ImagesRightScrollViewer.HorizontalOffset + offset);

        offset = Math.Min(ImageBlockWidth, ImagesScrollViewer.ActualWidth);
        ImagesScrollViewer.ScrollToHorizontalOffset(ImagesScrollViewer.HorizontalOffset + offset);

        // Marks the click handled so it does not bubble on to parent elements.
        e.Handled = true;
    }

    private void ButtonScrollBlockImageLeft_OnClick(object sender, RoutedEventArgs e)
    {
        double offset = Math.Min(ImageBlockWidth, ImagesRightScrollViewer.ActualWidth);
        ImagesRightScrollViewer.ScrollToHorizontalOffset(ImagesRightScrollViewer.HorizontalOffset - offset);

        offset = Math.Min(ImageBlockWidth, ImagesScrollViewer.ActualWidth);
        ImagesScrollViewer.ScrollToHorizontalOffset(ImagesScrollViewer.HorizontalOffset - offset);

        e.Handled = true;
    }

    /// <summary>
    /// A scroll changes the offsets that decide whether the block-scroll buttons are shown.
    /// </summary>
    private void ImagesRightScrollViewer_OnScrollChanged(object sender, ScrollChangedEventArgs e)
    {
        RedrawImageScrollButtons();
    }

    /// <summary>
    /// Maps each top amenity type to the paragraph that holds its text and its "Proximity" run.
    /// </summary>
    readonly Dictionary<TopAmenityType, Paragraph> _amenitiesText;
    /// <summary>
    /// Maps each top amenity type to the spacer whose height SetTopAmenityText switches between 0
    /// and 8.
    /// </summary>
    readonly Dictionary<TopAmenityType, FrameworkElement> _amenitiesTextOffsets;

    /// <summary>
    /// Widths of the tab control above this value use the two-column layouts.
    /// </summary>
    private const int NormaSizeWidth = 450;
    /// <summary>
    /// Largest distance one click of a block-scroll button moves an image strip.
    /// </summary>
    private const int ImageBlockWidth = 400;

    /// <summary>
    /// Number of amenities in the first column of the two-column layout; it is 0 until amenities
    /// are loaded.
    /// </summary>
    private int amenitiesColumnBreakdownIndex = 0;
    /// <summary>
    /// Set from the data context; read by the rate-rules builder and the copy handlers.
    /// </summary>
    private HotelDetailsInfoViewModel _viewModel;

    /// <summary>
    /// Recomputes the in-tab block-scroll buttons when the in-tab strip is scrolled.
    /// </summary>
    private void ImagesScrollViewer_OnScrollChanged(object sender, ScrollChangedEventArgs e)
    {
        RedrawImageScrollButtons();
    }

    /// <summary>
    /// Recomputes the visibility of every gallery arrow from the list selection and the two scroll
    /// offsets. It also resyncs selectedItemIndex with the list's actual selection.
    /// </summary>
    private void RedrawImageScrollButtons()
    {
        selectedItemIndex = ImagesListView.SelectedIndex;

        // A selection of -1 (nothing selected) or 0 hides the left arrow.
        ScrollImageLeft.Visibility = selectedItemIndex < 1 ? Visibility.Hidden : Visibility.Visible;
        // The right arrow hides at the last image. An empty list also hides it, because -1 >= -1.
        ScrollImageRight.Visibility = selectedItemIndex >= ImagesListView.Items.Count - 1 ? Visibility.Hidden : Visibility.Visible;

        ScrollImageInTabLeft.Visibility = ScrollImageLeft.Visibility;
        ScrollImageInTabRight.Visibility = ScrollImageRight.Visibility;

        // The block arrows hide at each end of the scrollable range, so a strip that fits without
        // scrolling shows neither arrow.
        ScrollBlockImageLeftButton.Visibility = ImagesRightScrollViewer.HorizontalOffset <= 0
                                                    ? Visibility.Hidden
                                                    : Visibility.Visible;
        ScrollBlockImageRightButton.Visibility = ImagesRightScrollViewer.HorizontalOffset >= ImagesRightScrollViewer.ScrollableWidth
                                                     ? Visibility.Hidden
                                                     : Visibility.Visible;
        ScrollBlockImageLeftInTabButton.Visibility = ImagesScrollViewer.HorizontalOffset <= 0
                                                         ? Visibility.Hidden
                                                         : Visibility.Visible;
        ScrollBlockImageRightInTabButton.Visibility = ImagesScrollViewer.HorizontalOffset >= ImagesScrollViewer.ScrollableWidth
                                                          ? Visibility.Hidden
                                                          : Visibility.Visible;
    }

    /// <summary>
    /// Index used by the step buttons. RedrawImageScrollButtons overwrites it with the list's
    /// selection, so it does not drift from the selection.
    /// </summary>
    private int selectedItemIndex;
}
