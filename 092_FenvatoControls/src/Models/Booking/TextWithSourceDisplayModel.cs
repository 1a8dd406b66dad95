/*
 * Holds a piece of booking text with its source type and can show it masked: Text runs the masking
 * function over the stored text only while IsMasked is true and a function is set. Changes to
 * either of those two properties raise a change notice for Text. CheckForMaskedText maps the
 * masked form captured at construction back to the unmasked original.
 */
using System;

namespace Fenvato.Controls.Models.Booking
{
    public class TextWithSourceDisplayModel : BookingPrefillInfoDisplayModel
    {
        /// <summary>
        /// Set only by the four-argument constructor; the two-argument one leaves both null.
        /// </summary>
        private string originText;
        private string originMaskedText;
        private string text;
        private bool _isMasked;
        private Func<string, string> _maskingFunction;

        public TextWithSourceDisplayModel(string text, BookingDetailsSourceType sourceTypeType) :
            base(sourceTypeType)
        {
            this.text = text;
        }

        public TextWithSourceDisplayModel(string text,
            BookingDetailsSourceType sourceTypeType,
            bool isMasked,
            Func<string, string> maskFunc)
            : base(sourceTypeType)
        {
            MaskingFunction = maskFunc;
            IsMasked = isMasked;
            this.text = text;
            originText = text;
            // Runs after MaskingFunction and IsMasked are assigned, so it captures the masked
            // form; e.g. a function turning "1234" into "**34" stores "**34".
            originMaskedText = Text;
        }

        public string Text => (IsMasked && MaskingFunction != null)
            ? MaskingFunction.Invoke(text)
            : text;

        public bool IsMasked
        {
            get { return _isMasked; }
            set
            {
                if (Equals(_isMasked, value))
                    return;
                _isMasked = value;
                OnPropertyChanged(nameof(Text));
                OnPropertyChanged(nameof(IsMasked));
            }
        }

        public Func<string, string> MaskingFunction
        {
            get { return _maskingFunction; }
            set
            {
                if (ReferenceEquals(_maskingFunction, value))
                    return;
                _maskingFunction = value;
                OnPropertyChanged(nameof(Text));
                OnPropertyChanged(nameof(MaskingFunction));
            }
        }

        /// <summary>
        /// Returns the original text when given back the masked string captured at construction,
        /// otherwise the input unchanged.
        /// </summary>
        public string CheckForMaskedText(string maskedText)
        {
            if (maskedText == originMaskedText)
            {
                return originText;
            }

            return maskedText;
        }
    }
}
