using System.Collections.ObjectModel;

namespace Fenvato.TravelData.Factory
{
    /// <summary>
    /// An interface for a transaction to save changes to a booking file.
    /// </summary>
    public interface ITransaction
    {
        /// <summary>
        /// Adds a node to the current transaction.
        /// </summary>
        /// <param name="transactionObject">Value of the object to perform the transaction on; must not be a null value.</param>
        /// <param name="action">Value of the operation type to perform during the transaction; must not be a null or invalid value.</param>
        void AddNodeToTransaction<T>(T transactionObject, TransactionAction action);

        /// <summary>
        /// Adds a node to the current transaction.
        /// </summary>
        /// <param name="previousTransactionObject">Value of the object that was previously acted upon and is being modified in this pass; must not be a null value</param>
        /// <param name="transactionObject">Value of the object to perform the transaction on; must not be a null value.</param>
        /// <param name="action">Value of the operation type to perform during the transaction; must not be a null or invalid value.</param>
        void AddNodeToTransaction<T>(T previousTransactionObject, T transactionObject, TransactionAction action);

        /// <summary>
        /// Adds a collection of nodes to the current transaction.
        /// </summary>
        /// <param name="transactionObject">Value of the collection of objects to perform the transaction on; must not be a null value.</param>
        /// <param name="action">Value of the operation type to perform during the transaction; must not be a null or invalid value.</param>
        void AddNodeToTransaction<T>(Collection<T> transactionObject, TransactionAction action);

        /// <summary>
        /// Adds a passenger to the transaction.
        /// </summary>
        /// <param name="transactionObject">Value of the passenger.</param>
        /// <param name="action">Value of the operation type to perform during the transaction; must not be a null or invalid value.</param>
        /// <param name="modifyNameRemark">Value must be true if name inside remark needs to be updated.</param>
        /// <param name="onlyForRestrictedCarrierNameChange">Value must be true if name change is required for 1G restricted carrier only.</param>
        void AddNodeToTransaction(Person transactionObject, TransactionAction action, bool modifyNameRemark, bool onlyForRestrictedCarrierNameChange = false);

        /// <summary>
        /// Adds a passenger to the transaction.
        /// </summary>
        /// <param name="previousTransactionObject">Value of the previous passenger.</param>
        /// <param name="transactionObject">Value of the passenger.</param>
        /// <param name="action">Value of the operation type to perform during the transaction; must not be a null or invalid value.</param>
        /// <param name="modifyNameRemark">Value must be true if name inside remark needs to be updated.</param>
        void AddNodeToTransaction(Person previousTransactionObject, Person transactionObject, TransactionAction action, bool modifyNameRemark);

        /// <summary>
        /// Adds a collection of emails to the transaction.
        /// </summary>
        /// <param name="transactionObject">Value of the emails collection.</param>
        /// <param name="lastEmailNumber">Value of the last email number.</param>
        void AddNodeToTransaction(Collection<Person> transactionObject, int lastEmailNumber);

        /// <summary>
        /// Adds an email to the transaction.
        /// </summary>
        /// <param name="transactionObject">Value of the email.</param>
        /// <param name="lastEmailNumber">Value of the last email number of the email collection.</param>
        void AddNodeToTransaction(Person transactionObject, int lastEmailNumber);

        /// <summary>
        /// Adds email addresses to the transaction.
        /// </summary>
        /// <param name="transactionObject">Value of the email addresses.</param>
        /// <param name="lastEmailNumber">Value of the last email number of the passenger.</param>
        void AddNodeToTransaction(Collection<BookingFileEmailAddress> transactionObject, int lastEmailNumber);

        /// <summary>
        /// Adds a node to the current transaction.
        /// </summary>
        /// <param name="transactionObject">Value of the object to perform the transaction on; must not be a null value.</param>
        /// <param name="segment">Value of the segment.</param>
        /// <param name="action">Value of the operation type to perform during the transaction; must not be a null or invalid value.</param>
        void AddNodeToTransaction<T>(T transactionObject, Segment segment, TransactionAction action);

        /// <summary>
        /// Adds a node to the current transaction.
        /// </summary>
        /// <param name="passenger">Value of the object to perform the transaction on.</param>
        /// <param name="frequentFlyers">Value of the frequent flyers.</param>
        /// <param name="action">Value of the operation type to perform during the transaction; must not be a null or invalid value.</param>
        void AddNodeToTransaction(Person passenger, Collection<FrequentFlyer> frequentFlyers, TransactionAction action);

        /// <summary>
        /// Sends a transaction request to the GWS service for execution.
        /// </summary>
        BookingFileResponse SendTransactionRequest();

        /// <summary>
        /// Clears any currently set up transactions from the stream.
        /// </summary>
        void ClearTransaction();
    }
}
