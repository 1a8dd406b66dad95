/*
 * Wraps the outcome of an operation: content on success, or an error code and message on failure,
 * built through Success and Error.
 */
namespace Fenvato.Smartpoint.HybridCommonModule.Models {
    public class OperationResult<T> {
        /// <summary>
        /// Null when the object came from the public constructor and neither factory set it.
        /// </summary>
        public bool? IsSuccess { get; set; }
        public T Content { get; set; }
        public string ErrorMessage { get; set; }
        public string ErrorCode { get; set; }

        public static OperationResult<T> Success<T>(T content) =>
            new OperationResult<T>() { IsSuccess = true, Content = content };

        internal static OperationResult<T> Error(string code, string message) =>
            new OperationResult<T>() { IsSuccess = false, ErrorCode = code, ErrorMessage = message };
    }
}
