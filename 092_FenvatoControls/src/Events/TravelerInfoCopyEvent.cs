using Fenvato.Controls.Enums;

namespace Fenvato.Controls.Events
{
    public class TravelerInfoCopyEvent : IControlEvent
    {
        /// <summary>
        /// This event is used to copy travelerInfo content to booking window
        /// </summary>
        /// <param name="commandType">Command type used to generate the command</param>
        /// <param name="textToAdd">Text to be inserted in booking window</param>
        public TravelerInfoCopyEvent(TravelerInfoCommand commandType, string textToAdd)
        {
            // Both values are stored as passed, with no check for null or empty.
            CommandType = commandType;
            TextToBeAdded = textToAdd;
        }

        public string TextToBeAdded { get; private set; }

        public TravelerInfoCommand CommandType { get; private set; }
    }
}
