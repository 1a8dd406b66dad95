using System;
using Microsoft.WindowsAzure.Storage.Table;
using Fenvato.Smartpoint.SdkReflector.Models;

namespace Fenvato.Smartpoint.SdkReflector.AzureTableReporter.Entities
{
    /// <summary>
    /// A table entity for the <see cref="MethodDetails"/> class.
    /// </summary>
    /// <seealso cref="Microsoft.WindowsAzure.Storage.Table.TableEntity" />
    public class MethodDetailTableEntity : TableEntity
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MethodDetailTableEntity" /> class.
        /// </summary>
        /// <param name="methodDetails">The method details to use for this <see cref="MethodDetailTableEntity"/> instance.</param>
        public MethodDetailTableEntity(MethodDetails methodDetails) : this(methodDetails, Guid.NewGuid())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MethodDetailTableEntity" /> class.
        /// </summary>
        /// <param name="methodDetails">The method details to use for this <see cref="MethodDetailTableEntity"/> instance.</param>
        /// <param name="partitionKey">The partition key of the table these details should be added to.</param>
        public MethodDetailTableEntity(MethodDetails methodDetails, Guid partitionKey)
        {


            // The method details argument must not be null, since its fields are read directly
            // here.
            SdkClass = methodDetails.SdkClass;
            SdkMethod = methodDetails.SdkMethod;
            SpngClass = methodDetails.SpngClass;
            SpngMethod = methodDetails.SpngMethod;
            // Gives a single searchable column, for example class Booking and method Save become
            // "Booking.Save".
            SdkMethodDescription = $"{SdkClass}.{SdkMethod}";
            IsConstructor = methodDetails.IsConstructor;
            IsGetter = methodDetails.IsGetter;
            IsSetter = methodDetails.IsSetter;
            // Without a plug-in, the plug-in, organisation, developer, company, user, PCC and
            // region columns stay null and are left out of the stored row.
            if (methodDetails.Plugin != null)
            {
                PluginId = methodDetails.Plugin.Id;
                PluginName = methodDetails.Plugin.PluginName;
                PluginDescription = methodDetails.Plugin.Description;
                OrganisationId = methodDetails.Plugin.Organisation;
                Developer = methodDetails.Plugin.Developer;
                Company = methodDetails.Plugin.Company;
                User = methodDetails.Plugin.User;
                Pcc = methodDetails.Plugin.Pcc;
                Region = methodDetails.Plugin.Region;
            }
            // Assembly details are copied whether or not a plug-in is present.
            AssemblyName = methodDetails.AssemblyName;
            AssemblyVersion = methodDetails.AssemblyVersion;

            // set the keys for this table entity, timestamp is set server side
            PartitionKey = partitionKey.ToString();
            // Each row gets its own key, so InsertOrReplace never replaces an earlier record in
            // practice.
            RowKey = Guid.NewGuid().ToString();
            // This value is only local; the table service overwrites Timestamp when the row is
            // written.
            Timestamp = DateTime.Now;
        }

        /// <summary>
        /// Gets or sets the name of the assembly containing the executed code.
        /// </summary>
        /// <value>
        /// The name of the assembly.
        /// </value>
        public string AssemblyName { get; set; }

        /// <summary>
        /// Gets or sets the assembly version.
        /// </summary>
        /// <value>
        /// The assembly version.
        /// </value>
        public string AssemblyVersion { get; set; }

        /// <summary>
        /// Gets or sets the SDK class being executed.
        /// </summary>
        /// <value>
        /// The SDK class.
        /// </value>
        public string SdkClass { get; set; }

        /// <summary>
        /// Gets or sets the inflight class being executed.
        /// </summary>
        /// <value>
        /// The inflight class.
        /// </value>
        public string SpngClass { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this method is a property getter.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is getter; otherwise, <c>false</c>.
        /// </value>
        public bool IsGetter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this method is a property setter.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is setter; otherwise, <c>false</c>.
        /// </value>
        public bool IsSetter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this method is a constructor.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is constructor; otherwise, <c>false</c> if it is a method.
        /// </value>
        public bool IsConstructor { get; set; }

        /// <summary>
        /// Gets or sets the SDK method being executed.
        /// </summary>
        /// <value>
        /// The SDK method.
        /// </value>
        public string SdkMethod { get; set; }

        /// <summary>
        /// Gets or sets the inflight method being executed.
        /// </summary>
        /// <value>
        /// The inflight method.
        /// </value>
        public string SpngMethod { get; set; }

        /// <summary>
        /// Gets or sets the plugin identifier of the reported method.
        /// </summary>
        /// <value>
        /// The plugin identifier.
        /// </value>
        public string PluginId { get; set; }

        /// <summary>
        /// Gets or sets the organisation identifier of the reported method.
        /// </summary>
        /// <value>
        /// The organisation identifier.
        /// </value>
        public string OrganisationId { get; set; }

        /// <summary>
        /// Gets or sets the name of the developer.
        /// </summary>
        /// <value>
        /// The name of the developer.
        /// </value>
        public string Developer { get; set; }

        /// <summary>
        /// Gets or sets the name of the company.
        /// </summary>
        /// <value>
        /// The name of the company.
        /// </value>
        public string Company { get; set; }

        /// <summary>
        /// Gets or sets the PCC of the reported method.
        /// </summary>
        /// <value>
        /// The PCC.
        /// </value>
        public string Pcc { get; set; }

        /// <summary>
        /// Gets or sets the name of the user.
        /// </summary>
        /// <value>
        /// The name of the user.
        /// </value>
        public string User { get; set; }

        /// <summary>
        /// Gets or sets the region of the reported method.
        /// </summary>
        /// <value>
        /// The region.
        /// </value>
        public string Region { get; set; }

        /// <summary>
        /// Gets or sets the plugin description of the reported method.
        /// </summary>
        /// <value>
        /// The plugin description.
        /// </value>
        public string PluginDescription { get; set; }

        /// <summary>
        /// Gets or sets the name of the plugin.
        /// </summary>
        /// <value>
        /// The name of the plugin.
        /// </value>
        public string PluginName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this is a core/system plugin.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this is a core plugin; otherwise, <c>false</c>.
        /// </value>
        public bool IsCorePlugin { get; set; }

        /// <summary>
        /// Gets or sets the combined method description.
        /// </summary>
        /// <value>
        /// The method description.
        /// </value>
        public string SdkMethodDescription { get; set; }
    }
}
