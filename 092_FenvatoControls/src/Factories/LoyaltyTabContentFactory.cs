/*
 * Builds flow-document blocks for a loyalty tab from XML, keyed by upper-cased brand name. The
 * constructor loads the styles once from a XAML resource dictionary. CreateContent then walks
 * every brand element, takes its first description child, and turns each heading, text and list
 * element inside it into a styled Paragraph or List. Elements it does not know, or whose value is
 * blank, are skipped. Blocks keep the XML order, with an empty spacer block before every level-two
 * heading except the first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml;
using Fenvato.Controls.Factories.Interfaces;
using Fenvato.Core.Helpers;

namespace Fenvato.Controls.Factories
{
    public class LoyaltyTabContentFactory : ILoyaltyTabContentFactory
    {
        #region Constants

        /// <summary>
        /// Pack URI of the dictionary the constructor reads; a style key missing from it leaves the
        /// matching style field null.
        /// </summary>
        private const string StylesFilePath = "/Fenvato.Controls;component/Resources/Styles/HotelInfoViewStyles.xaml";

        /// <summary>
        /// ParseLoyaltyElement's switch matches these names case-sensitively, so "Heading1" is
        /// ignored even though the Create methods compare without case.
        /// </summary>
        private const string Header1Tag = "heading1";
        private const string Header2Tag = "heading2";
        private const string Header3Tag = "heading3";
        private const string TextTag = "text";
        private const string ListTag = "list";
        private const string ListItemTag = "listItem";
        private const string BrandsTag = "brands";
        /// <summary>
        /// Each brand is an element with this name, found at any depth in the document, and its
        /// display name is in the name attribute.
        /// </summary>
        private const string SingleBrandTag = "add";
        private const string SingleBrandLoyaltyDataTag = "description";

        private const string BrandNameAttribute = "name";
        private const string TextValueAttribute = "value";
        #endregion

        #region Private fields

        private readonly Style header1Style;
        private readonly Style header2Style;
        private readonly Style header3Style;
        private readonly Style textStyle;
        private readonly Style listStyle;
        private readonly Style listItemStyle;
        private readonly Style textRunStyle;
        #endregion

        #region Constructors

        public LoyaltyTabContentFactory()
        {
            var styles = Application.LoadComponent(new Uri(StylesFilePath, UriKind.Relative)) as ResourceDictionary;

            header1Style = styles["LoyaltyHeader1Container"] as Style;
            header2Style = styles["LoyaltyHeader2Container"] as Style;
            header3Style = styles["LoyaltyHeader3Container"] as Style;
            textStyle = styles["LoyaltyTextContainer"] as Style;
            listStyle = styles["LoyaltyListContainer"] as Style;
            listItemStyle = styles["LoyaltyListItemContainer"] as Style;
            textRunStyle = styles["LoyaltyTextRunContainer"] as Style;
        }

        #endregion

        #region Implementation of ILoyaltyTabContentFactory

        public Dictionary<string, List<Block>> CreateContent(XmlDocument loyaltyData)
        {
            var result = new Dictionary<string, List<Block>>();

            // A null document gives an empty map, not an exception.
            if (loyaltyData == null)
            {
                return result;
            }

            result = ParseLoyaltyData(loyaltyData);

            return result;
        }

        #endregion

        #region Private methods

        private Dictionary<string, List<Block>> ParseLoyaltyData(XmlDocument loyaltyData)
        {
            var result = new Dictionary<string, List<Block>>();
            var brands = loyaltyData.GetElementsByTagName(SingleBrandTag);

            if (brands == null)
            {
                return result;             }

            // Names are upper-cased before the duplicate check, so "Gold" and "GOLD" collide and
            // only the first brand with that name is kept; brands with a missing or blank name are
            // skipped.
            foreach (XmlNode brand in brands)
            {
                var name = brand.GetAttributeValue(BrandNameAttribute)?.ToUpper();

                if (!string.IsNullOrWhiteSpace(name) && !result.ContainsKey(name))
                {
                    var brandData = ParseBrandData(brand);

                    result.Add(name, brandData);
                }
            }

            return result;
        }

        private List<Block> ParseBrandData(XmlNode brandData)
        {
            var result = new List<Block>();
            // Only the first description child is read; a brand without one maps to an empty list.
            var loyaltyData = brandData.ChildNodes.FirstMatchNode(x =>
                x.Name.Equals(SingleBrandLoyaltyDataTag, StringComparison.InvariantCultureIgnoreCase));

            if (loyaltyData == null)
            {
                return result;
            }

            // Tracks whether a level-two heading has been emitted yet, so the spacer goes between
            // sections and never at the top.
            var isFirstHeader2 = true;

            foreach (XmlNode loyaltyElement in loyaltyData)
            {
                string tag = null;
                // tag is returned even when no block was built, but such elements are skipped
                // before the heading check, so a blank heading2 neither shows nor counts as the
                // first one.
                var block = ParseLoyaltyElement(loyaltyElement, out tag);

                if (block == null)
                {
                    continue;
                }

                if (tag == Header2Tag)
                {
                    // Example: heading1, heading2, text, heading2, list yields heading1, heading2,
                    // text, spacer, heading2, list, where the spacer is an empty TextBlock in a
                    // BlockUIContainer.
                    if (!isFirstHeader2)
                    {
                        var emptyBlock = new BlockUIContainer(new TextBlock());
                        result.Add(emptyBlock);
                    }

                    isFirstHeader2 = false;
                }

                result.Add(block);
            }
            
            return result;
        }

        private Block ParseLoyaltyElement(XmlNode loyaltyElement, out string tag)
        {
            Block result = null;

            // Any other node name, such as "#text" for loose text, leaves the result null, so the
            // caller skips the node.
            switch (loyaltyElement.Name)
            {
                case Header1Tag:
                    result = CreateHeader(loyaltyElement, Header1Tag, header1Style);
                    break;
                case Header2Tag:
                    result = CreateHeader(loyaltyElement, Header2Tag, header2Style);
                    break;
                case Header3Tag:
                    result = CreateHeader(loyaltyElement, Header3Tag, header3Style);
                    break;
                case TextTag:
                    result = CreateText(loyaltyElement);
                    break;
                case ListTag:
                    result = CreateList(loyaltyElement);
                    break;
            }

            tag = loyaltyElement.Name;

            return result;
        }

        private static Paragraph CreateHeader(XmlNode element, string level, Style style)
        {
            if (!element.Name.Equals(level, StringComparison.InvariantCultureIgnoreCase) )
            {
                return null;
            }

            var header = element.GetAttributeValue(TextValueAttribute);

            if (string.IsNullOrWhiteSpace(header))
            {
                return null;
            }

            // Header text is upper-cased and styled by level; the check above rejects only a node
            // whose name differs from the requested level.
            return new Paragraph {Style = style, Inlines = {header.ToUpper()}};
        }

        private Paragraph CreateText(XmlNode element)
        {
            if (!element.Name.Equals(TextTag, StringComparison.InvariantCultureIgnoreCase))
            {
                return null;
            }

            var text = element.GetAttributeValue(TextValueAttribute);

            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }

            return new Paragraph {Style = textStyle, Inlines = {text}};
        }

        private List CreateList(XmlNode element)
        {
            if (!element.Name.Equals(ListTag, StringComparison.InvariantCultureIgnoreCase))
            {
                return null;
            }

            var list = new List { Style = listStyle };
            var items = element.ChildNodes.FindMatchNodes(x => x.Name.Equals(ListItemTag, StringComparison.InvariantCultureIgnoreCase));

            foreach (XmlNode item in items)
            {
                var listItem = CreateListItem(item);

                if (listItem != null)
                {
                    list.ListItems.Add(listItem);
                }
            }

            // A list whose items are all blank or absent yields null, so no empty list is shown.
            if (!list.ListItems.Any())
            {
                return null;
            }

            return list;
        }

        private ListItem CreateListItem(XmlNode element)
        {
            if (!element.Name.Equals(ListItemTag, StringComparison.InvariantCultureIgnoreCase))
            {
                return null;
            }

            var text = element.GetAttributeValue(TextValueAttribute);

            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }

            // Each item puts its text in a Run with the run style, inside a Paragraph with the
            // item style.
            return new ListItem(new Paragraph {Style = listItemStyle, Inlines = {new Run(text) {Style = textRunStyle}}});
        }
        #endregion
    }
}
