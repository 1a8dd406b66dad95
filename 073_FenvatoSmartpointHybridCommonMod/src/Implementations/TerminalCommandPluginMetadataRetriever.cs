/*
 * Asks the terminal for a plugin list and turns it into WebView plugin models that still need
 * installing or upgrading. TryRetrive sends the command. Normalize filters, joins, repairs and
 * Base64-decodes the response lines. TryParse then splits the text into name;version;endpoint
 * entries and keeps only those that WebViewPlugin recognizes and whose local version file is
 * older, absent or unreadable. Any failure along the way yields an empty array rather than an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Fenvato.Smartpoint.Container;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.HybridCommonModule.Common;
using Fenvato.Smartpoint.HybridCommonModule.Extensions;
using Fenvato.Smartpoint.HybridCommonModule.Interfaces;
using Fenvato.Smartpoint.HybridCommonModule.Models;

namespace Fenvato.Smartpoint.HybridCommonModule.Implementations
{
   public class TerminalCommandPluginMetadataRetriever : IWebViewPluginMetadataRetriever
   {
      private readonly Logger logger = Logger.Create(nameof(TerminalCommandPluginMetadataRetriever));
      /// <summary>
      /// One shared empty result is returned on every failure path, so callers get an array and
      /// never null.
      /// </summary>
      private readonly WebViewPluginModel[] EmptyPlugins = Array.Empty<WebViewPluginModel>();
      /// <summary>
      /// Replacements applied to the joined response before decoding: '&gt;' becomes '=', the
      /// Base64 padding sign; ' ' becomes '%', which Base64Decode trims from the end; and '·'
      /// becomes ';', the field separator TryParse splits on.
      /// </summary>
      private readonly Dictionary<char, char> SpecialCharacters = new Dictionary<char, char> {
         { '>', '=' },
         { ' ', '%' },
         { '·', ';' }
      };
      /// <summary>
      /// The first item is sent as the command; Normalize uses the other two as markers.
      /// </summary>
      private readonly Tuple<string,string,string> Commands = TerminalCommand.ToGetPluginMetadata();

      public WebViewPluginModel[] TryRetrive()
      {
         try 
         {
            logger.LogInfo($"Try to retrieve plugin metadata");

            var (command, page, pcc) = Commands;

            // Each ?. stops at the first missing link and leaves response null, which
            // TryParsePluginModels turns into the empty array.
            var response 
               = UIHelper.Instance?
                  .CurrentTEControl?
                  .Connection?
                  .CommunicationFactory?
                  .SendTerminalCommand(command, page, pcc, string.Empty, string.Empty, false);
            
            var plugins = TryParsePluginModels(response);

            return plugins;
         }
         catch (Exception ex)
         {
            logger.LogError(ex, $"An exception occurred while executing terminal command: {ex.Message}");
            return EmptyPlugins;
         }
      }

      internal WebViewPluginModel[] TryParsePluginModels(ReadOnlyCollection<string> tasResponse)
      {
         if (tasResponse == null || tasResponse.Count == 0)
         {
            logger.LogInfo($"No response from TAS to parse, return empty plugin metadata");
            return EmptyPlugins;
         }

         return TryParse(Normalize(tasResponse));
      }

      private WebViewPluginModel[] TryParse(string normalizedResponse)
      {
         var list = new List<WebViewPluginModel>();
         var allPluginStrs = new List<string>();
         // Entries are separated by either '¦' or '|', and Distinct then drops exact duplicates so
         // each plugin is checked once.
         allPluginStrs.AddRange(normalizedResponse.Split(new[] { '¦', '|' }));
         var uniquePluginStrs = allPluginStrs.Distinct();

         foreach(var pluginStr in uniquePluginStrs)
         {
            var delimitedStr = pluginStr.Split(';');
            // Entries without exactly three fields, and those whose name ends with "SP10.0", are
            // skipped; for example "Pkg;2.0.1;a/b/pkg.zip?x=1" yields the name, version and
            // endpoint.
            if (delimitedStr.Length != 3 || delimitedStr[0].EndsWith("SP10.0"))
            {
               continue;
            }

            var name = delimitedStr[0];
            var version = delimitedStr[1];
            var endpoint = delimitedStr[2];

            var model = WebViewPlugin.TryGetOrDefault(endpoint);
            if(model == null)
            {
               logger.LogInfo($"Plugin {name}, {endpoint} is not a WebView plugin, skipping");
               continue;
            }

            logger.LogInfo($"Plugin {name}, {endpoint} is a WebView plugin");

            // Trailing '%' signs, which can come from the space replacement in Normalize, are cut
            // from the endpoint before it is stored.
            model = model.UpdateWith(name, version, endpoint.TrimEnd('%'));

            if (!NeedsUpgrade(model))
            {
               logger.LogInfo($"Plugin {name} is a WebView plugin, but is already upgraded, skipping");
               continue;
            }

            list.Add(model);
            logger.LogInfo($"Added Plugin Metadata - {model}");
         }

         return list.ToArray();
      }

      private string Normalize(IReadOnlyCollection<string> tasResponse)
      {
         // Lines equal to CoreHelper.Instance.SOM, or containing either marker, are left out. The
         // rest are joined with no separator, so one Base64 payload may span several lines.
         var (_, endsWith, contains) = Commands;
         var normalized = new StringBuilder();
         foreach (var tasStr in tasResponse)
         {
            if (tasStr.Equals(CoreHelper.Instance.SOM))
               continue;

            if (tasStr.Contains(endsWith))
               continue;

            if (tasStr.Contains(contains))
               continue;

            normalized.Append(tasStr);
         }


         foreach (var specialCharacter in SpecialCharacters)
         {
            normalized.Replace(specialCharacter.Key, specialCharacter.Value);
         }

         return TryBase64Decode(normalized.ToString()).TrimEnd('-');
      }

      private string TryBase64Decode(string pluginListStr)
      {
         try
         {
            logger.LogInfo($"Trying to Base64 decode plugin list: {pluginListStr}");
            var decoded = Base64Decode(pluginListStr);
            logger.LogInfo($"Base64 decoded plugin list: {decoded}");
            return decoded;
         }
         catch (Exception ex)
         {
            logger.LogError(ex, System.Diagnostics.Debugger.IsAttached ? ex.StackTrace : "Error while decoding base64 string.");
            // On a decode failure the joined text is returned undecoded, so TryParse still runs on
            // it.
            return pluginListStr;
         }
      }

      private string Base64Decode(string base64EncodedData)
      {
         // Trailing '%' is cut first; a '%' anywhere else makes FromBase64String throw.
         var base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData.TrimEnd('%'));
         return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
      }

      private bool NeedsUpgrade(WebViewPluginModel model)
      {
         if (IsVersionUpgrade(model.PluginVersion, model.LocalPath, GetVersion(model.Endpoint)))
         {
            logger.LogInfo($"Plugin {model.PluginName} v {model.PluginVersion} needs upgrade ");
            return true;
         }

         logger.LogInfo($"Plugin {model.PluginName} needs no upgrade");
         return false;
      }

      private bool IsVersionUpgrade(string pluginVersion, string versionFilePath, string versionFileName)
      {
         try
         {
            var fullPath = System.IO.Path.Combine(versionFilePath, versionFileName);
            if (System.IO.Directory.Exists(versionFilePath) && System.IO.File.Exists(fullPath))
            {
               logger.LogInfo($"Version file {versionFileName} exists");
               string currentVersion;
               using (StreamReader file = System.IO.File.OpenText(fullPath))
               using (JsonTextReader reader = new JsonTextReader(file))
               {
                  JObject versionJson = (JObject)JToken.ReadFrom(reader);
                  currentVersion = (string)versionJson.Property("version").Value;
               }
               logger.LogInfo($"Plugin current version: {currentVersion}, new version: {pluginVersion}");
               // For example, a new version "2.1.0" against a stored "2.0.9" returns true. Equal
               // versions return false, so the plugin is skipped.
               return System.Version.Parse(pluginVersion) > System.Version.Parse(currentVersion);
            }

            logger.LogInfo($"Plugin version file {fullPath} does not exist");
            // A missing folder or file, and any read or parse error below, counts as needing an
            // upgrade.
            return true;
         }
         catch (Exception ex)
         {
            logger.LogError(ex, $"An exception occurred while checking plugin version: {ex.Message}");
            return true;
         }
      }

      private string GetVersion(string endpoint)
      {
         // For "a/b/pkg.zip?x=1" the last segment is "pkg.zip?x=1"; cutting the query gives
         // "pkg.zip", dropping the extension gives "pkg", and the result is "pkg.txt".
         var fileName = endpoint.Split('/').LastOrDefault();
         var nameWoExt = fileName.Split('?').FirstOrDefault();
         var nameWoExtExt = System.IO.Path.GetFileNameWithoutExtension(nameWoExt);
         return $"{nameWoExtExt}.txt";
      }
   }
}
