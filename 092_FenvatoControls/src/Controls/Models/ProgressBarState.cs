/*
 * A bindable progress state holding a maximum, a current value and a status text; each setter
 * notifies only when its value actually changes. The constructor starts it at maximum 100, value 0
 * and empty text. Nothing ties the value to the maximum, so a value above the maximum or below
 * zero is stored as given.
 */
using Caliburn.Micro;
using System;

namespace Fenvato.Controls.Controls.Models
{
    public class ProgressBarState : PropertyChangedBase
    {
        private double progressBarMaximum;
        private string progressBarStateText;
        private double progressBarValue;

        public ProgressBarState()
        {
            ProgressBarMaximum = 100d;
            ProgressBarStateText = string.Empty;
            ProgressBarValue = 0d;
        }

        public double ProgressBarMaximum
        {
            get
            {
                return progressBarMaximum;
            }
            set
            {
                // Equals on the boxed doubles treats NaN as equal to NaN, so assigning NaN again
                // raises no notification.
                if (Equals(progressBarMaximum, value))
                {
                    return;
                }
                progressBarMaximum = value;
                NotifyOfPropertyChange(() => ProgressBarMaximum);
            }
        }

        public string ProgressBarStateText
        {
            get { return progressBarStateText; }
            set
            {
                if (string.Equals(progressBarStateText, value, StringComparison.Ordinal) == true)
                {
                    return;
                }

                progressBarStateText = value;
                NotifyOfPropertyChange(() => ProgressBarStateText);
            }
        }

        public double ProgressBarValue
        {
            get
            {
                return progressBarValue;
            }
            set
            {
                // Comparison is exact, so even a tiny floating-point difference such as 50 versus
                // 50.0000001 raises a notification.
                if (Equals(progressBarValue, value))
                {
                    return;
                }
                progressBarValue = value;
                NotifyOfPropertyChange(() => ProgressBarValue);
            }
        }
    }
}
