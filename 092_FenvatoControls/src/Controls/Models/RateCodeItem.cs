/*
 * A selectable list item that wraps one IRateAccessCode together with a hotel count and a flag for
 * showing the count text. IsMasterCode and Code are read straight from the wrapped model, so the
 * RateCodeModel setter also announces them. Likewise, the HotelsCount setter announces
 * HotelsCountText. The model and the count are fixed after construction, while IsSelected and
 * ShowHotelsCountText remain settable for binding.
 */
using Caliburn.Micro;
using Fenvato.Core.Interfaces;
using System.Text;

namespace Fenvato.Controls.Controls.Models
{
    public class RateCodeItem : PropertyChangedBase
    {
        private IRateAccessCode rateCodeModel;
        private int hotelsCount;
        private bool isSelected;
        private bool showHotelsCountText;

        public RateCodeItem(IRateAccessCode rateCodeModel, int hotelsCount, bool showHotelsCountText)
        {
            RateCodeModel = rateCodeModel;
            HotelsCount = hotelsCount;
            ShowHotelsCountText = showHotelsCountText;
        }

        public IRateAccessCode RateCodeModel
        {
            get { return rateCodeModel; }
            private set
            {
                // This compares interface references, so a different model instance with the same
                // code still counts as a change.
                if (rateCodeModel == value)
                {
                    return;
                }
                rateCodeModel = value;
                NotifyOfPropertyChange(() => IsMasterCode);
                NotifyOfPropertyChange(() => Code);
                NotifyOfPropertyChange(() => RateCodeModel);
            }
        }

        public bool IsMasterCode
        {
            // A null model reads as not a master code.
            get => RateCodeModel?.IsMasterCode ?? false;
        }

        public string Code
        {
            // A null model gives a null Code.
            get => RateCodeModel?.Code;
        }

        public int HotelsCount
        {
            get
            {
                return hotelsCount;
            }
            private set
            {
                if (Equals(hotelsCount, value))
                {
                    return;
                }
                hotelsCount = value;
                NotifyOfPropertyChange(() => HotelsCountText);
                NotifyOfPropertyChange(() => HotelsCount);
            }
        }

        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                if (Equals(isSelected, value))
                {
                    return;
                }
                isSelected = value;
                NotifyOfPropertyChange(() => IsSelected);
            }
        }

        public bool ShowHotelsCountText
        {
            get
            {
                return showHotelsCountText;
            }
            set
            {
                if (Equals(showHotelsCountText, value))
                {
                    return;
                }
                showHotelsCountText = value;
                NotifyOfPropertyChange(() => ShowHotelsCountText);
            }
        }

        /// <summary>
        /// Builds only the noun phrase; the count itself is not included. Example: HotelsCount 1
        /// gives "hotel found", while 0 or 5 give "hotels found". Negative counts also take the
        /// plural.
        /// </summary>
        public string HotelsCountText
        {
            get
            {
                var stringBuilder = new StringBuilder("hotel");
                if (HotelsCount != 1)
                {
                    stringBuilder.Append("s");
                }
                stringBuilder.Append(" found");
                return stringBuilder.ToString();
            }
        }
    }
}
