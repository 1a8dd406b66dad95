using System;
using System.IO;
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;
using Newtonsoft.Json;

namespace Fenvato.Core.Services.TestDataProvider
{
    /// <summary>
    /// The test provider: in the writing test mode the answers of the hotel services (a hotel
    /// search, the rules of a rate) are saved to files, and in the reading mode they are read back
    /// from there instead of asking the services. The files are kept in the TestProviderData folder
    /// of the user's temporary folder. Nothing saved gives null.
    /// </summary>
    public static class TestProviderHandler
    {
        private const string HotelsSearchResultFileName = "HotelsSearchResult.json";

        private static readonly JsonSerializerSettings SerializerSettings = new JsonSerializerSettings
        {
            // Members typed as interfaces are read back as the classes that were saved.
            TypeNameHandling = TypeNameHandling.Auto,
            Formatting = Formatting.Indented
        };

        private static string DataFolder => Path.Combine(Path.GetTempPath(), "TestProviderData");

        public static void WriteHotelsSearchResult(HotelSearchResult result)
        {
            Write(HotelsSearchResultFileName, result);
        }

        public static HotelSearchResult ReadHotelsSearchResult()
        {
            return Read<HotelSearchResult>(HotelsSearchResultFileName);
        }

        public static void WriteRateRules(IHotelIdentifier hotelIdentifier, RateInfo rate)
        {
            if (rate == null)
            {
                return;
            }

            Write(RateRulesFileName(hotelIdentifier, rate.RatePlanType), rate);
        }

        public static RateInfo LoadRateRules(IHotelIdentifier hotelIdentifier, string ratePlan)
        {
            return Read<RateInfo>(RateRulesFileName(hotelIdentifier, ratePlan));
        }

        private static string RateRulesFileName(IHotelIdentifier hotelIdentifier, string ratePlan)
        {
            string name = $"RateRules_{hotelIdentifier?.HotelChain}_{hotelIdentifier?.PropertyIdentifier}_{ratePlan}.json";
            foreach (char invalid in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(invalid, '_');
            }

            return name;
        }

        private static void Write(string fileName, object value)
        {
            Directory.CreateDirectory(DataFolder);
            File.WriteAllText(Path.Combine(DataFolder, fileName), JsonConvert.SerializeObject(value, SerializerSettings));
        }

        private static T Read<T>(string fileName) where T : class
        {
            string path = Path.Combine(DataFolder, fileName);
            return File.Exists(path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(path), SerializerSettings) : null;
        }
    }
}
