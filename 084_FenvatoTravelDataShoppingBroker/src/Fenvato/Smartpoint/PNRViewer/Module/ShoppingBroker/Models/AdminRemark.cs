/*
 * Holds one administrative remark entry: its command and remark text, whether it is selected, and
 * whether it repeats per passenger or per booking. All of these are plain read-write properties
 * over backing fields.
 */
using System.Xml.Serialization;


namespace Fenvato.Smartpoint.PNRViewer.Module.ShoppingBroker.Models
{
    public class AdminRemark
    {
        bool selected;

        public bool Selected
        {
            get { return selected; }
            set { selected = value; }
        }

        string command;

        public string Command
        {
            get { return command; }
            set { command = value; }
        }

        string remark;

        public string Remark
        {
            get { return remark; }
            set { remark = value; }
        }

        bool repeatPerPassenger;

        public bool RepeatPerPassenger
        {
            get { return repeatPerPassenger; }
            set { repeatPerPassenger = value; }
        }

        bool repeatPerBooking;

        public bool RepeatPerBooking
        {
            get { return repeatPerBooking; }
            set { repeatPerBooking = value; }
        }

        /// <summary>
        /// Starts as an unselected entry with empty command and remark texts, and
        /// RepeatPerPassenger set to false. RepeatPerBooking keeps its bool default of false.
        /// </summary>
        public AdminRemark()
        {
            this.Selected = false;
            this.Remark = "";
            this.Command = "";
            this.RepeatPerPassenger = false;
        }

        /// <summary>
        /// The repeatPerEachPassenger argument sets RepeatPerPassenger and repeatPerEachFare sets
        /// RepeatPerBooking. The command and remark strings are stored as given, including null.
        /// </summary>
        public AdminRemark(bool selected, bool repeatPerEachPassenger, bool repeatPerEachFare, string command, string remark)
        {
            this.Selected = selected;
            this.Command = command;
            this.Remark = remark;
            this.RepeatPerPassenger = repeatPerEachPassenger;
            this.RepeatPerBooking = repeatPerEachFare;
        }
    }
}
