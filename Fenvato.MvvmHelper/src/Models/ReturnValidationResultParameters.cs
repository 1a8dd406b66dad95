namespace Fenvato.MvvmHelper.Models
{
    /// <summary>
    /// The outcome of a view model's own validation, handed to its view: valid or not, and the
    /// message to show when not.
    /// </summary>
    public class ReturnValidationResultParameters
    {
        public ReturnValidationResultParameters(bool isValid, string errorMessage)
        {
            IsValid = isValid;
            ErrorMessage = errorMessage;
        }

        public bool IsValid { get; private set; }

        public string ErrorMessage { get; private set; }
    }
}
