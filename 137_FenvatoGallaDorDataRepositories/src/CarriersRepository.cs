/*
 * Builds the list of non-host carrier models by walking the context's authorizations, their
 * provider credentials, the configured vendor providers and the enabled configured vendors. For
 * each vendor it combines the vendor record, the support flags for the current provider, the
 * enabled configuration actions and the supported settings into one model. A preference marking is
 * added based on the company details for the authorization's product key and the GDS of the
 * current UI connection. Entries are de-duplicated by IATA and PCC code. Any exception is logged,
 * and the carriers gathered before it are still returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Enterprise.LocalModels;
using NHCCarrierContentType = Fenvato.Smartpoint.Enterprise.LocalModels.Enums.NHCCarrierContentType;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.Smartpoint.Enterprise.Model.Model.NonHostContent;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.GallaDor.Data.Interfaces;
using Fenvato.TravelData;

namespace Fenvato.GallaDor.Data.Repositories
{
  /// <summary>
  /// The carriers repository.
  /// </summary>
  public class CarriersRepository : BaseRepository, ICarriersRepository
  {
    /// <summary>
    /// Get carriers list.
    /// </summary>
    /// <returns>
    /// Non host carrier model list.
    /// </returns>
    public List<NonHostCarrierModel> GetCarriers()
    {
      var carriers = new List<NonHostCarrierModel>();

      // One try block wraps all the loops, so the first failure ends the whole walk. For example,
      // a NonHostType code that names no NHCCarrierContentType member makes Enum.Parse throw, and
      // no later vendors are read.
      try
      {
        foreach (var auth in this.context.Authorization)
        {
          foreach (var provider in auth.ProviderCredentials)
          {
            foreach (var configuredVendorProvider in provider.ConfiguredVendorsProvider)
            {
              foreach (var configuredVendor in configuredVendorProvider.ConfiguredVendors.Where(p =>
                p.IsEnabled))
              {
                // The support flags depend on the provider, so only the VendorSupported row whose
                // provider key matches the current credential's provider is used; the first match
                // wins.
                var formCarrierData = configuredVendor.Vendor.VendorSupported.FirstOrDefault(u =>
                  u.ProviderIdFky == provider.ProviderIdFky);
                if (formCarrierData is null)
                {
                  // Vendors with no support row for this provider produce no carrier at all.
                  continue;
                }

                var nonHostCarrier = new NonHostCarrierModel
                {
                  ContentTpe =
                    (NHCCarrierContentType)Enum.Parse(typeof(NHCCarrierContentType),
                      configuredVendor.Vendor.NonHostType.Code),
                  AllowBookOverride = true,
                  Carrier = configuredVendor.Vendor.Description,
                  CarrierHoldType = formCarrierData.IsRealHoldEnabled,
                  Enabled = formCarrierData.IsEnabled,
                  FareFamily = formCarrierData.IsFareFamilyEnabled,
                  IsHostAllFaresEnabled = formCarrierData.IsHostAllFaresEnabled,
                  IsHostPrivateFareEnabled = formCarrierData.IsHostPrivateFareEnabled,
                  IsHostInterlineEnabled = formCarrierData.IsHostInterlineEnabled,
                  IataCode = configuredVendor.Vendor.Code,
                  LowcostProvider = provider.Provider.Code,
                  Modify = formCarrierData.IsModifyEnabled,
                  ModifyAncillary = formCarrierData.IsModifyEnabled,
                  OwnCarrierContentTab = false,
                  PrePay = formCarrierData.IsPrePayEnabled,
                  RailContentTab = false,
                  PccCode = configuredVendorProvider.PccCode,
                  MarkingId = configuredVendorProvider.MarkingId,
                  ProductKey = auth.Product.ProductKey,
                  PrefMarking = GetPrefMarkingByProductKey(auth.Product.ProductKey)
                };

                // Only enabled configuration actions are passed on, so both the Cancel flag and
                // CarrierProperties ignore disabled ones.
                var vendorConfigurationActions =
                  new List<VendorSupportedActions>();
                foreach (var vc in configuredVendor
                  .VendorConfigurationActions.Where(u => u.IsEnabled))
                {
                  vendorConfigurationActions.Add(vc.VendorSupportedActions);
                }

                var cancelAction = false;
                // The match is on the exact, case-sensitive description "Cancel" and takes the
                // first such action; Cancel stays false when there is none.
                var cancelActionRecord =
                  vendorConfigurationActions.FirstOrDefault(x =>
                    x.VendorAction.Description.Equals("Cancel"));
                if (cancelActionRecord is not null)
                {
                  cancelAction = cancelActionRecord.IsActionEnabled;
                }

                nonHostCarrier.Cancel = cancelAction;
                nonHostCarrier.CarrierProperties =
                  this.GetCarrierProperties(vendorConfigurationActions);
                nonHostCarrier.VendorSupportedSetting =
                  this.GetVendorSettings(formCarrierData.VendorSupportedSetting);

                // The first carrier seen for an IATA and PCC pair, compared ignoring case, is kept
                // and later ones are dropped. For example, "xx"/"abc" after "XX"/"ABC" is not
                // added.
                if (!carriers.Any(c =>
                  c.IataCode.Equals(nonHostCarrier.IataCode,
                    StringComparison.InvariantCultureIgnoreCase)
                  && c.PccCode.Equals(nonHostCarrier.PccCode,
                    StringComparison.InvariantCultureIgnoreCase)))
                {
                  carriers.Add(nonHostCarrier);
                }
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        Tracing.LogError(ex,
          "GetCarriers - Unable to load the configured vendors from cache.");
      }

      return carriers;
    }

    /// <summary>
    /// Returns an outer dictionary keyed by vendor code and an inner dictionary mapping setting
    /// description to value.
    /// </summary>
    private Dictionary<string, Dictionary<string, string>> GetVendorSettings(
      ICollection<VendorSupportedSetting> vendorSupportedSetting)
    {
      var vendorSettingsByVendor = new Dictionary<string, Dictionary<string, string>>();
      var vendorSettings = new Dictionary<string, string>();

      // The first pass adds a key for every vendor code so that the indexer in the second pass
      // finds it.
      vendorSupportedSetting.ToList().ForEach(vs =>
      {
        if (!vendorSettingsByVendor.ContainsKey(vs.VendorSupported.Vendor.Code))
        {
          vendorSettingsByVendor.Add(vs.VendorSupported.Vendor.Code, vendorSettings);
        }
      });

      // When the same setting description appears more than once, the later value replaces the
      // earlier one.
      vendorSupportedSetting.ToList().ForEach(vs =>
      {
        if (!vendorSettingsByVendor[vs.VendorSupported.Vendor.Code].ContainsKey(vs.VendorSetting
          .Description))
        {
          vendorSettingsByVendor[vs.VendorSupported.Vendor.Code]
            .Add(vs.VendorSetting.Description, vs.Value);
        }
        else
        {
          vendorSettingsByVendor[vs.VendorSupported.Vendor.Code][vs.VendorSetting.Description] =
            vs.Value;
        }
      });

      return vendorSettingsByVendor;
    }

    /// <summary>
    /// Keys are the vendor action ids as strings. For a duplicate id the first action's enabled
    /// flag is kept, and a null or empty list gives an empty dictionary.
    /// </summary>
    private Dictionary<string, bool> GetCarrierProperties(
      List<VendorSupportedActions> vendorSupportedActions)
    {
      var returnValue = new Dictionary<string, bool>();

      if (vendorSupportedActions != null && vendorSupportedActions.Any())
      {
        vendorSupportedActions.ForEach(vs =>
        {
          if (!returnValue.ContainsKey(vs.VendorAction.Id.ToString()))
          {
            returnValue.Add(vs.VendorAction.Id.ToString(), vs.IsActionEnabled);
          }
        });
      }

      return returnValue;
    }

    /// <summary>
    /// Returns an empty string when there are no company details, no entry for the product key, or
    /// the current GDS is neither Elsavan nor Apollo.
    /// </summary>
    private string GetPrefMarkingByProductKey(string productKey)
    {
      var prefValue = string.Empty;

      if (this.context.CompanyDetails is not null && this.context.CompanyDetails.Any())
      {
        // These maps turn a company's code ("1" or "2") into the prefix for the GDS in use. For
        // example, Apollo code "2" with value "ABC" gives "T-.ABC".
        var tsGdsPrefs = new Dictionary<string, string> { { "1", "DI" }, { "2", "NP" } };
        var apolloGdsPrefs = new Dictionary<string, string> { { "1", "@:5" }, { "2", "T-" } };
        // The product key is compared ignoring case, and the first matching company detail is
        // used.
        var prefDet = this.context.CompanyDetails.FirstOrDefault(cd =>
          cd.Product.ProductKey.Equals(productKey,
            StringComparison.InvariantCultureIgnoreCase));
        if (prefDet is not null)
        {
          // The GDS is read from the current UI connection, not from the authorization, so the
          // result can change with the active connection.
          switch (UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.Gds)
          {
            case Gds.Elsavan:
              prefValue = this.GetFormattedMarking(tsGdsPrefs, prefDet.ElsavanCode,
                prefDet.ElsavanValue);
              break;

            case Gds.Apollo:
              prefValue = this.GetFormattedMarking(apolloGdsPrefs, prefDet.ApolloCode,
                prefDet.ApolloValue);
              break;
          }
        }
        else
        {
          prefValue = string.Empty;
        }
      }

      return prefValue;
    }

    private string GetFormattedMarking(Dictionary<string, string> gdsPrefs, string code,
      string value)
    {
      var formattedMarking = string.Empty;
      // A blank code or value, or a code that is not in the map, produces an empty string rather
      // than a partial marking.
      if (!string.IsNullOrWhiteSpace(code) && !string.IsNullOrWhiteSpace(value)
                                           && gdsPrefs.ContainsKey(code))
      {
        formattedMarking = $"{gdsPrefs[code]}.{value}";
      }

      return formattedMarking;
    }
  }
}
