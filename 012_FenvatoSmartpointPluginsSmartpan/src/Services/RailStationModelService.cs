using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;
using Fenvato.Smartpanel.Models.Rail;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Plugins.Smartpanel.Rail.Properties;
using Fenvato.TravelData;
using Fenvato.TravelData.ContentBroker.Helpers;
using Fenvato.TravelData.ContentBroker.Helpers.Serialization;
using ICSharpCode.SharpZipLib.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpanel.Interfaces.Models.Rail;
using Fenvato.Smartpoint.Common;
using Fenvato.TravelData.HostAccess;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Rail.Services
{
    public class RailStationModelService
	{
		#region Singleton

		private static readonly object padlock = new object();
		private static volatile RailStationModelService instance;
		public static RailStationModelService Instance
		{
			get
			{
				if (instance == null)
				{
					lock (padlock)
					{
						if (instance == null)
						{
							instance = new RailStationModelService();
						}
					}
				}
				return instance;
			}
		}

		#endregion

		#region Constants

		private const string configurationDirectory = "Fenvato\\0105.00.Smartpanel.Rail\\";
		private const string railStationsCacheFile = "RailStationsCache.zip";
		private const string railStationsCacheContent = "RailStationsCache.json";
		private const string ZipFileExtension = ".zip";
		private const short ZipCompressLevel = 3;
		private const short ZipBufferChunkSize = 4096;

		#endregion

		#region Variables

		private string cacheFileName;
		private string cacheFilePath;
        private bool isSaving;
        private bool isPendingSave;
		private Dictionary<string, List<RailStationModel>> railStationsCache;
		private long railStationsCacheSize;
		private int railStationsCacheLifeTime;

		#endregion

		#region Constructor
		
		private RailStationModelService()
		{
			try
			{
				this.cacheFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), configurationDirectory);
				this.cacheFileName = Path.Combine(cacheFilePath, railStationsCacheFile);
				CreateCacheFolder();
				this.railStationsCacheLifeTime = Settings.Default.RailStationsCacheLifeTime;
				// The setting is in megabytes. For example, 5 gives 5 × 1,048,576 = 5,242,880
				// bytes. The value is cast to int before it is stored as a long.
				this.railStationsCacheSize = Settings.Default.RailStationsCacheSize * (int)Math.Pow(1024, 2); //convert to bytes
			}
			catch (Exception e)
			{
				// If this fails, the paths, lifetime and size limit keep their default values of
				// null and zero.
				Tracing.LogError(e, string.Format("ERROR while creating RAIL STATIONS cache class: {0}", e.Message));
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Returns a list of RailStationModels based on the search text and vendorCodes
		/// passed in. Will check cache first before performing service call.
		/// Used for searching the RAIL stations in a component.
		/// </summary>
		/// <param name="searchText">Search text to pass to the service if cached search not found</param>
		/// <param name="vendorCodes">Vendor codes to pass to the service</param>
		/// <param name="selectedVendorCode">If selected vendor code, will set it this code on all the items returned from cache or service.</param>
		/// <returns>IList<IRailStationModel> with the filtered search results based on searchText and vendors</returns>
		public HashSet<IRailStationModel> GetRailStationModels(string searchText, List<string> vendorCodes, string selectedVendorCode)
		{
			// Load cache if not loaded already
			if (this.railStationsCache == null)
			{
				LoadRailStationsCache();
			}

			// Check if cache needs to be reset
			CheckCacheResetInterval();

			List<RailStationModel> stations = null;
			// Check if this search text is in cache
			if (!this.railStationsCache.ContainsKey(searchText))
			{
				// Not in cache, so get the stations from service
				stations = GetRailStationModelsFromService(searchText, vendorCodes);
				// Add to the cache the new search key and list of stations
				AddRailStationModelsToCache(searchText, stations);
			}
			else
			{
                // Found in cache, move it to the end of the cache list so it wont get removed in future saves
                MoveToNextItemInCache(searchText);
				stations = this.railStationsCache[searchText];
			}
			
			// Assign Vendor Code to all of them
			stations.ToList().ForEach(rs => rs.VendorCode = selectedVendorCode);

			// Assign items based on Vendor selected
			return new HashSet<IRailStationModel>(stations.Where(r => string.IsNullOrEmpty(selectedVendorCode) || r.VendorStationCodes.ContainsKey(selectedVendorCode)));
        }

        /// <summary>
        /// Load rail stations cache file if it exists and pass the collection to
        /// the private variable railStationsCache.
        /// </summary>
        public void LoadRailStationsCache()
		{
			this.railStationsCache = new Dictionary<string, List<RailStationModel>>();
			if (File.Exists(this.cacheFileName) && new FileInfo(this.cacheFileName).Length > 0)
			{
				if (this.cacheFileName.EndsWith(ZipFileExtension, true, CultureInfo.InvariantCulture))
				{
					using (MemoryStream zipStream = new MemoryStream())
					{
						using (FileStream fileStream = File.OpenRead(this.cacheFileName))
						{
							using (ZipFile zipFile = new ZipFile(fileStream))
							{
								var zipFileEntry = zipFile.GetEntry(railStationsCacheContent);
								if (zipFileEntry == null)
								{
									Tracing.LogWarning(string.Format("{0} not found in zip file", railStationsCacheContent));
									// A file without the JSON entry leaves an empty cache, and the
									// next save overwrites that file.
									return;
								}

								var buffer = new byte[ZipBufferChunkSize];
								using (var stream = zipFile.GetInputStream(zipFileEntry))
								{
									// Copy input stream to memory stream
									StreamUtils.Copy(stream, zipStream, buffer);
								}

								// The stream is rewound after the copy so that deserializing
								// starts at the first byte.
								zipStream.Position = 0;
								this.railStationsCache = SerializerHelper.Instance.DeserializeToType<Dictionary<string, List<RailStationModel>>>(zipStream);
							}
						}
					}
				}				
			}
		}

		/// <summary>
		/// Delete rail stations cache file to force a new search getting new
		/// station information on the next search.
		/// </summary>
		/// <returns>If true, the cache reset was successfull</returns>
		public bool ResetRailStationsCache()
		{
			try
			{
				if (File.Exists(this.cacheFileName))
				{
					var cacheFile = new FileInfo(cacheFileName);
					cacheFile.Delete();
				}

				this.railStationsCache.Clear();
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Get the default station to load when Rail Search component is
		/// first shown.
		/// </summary>
		/// <param name="vendorCode">Vendor code</param>
		/// <returns>RailStationModel based on the city/iata code of the terminal</returns>
		public RailStationModel GetDefaultStation(string vendorCode)
		{
			RailStationModel railStationModel = null;
			var connection = UIHelper.Instance.CurrentTEControl.Connection;
			// The city from the agency information is used when it is present. Otherwise the
			// default availability origin city is used.
			var terminalLocation = connection.HostUserSettings.CurrentAgencyInformation.AAAandAATInformation != null
				? connection.HostUserSettings.CurrentAgencyInformation.AAAandAATInformation.TimeCity
				: connection.HostUserSettings.DefaultAvailabilityOriginCity.Code;

			if (!string.IsNullOrEmpty(terminalLocation))
			{
				// The first station matched for the city's IATA code becomes the default. The
				// result is null if the location is empty or no station is found.
				var railStation = RailStationsHelper.Instance.GetStationsByIATACode(terminalLocation, string.Empty).FirstOrDefault();
				if (railStation != null)
				{
					railStationModel = new RailStationModel(railStation, vendorCode);
				}
			}

			return railStationModel;
		}

		#endregion

		#region Private Methods
		
		private void AddRailStationModelsToCache(string key, List<RailStationModel> railStationModels)
		{
			if (!this.railStationsCache.ContainsKey(key))
			{
				this.railStationsCache.Add(key, railStationModels);
                this.isPendingSave = true;
                SaveRailStationsCacheFileAsync();
            }
		}

        private void SaveRailStationsCacheFileAsync()
        {
            // Only one save loop runs at a time. A change made while a save is running only sets
            // isPendingSave, and the running loop picks it up and writes again.
            if (!isSaving && isPendingSave)
            {
                // The file has to exist before the first save so that its creation time can serve
                // as the start of the cache lifetime.
                CreateCacheFile();
                // The task runs on the current synchronization context, so the loop, the flags and
                // the dictionary are all touched on the caller's thread. The write therefore
                // blocks that thread rather than running alongside it.
                Task.Factory.StartNew(() =>
                {
                    isSaving = true;
                    while (isPendingSave)
                    {
                        // The flag is cleared before writing, so a change made during this write
                        // sets it again and causes one more pass.
                        isPendingSave = false;
                        SaveRailStationsCacheFile();
                    }
                }, System.Threading.CancellationToken.None, TaskCreationOptions.None, TaskScheduler.FromCurrentSynchronizationContext())
                .ContinueWith(r =>
                {
                    if (r.IsFaulted)
                    {
                        Tracing.LogError(r.Exception, string.Format("ERROR while updating RAIL STATIONS cache file: {0}", r.Exception.Message));
                    }
                    // Both flags are reset even after a fault, so the next change can start a new
                    // save.
                    isSaving = false;
                    isPendingSave = false;
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
        }

        private void CreateCacheFile()
        {
            try
            {
                if (!File.Exists(this.cacheFileName))
                {
                    File.Create(this.cacheFileName).Close();
                    File.SetCreationTime(this.cacheFileName, DateTime.Now);
                }
            }
            catch (Exception e)
            {
                Tracing.LogError(e, string.Format("ERROR trying to create RAIL STATIONS cache file: {0}", e.Message));
            }
        }

        private void SaveRailStationsCacheFile()
		{
			// Trimming runs before the file is written, so the entries evicted here are removed
			// from memory too, not only from disk.
			MemoryStream memoryStream = this.CheckCacheMaxSizeAndGetStream();
			CreateCacheFolder();
            CreateCacheFile();

            byte[] contentBytes = memoryStream.ToArray();
			
			// File.Create truncates the existing file instead of replacing it. On NTFS the
			// creation time is kept, so rewriting does not extend the cache lifetime.
			using (FileStream fileStream = File.Create(this.cacheFileName))
			{
				using (ZipOutputStream outputStream = new ZipOutputStream(fileStream))
				{
					// Use compression level
					outputStream.SetLevel(ZipCompressLevel);

					// Create a new entry for our Rail Stations Cache json file
					var entry = new ZipEntry(railStationsCacheContent);
					// The declared size has to equal the bytes copied below, or SharpZipLib
					// rejects the entry when it is closed.
					entry.DateTime = DateTime.Now;
					entry.Size = contentBytes.Length;
					outputStream.PutNextEntry(entry);

					// Change default buffersize
					var buffer = new byte[ZipBufferChunkSize];
					using (var inputStream = new MemoryStream(contentBytes))
					{
						// Copy memory stream to input stream
						StreamUtils.Copy(inputStream, outputStream, buffer);
					}

					outputStream.CloseEntry();
				}
			}
		}

		private void CreateCacheFolder()
		{
			if (!Directory.Exists(this.cacheFilePath))
			{
				Directory.CreateDirectory(this.cacheFilePath);
			}
		}

		/// <summary>
		/// Drops the entry that enumerates first. The code relies on Dictionary giving back entries
		/// in insertion order after the rebuild below, which holds only while no entry has been
		/// removed in place. That order is why the oldest searches are evicted first.
		/// </summary>
		private void RemoveFirstCacheItem()
		{
			// Create List from Dictionary so we can remove first element
			var listRailStationModelService = this.railStationsCache.ToList();
			listRailStationModelService.Remove(listRailStationModelService.First());
			this.railStationsCache.Clear();

			// Rebuilding the dictionary from the list keeps the remaining entries in their old
			// order, so the next eviction again takes the oldest one.
			listRailStationModelService.ForEach(r => this.railStationsCache.Add(r.Key, r.Value));
		}

		private void CheckCacheResetInterval()
		{
			// If the file is missing, GetCreationTime returns a fixed date in 1601. Converted to
			// local time that is always older than any lifetime, so a reset is triggered, which
			// only clears the dictionary.
			var cacheCreatedDate = File.GetCreationTime(this.cacheFileName);

			// Difference of dates is larger than the lifetime, so reset the cache
			if ((DateTime.Now - cacheCreatedDate).TotalHours > railStationsCacheLifeTime)
			{
				// Deleting the file means the next save creates a new one with a fresh creation
				// time, which restarts the lifetime.
				this.ResetRailStationsCache();
			}
		}

		private MemoryStream CheckCacheMaxSizeAndGetStream()
		{
			var memoryStream = new MemoryStream();
			SerializerHelper.Instance.SerializeToStream(memoryStream, this.railStationsCache);

			// Since cache will get larger, keep removing until the max size is whats expected
			while (memoryStream.ToArray().Length > this.railStationsCacheSize)
			{
				this.RemoveFirstCacheItem();

				// Get new memory stream since we removed items from cache
				memoryStream = new MemoryStream();
				SerializerHelper.Instance.SerializeToStream(memoryStream, this.railStationsCache);
			}

			return memoryStream;
		}

        /// <summary>
        /// Moves a hit only one place toward the end, not to the end. An entry searched often
        /// drifts away from the eviction point step by step. Any move marks the cache for saving.
        /// </summary>
        private void MoveToNextItemInCache(string key)
        {
            var listRailStationModelService = this.railStationsCache.ToList();

            if (listRailStationModelService.Any(r => r.Key.Equals(key)))
            {
                // Get item
                var search = listRailStationModelService.First(r => r.Key.Equals(key));

                // Get index
                var index = listRailStationModelService.IndexOf(search);

                // First remove it from list then insert it in the next index if not on last index already
                if (index < listRailStationModelService.Count - 1)
                {
                    listRailStationModelService.Remove(search);

                    ++index;
                    listRailStationModelService.Insert(index, search);
                    this.railStationsCache.Clear();

                    // Dictionary does not have ordering properties so need to enumerate again and add it to the dictionary
                    listRailStationModelService.ForEach(r => this.railStationsCache.Add(r.Key, r.Value));

                    this.isPendingSave = true;
                    SaveRailStationsCacheFileAsync();
                }
            }
        }

		private List<RailStationModel> GetRailStationModelsFromService(string searchText, List<string> vendorCodes)
		{
			var railStationModels = new List<RailStationModel>();

			// Get stations using content broker (Network call)
			Task<List<RailStation>>.Factory
				.StartNew(() => RailStationsHelper.Instance.GetRailStations(searchText, vendorCodes))
				.ContinueWith(t =>
								{
									// ContinueWith runs even if the lookup faulted. In that case
									// t.Result rethrows the exception, and it comes out of the
									// wait.
									t.Result.ForEach(rs => railStationModels.Add(new RailStationModel(rs)));
								}).WaitWithPumping();

			return railStationModels;
		}
		#endregion
	}
}
