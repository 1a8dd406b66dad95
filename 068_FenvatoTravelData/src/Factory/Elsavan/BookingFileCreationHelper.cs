/*
 * Builds the XML items for changes to a booking file. Each method writes one change into the array
 * node the caller passes: corporate ids, associated and unassociated remarks, reminders, invoice
 * remarks, addresses, itinerary reordering and car optional fields. Most methods add an "Item"
 * element holding a data block indicator. Under it goes a qualifier whose EditTypeInd "A", "D" or
 * "C" is paired with an AddQual, DelQual or ChgQual child. The methods share no state and read
 * only their arguments, so the order of calls on one array node is the order of the items in the
 * output. AddNode returns the child it creates, and each returned node becomes the parent of the
 * next level.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using Fenvato.CommonLibrary.Helpers;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Factory.Elsavan
{
    internal static partial class BookingFileCreationHelper
    {
        /// <summary>
        /// Use to append Corporate Id Items
        /// </summary>
        /// <param name="corporateId">Corpoarte Id object.</param>
        /// <param name="itemArrayNode">Xml Node Array.</param>
        internal static void ModifyCorporateId(CorporateIdentification corporateId, XmlNode itemArrayNode)
        {
            // Each call appends a new Item and never reuses an existing one, so two calls for the
            // same corporate id write two change items.
            XmlNode itemNode = itemArrayNode.AddNode("Item");
            itemNode.AddNode("DataBlkInd", "U");
            XmlNode corpIdQualNode = itemNode.AddNode("CorpIDQual");
            corpIdQualNode.AddNode("EditTypeInd", "C");
            XmlNode chgQualNode = corpIdQualNode.AddNode("ChgQual");
            chgQualNode.AddNode("LineNum", corporateId.ItemNumber);
            chgQualNode.AddNode("ID", corporateId.Id);
            // A null or empty IdentificationType falls back to "C". Any other value is passed
            // through as it stands, including whitespace.
            if (string.IsNullOrEmpty(corporateId.IdentificationType))
            {
                chgQualNode.AddNode("IDType", "C");
            }
            else
            {
                chgQualNode.AddNode("IDType", corporateId.IdentificationType);
            }
            // Country and Agency are written as given, with no null or empty check in this method.
            chgQualNode.AddNode("IDText1", corporateId.Country);
            chgQualNode.AddNode("IDText2", corporateId.Agency);
        }

        /// <summary>
        /// Use to append Associated Remark Items
        /// </summary>
        /// <param name="associatedRemark">Associated Remark object.</param>
        /// <param name="segment">Segments the Associated Remark is related to.</param>
        /// <param name="itemArrayNode">Xml Node Array.</param>
        internal static void AppendAssociatedRemark(BookingFileRemark associatedRemark, Segment segment, XmlNode itemArrayNode)
        {
            // The remark methods for associated remarks all build the same Item, AssocRmkQual and
            // AssocRmkTypeQual chain and differ only below the type qualifier.
            XmlNode itemNode = itemArrayNode.AddNode("Item");
            itemNode.AddNode("DataBlkInd", "H");
            XmlNode assocRemarkQualNode = itemNode.AddNode("AssocRmkQual");
            // AppendSegmentData gets the qualifier node before AssocRmkTypeQual is added, so
            // whatever it writes comes before the type qualifier among the children.
            AppendSegmentData(segment, assocRemarkQualNode);
            XmlNode assocRemarkTypeQualNode = assocRemarkQualNode.AddNode("AssocRmkTypeQual");
            assocRemarkTypeQualNode.AddNode("EditTypeInd", "A");
            XmlNode addQualNode = assocRemarkTypeQualNode.AddNode("AddQual");
            XmlNode rmkAry = addQualNode.AddNode("RmkAry");
            XmlNode remark = rmkAry.AddNode("RmkInfo");
            // The remark text goes through AddCDataNode. Invoice remark Text goes through plain
            // AddNode.
            remark.AddCDataNode("Rmk", associatedRemark.Text);
        }

        /// <summary>
        /// Use to append Delete Associated Remark Items
        /// </summary>
        /// <param name="associatedRemark">Associated Remark object.</param>
        /// <param name="segment">Segments the Associated Remark is related to.</param>
        /// <param name="itemArrayNode">Xml Node Array.</param>
        internal static void DeleteAssociatedRemark(BookingFileRemark associatedRemark, Segment segment, XmlNode itemArrayNode)
        {
            XmlNode itemNode = itemArrayNode.AddNode("Item");
            itemNode.AddNode("DataBlkInd", "H");
            XmlNode assocRemarkQualNode = itemNode.AddNode("AssocRmkQual");
            AppendSegmentData(segment, assocRemarkQualNode);
            XmlNode assocRemarkTypeQualNode = assocRemarkQualNode.AddNode("AssocRmkTypeQual");
            assocRemarkTypeQualNode.AddNode("EditTypeInd", "D");
            // Despite its name, this variable holds the DelQual node. The delete sends only the
            // remark number and no text.
            XmlNode addQualNode = assocRemarkTypeQualNode.AddNode("DelQual");
            XmlNode rmkAry = addQualNode.AddNode("RmkAry");
            // RelativeRemarkNumber is used when it has a value, otherwise Number. The "00" format
            // pads to at least two digits: 3 gives "03", 12 gives "12", 123 gives "123". Here Num
            // sits directly under RmkAry, while the change method nests it under RmkInfo.
            rmkAry.AddNode("Num", (associatedRemark.RelativeRemarkNumber ?? associatedRemark.Number).ToString("00", NumberFormatInfo.InvariantInfo));
        }

        /// <summary>
        /// Use to append Modify Associated Remark Items
        /// </summary>
        /// <param name="associatedRemark">Associated Remark object.</param>
        /// <param name="segment">Segment the Associated Remark is related to.</param>
        /// <param name="itemArrayNode">Xml Node Array.</param>
        internal static void ModifyAssociatedRemark(BookingFileRemark associatedRemark, Segment segment, XmlNode itemArrayNode)
        {
            XmlNode itemNode = itemArrayNode.AddNode("Item");
            itemNode.AddNode("DataBlkInd", "H");
            XmlNode assocRemarkQualNode = itemNode.AddNode("AssocRmkQual");
            AppendSegmentData(segment, assocRemarkQualNode);
            XmlNode assocRemarkTypeQualNode = assocRemarkQualNode.AddNode("AssocRmkTypeQual");
            assocRemarkTypeQualNode.AddNode("EditTypeInd", "C");
            XmlNode addQualNode = assocRemarkTypeQualNode.AddNode("ChgQual");
            XmlNode rmkAry = addQualNode.AddNode("RmkAry");
            XmlNode remark = rmkAry.AddNode("RmkInfo");
            // The number is chosen and padded in the same way as for a delete. It names the remark
            // to change, and the Rmk that follows carries its new text.
            remark.AddNode("Num", (associatedRemark.RelativeRemarkNumber ?? associatedRemark.Number).ToString("00", NumberFormatInfo.InvariantInfo));
            remark.AddCDataNode("Rmk", associatedRemark.Text);
        }

        /// <summary>
        /// AddnewUnAssocited remark with multiple xml node
        /// </summary>
        /// <param name="UnassociatedRemark"></param>
        /// <param name="itemArrayNode"></param>
        internal static void AppendUnassociatedRemark(BookingFileRemark unassociatedRemark, XmlNode itemArrayNode)
        {
            // Unassociated remarks use block "I" and have no segment reference. The text sits
            // directly under AddQual, with no RmkAry wrapper.
            XmlNode itemNode = itemArrayNode.AddNode("Item");
            itemNode.AddNode("DataBlkInd", "I");
            XmlNode nonAssociatedRemarkNode = itemNode.AddNode("NonAssocRmkInd");
            nonAssociatedRemarkNode.AddNode("EditTypeInd", "A");
            XmlNode addQualNode = nonAssociatedRemarkNode.AddNode("AddQual");
            addQualNode.AddCDataNode("Rmk", unassociatedRemark.Text);
        }

        /// <summary>
        /// Use to append Delete Un-Associated Remark Items
        /// </summary>
        /// <param name="associatedRemark">Un-Associated Remark object.</param>
        /// <param name="itemArrayNode">Xml Node Array.</param>
        internal static void DeleteUnassociatedRemark(BookingFileRemark unassociatedRemark, XmlNode itemArrayNode)
        {
            XmlNode itemNode = itemArrayNode.AddNode("Item");
            itemNode.AddNode("DataBlkInd", "I");
            XmlNode nonAssociatedRemarkNode = itemNode.AddNode("NonAssocRmkInd");
            nonAssociatedRemarkNode.AddNode("EditTypeInd", "D");
            // Unassociated remark numbers are padded to three digits, so 7 gives "007". Associated
            // remarks and reminders use two. RelativeRemarkNumber is not read here.
            nonAssociatedRemarkNode.AddNode("DelNumQual", unassociatedRemark.Number.ToString("000", NumberFormatInfo.InvariantInfo));
        }

        /// <summary>
        /// Use to append Modify Un-Associated Remark Items
        /// </summary>
        /// <param name="associatedRemark">Un-Associated Remark object.</param>
        /// <param name="itemArrayNode">Xml Node Array.</param>
        internal static void ModifyUnassociatedRemark(BookingFileRemark unassociatedRemark, XmlNode itemArrayNode)
        {
            XmlNode itemNode = itemArrayNode.AddNode("Item");
            itemNode.AddNode("DataBlkInd", "I");
            XmlNode nonAssociatedRemarkNode = itemNode.AddNode("NonAssocRmkInd");
            nonAssociatedRemarkNode.AddNode("EditTypeInd", "C");
            XmlNode changeQualNode = nonAssociatedRemarkNode.AddNode("ChgQual");
            // The same three-digit number picks the remark to change, and Rmk gives its
            // replacement text.
            changeQualNode.AddNode("Num", unassociatedRemark.Number.ToString("000", NumberFormatInfo.InvariantInfo));
            changeQualNode.AddCDataNode("Rmk", unassociatedRemark.Text);
        }

        /// <summary>
        /// Use to append Adding new reminder Item.
        /// </summary>
        /// <param name="reminder">reminder.</param>
        /// <param name="itemArrayNode">Xml Node Array.</param>
        internal static void AppendBookingFileReminder(BookingFileReminder reminder, XmlNode itemArrayNode)
        {
            // Reminders use block "Q". The add, delete and change forms mirror the remark methods.
            XmlNode itemNode = itemArrayNode.AddNode("Item");
            itemNode.AddNode("DataBlkInd", "Q");
            XmlNode qMinderQualNode = itemNode.AddNode("QMinderQual");
            qMinderQualNode.AddNode("EditTypeInd", "A");
            XmlNode addqualNode = qMinderQualNode.AddNode("AddQual");
            // Dt and Tm both come from the one ActionDateTime value and are written as separate
            // elements, with QNum, QCat and PCC between them.
            addqualNode.AddNode("Dt", reminder.ActionDateTime.ToWebServiceDateString());
            addqualNode.AddNode("QNum", reminder.QueueNumber);
            addqualNode.AddNode("QCat", reminder.QueueCategory);
            addqualNode.AddNode("PCC", reminder.Pcc);
            addqualNode.AddNode("Tm", reminder.ActionDateTime.ToWebServiceTimeString());
            addqualNode.AddCDataNode("QMinder", reminder.Remark);
        }

        /// <summary>
        /// Use to append Delete ExisngReminder Item
        /// </summary>
        /// <param name="reminder">Remiinder.</param>
        /// <param name="itemArrayNode">Xml Node Array.</param>
        internal static void DeleteBookingFileReminder(BookingFileReminder reminder, XmlNode itemArrayNode)
        {
            XmlNode itemNode = itemArrayNode.AddNode("Item");
            itemNode.AddNode("DataBlkInd", "Q");
            XmlNode qMinderQualNode = itemNode.AddNode("QMinderQual");
            qMinderQualNode.AddNode("EditTypeInd", "D");
            // The reminder to delete is named only by its Number padded to two digits, so 5 gives
            // "05".
            qMinderQualNode.AddNode("DelNumQual", reminder.Number.ToString("00", NumberFormatInfo.InvariantInfo));
        }

        /// <summary>
        ///  Use to append Modify existingReminder Item.
        /// </summary>
        /// <param name="associatedRemark">Reminder.</param>
        /// <param name="itemArrayNode">Xml Node Array.</param>
        internal static void ModifyBookingFileReminder(BookingFileReminder reminder, XmlNode itemArrayNode)
        {
            XmlNode itemNode = itemArrayNode.AddNode("Item");
            itemNode.AddNode("DataBlkInd", "Q");
            XmlNode qMinderQualNode = itemNode.AddNode("QMinderQual");
            qMinderQualNode.AddNode("EditTypeInd", "C");
            XmlNode chgQualNode = qMinderQualNode.AddNode("ChgQual");
            // QItemNum names the reminder. Every other field is then written again in the same
            // order as for an add, so a change sends the whole reminder and not only the fields
            // that differ.
            chgQualNode.AddNode("QItemNum", reminder.Number.ToString("00", NumberFormatInfo.InvariantInfo));
            chgQualNode.AddNode("Dt", reminder.ActionDateTime.ToWebServiceDateString());
            chgQualNode.AddNode("QNum", reminder.QueueNumber);
            chgQualNode.AddNode("QCat", reminder.QueueCategory);
            chgQualNode.AddNode("PCC", reminder.Pcc);
            chgQualNode.AddNode("Tm", reminder.ActionDateTime.ToWebServiceTimeString());
            chgQualNode.AddCDataNode("QMinder", reminder.Remark);
        }

        /// <summary>
        /// Use to append Adding new invoice remark Item.
        /// </summary>
        /// <param name="invoiceRemark">Invoice Remark.</param>
        /// <param name="itemArrayNode">Xml Node Array.</param>
        internal static void AppendBookingFileInvoiceRemark(BookingFileRemark invoiceRemark, XmlNode itemArrayNode)
        {
            // This two-argument overload always writes the non-Apollo layout.
            AppendBookingFileInvoiceRemark(invoiceRemark, itemArrayNode, false);
        }

        /// <summary>
        /// Use to append Adding new invoice remark Item.
        /// </summary>
        /// <param name="invoiceRemark">Invoice Remark.</param>
        /// <param name="itemArrayNode">Xml Node Array.</param>
        internal static void AppendBookingFileInvoiceRemark(BookingFileRemark invoiceRemark, XmlNode itemArrayNode, bool isApollo)
        {
            XmlNode itemNode = itemArrayNode.AddNode("Item");
            // isApollo switches two things: the block indicator ("K" or "X") and the qualifier
            // element name ("TkRmkQual" or "DOCInvoiceQual"). EditTypeInd and AddQual are the same
            // for both.
            itemNode.AddNode("DataBlkInd", isApollo ? "K" : "X");
            XmlNode docInvoiceQualNode = (isApollo ? itemNode.AddNode("TkRmkQual") : itemNode.AddNode("DOCInvoiceQual"));
            docInvoiceQualNode.AddNode("EditTypeInd", "A");
            XmlNode addQualNode = docInvoiceQualNode.AddNode("AddQual");
            if (isApollo)
            {
                // The Apollo layout folds category and text into one Rmk. Category "DYO" with text
                // "ABC" gives "DYOABC"; any other category, such as "FT", gives "FT-ABC". Calling
                // Equals on a null Category throws a NullReferenceException.
                if (invoiceRemark.Category.Equals("DYO"))
                {
                    addQualNode.AddNode("Rmk", invoiceRemark.Category + invoiceRemark.Text);
                }
                else
                {
                    addQualNode.AddNode("Rmk", invoiceRemark.Category + "-" + invoiceRemark.Text);
                }
            }
            else
            {
                // The non-Apollo layout keeps the category and text apart as Keyword and Text,
                // with no joining.
                addQualNode.AddNode("Keyword", invoiceRemark.Category);
                addQualNode.AddNode("Text", invoiceRemark.Text);
            }
        }

        /// <summary>
        /// This overload for BookingFileInvoiceRemark has no Apollo switch and always writes the
        /// "X" layout. The keyword comes from Keyword.ToCode() and not from a category string.
        /// </summary>
        internal static void AppendBookingFileInvoiceRemark(BookingFileInvoiceRemark invoiceRemark, XmlNode itemArrayNode)
        {
            XmlNode itemNode = itemArrayNode.AddNode("Item");
            itemNode.AddNode("DataBlkInd", "X");
            XmlNode docInvoiceQualNode = itemNode.AddNode("DOCInvoiceQual");
            docInvoiceQualNode.AddNode("EditTypeInd", "A");
            XmlNode addQualNode = docInvoiceQualNode.AddNode("AddQual");
            addQualNode.AddNode("Keyword", invoiceRemark.Keyword.ToCode());
            addQualNode.AddNode("Text", invoiceRemark.Text);
        }

        /// <summary>
        /// Use to delete an invoice remark.
        /// </summary>
        /// <param name="invoiceRemark">Associted Invoice Remark.</param>
        /// <param name="itemNode">Xml Node.</param>
        internal static void DeleteBookingFileInvoiceRemark(BookingFileRemark invoiceRemark, XmlNode itemArrayNode, bool isApollo)
        {
            XmlNode itemNode = itemArrayNode.AddNode("Item");
            itemNode.AddNode("DataBlkInd", isApollo ? "K" : "X");
            XmlNode docInvoiceQualNode = (isApollo ? itemNode.AddNode("TkRmkQual") : itemNode.AddNode("DOCInvoiceQual"));
            docInvoiceQualNode.AddNode("EditTypeInd", "D");
            // Number goes to AddNode unformatted. The remark and reminder deletes first pad it
            // into a string.
            docInvoiceQualNode.AddNode("DelNumQual", invoiceRemark.Number);
        }

        /// <summary>
        /// This overload defaults to the non-Apollo layout.
        /// </summary>
        internal static void DeleteBookingFileInvoiceRemark(BookingFileRemark invoiceRemark, XmlNode itemArrayNode)
        {
            DeleteBookingFileInvoiceRemark(invoiceRemark, itemArrayNode, false);
        }

        /// <summary>
        /// The body matches the BookingFileRemark overload above, and only Number is read from the
        /// remark.
        /// </summary>
        internal static void DeleteBookingFileInvoiceRemark(BookingFileInvoiceRemark invoiceRemark, XmlNode itemArrayNode, bool isApollo)
        {
            XmlNode itemNode = itemArrayNode.AddNode("Item");
            itemNode.AddNode("DataBlkInd", isApollo ? "K" : "X");
            XmlNode docInvoiceQualNode = (isApollo ? itemNode.AddNode("TkRmkQual") : itemNode.AddNode("DOCInvoiceQual"));
            docInvoiceQualNode.AddNode("EditTypeInd", "D");
            docInvoiceQualNode.AddNode("DelNumQual", invoiceRemark.Number);
        }

        /// <summary>
        /// This overload defaults to the non-Apollo layout.
        /// </summary>
        internal static void DeleteBookingFileInvoiceRemark(BookingFileInvoiceRemark invoiceRemark, XmlNode itemArrayNode)
        {
            DeleteBookingFileInvoiceRemark(invoiceRemark, itemArrayNode, false);
        }

        /// <summary>
        /// Use to Modify an invoice remark.
        /// </summary>
        /// <param name="invoiceRemark">Associted Invoice Remark.</param>
        /// <param name="itemNode">Xml Node.</param>
        internal static void ModifyBookingFileInvoiceRemark(BookingFileRemark invoiceRemark, XmlNode itemArrayNode, bool isApollo)
        {
            XmlNode itemNode = itemArrayNode.AddNode("Item");
            itemNode.AddNode("DataBlkInd", isApollo ? "K" : "X");
            XmlNode docInvoiceQualNode = (isApollo ? itemNode.AddNode("TkRmkQual") : itemNode.AddNode("DOCInvoiceQual"));
            docInvoiceQualNode.AddNode("EditTypeInd", "C");
            XmlNode addQualNode = docInvoiceQualNode.AddNode("ChgQual");
            // Num names the invoice remark to change and is written unformatted. The new content
            // then follows the same Apollo or non-Apollo rules as an add.
            addQualNode.AddNode("Num", invoiceRemark.Number);
            if (isApollo)
            {
                if (invoiceRemark.Category.Equals("DYO"))
                {
                    addQualNode.AddNode("Rmk", invoiceRemark.Category + invoiceRemark.Text);
                }
                else
                {
                    addQualNode.AddNode("Rmk", invoiceRemark.Category + "-" + invoiceRemark.Text);
                }
            }
            else
            {
                addQualNode.AddNode("Keyword", invoiceRemark.Category);
                addQualNode.AddNode("Text", invoiceRemark.Text);
            }
        }

        /// <summary>
        /// This overload defaults to the non-Apollo layout.
        /// </summary>
        internal static void ModifyBookingFileInvoiceRemark(BookingFileRemark invoiceRemark, XmlNode itemArrayNode)
        {
            ModifyBookingFileInvoiceRemark(invoiceRemark, itemArrayNode, false);
        }

        /// <summary>
        /// This overload has no Apollo variant. The keyword is again taken from Keyword.ToCode().
        /// </summary>
        internal static void ModifyBookingFileInvoiceRemark(BookingFileInvoiceRemark invoiceRemark, XmlNode itemArrayNode)
        {
            XmlNode itemNode = itemArrayNode.AddNode("Item");
            itemNode.AddNode("DataBlkInd", "X");
            XmlNode docInvoiceQualNode = itemNode.AddNode("DOCInvoiceQual");
            docInvoiceQualNode.AddNode("EditTypeInd", "C");
            XmlNode addQualNode = docInvoiceQualNode.AddNode("ChgQual");
            addQualNode.AddNode("Num", invoiceRemark.Number);
            addQualNode.AddNode("Keyword", invoiceRemark.Keyword.ToCode());
            addQualNode.AddNode("Text", invoiceRemark.Text);
        }

        /// <summary>
        /// Use to Reorder the Itinerary.
        /// </summary>
        /// <param name="segmentsPosition">Collection of Segment.</param>
        /// <param name="initialSegmentNumber">Initial Segment Number</param>
        /// <param name="itemNode">Xml Node</param>
        internal static void ReorderItinerary(Collection<int> segmentsPosition, int initialSegmentNumber, XmlNode itemArrayNode)
        {
            // Unlike the other methods, this one adds ReorderItineraryMods directly under the
            // array node, with no Item wrapper. For positions {4, 2} and initialSegmentNumber 1 it
            // writes AfterSegNum 1, then SegNum 4 and SegNum 2, in the order the collection is
            // iterated. An empty collection leaves SegNumAry empty.
            XmlNode reorderItineraryModsNode = itemArrayNode.AddNode("ReorderItineraryMods");
            XmlNode reorderSegsNode = reorderItineraryModsNode.AddNode("ReorderSegs");
            reorderSegsNode.AddNode("AfterSegNum", initialSegmentNumber);
            XmlNode segNumAryNode = reorderSegsNode.AddNode("SegNumAry");
            foreach (int segmentPosition in segmentsPosition)
            {
                segNumAryNode.AddNode("SegNum", segmentPosition);
            }
        }

        /// <summary>
        /// Use to add optional fields to the defined field array node.
        /// </summary>
        /// <param name="bookingParameters">Booking parameters.</param>
        /// <param name="optionalFieldArrayNode">Xml node.</param>
        /// <param name="isModify">Flag is used to determine whether this method is used for modification or create.</param>
        private static void AddCarOptionalData(CarBookingParameters bookingParameters, CarRentalSegment carRentalSegment, XmlNode optionalFieldArrayNode, bool isModify)
        {
            // AR, DT, DO and RC are written only when isModify is true. A create starts at BN.
            // After that, every item is added in the fixed order of the calls below.
            if (isModify)
            {
                // DateTime.MinValue stands for an unset start time, so no AR item is written for
                // it.
                if (carRentalSegment.StartDateTime != DateTime.MinValue)
                {
                    // int.MinValue counts as no flight number. With both vendor and flight, AR
                    // becomes "<time>-<vendor code> <flight>", for example "<time>-XX 123".
                    // Otherwise it carries the time alone.
                    if (carRentalSegment.ArrivalAirVendor != null && carRentalSegment.ArrivalFlightNumber > int.MinValue)
                    {
                        string arrivalInfo = string.Format(
                        "{0}-{1} {2}",
                        carRentalSegment.StartDateTime.ToWebServiceTimeString(),
                        carRentalSegment.ArrivalAirVendor.Code,
                        carRentalSegment.ArrivalFlightNumber);
                        AddCarOptionalItem("AR", arrivalInfo, optionalFieldArrayNode, isModify);
                    }
                    else
                    {
                        AddCarOptionalItem("AR", carRentalSegment.StartDateTime.ToWebServiceTimeString(), optionalFieldArrayNode, isModify);
                    }
                }

                // The end time is skipped when it equals DateTime.MinValue, the same unset marker
                // as the start time.
                if (carRentalSegment.EndDateTime != DateTime.MinValue)
                {
                    AddCarOptionalItem("DT", carRentalSegment.EndDateTime.ToWebServiceTimeString(), optionalFieldArrayNode, isModify);
                }

                // DO is written only when DropLocation is non-empty.
                if (!string.IsNullOrEmpty(bookingParameters.DropLocation))
                {
                    AddCarOptionalItem("DO", bookingParameters.DropLocation, optionalFieldArrayNode, isModify);
                }

                // RC, like BN through CD below, is handed to AddCarOptionalItem with no check in
                // this method.
                AddCarOptionalItem("RC", carRentalSegment.RateCode, optionalFieldArrayNode, isModify);
            }

            AddCarOptionalItem("BN", bookingParameters.ElectronicVoucherBillingNumber, optionalFieldArrayNode, isModify);

            AddCarOptionalItem("BR", bookingParameters.BillingReference, optionalFieldArrayNode, isModify);

            AddCarOptionalItem("BS", bookingParameters.BookingSource, optionalFieldArrayNode, isModify);

            AddCarOptionalItem("CD", bookingParameters.CorporateDiscountNumber, optionalFieldArrayNode, isModify);

            // addressString is used only for the delivery address. The collection address keeps
            // its own local variable.
            string addressString = string.Empty;

            if (bookingParameters.CollectionAddress != null)
            {
                // When the collection address is flagged as the same as delivery, the literal
                // "*SAME" is sent and no address string is built.
                if (bookingParameters.CollectionAddress.IsCollectionAddressSameAsDeliveryAddress)
                {
                    AddCarOptionalItem("CO", "*SAME", optionalFieldArrayNode, isModify);
                }
                else
                {
                    string collectionAddressString = GetCarAddressString(bookingParameters.CollectionAddress);

                    if (!string.IsNullOrEmpty(collectionAddressString))
                    {
                        AddCarOptionalItem("CO", collectionAddressString, optionalFieldArrayNode, isModify);
                    }
                }
            }

            // A DropCharge of exactly zero writes no DC item. Otherwise the currency code, when
            // present, is put in front: "USD" and 25.5 give "USD25.5". DropCharge.ToString() uses
            // the current culture, while the EV amount below is formatted with the invariant
            // culture.
            if (carRentalSegment.DropCharge != 0D)
            {
                if (carRentalSegment.Currency != null)
                {
                    AddCarOptionalItem("DC", carRentalSegment.Currency.Code + carRentalSegment.DropCharge.ToString(), optionalFieldArrayNode, isModify);
                }
                else
                {
                    AddCarOptionalItem("DC", carRentalSegment.DropCharge.ToString(), optionalFieldArrayNode, isModify);
                }
            }

            if (bookingParameters.DeliveryAddress != null)
            {
                addressString = GetCarAddressString(bookingParameters.DeliveryAddress);

                if (!string.IsNullOrEmpty(addressString))
                {
                    AddCarOptionalItem("DE", addressString, optionalFieldArrayNode, isModify);
                }
            }

            // For a specified-value voucher, EV is the currency code plus the amount in the ".00"
            // format: "EUR" and 50 give "EUR50.00", and 0.5 gives "EUR.50". Nothing is written if
            // the currency is null or the amount is not above zero. Every other voucher type sends
            // the code from ElectronicVoucherType.ToCode().
            if (bookingParameters.ElectronicVoucherType == CarElectronicVoucherType.SpecifiedValueVoucher)
            {
                if (bookingParameters.ElectronicVoucherCurrency != null && bookingParameters.ElectronicVoucherAmount > 0D)
                {
                    AddCarOptionalItem("EV", bookingParameters.ElectronicVoucherCurrency.Code + bookingParameters.ElectronicVoucherAmount.ToString(".00", NumberFormatInfo.InvariantInfo), optionalFieldArrayNode, isModify);
                }
            }
            else
            {
                AddCarOptionalItem("EV", bookingParameters.ElectronicVoucherType.ToCode(), optionalFieldArrayNode, isModify);
            }

            if (bookingParameters.FrequentTravelerNumber != null)
            {
                // FT joins the airline code and the number with no separator, so "XX" and "12345"
                // give "XX12345". Airline itself is dereferenced without a null check.
                AddCarOptionalItem("FT", bookingParameters.FrequentTravelerNumber.Airline.Code + bookingParameters.FrequentTravelerNumber.Number, optionalFieldArrayNode, isModify);
            }

            AddCarOptionalItem("GT", bookingParameters.Guarantee, optionalFieldArrayNode, isModify);
            AddCarOptionalItem("ID", bookingParameters.FrequentRenterNumber, optionalFieldArrayNode, isModify);
            AddCarOptionalItem("NF", bookingParameters.FirstNameOverride, optionalFieldArrayNode, isModify);

            AddCarOptionalItem("NL", bookingParameters.LastNameOverride, optionalFieldArrayNode, isModify);
            // PC is written only when PromotionalCode is not null, empty or whitespace.
            if (!string.IsNullOrWhiteSpace(carRentalSegment?.PromotionalCode))
            {
                AddCarOptionalItem("PC", carRentalSegment.PromotionalCode, optionalFieldArrayNode, isModify);
            }

            // The fields from PR to PT are passed without a check, in this fixed order.
            AddCarOptionalItem("PR", carRentalSegment.PrePaymentInformation, optionalFieldArrayNode, isModify);
            AddCarOptionalItem("SI", bookingParameters.SpecialServiceInformation, optionalFieldArrayNode, isModify);
            AddCarOptionalItem("SQ", bookingParameters.SpecialEquipment, optionalFieldArrayNode, isModify);
            AddCarOptionalItem("TN", carRentalSegment.TourNumber, optionalFieldArrayNode, isModify);
            AddCarOptionalItem("DL", carRentalSegment.DriversLicenseNumber, optionalFieldArrayNode, isModify);
            AddCarOptionalItem("TM", bookingParameters.TravelerEmailAddress, optionalFieldArrayNode, isModify);
            AddCarOptionalItem("PT", bookingParameters.TravelerPhone, optionalFieldArrayNode, isModify);
        }

        /// <summary>
        /// This method writes a single "W" item with the whole address as one string. The name
        /// comes first and is left out when it is null or whitespace.
        /// </summary>
        private static void AppendAddress(Address address, XmlNode itemArrayNode, bool apolloMode)
        {
            XmlNode itemNode = itemArrayNode.AddNode("Item");
            itemNode.AddNode("DataBlkInd", "W");

            XmlNode addrQualNode = itemNode.AddNode("AddrQual");
            addrQualNode.AddNode("EditTypeInd", "A");

            XmlNode addChgAddrNode = addrQualNode.AddNode("AddChgAddr");
            StringBuilder addressBuilder = new StringBuilder();
            if (!String.IsNullOrWhiteSpace(address.Name))
            {
                addressBuilder.Append(address.Name);
            }
            // BuildAddress appends the remaining parts after the name. Apollo mode passes "@" and
            // "Z/", and the other mode passes "*" and "P/". The final false is the same in both
            // modes.
            if (apolloMode)
            {
                BuildAddress(address, addressBuilder, "@", "Z/", false);
            }
            else
            {
                BuildAddress(address, addressBuilder, "*", "P/", false);
            }
            // The assembled address is sent as one Addr element and is not split into separate
            // fields.
            addChgAddrNode.AddNode("Addr", addressBuilder.ToString());
        }
    }
}
