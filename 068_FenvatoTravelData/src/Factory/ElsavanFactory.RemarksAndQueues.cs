using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;
using Fenvato.TravelData.Factory.Elsavan;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Search;

namespace Fenvato.TravelData.Factory
{
    /// <summary>
    /// Implementation of the ITransaction interface.
    /// </summary>
    public abstract partial class ElsavanFactory : SessionedCommunicationFactory, ITransaction, IBookingFactory,
        IItineraryFaresSearch
    {
        #region Public Methods and Operators

        /// <summary>
        /// Creates a new Primary Segment to be processed against the Elsavan specific XML structure in order to remove
        /// an existing customer address..
        /// </summary>
        /// <returns>
        /// A <see cref="BookingFileResponse"/> holding returned information for both the Primary and Secondary information.
        /// </returns>
        public override BookingFileResponse CustomerAddressDelete()
        {
            // Create root node
            XmlNode rootNode = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            // Create primary segment
            XmlNode primarySegment = BookingFileCreationHelper.AddPrimaryNode(rootNode);
            // Delete address element
            BookingFileCreationHelper.DeleteCustomerAddress(primarySegment);
            // End primary segment
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(primarySegment, true);

            // Send request
            XmlNode result = SendSessionedXmlRequest(rootNode);

            // Parse the response
            var bookingFileResponse = new BookingFileResponse();
            // Address and ticketing changes are sent as a primary segment, so the reply is read
            // with the primary parser; using the secondary parser here would miss the result.
            BookingFileCreationHelper.ParsePrimaryResponse(result, bookingFileResponse);

            return bookingFileResponse;
        }

        /// <summary>
        /// Creates a new Primary Segment to be processed against the Elsavan specific XML structure in order to modify a booking file customer address.
        /// </summary>
        /// <param name="address">Address to be modified.</param>
        /// <returns>
        /// A <see cref="BookingFileResponse"/> holding returned information for both the Primary and Secondary information.
        /// </returns>
        public override BookingFileResponse CustomerAddressModify(Address address)
        {
            // The null check runs before any XML is built, so a bad argument never sends a
            // request.
            if (address == null)
            {
                throw new ArgumentNullException("address");
            }

            // Create root node
            XmlNode rootNode = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            // Create primary segment
            XmlNode primarySegment = BookingFileCreationHelper.AddPrimaryNode(rootNode);
            // Modify address element
            BookingFileCreationHelper.ModifyCustomerAddress(address, primarySegment, ApolloMode);
            // End primary segment
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(primarySegment, true);

            // Send request
            XmlNode result = SendSessionedXmlRequest(rootNode);

            // Parse the response
            var bookingFileResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParsePrimaryResponse(result, bookingFileResponse);

            return bookingFileResponse;
        }

        /// <summary>
        /// Creates a new Primary Segment to be processed against the Elsavan specific XML structure in order to add a new customer's ticketing details.
        /// </summary>
        /// <param name="ticketingMessage">The ticketing message.</param>
        /// <returns>
        /// A <see cref="BookingFileResponse"/> holding returned information for both the Primary and Secondary information.
        /// </returns>
        public override BookingFileResponse CustomerTicketingAdd(TicketingMessage ticketingMessage)
        {
            if (ticketingMessage == null)
            {
                throw new ArgumentNullException("ticketingMessage");
            }

            // Create root node
            XmlNode rootNode = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            // Create primary segment
            XmlNode primarySegment = BookingFileCreationHelper.AddPrimaryNode(rootNode);
            // Add ticketing element
            BookingFileCreationHelper.UpdateCustomerTicketing(ticketingMessage, primarySegment);
            // End primary segment
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(primarySegment, true);

            // Send request
            XmlNode result = SendSessionedXmlRequest(rootNode);

            // Parse the response
            var bookingFileResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParsePrimaryResponse(result, bookingFileResponse);

            return bookingFileResponse;
        }

        /// <summary>
        /// Creates a new Secondary Segment to be processed against the Elsavan specific XML structure in order to add a new Customer form of payment.
        /// </summary>
        /// <param name="formOfPayment">The <see cref="Fenvato.TravelData.Factory.FormOfPayment"/>.</param>
        /// <returns>
        /// A <see cref="BookingFileResponse"/> holding returned information for both the Primary and Secondary information.
        /// </returns>
        public override BookingFileResponse CustomerFormOfPaymentAdd(FormOfPayment formOfPayment)
        {
            if (formOfPayment == null)
            {
                throw new ArgumentNullException("formOfPayment");
            }

            // Create root node
            XmlNode rootNode = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            // Create secondary segment
            XmlNode primarySegment = BookingFileCreationHelper.AddSecondaryNode(rootNode);
            // Add form of payment element
            BookingFileCreationHelper.AppendCustomerFormOfPayment(formOfPayment, primarySegment);
            // End secondary segment
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(primarySegment, false);

            // Send request
            XmlNode result = SendSessionedXmlRequest(rootNode);

            // Parse the response
            var bookingFileResponse = new BookingFileResponse();
            // All secondary-segment changes must be read with the secondary parser to match how
            // the request was built.
            BookingFileCreationHelper.ParseSecondaryResponse(result, bookingFileResponse);

            return bookingFileResponse;
        }

        /// <summary>
        /// Creates a new Secondary Segment to be processed against the Elsavan specific XML structure in order to add a new customer email address.
        /// </summary>
        /// <param name="bookingFileEmailAddresses">The <see cref="BookingFileEmailAddress"/>s.</param>
        /// <returns>
        /// A <see cref="BookingFileResponse"/> holding returned information for both the Primary and Secondary information.
        /// </returns>
        public override BookingFileResponse CustomerEmailAddressesAdd(Collection<BookingFileEmailAddress> bookingFileEmailAddresses)
        {
            // Only a null collection is rejected; an empty collection is still sent as a request
            // with no addresses in it.
            if (bookingFileEmailAddresses == null)
            {
                throw new ArgumentNullException("bookingFileEmailAddresses");
            }

            // Create root node
            XmlNode rootNode = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            // Create secondary segment
            XmlNode primarySegment = BookingFileCreationHelper.AddSecondaryNode(rootNode);
            // Add email addresses
            BookingFileCreationHelper.AppendCustomerEmailAddress(bookingFileEmailAddresses, primarySegment);
            // End secondary segment
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(primarySegment, false);

            // Send request
            XmlNode result = SendSessionedXmlRequest(rootNode);

            // Parse the response
            var bookingFileResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParseSecondaryResponse(result, bookingFileResponse);

            return bookingFileResponse;
        }

        /// <summary>
        /// Creates a new Secondary Segment to be processed against the Elsavan specific XML structure in order to delete an existing customer email address.
        /// </summary>
        /// <param name="bookingFileEmailAddresses">The <see cref="BookingFileEmailAddress"/>s.</param>
        /// <returns>
        /// A <see cref="BookingFileResponse"/> holding returned information for both the Primary and Secondary information.
        /// </returns>
        public override BookingFileResponse CustomerEmailAddressesDelete(Collection<BookingFileEmailAddress> bookingFileEmailAddresses)
        {
            if (bookingFileEmailAddresses == null)
            {
                throw new ArgumentNullException("bookingFileEmailAddresses");
            }

            // Create root node
            XmlNode rootNode = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            // Create secondary segment
            XmlNode primarySegment = BookingFileCreationHelper.AddSecondaryNode(rootNode);
            // Delete email addresses
            BookingFileCreationHelper.DeleteCustomerEmailAddress(bookingFileEmailAddresses, primarySegment);
            // End secondary segment
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(primarySegment, false);

            // Send request
            XmlNode result = SendSessionedXmlRequest(rootNode);

            // Parse the response
            var bookingFileResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParseSecondaryResponse(result, bookingFileResponse);

            return bookingFileResponse;
        }

        /// <summary>
        /// Creates a new Secondary Segment to be processed against the Elsavan specific XML structure in order to update an existing customer email address.
        /// </summary>
        /// <param name="bookingFileEmailAddresses">The <see cref="BookingFileEmailAddress"/>s.</param>
        /// <returns>
        /// A <see cref="BookingFileResponse"/> holding returned information for both the Primary and Secondary information.
        /// </returns>
        public override BookingFileResponse CustomerEmailAddressesModify(Collection<BookingFileEmailAddress> bookingFileEmailAddresses)
        {
            if (bookingFileEmailAddresses == null)
            {
                throw new ArgumentNullException("bookingFileEmailAddresses");
            }
            
            // Create root node
            XmlNode rootNode = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            // Create secondary segment
            XmlNode primarySegment = BookingFileCreationHelper.AddSecondaryNode(rootNode);
            // Modify email addresses
            BookingFileCreationHelper.ModifyCustomerEmailAddress(bookingFileEmailAddresses, primarySegment);
            // End secondary segment
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(primarySegment, false);

            // Send request
            XmlNode result = SendSessionedXmlRequest(rootNode);

            // Parse the response
            var bookingFileResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParseSecondaryResponse(result, bookingFileResponse);

            return bookingFileResponse;
        }

        /// <summary>
        /// Creates a new Secondary Segment to be processed against the Elsavan specific XML structure in order to add a new general remark.
        /// </summary>
        /// <param name="remark">The <see cref="BookingFileRemark"/>.</param>
        /// <returns>
        /// A <see cref="BookingFileResponse"/> holding returned information for both the Primary and Secondary information.
        /// </returns>
        public override BookingFileResponse GeneralRemarkAdd(BookingFileRemark remark)
        {
            if (remark == null)
            {
                throw new ArgumentNullException("remark");
            }
            
            // Create root node
            XmlNode rootNode = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            // Create secondary segment
            XmlNode primarySegment = BookingFileCreationHelper.AddSecondaryNode(rootNode);
            // Add remarks
            BookingFileCreationHelper.AppendNotepadRemark(remark, primarySegment);
            // End secondary segment
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(primarySegment, false);

            // Send request
            XmlNode result = SendSessionedXmlRequest(rootNode);

            // Parse the response
            var bookingFileResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParseSecondaryResponse(result, bookingFileResponse);

            return bookingFileResponse;
        }

        /// <summary>
        /// Creates a new Secondary Segment to be processed against the Elsavan specific XML structure in order to delete an existing general remark.
        /// </summary>
        /// <param name="remark">The <see cref="BookingFileRemark"/>.</param>
        /// <returns>
        /// A <see cref="BookingFileResponse"/> holding returned information for both the Primary and Secondary information.
        /// </returns>
        public override BookingFileResponse GeneralRemarkDelete(BookingFileRemark remark)
        {
            if (remark == null)
            {
                throw new ArgumentNullException("remark");
            }
            
            // Create root node
            XmlNode rootNode = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            // Create secondary segment
            XmlNode primarySegment = BookingFileCreationHelper.AddSecondaryNode(rootNode);
            // Delete remark
            BookingFileCreationHelper.DeleteNotepadRemark(remark, primarySegment);
            // End secondary segment
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(primarySegment, false);

            // Send request
            XmlNode result = SendSessionedXmlRequest(rootNode);

            // Parse the response
            var bookingFileResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParseSecondaryResponse(result, bookingFileResponse);

            return bookingFileResponse;
        }

        /// <summary>
        /// Creates a new Secondary Segment to be processed against the Elsavan specific XML structure in order to modify an existing general remark.
        /// </summary>
        /// <param name="remark">The <see cref="BookingFileRemark"/>.</param>
        /// <returns>
        /// A <see cref="BookingFileResponse"/> holding returned information for both the Primary and Secondary information.
        /// </returns>
        public override BookingFileResponse GeneralRemarkModify(BookingFileRemark remark)
        {
            if (remark == null)
            {
                throw new ArgumentNullException("remark");
            }

            // Create root node
            XmlNode rootNode = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            // Create secondary segment
            XmlNode primarySegment = BookingFileCreationHelper.AddSecondaryNode(rootNode);
            // Modify remark
            BookingFileCreationHelper.ModifyNotepadRemark(remark, primarySegment);
            // End secondary segment
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(primarySegment, false);

            // Send request
            XmlNode result = SendSessionedXmlRequest(rootNode);

            // Parse the response
            var bookingFileResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParseSecondaryResponse(result, bookingFileResponse);

            return bookingFileResponse;
        }

        /// <summary>
        /// Creates a new Secondary Segment to be processed against the Elsavan specific XML structure in order to add a new invoice remark.
        /// </summary>
        /// <param name="invoiceRemark">The <see cref="BookingFileInvoiceRemark"/>.</param>
        /// <returns>
        /// A <see cref="BookingFileResponse"/> holding returned information for both the Primary and Secondary information.
        /// </returns>
        public override BookingFileResponse InvoiceRemarkAdd(BookingFileInvoiceRemark invoiceRemark)
        {
            if (invoiceRemark == null)
            {
                throw new ArgumentNullException("invoiceRemark");
            }
            
            // Create root node
            XmlNode rootNode = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            // Create secondary segment
            XmlNode primarySegment = BookingFileCreationHelper.AddSecondaryNode(rootNode);
            // Add invoice remark
            BookingFileCreationHelper.AppendBookingFileInvoiceRemark(new BookingFileRemark(){Category = invoiceRemark.Keyword.ToCode(), Text = invoiceRemark.Text} , primarySegment, ApolloMode);
          // End secondary segment
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(primarySegment, false);

            // Send request
            XmlNode result = SendSessionedXmlRequest(rootNode);

            // Parse the response
            var bookingFileResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParseSecondaryResponse(result, bookingFileResponse);

            return bookingFileResponse;
        }

        /// <summary>
        /// Creates a new Secondary Segment to be processed against the Elsavan specific XML structure in order to delete an existing invoice remark.
        /// </summary>
        /// <param name="invoiceRemark">The <see cref="BookingFileInvoiceRemark"/>.</param>
        /// <returns>
        /// A <see cref="BookingFileResponse"/> holding returned information for both the Primary and Secondary information.
        /// </returns>
        [Obsolete("This InvoiceRemarkDelete(BookingFileInvoiceRemark invoiceRemark) is now obsolete. Please use the InvoiceRemarkDelete(BookingFileRemark invoiceRemark) instead. This will be removed in Smartpoint future release", true)]
        public override BookingFileResponse InvoiceRemarkDelete(BookingFileInvoiceRemark invoiceRemark)
        {
            // The Obsolete attribute is marked as an error, so callers cannot compile against this
            // overload; it remains only to satisfy the base override.
            if (invoiceRemark == null)
            {
                throw new ArgumentNullException("invoiceRemark");
            }
            
            // Create root node
            XmlNode rootNode = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            // Create secondary segment
            XmlNode primarySegment = BookingFileCreationHelper.AddSecondaryNode(rootNode);
            // Delete invoice remark
            BookingFileCreationHelper.DeleteBookingFileInvoiceRemark(invoiceRemark, primarySegment);
            // End secondary segment
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(primarySegment, false);

            // Send request
            XmlNode result = SendSessionedXmlRequest(rootNode);

            // Parse the response
            var bookingFileResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParseSecondaryResponse(result, bookingFileResponse);

            return bookingFileResponse;
        }

        /// <summary>
        /// Creates a new Secondary Segment to be processed against the Elsavan specific XML structure in order to delete an existing invoice remark.
        /// </summary>
        /// <param name="invoiceRemark">The <see cref="BookingFileRemark"/>.</param>
        /// <returns>
        /// A <see cref="BookingFileResponse"/> holding returned information for both the Primary and Secondary information.
        /// </returns>
        public override BookingFileResponse InvoiceRemarkDelete(BookingFileRemark invoiceRemark)
        {
            if (invoiceRemark == null)
            {
                throw new ArgumentNullException("invoiceRemark");
            }

            // Create root node
            XmlNode rootNode = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            // Create secondary segment
            XmlNode primarySegment = BookingFileCreationHelper.AddSecondaryNode(rootNode);
            // Delete invoice remark
            BookingFileCreationHelper.DeleteBookingFileInvoiceRemark(invoiceRemark, primarySegment);
            // End secondary segment
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(primarySegment, false);

            // Send request
            XmlNode result = SendSessionedXmlRequest(rootNode);

            // Parse the response
            var bookingFileResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParseSecondaryResponse(result, bookingFileResponse);

            return bookingFileResponse;
        }

        /// <summary>
        /// Creates a new Secondary Segment to be processed against the Elsavan specific XML structure in order to modify an existing invoice remark.
        /// </summary>
        /// <param name="invoiceRemark">The <see cref="BookingFileInvoiceRemark"/>.</param>
        /// <returns>
        /// A <see cref="BookingFileResponse"/> holding returned information for both the Primary and Secondary information.
        /// </returns>
        [Obsolete("This InvoiceRemarkModify(BookingFileInvoiceRemark invoiceRemark) is now obsolete. Please use the InvoiceRemarkModify(BookingFileRemark invoiceRemark) instead. This will be removed in Smartpoint future release", true)]
        public override BookingFileResponse InvoiceRemarkModify(BookingFileInvoiceRemark invoiceRemark)
        {
            // Also marked as an error through Obsolete; the BookingFileRemark overload below does
            // the same work.
            if (invoiceRemark == null)
            {
                throw new ArgumentNullException("invoiceRemark");
            }
            
            // Create root node
            XmlNode rootNode = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            // Create secondary segment
            XmlNode primarySegment = BookingFileCreationHelper.AddSecondaryNode(rootNode);
            // Modify invoice remark
            BookingFileCreationHelper.ModifyBookingFileInvoiceRemark(invoiceRemark, primarySegment);
            // End secondary segment
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(primarySegment, false);

            // Send request
            XmlNode result = SendSessionedXmlRequest(rootNode);

            // Parse the response
            var bookingFileResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParseSecondaryResponse(result, bookingFileResponse);

            return bookingFileResponse;
        }

        /// <summary>
        /// Creates a new Secondary Segment to be processed against the Elsavan specific XML structure in order to modify an existing invoice remark.
        /// </summary>
        /// <param name="invoiceRemark">The <see cref="BookingFileRemark"/>.</param>
        /// <returns>
        /// A <see cref="BookingFileResponse"/> holding returned information for both the Primary and Secondary information.
        /// </returns>
        public override BookingFileResponse InvoiceRemarkModify(BookingFileRemark invoiceRemark)
        {
            if (invoiceRemark == null)
            {
                throw new ArgumentNullException("invoiceRemark");
            }
            
            // Create root node
            XmlNode rootNode = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            // Create secondary segment
            XmlNode primarySegment = BookingFileCreationHelper.AddSecondaryNode(rootNode);
            // Modify invoice remark
            BookingFileCreationHelper.ModifyBookingFileInvoiceRemark(invoiceRemark, primarySegment);
            // End secondary segment
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(primarySegment, false);

            // Send request
            XmlNode result = SendSessionedXmlRequest(rootNode);

            // Parse the response
            var bookingFileResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParseSecondaryResponse(result, bookingFileResponse);

            return bookingFileResponse;
        }

        /// <summary>
        /// Creates a new Secondary Segment to be processed against the Elsavan specific XML structure in order to add a new unassociated remark.
        /// </summary>
        /// <param name="unassociatedRemark">The <see cref="BookingFileRemark"/>.</param>
        /// <returns>
        /// A <see cref="BookingFileResponse"/> holding returned information for both the Primary and Secondary information.
        /// </returns>
        public override BookingFileResponse UnassociatedRemarkAdd(BookingFileRemark unassociatedRemark)
        {
            if (unassociatedRemark == null)
            {
                throw new ArgumentNullException("unassociatedRemark");
            }
            
            // Create root node
            XmlNode rootNode = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            // Create secondary segment
            XmlNode primarySegment = BookingFileCreationHelper.AddSecondaryNode(rootNode);
            // Add remark
            BookingFileCreationHelper.AppendUnassociatedRemark(unassociatedRemark, primarySegment);
            // End secondary segment
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(primarySegment, false);

            // Send request
            XmlNode result = SendSessionedXmlRequest(rootNode);

            // Parse the response
            var bookingFileResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParseSecondaryResponse(result, bookingFileResponse);

            return bookingFileResponse;
        }

        /// <summary>
        /// Creates a new Secondary Segment to be processed against the Elsavan specific XML structure in order to delete an existing unassociated remark.
        /// </summary>
        /// <param name="unassociatedRemark">The <see cref="BookingFileRemark"/>.</param>
        /// <returns>
        /// A <see cref="BookingFileResponse"/> holding returned information for both the Primary and Secondary information.
        /// </returns>
        public override BookingFileResponse UnassociatedRemarkDelete(BookingFileRemark unassociatedRemark)
        {
            if (unassociatedRemark == null)
            {
                throw new ArgumentNullException("unassociatedRemark");
            }
            
            // Create root node
            XmlNode rootNode = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            // Create secondary segment
            XmlNode primarySegment = BookingFileCreationHelper.AddSecondaryNode(rootNode);
            // Delete unassociated remark
            BookingFileCreationHelper.DeleteUnassociatedRemark(unassociatedRemark, primarySegment);
            // End secondary segment
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(primarySegment, false);

            // Send request
            XmlNode result = SendSessionedXmlRequest(rootNode);

            // Parse the response
            var bookingFileResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParseSecondaryResponse(result, bookingFileResponse);

            return bookingFileResponse;
        }

        /// <summary>
        /// Creates a new Secondary Segment to be processed against the Elsavan specific XML structure in order to modify an existing unassociated remark.
        /// </summary>
        /// <param name="unassociatedRemark">The <see cref="BookingFileRemark"/>.</param>
        /// <returns>
        /// A <see cref="BookingFileResponse"/> holding returned information for both the Primary and Secondary information.
        /// </returns>
        public override BookingFileResponse UnassociatedRemarkModify(BookingFileRemark unassociatedRemark)
        {
            if (unassociatedRemark == null)
            {
                throw new ArgumentNullException("unassociatedRemark");
            }
            
            // Create root node
            XmlNode rootNode = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            // Create secondary segment
            XmlNode primarySegment = BookingFileCreationHelper.AddSecondaryNode(rootNode);
            // Modify unassociated remark
            BookingFileCreationHelper.ModifyUnassociatedRemark(unassociatedRemark, primarySegment);
            // End secondary segment
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(primarySegment, false);

            // Send request
            XmlNode result = SendSessionedXmlRequest(rootNode);

            // Parse the response
            var bookingFileResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParseSecondaryResponse(result, bookingFileResponse);

            return bookingFileResponse;
        }

        /// <summary>
        /// Creates a new Secondary Segment to be processed against the Elsavan specific XML structure in order to add a new special service.
        /// </summary>
        /// <param name="ssr">The <see cref="BookingFileProgrammaticSsr"/>.</param>
        /// <returns>
        /// A <see cref="BookingFileResponse"/> holding returned information for both the Primary and Secondary information.
        /// </returns>
        public override BookingFileResponse SpecialServiceAdd(BookingFileProgrammaticSsr ssr)
        {
            if (ssr == null)
            {
                throw new ArgumentNullException("ssr");
            }
            
            // Create root node
            XmlNode rootNode = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            // Create secondary segment
            XmlNode primarySegment = BookingFileCreationHelper.AddSecondaryNode(rootNode);
            // Add special service
            BookingFileCreationHelper.AppendSsr(ssr, primarySegment, ApolloMode);
            // End secondary segment
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(primarySegment, false);

            // Send request
            XmlNode result = SendSessionedXmlRequest(rootNode);

            // Parse the response
            var bookingFileResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParseSecondaryResponse(result, bookingFileResponse);

            return bookingFileResponse;
        }

        /// <summary>
        /// Creates a new Secondary Segment to be processed against the Elsavan specific XML structure in order to delete an existing special service.
        /// </summary>
        /// <param name="ssr">The <see cref="BookingFileProgrammaticSsr"/>.</param>
        /// <returns>
        /// A <see cref="BookingFileResponse"/> holding returned information for both the Primary and Secondary information.
        /// </returns>
        public override BookingFileResponse SpecialServiceDelete(BookingFileProgrammaticSsr ssr)
        {
            if (ssr == null)
            {
                throw new ArgumentNullException("ssr");
            }

            // Create root node
            XmlNode rootNode = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            // Create secondary segment
            XmlNode primarySegment = BookingFileCreationHelper.AddSecondaryNode(rootNode);
            // Delete special service
            BookingFileCreationHelper.DeleteSsr(ssr, primarySegment);
            // End secondary segment
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(primarySegment, false);

            // Send request
            XmlNode result = SendSessionedXmlRequest(rootNode);

            // Parse the response
            var bookingFileResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParseSecondaryResponse(result, bookingFileResponse);

            return bookingFileResponse;
        }

        /// <summary>
        /// Creates a new Secondary Segment to be processed against the Elsavan specific XML structure in order to create a new other supplementary information remark.
        /// </summary>
        /// <param name="osiRemark">The <see cref="BookingFileOtherSupplementaryInformation"/> with the details of the remark to create.</param>
        /// <returns>
        /// A <see cref="BookingFileResponse"/> holding returned information for both the Primary and Secondary information.
        /// </returns>
        public override BookingFileResponse OtherServiceInformationAdd(BookingFileOtherSupplementaryInformation osiRemark)
        {
            if (osiRemark == null)
            {
                throw new ArgumentNullException("osiRemark");
            }
            
            // Create root node
            XmlNode rootNode = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            // Create secondary segment
            XmlNode primarySegment = BookingFileCreationHelper.AddSecondaryNode(rootNode);
            // Add remarks
            BookingFileCreationHelper.AppendOsiRemark(osiRemark, primarySegment);
            // End secondary segment
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(primarySegment, false);

            // Send request
            XmlNode result = SendSessionedXmlRequest(rootNode);

            // Parse the response
            var bookingFileResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParseSecondaryResponse(result, bookingFileResponse);

            return bookingFileResponse;
        }

        /// <summary>
        /// Creates a new Secondary Segment to be processed against the Elsavan specific XML structure in order to delete an existing other supplementary information remark.
        /// </summary>
        /// <param name="osiRemark">The <see cref="BookingFileOtherSupplementaryInformation"/> with the details of the remark to delete.</param>
        /// <returns>
        /// A <see cref="BookingFileResponse"/> holding returned information for both the Primary and Secondary information.
        /// </returns>
        public override BookingFileResponse OtherServiceInformationDelete(BookingFileOtherSupplementaryInformation osiRemark)
        {
            if (osiRemark == null)
            {
                throw new ArgumentNullException("osiRemark");
            }
            
            // Create root node
            XmlNode rootNode = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            // Create secondary segment
            XmlNode primarySegment = BookingFileCreationHelper.AddSecondaryNode(rootNode);
            // Delete remark
            BookingFileCreationHelper.DeleteOsiRemark(osiRemark, primarySegment);
            // End secondary segment
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(primarySegment, false);

            // Send request
            XmlNode result = SendSessionedXmlRequest(rootNode);

            // Parse the response
            var bookingFileResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParseSecondaryResponse(result, bookingFileResponse);

            return bookingFileResponse;
        }

        /// <summary>
        /// Creates a new Secondary Segment to be processed against the Elsavan specific XML structure in order to modify an existing other supplementary information remark.
        /// </summary>
        /// <param name="osiRemark">The <see cref="BookingFileOtherSupplementaryInformation"/> with the details of the remark to modify.</param>
        /// <returns>
        /// A <see cref="BookingFileResponse"/> holding returned information for both the Primary and Secondary information.
        /// </returns>
        public override BookingFileResponse OtherServiceInformationModify(BookingFileOtherSupplementaryInformation osiRemark)
        {
            if (osiRemark == null)
            {
                throw new ArgumentNullException("osiRemark");
            }
            
            // Create root node
            XmlNode rootNode = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            // Create secondary segment
            XmlNode primarySegment = BookingFileCreationHelper.AddSecondaryNode(rootNode);
            // Modify remark
            BookingFileCreationHelper.ModifyOsiRemark(osiRemark, primarySegment);
            // End secondary segment
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(primarySegment, false);

            // Send request
            XmlNode result = SendSessionedXmlRequest(rootNode);

            // Parse the response
            var bookingFileResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParseSecondaryResponse(result, bookingFileResponse);

            return bookingFileResponse;
        }

        #endregion

        /// <summary>
        /// Lists the queues available for the specified Pseudo City Code (PCC).
        /// </summary>
        /// <param name="pcc">The Pseudo City Code to request the queue list for.</param>
        /// <returns>A <see cref="QueueListResponse"/> object.</returns>
        public override QueueListResponse ListQueues(string pcc)
        {
            // The single-PCC overload and the search-item overload build different requests but
            // share the same response parser.
            var requestNode = QueueHelper.CreateListQueuesRequest(pcc, "15");
            XmlNode response = SendSessionedXmlRequest(requestNode);
            return QueueHelper.ParseListQueuesResponse(response);
        }

        /// <summary>
        /// Lists the queues available for the specified <see cref="QueueSearchItem"/>.
        /// </summary>
        /// <param name="searchItems">The queue search items.</param>
        /// <returns>A <see cref="QueueListResponse"/> object.</returns>
        public override QueueListResponse ListQueues(IEnumerable<QueueSearchItem> searchItems)
        {
            var requestNode = QueueHelper.CreateListQueuesRequest(searchItems, "15");
            XmlNode response = SendSessionedXmlRequest(requestNode);
            return QueueHelper.ParseListQueuesResponse(response);
        }

        /// <summary>
        /// Lists the booking files on the specified queue for the Pseudo City Code based on the date range.
        /// </summary>
        /// <param name="pcc">The Pseudo City Code used to select the queue.</param>
        /// <param name="queueNumber">The queue number to list the booking files for. Enter zero to ignore.</param>
        /// <param name="queueCategoryCode">The category code for the queue.</param>
        /// <param name="dateRange">The date range.</param>
        /// <param name="areMoreBookingFiles">On return, indicates if there are more booking files awaiting.</param>
        /// <param name="getMore">Indicates whether to return more queues from previous date range. Defaults to false.</param>
        /// <returns>A <see cref="ReadOnlyCollection{QueueBookingFile}"/> of <see cref="QueueBookingFile"/> objects.</returns>
        public override ReadOnlyCollection<QueueBookingFile> ListBookingFilesOnQueue(string pcc, int queueNumber,
            string queueCategoryCode, int dateRange, out bool areMoreBookingFiles, bool getMore = false)
        {
            // Only the upper bound is checked here, so zero and negative numbers pass through to
            // the request builder; zero means no queue number is used.
            if (queueNumber > 99)
            {
                throw new ArgumentException("Queue number must be between 1 and 99 or set to zero to ignore.", "queueNumber");
            }

            // The "15" passed here is the same fixed value given to every queue request in this
            // class; change it in all of them together.
            XmlNode requestNode = QueueHelper.CreateListBookingFilesRequest(pcc, queueNumber, queueCategoryCode,
                dateRange, "15", getMore);
            XmlNode response = SendSessionedXmlRequest(requestNode);

            // A reply whose whole text is one of these two strings means the session is still
            // signed on to a queue, not that the queue is empty, so it is raised as an error
            // instead of being parsed as an empty list.
            if (response.InnerText == "FINISH OR IGNORE" || response.InnerText == "FIN OR IGN")
            {
                throw new InvalidOperationException("Check that you are not already signed on to a queue.");
            }

            // areMoreBookingFiles is set only by the parser; a caller pages through the list by
            // calling again with getMore set to true.
            return QueueHelper.ParseListBookingFilesResponse(response, out areMoreBookingFiles);
        }

        /// <summary>
        /// Signs out of the current queue and signs in to the queue containing the next booking file in the list.
        /// </summary>
        /// <returns>A <see cref="BookingFile"/> matching the booking file at the top of the queue. </returns>
        /// <remarks>
        /// The booking file is deemed to be 'locked' until the <see cref="ITransaction.Ignore"/> or <see cref="ITransaction.EndTransaction"/> method is called after this method.
        /// </remarks>
        public override BookingFile QueueIgnoreAndNextBookingFile()
        {
            // Ignoring the current booking file and moving to the next one is a single request;
            // what comes back is the next booking file, or an empty reply when nothing is left.
            XmlNode requestNode = BookingFileRetrievalHelper.CreateBookingFileIgnore(PNRBFManagementVersion);
            XmlNode response = SendSessionedXmlRequest(requestNode);
            BookingFile bookingFile = BookingFileRetrievalHelper.ParseBookingFileResponse(response, ApolloMode);

            if (bookingFile.BookingFileContainsNoData)
            {
                // Null is returned only when the ignore reply is blank or an empty Ignore element;
                // any other empty parse is returned as it stands, so callers must handle both null
                // and an empty booking file.
                if (response.InnerText == string.Empty || response.InnerXml == "<Ignore></Ignore>")
                {
                    bookingFile = null;
                }
            }
            else
            {
                // The reply can flag that fare data exists while holding no filed fares; a second
                // request then fills them in, so callers get fares without having to ask for them.
                if (bookingFile.FareDataExistsInd && !bookingFile.FiledFares.Any())
                {
                    bookingFile = GetBookingFileFareData(bookingFile);
                }
            }

            return bookingFile;
        }

        /// <summary>
        /// Removes the current booking file from the queue.
        /// </summary>
        /// <returns>A <see cref="BookingFile"/> matching the booking file at the top of the queue. </returns>
        /// <remarks>
        /// The booking file is deemed to be 'locked' until the <see cref="ITransaction.Ignore"/> or <see cref="ITransaction.EndTransaction"/> method is called after this method.
        /// </remarks>
        public override BookingFile QueueRemoveCurrentBookingFile()
        {
            // The reply to a remove request is parsed as the next booking file; unlike sign-in,
            // empty results and missing fare data are returned just as they were parsed.
            var requestNode = QueueHelper.CreateQueueRemoveRequest("15");
            XmlNode response = SendSessionedXmlRequest(requestNode);
            // This returns the parsed object even when it holds no data, never null, which differs
            // from QueueSignIn and QueueIgnoreAndNextBookingFile.
            return BookingFileRetrievalHelper.ParseBookingFileResponse(response, ApolloMode);
        }

        /// <summary>
        /// Signs into the specified queue and returns the booking file at the top of the queue.
        /// </summary>
        /// <param name="pcc">The Pcc.</param>
        /// <param name="queueNumber">The queue number to sign into. Enter zero to ignore.</param>
        /// <param name="queueCategoryCode">The category code for the queue.</param>
        /// <param name="dateRange">The date range.</param>
        /// <returns>A <see cref="BookingFile"/> matching the booking file at the top of the queue. </returns>
        /// <remarks>
        /// The booking file is deemed to be 'locked' until the <see cref="ITransaction.Ignore"/> or <see cref="ITransaction.EndTransaction"/> method is called after this method.
        /// </remarks>
        public override BookingFile QueueSignIn(string pcc, int queueNumber, string queueCategoryCode, int dateRange)
        {
            // Unlike listing, a negative number is rejected here; zero still passes even though
            // the message gives the range as 1 to 99.
            if (queueNumber < 0 || queueNumber > 99)
            {
                throw new ArgumentException("Queue number must be between 1 and 99.", "queueNumber");
            }

            var requestNode = QueueHelper.CreateQueueSignonRequest(pcc, queueNumber, queueCategoryCode, dateRange, "15");
            XmlNode response = SendSessionedXmlRequest(requestNode);
            BookingFile bookingFile = BookingFileRetrievalHelper.ParseBookingFileResponse(response, ApolloMode);

            if (bookingFile.BookingFileContainsNoData)
            {
                // An empty parse together with one of these two texts means a queue sign-on is
                // already open in this session; it is raised so the caller does not take it for an
                // empty queue.
                if (response.InnerText == "FINISH OR IGNORE" || response.InnerText == "FIN OR IGN")
                {
                    throw new InvalidOperationException("Check that you are not already signed on to a queue.");
                }
                else
                {
                    // A booking file with no data but with simultaneous update text is still
                    // returned, so the caller can see why the sign-on produced no usable booking
                    // file.
                    if (!String.IsNullOrWhiteSpace(bookingFile.SimultaneousUpdateText))
                    {
                        return bookingFile;
                    }

                    // Any other empty result means there is no booking file to work on, and
                    // callers get null rather than an empty object.
                    bookingFile = null;
                }
            }
            else
            {
                // Same rule as after an ignore: fare data that is flagged but missing is fetched
                // with a separate request before the booking file is returned.
                if (bookingFile.FareDataExistsInd && !bookingFile.FiledFares.Any())
                {
                    bookingFile = GetBookingFileFareData(bookingFile);
                }
            }

            return bookingFile;
        }

        /// <summary>
        /// Signs out of the current queue.
        /// </summary>
        /// <remarks>
        /// The booking file is deemed to be 'locked' until the <see cref="ITransaction.Ignore"/> or <see cref="ITransaction.EndTransaction"/> method is called after this method.
        /// </remarks>
        public override void QueueSignOut()
        {
            var requestNode = QueueHelper.CreateQueueSignoffRequest("15");
            // The reply is kept on the instance and not parsed here, so the result of signing out
            // can be read later from QueueSignOutResponse.
            this.QueueSignOutResponse = SendSessionedXmlRequest(requestNode);
        }
    }
}
