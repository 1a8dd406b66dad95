/*
 * Lets a SmartRadDateTimePicker accept dates typed as a day plus month letters or as numeric
 * day/month/year. It writes the date into the DataContext's DepartureDate property and then tabs
 * onward. On key release it reads the text from the calendar button or watermark text box, checks
 * it against Regex and parses it. Past dates are moved forward before Tab is sent. On key press,
 * keys are swallowed once the text would exceed MaxLength, and closing the drop-down also tabs.
 */
using System;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using Telerik.Windows.Controls.Calendar;
using Fenvato.Smartpanel.Core.Helpers;
using Fenvato.Smartpoint.CommonLibrary.Controls;

namespace Fenvato.Smartpanel.Core.Behaviours
{
    public class CalendarBehavior : Behavior<SmartRadDateTimePicker>
    {
        #region Public Properties

        /// <summary>
        /// Upper limit on typed characters, enforced in the KeyDown handler. It has to be set,
        /// because with the default 0 every key except Tab is blocked.
        /// </summary>
        public int MaxLength { get; set; }

        #endregion Public Properties

        #region Private Fields

        /// <summary>
        /// Accepts one or two digits followed by three letters, or numbers of the form d/m/yyyy
        /// where day and month have one or two digits. Example: "12MAR" passes, while "123MAR" and
        /// "12MARCH" do not.
        /// </summary>
        private static readonly Regex Regex = new Regex(@"^(([0-9]{1,2}[a-z]{3})|([0-9]{1,2}/[0-9]{1,2}/[0-9]{4}))$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        #endregion Private Fields

        #region Protected Methods

        protected override void OnAttached()
        {
            AssociatedObject.DropDownClosed += ((sender, args) => Tab());

            AssociatedObject.KeyUp += new KeyEventHandler(
                (s, e) =>
                {
                    if (CommonHelper.IsSpecialKey(e.Key))
                    {
                        return;
                    }

                    string text = string.Empty;

                    if (e.OriginalSource is CalendarButton)
                    {
                        text = (e.OriginalSource as CalendarButton).Text;
                    }
                    else if (e.OriginalSource is Telerik.Windows.Controls.RadWatermarkTextBox)
                    {
                        text = (e.OriginalSource as Telerik.Windows.Controls.RadWatermarkTextBox).Text;
                    }

                    // Text such as "5JAN" fails a plain parse, so the current year's number is appended
                    // and it is parsed again. If that also fails, the key is ignored.
                    if (Regex.Match(text).Success == false)
                    {
                        return;
                    }

                    if (!DateTime.TryParse(text, out DateTime parsedDate))
                    {
                        if (!DateTime.TryParse(text + DateTime.Now.Year.ToString(), out parsedDate))
                        {
                            return;
                        }
                    }

                    Object obj = ((SmartRadDateTimePicker)s).DataContext;
                    ConvertPastDate(ref parsedDate, obj);

                    // The date goes to a property named DepartureDate, found by reflection and
                    // converted to its type. A DataContext without that property is left
                    // unchanged, but Tab is still sent.
                    PropertyInfo pi = obj.GetType().GetProperty("DepartureDate");

                    if (pi != null)
                    {
                        pi.SetValue(obj, Convert.ChangeType(parsedDate, pi.PropertyType), null);
                    }

                    Tab();
                });

            AssociatedObject.KeyDown += new KeyEventHandler((s, e) =>
            {
                if (!(e.OriginalSource is Telerik.Windows.Controls.RadWatermarkTextBox box))
                {
                    return;
                }

                // Applies only with no selection, since typing over a selection replaces it.
                // Example: with MaxLength 5 and text "12MAR", 5 + 1 exceeds 5, so the key is
                // marked handled and not entered.
                if (box.SelectionLength == 0 && e.Key != Key.Tab && box.Text != null && box.Text.Length + 1 > MaxLength)
                {
                    e.Handled = true;
                }
            });

        }

        private void Tab()
        {
            CommonHelper.SendKey(Key.Tab, AssociatedObject);
        }

        /// <summary>
        /// Moves a date that lies before today into the current year, then one year further unless
        /// the leg has an IsFromRailBooking property that is true. Example: "5JAN" entered later in
        /// the year parses as this year's 5 January, which is past. A non-rail leg therefore gets
        /// next year's 5 January, and a rail booking keeps this year's. Dates from today onward are
        /// untouched.
        /// </summary>
        private void ConvertPastDate(ref DateTime dt, Object legObject)
        {
            if (dt < DateTime.Now.Date)
            {
                dt = dt.AddYears(DateTime.Now.Date.Year - dt.Year);
                PropertyInfo pi = legObject.GetType().GetProperty("IsFromRailBooking");

                if (pi == null || pi != null && !(bool)pi.GetValue(legObject))
                {
                    dt = dt.AddYears(1);
                }
            }
        }
        #endregion Protected Methods
    }
}
