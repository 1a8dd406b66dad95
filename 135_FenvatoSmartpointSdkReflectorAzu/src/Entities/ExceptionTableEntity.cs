using System;
using System.Collections.Generic;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Table;

namespace Fenvato.Smartpoint.SdkReflector.AzureTableReporter.Entities
{
    /// <summary>
    /// A table entity for the <see cref="Exception"/> class.
    /// </summary>
    /// <seealso cref="Microsoft.WindowsAzure.Storage.Table.TableEntity" />
    public class ExceptionTableEntity : TableEntity
    {
        /// <summary>
        /// Gets or sets the exception.
        /// </summary>
        /// <value>
        /// The exception.
        /// </value>
        public Exception Exception { get; set; }

        /// <summary>
        /// Initializes a new <see cref="ExceptionTableEntity"/> with the specified exception.
        /// </summary>
        /// <param name="exception">The exception to use for this <see cref="ExceptionTableEntity"/> instance.</param>
        public ExceptionTableEntity(Exception exception) : this(exception, Guid.NewGuid())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExceptionTableEntity" /> class.
        /// </summary>
        /// <param name="exception">The exception to use for this <see cref="ExceptionTableEntity"/> instance.</param>
        /// <param name="partitionKey">The partition key of the table these details should be added to.</param>
        public ExceptionTableEntity(Exception exception, Guid partitionKey)
        {
            // The partition key passed in should match the reporter's method rows so both can be
            // read together by session.
            Exception = exception;
            PartitionKey = partitionKey.ToString();
            // A fresh row key per entity lets exceptions sharing one partition never overwrite
            // each other.
            RowKey = Guid.NewGuid().ToString();
            // The service sets Timestamp on write, so this local value is not what ends up stored.
            Timestamp = DateTime.Now;
        }

        /// <summary>
        /// Serializes the entity, storing the exception as its string representation.
        /// </summary>
        /// <param name="operationContext">The operation context.</param>
        /// <returns>The properties to store.</returns>
        public override IDictionary<string, EntityProperty> WriteEntity(OperationContext operationContext)
        {
            IDictionary<string, EntityProperty> properties = base.WriteEntity(operationContext);
            if (Exception != null)
            {
                properties["Exception"] = new EntityProperty(Exception.ToString());
            }
            return properties;
        }
    }
}
