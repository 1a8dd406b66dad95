using System;
using System.IO;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.Smartpoint.Enterprise.Utilities.Serialization;
using Xunit;

namespace Fenvato.Tests.Enterprise
{
    public class CachedContextSerializationTests : IDisposable
    {
        // The cache folder is the per-user local data folder (no "cacheFolderName" setting in the
        // test host); on Linux that folder follows XDG_DATA_HOME, pointed here at a fresh folder.
        private readonly string dataHome = Path.Combine(Path.GetTempPath(), "enterprise-cache-" + Guid.NewGuid().ToString("N"));
        private readonly string previousDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");

        public CachedContextSerializationTests()
        {
            Directory.CreateDirectory(dataHome);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", previousDataHome);
            Directory.Delete(dataHome, true);
        }

        [Serializable]
        public class NotAModelType
        {
            public string Name { get; set; }
        }

        [Fact]
        public void A_tenant_cache_written_in_binary_is_read_back_with_its_date_record()
        {
            var modified = new DateTime(2020, 5, 17, 10, 30, 15, DateTimeKind.Utc).AddTicks(1234567);
            var writer = new BinarySerializationProvider<Carrier>("TENANT1", true, modified);

            Assert.Equal(true, writer.Serialize(new Carrier { Id = 42 }));

            // The cache folder name holds Windows separators ("Fenvato\Enterprise\"), which XmlReader
            // would read as a URI on Linux: the record is read from a copy under a plain name.
            var recordCopy = Path.Combine(dataHome, "record.xml");
            File.Copy(writer.GetXmlLocation("TENANT1", true), recordCopy);
            var record = new SerializationXmlConfiguration().ReadXml(recordCopy);
            Assert.Equal("TENANT1", record.LicenseKey);
            Assert.True(record.UatMode);
            Assert.Equal(modified.Ticks, record.ModifiedDate.Value.ToUniversalTime().Ticks);

            var reader = new BinarySerializationProvider<Carrier>(string.Empty, false, DateTime.MinValue);
            Assert.Equal(42, reader.Deserialize(new SerializationData("TENANT1", true, null)).Id);
            Assert.Null(reader.Deserialize(new SerializationData("TENANT1", false, null)));
        }

        [Fact]
        public void A_cache_holding_a_type_outside_the_model_is_refused()
        {
            var provider = new BinarySerializationProvider<NotAModelType>("TENANT2", false, DateTime.UtcNow);
            provider.Serialize(new NotAModelType { Name = "x" });

            var refused = Assert.ThrowsAny<Exception>(() => provider.Deserialize(new SerializationData("TENANT2", false, null)));
            Assert.Contains("not allowed", refused.Message);
        }
    }
}
