/*
 * Holds one error entry: its ErrorType, the node it was reported under and its text, all set by
 * the constructor and changeable later through plain properties.
 */
namespace Fenvato.TravelData
{
    public class ErrorInformation
    {
        private string error;

        private ErrorType errorType;

        string parentNode;

        public ErrorInformation(ErrorType errorType, string parentNode, string error)
        {
            // The constructor assigns through the properties, whose setters only store the value,
            // so null or empty text is accepted unchanged.
            this.ErrorType = errorType;
            this.ParentNode = parentNode;
            this.Error = error;
        }

        public string Error {
            get => error;
            set => error = value;
        }

        public ErrorType ErrorType {
            get => errorType;
            set => errorType = value;
        }

        public string ParentNode {
            get => parentNode;
            set => parentNode = value;
        }
    }
}
