/*
 * Holds a thread's outcome, a success flag and error text, set once by the constructor and only
 * read afterwards.
 */
namespace Fenvato.DocumentConverter
{
    public class ThreadEndedEventArgs
    {
        public ThreadEndedEventArgs(bool success, string errorMsg)
        {
            m_success = success;
            m_errorMsg = errorMsg;
        }

        bool m_success;
        public bool Success { get { return m_success; } }

        /// <summary>
        /// Stored exactly as passed, so it may be null.
        /// </summary>
        string m_errorMsg;
        public string ErrorMsg { get { return m_errorMsg; } }
    }    
}
