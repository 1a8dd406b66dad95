/*
 * Fills in a date picker's value when focus leaves it, using the text left in a calendar button or
 * watermark text box. A date that parses is pushed forward by whole years until it is no earlier
 * than today. Text that does not parse is retried with next year's number appended.
 */
using System;
using System.Windows;
using System.Windows.Interactivity;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Calendar;
using Fenvato.Smartpoint.CommonLibrary.Controls;

namespace Fenvato.Smartpanel.Core.Behaviours
{
    public class SmartDatePickerBehavior: Behavior<SmartRadDateTimePicker>
    {
        protected override void OnAttached()
        {
            base.OnAttached();

            // Focus loss is routed, so OriginalSource may be an inner part of the picker. Only the
            // two part types below supply text; any other source leaves the text empty, and s is
            // the picker that the casts below rely on.
            AssociatedObject.LostFocus += (s, e) =>
                                          {
                                              string text = string.Empty;

                                              if (e.OriginalSource is CalendarButton)
                                              {
                                                  text = ((CalendarButton)e.OriginalSource).Text;
                                              }
                                              else if (e.OriginalSource is RadWatermarkTextBox)
                                              {
                                                  text = ((RadWatermarkTextBox)e.OriginalSource).Text;
                                              }
                                              
                                              DateTime parsedDate;

                                              if (DateTime.TryParse(text, out parsedDate))
                                              {
                                                  // Check date to make sure it isn't before today, if it is, move it forward one year
                                                  while (parsedDate < DateTime.Now.Date)
                                                  {
                                                      parsedDate = parsedDate.AddYears(1);
                                                  }

                                                  ((SmartRadDateTimePicker)s).SelectedValue = parsedDate;
                                              }
                                              else
                                              {
                                                  // The year is appended with no separator, so this
                                                  // parse succeeds only when the text already ends in
                                                  // a form that accepts it, such as a month and day
                                                  // followed by a date separator.
                                                  text = text + DateTime.Now.AddYears(1).Year;

                                                  if (DateTime.TryParse(text, out parsedDate))
                                                  {
                                                      ((SmartRadDateTimePicker)s).SelectedValue = parsedDate;
                                                  }
                                              }
                                          };
        }        
    }
}
