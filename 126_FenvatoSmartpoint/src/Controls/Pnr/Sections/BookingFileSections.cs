/*
 * Renders the parts of a booking file into WPF document Spans, one public method per section, and
 * fills whatever Span the caller passes. Each method returns at once when either argument is null.
 * It then usually writes fixed header text through AddLine and appends one view per data item,
 * with that view's DataContext set to a view model built from the item. AddLine puts a LineBreak
 * after everything it adds, so sections built only through it end with a trailing break. The
 * client-file, divided and vendor-locator sections instead avoid or strip the break after their
 * last item.
 */
namespace Fenvato.Smartpoint.Controls.Pnr.Sections
{
	using System.Windows.Documents;
	using System.Linq;

	using ViewModels;
	using Views;
	using TravelData;
	using Helpers.UI;
	using Properties;

    /// <summary>
    /// Holds no state, and every method appends to the given Span. Only LoadVendorLocators clears
    /// its Span first, so calling any other method twice on the same Span repeats that section.
    /// </summary>
    public class BookingFileSections
    {
        /// <summary>
        /// This method adds no separators itself. The line views keep their own inline content, and
        /// after the loop only the final view is trimmed, so the section does not end on an empty
        /// line.
        /// </summary>
        public void LoadClientFiles(BookingFile bookingFileProperty, Span spanClientFileReference)
        {
            if (spanClientFileReference == null || bookingFileProperty == null)
                return;

            if (bookingFileProperty.ClientFileAssociations.Count > 0)
            {
                foreach (ClientFileAssociation clientFile in bookingFileProperty.ClientFileAssociations)
                {
                    PnrClientFileLineVM pnrClientFile = new PnrClientFileLineVM(clientFile, bookingFileProperty);
                    PnrClientFileLine line = new PnrClientFileLine
                    {
                        DataContext = pnrClientFile
                    };

                    spanClientFileReference.Inlines.Add(line);
                }

                if (spanClientFileReference.Inlines != null && spanClientFileReference.Inlines.Count > 0)
                {
                    // After the loop the last inline is the view just added. The cast still guards
                    // against it being some other Inline type.
                    PnrClientFileLine last = spanClientFileReference.Inlines.Last() as PnrClientFileLine;

                    if (last != null &&  last.Inlines != null)
                    {
                        if (last.Inlines.Last() is LineBreak)
                        {
                            last.Inlines.Remove(last.Inlines.Last());
                        }
                    }
                }
            }
        }

        public void LoadCorporateIdentification(BookingFile bookingFileProperty, Span spanCorporateIdentification)
        {
            if (spanCorporateIdentification == null || bookingFileProperty == null)
                return;

            // The fixed header becomes the first line, followed by a break, before any
            // identification lines.
            AddLine(spanCorporateIdentification, NonLocalizableResources.FIRSTLINE_CORPORATEIDENTIFICATION);

            foreach (CorporateIdentification corporateIdentification in bookingFileProperty.CorporateIdentificationLines)
            {
                PnrCorporateIdentificationLineVM pnrCorporateId = new PnrCorporateIdentificationLineVM(corporateIdentification);
                PnrCorporateIdentificationLine line = new PnrCorporateIdentificationLine
                {
                    DataContext = pnrCorporateId
                };

                AddLine(spanCorporateIdentification, line);
            }
        }

        public void LoadCustomCheckRules(BookingFile bookingFileProperty, Span spanCustomCheckRules)
        {
            if (spanCustomCheckRules == null || bookingFileProperty == null)
                return;

            AddLine(spanCustomCheckRules, NonLocalizableResources.FIRSTLINE_LOADCUSTOMCHECKRULES);
            // Rules are numbered from 1 in the order the collection yields them, and the number is
            // handed to each view model.
            int counter = 1;

            foreach (CustomCheckRule customCheckRule in bookingFileProperty.CustomCheckRules)
            {
                PnrCustomCheckRuleLineVM pnrCustomCheck = new PnrCustomCheckRuleLineVM(customCheckRule, counter);
                PnrCustomCheckRuleLine line = new PnrCustomCheckRuleLine
                {
                    DataContext = pnrCustomCheck
                };

                AddLine(spanCustomCheckRules, line);
                counter++;
            }
        }

        public void LoadCustomerId(BookingFile bookingFileProperty, Span spanCustomerIdLine)
        {
            if (bookingFileProperty == null || spanCustomerIdLine == null)
                return;

            // The raw customer id is wrapped in a CustomerId object before reaching the view
            // model. The single view is added with no LineBreak, unlike the AddLine sections.
            CustomerId objCustomerId = new CustomerId(bookingFileProperty.CustomerId);
            PnrCustomerIdLineVM pnrCustomCheck = new PnrCustomerIdLineVM(objCustomerId);
            PnrCustomerIdLine line = new PnrCustomerIdLine
            {
                DataContext = pnrCustomCheck
            };

            spanCustomerIdLine.Inlines.Add(line);
        }

        public void LoadDividedBF(BookingFile bookingFileProperty, Span spanDividedLine)
        {
            if (spanDividedLine == null || bookingFileProperty == null)
                return;

            // Two header lines come first, each ending in a break.
            AddLine(spanDividedLine, NonLocalizableResources.FIRSTLINE_DIVIDEDBF);
            AddLine(spanDividedLine, NonLocalizableResources.SECONDLINE_DIVIDEDBF);

            if (bookingFileProperty.BookingFileLinks.Count > 0)
            {
                foreach (BookingFileLink bookingFileLink in bookingFileProperty.BookingFileLinks)
                {
                    PnrDividedLineVM pnrDividedLink = new PnrDividedLineVM(bookingFileLink);
                    PnrDividedLine line = new PnrDividedLine
                                              {
                                                  DataContext = pnrDividedLink
                                              };

                    spanDividedLine.Inlines.Add(line);

                    // A break goes between links but not after the one that Equals the last link.
                    // For links A, B, C the output is A, break, B, break, C.
                    if (!bookingFileProperty.BookingFileLinks.Last().Equals(bookingFileLink))
                    {
                        spanDividedLine.Inlines.Add(new LineBreak());
                    }
                }
            }
        }

        public void LoadCard(BookingFile bookingFileProperty, Span spanCard)
        {
            if (spanCard == null || bookingFileProperty == null)
                return;

            // Unlike the other sections, these headers come from the localizable Resources.
            AddLine(spanCard, Resources.DISCOUNT_CARD_DATA_HEADER);
            AddLine(spanCard, Resources.DISCOUNT_CARD_DATA_TITLE);

            foreach (BookingFileDiscountCard card in bookingFileProperty.BookingFileDiscountCards)
            {
                var pnrCardDetailsCollection = new PNRCardDetailsCollectionVM(card);
                var PNRCard = new PNRCardDetailsCollection
                {
                    DataContext = pnrCardDetailsCollection
                };

                AddLine(spanCard, PNRCard);
            }
        }

        public void LoadGlobalInformation(BookingFile bookingFileProperty, Span spanGlobalInfoLines)
        {
            if (spanGlobalInfoLines == null || bookingFileProperty == null)
                return;

            AddLine(spanGlobalInfoLines, NonLocalizableResources.FIRSTLINE_GLOBALINFORMATION);
            // Each untranslatable string gets its own line, numbered from 1 in the order the
            // collection yields them.
            int counter = 1;

            foreach (string str in bookingFileProperty.GlobalAccessUntranslatableItems)
            {
                PnrGlobalInfoLineVM pnrSecDataLines = new PnrGlobalInfoLineVM(counter, str);
                PnrGlobalInfoLine line = new PnrGlobalInfoLine
                {
                    DataContext = pnrSecDataLines
                };

                AddLine(spanGlobalInfoLines, line);
                counter++;
            }
        }

        public void LoadPostscriptMessages(BookingFile bookingFileProperty, Span spanPostScript)
        {
            if (bookingFileProperty == null || spanPostScript == null)
                return;

            // A null or empty postscript adds nothing. Otherwise the text goes in as one Run with
            // no LineBreak.
            if (!string.IsNullOrEmpty(bookingFileProperty.PostScript))
            {
                spanPostScript.Inlines.Add(new Run(bookingFileProperty.PostScript));
            }
        }

        public void LoadVendorLocators(BookingFile bookingFileProperty, Span spanVendorLocator)
        {
            if (spanVendorLocator == null || bookingFileProperty == null)
                return;

            // Clearing first makes this section replace earlier content instead of appending to
            // it.
            spanVendorLocator.Inlines.Clear();
            AddLine(spanVendorLocator, NonLocalizableResources.FIRSTLINE_VENDORLOCATOR);
            // The second header is added as plain text without a break, so the first locator view
            // follows on the same line.
            spanVendorLocator.Inlines.Add(NonLocalizableResources.SECONDLINE_VENDORLOCATOR);

            int vendorLocatorLineCount = 0;

            foreach (BookingFileVendorLocator vendorLocator in bookingFileProperty.VendorLocators)
            {
                // The counter is incremented before use, so the first locator is numbered 1.
                vendorLocatorLineCount++;

                PnrVendorLocatorLineVM pnrVendorLocLines = new PnrVendorLocatorLineVM(vendorLocator, vendorLocatorLineCount);
                // The view type depends on the GDS of the current control held by
                // UIHelper.Instance.
                var pnrVendorLocLinesView = this.BuildPnrVendorLocatorLine(pnrVendorLocLines, UIHelper.Instance.CurrentTEControl.Gds);

                // Runs on the view model after the view has been built with it as DataContext.
                pnrVendorLocLines.VendorLocatorVIndexVisibility();

                spanVendorLocator.Inlines.Add(pnrVendorLocLinesView);

                if (vendorLocatorLineCount < bookingFileProperty.VendorLocators.Count)
                {
                    spanVendorLocator.Inlines.Add(new LineBreak());
                }
            }
        }

        public void LoadVendorRemarks(BookingFile bookingFileProperty, Span spanVendorRemark)
        {
            if (spanVendorRemark == null || bookingFileProperty == null)
                return;

            AddLine(spanVendorRemark, NonLocalizableResources.FIRSTLINE_VENDORREMARKS);
            // As with vendor locators, the second header has no break after it, so the first
            // remark starts on that line.
            spanVendorRemark.Inlines.Add(NonLocalizableResources.SECONDLINE_VENDORREMARKS);

            foreach (BookingFileVendorRemark vendorRemark in bookingFileProperty.VendorRemarks)
            {                
                PnrVendorRemarkLine line = new PnrVendorRemarkLine();
                // The view model receives the view itself along with the remark, and is then set
                // as that same view's DataContext.
                PnrVendorRemarkLineVM pnrVendorRemark = new PnrVendorRemarkLineVM(vendorRemark, line);

                line.DataContext = pnrVendorRemark;

                // The remark numbered 1 has the srNumber and srDot elements removed from its view,
                // so only that remark shows without its number prefix.
                if (vendorRemark.Number == 1)
                {
                    line.Inlines.Remove(line.srNumber);
                    bool addDotS = line.Inlines.Remove(line.srDot);
                }

                // No LineBreak is added between remark views here.
                spanVendorRemark.Inlines.Add(line);
            }
        }

        /// <summary>
        /// A string is added as text and an Inline is added as it is. Any other object, including
        /// null, adds nothing, but a LineBreak is still appended.
        /// </summary>
        private void AddLine(Span span, object resource)
        {
            if (resource is string)
            {
                span.Inlines.Add(resource as string);
            }
            else if (resource is Inline)
            {
                span.Inlines.Add(resource as Inline);
            }

            span.Inlines.Add(new LineBreak());
        }

        /// <summary>
        /// Both view types are returned as Span and take the same view model, so LoadVendorLocators
        /// can add either without knowing the active GDS.
        /// </summary>
        private Span BuildPnrVendorLocatorLine(PnrVendorLocatorLineVM viewModel, Gds currentGds)
        {           
            // Garrino and Sabre share the Garrino view; every other GDS gets the default view.
            switch (currentGds)
            {
                case Gds.Garrino:
                case Gds.Sabre:
                    return new Views.Garrino.PnrVendorLocatorLine
                    {                        
                        DataContext = viewModel
                    };

                default:
                    return new PnrVendorLocatorLine 
                    { 
                        DataContext = viewModel                       
                    };
            }
        }
    }
}
