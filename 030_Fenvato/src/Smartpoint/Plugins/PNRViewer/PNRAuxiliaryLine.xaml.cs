/*
 * Builds one display line for an auxiliary (other) segment of a PNR as an inline span. The
 * constructor formats the start date, then FillData composes the text from the end date and the
 * description. It keeps the first 38 characters in InfoAuxiliar and appends any remainder as
 * indented continuation lines. Only after that does it set the data context to the instance
 * itself, so bindings read the finished values.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
    /// <summary>
    /// Interaction logic for PNRAuxiliaryLine.xaml
    /// </summary>
    public partial class PNRAuxiliaryLine : Span
    {
        #region properties

        public Fenvato.TravelData.OtherSegment AuxiliarSegment { get; private set; }

        public string StartDateTime { get; private set; }

        public string EndDateTime { get; private set; }

        public string InfoAuxiliar { get; private set; }

        #endregion

        public PNRAuxiliaryLine(Fenvato.TravelData.OtherSegment auxiliarSegment)
        {
            InitializeComponent();
            AuxiliarSegment = auxiliarSegment;
            StartDateTime = Common.formatedDate(AuxiliarSegment.StartDateTime);

            FillData();

            this.DataContext = this;
        }

        private void FillData()
        {
            string temp = "";
            
            // DateTime.MinValue is treated as "no end date", so the OUT part is left out.
            if (AuxiliarSegment.EndDateTime != DateTime.MinValue)
            {
                temp += "OUT" + Common.formatedDate(AuxiliarSegment.EndDateTime);
            }
            if (AuxiliarSegment.Description != null)
            {
                temp += AuxiliarSegment.Description;
            }
            // Wrapping rule: with 100 characters of text, 38 go to InfoAuxiliar and the other 62
            // become one indented line of 60 and one of 2.
            if (temp.Length <= 38)
            {
                InfoAuxiliar = temp;
            }
            else if (temp.Length > 38)
            {
                InfoAuxiliar = temp.Substring(0, 38);
                temp = temp.Substring(38);

                while (temp.Length > 0)
                {
                    this.Inlines.Add(new LineBreak());
                    if (temp.Length > 60)
                    {
                        this.Inlines.Add("    " + temp.Substring(0, 60));
                        temp = temp.Substring(60);
                    }
                    else
                    {
                        this.Inlines.Add("    " + temp);
                        return;
                    }
                }
            }
        }

    }
}
