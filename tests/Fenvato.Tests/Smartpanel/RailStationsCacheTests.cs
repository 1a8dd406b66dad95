/*
 * Tests that the rail station service loads its zipped cache file from the local application data
 * folder and filters cached stations by carrier. Each test writes the file where the service reads
 * it and calls LoadRailStationsCache on the shared Instance. It then resets the cache in finally
 * so the next test starts empty, and the reset must report success. WriteCache produces the file
 * format: a zip with one JSON entry mapping search text to station lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fenvato.Smartpanel.Models.Rail;
using Fenvato.Smartpoint.Plugins.Smartpanel.Rail.Services;
using Fenvato.TravelData.ContentBroker.Helpers.Serialization;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Fenvato.Tests.Smartpanel
{
    /// <summary>
    /// The rail tab's station search: the stations found for a search text are kept in the rail
    /// stations cache file (RailStationsCache.zip in the tab's local data folder) and served from
    /// it for the carrier chosen on the leg.
    /// </summary>
    public class RailStationsCacheTests
    {
        [Fact]
        public void Stations_of_an_earlier_search_are_served_from_the_cache_for_the_chosen_carrier()
        {
            var cached = new Dictionary<string, List<RailStationModel>>
            {
                {
                    "PAR", new List<RailStationModel>
                    {
                        new RailStationModel { Code = "FRPNO", Name = "Paris Nord", VendorStationCodes = new Dictionary<string, string> { { "SN", "FRPNO" }, { "TL", "PNO" } } },
                        new RailStationModel { Code = "FRPLY", Name = "Paris Gare de Lyon", VendorStationCodes = new Dictionary<string, string> { { "TL", "PLY" } } },
                    }
                },
            };
            // The folder is created if it is missing, so the cache file can be written before the
            // service has ever run.
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Fenvato\\0105.00.Smartpanel.Rail\\");
            Directory.CreateDirectory(folder);
            WriteCache(Path.Combine(folder, "RailStationsCache.zip"), cached);
            try
            {
                RailStationModelService.Instance.LoadRailStationsCache();

                // Both carriers are allowed but SN is chosen: Paris Nord has an SN code and is
                // returned, while Gare de Lyon has only TL and is dropped.
                var stations = RailStationModelService.Instance.GetRailStationModels("PAR", new List<string> { "SN", "TL" }, "SN");

                var station = Assert.Single(stations);
                Assert.Equal("Paris Nord", station.Name);
                // The returned station reports the chosen carrier SN as its vendor code.
                Assert.Equal("SN", station.VendorCode);
            }
            finally
            {
                Assert.True(RailStationModelService.Instance.ResetRailStationsCache());
            }
        }

        [Fact]
        public void An_empty_cache_file_left_by_an_unfinished_save_is_read_as_an_empty_cache()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Fenvato\\0105.00.Smartpanel.Rail\\");
            Directory.CreateDirectory(folder);
            // A zero-length file, as an interrupted save could leave; loading it must not throw.
            File.Create(Path.Combine(folder, "RailStationsCache.zip")).Close();
            try
            {
                Assert.Null(Record.Exception(() => RailStationModelService.Instance.LoadRailStationsCache()));
            }
            finally
            {
                Assert.True(RailStationModelService.Instance.ResetRailStationsCache());
            }
        }

        private static void WriteCache(string file, Dictionary<string, List<RailStationModel>> cache)
        {
            var json = new MemoryStream();
            SerializerHelper.Instance.SerializeToStream(json, cache);
            byte[] content = json.ToArray();
            using (var zip = new ZipOutputStream(File.Create(file)))
            {
                // The entry size is set before writing; disposing the zip stream finishes the
                // archive and closes the file.
                zip.PutNextEntry(new ZipEntry("RailStationsCache.json") { Size = content.Length });
                zip.Write(content, 0, content.Length);
                zip.CloseEntry();
            }
        }
    }
}
