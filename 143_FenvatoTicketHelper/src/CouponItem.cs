/*
 * Represents one coupon entry with its text, a status string and a selection flag. The properties
 * pass values straight through, so both strings start null.
 */
namespace Fenvato.TicketHelper
{
    public class CouponItem
    {
        private string _status;
        public string Status
        {
            set
            {
                _status = value;
            }
            get
            {
                return _status;
            }
        }

        private string _coupon;
        public string Coupon
        {
            set
            {
                _coupon = value;
            }
            get
            {
                return _coupon;
            }
        }

        private bool _selected;
        /// <summary>
        /// A new item starts false, meaning unselected, until a caller sets it.
        /// </summary>
        public bool Selected
        {
            set
            {
                _selected = value;
            }
            get
            {
                return _selected;
            }
        }
    }
}
