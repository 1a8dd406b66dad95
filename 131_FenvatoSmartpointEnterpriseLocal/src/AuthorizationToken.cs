/*
 * Holds a claims list and a signature, and reads the license key out of the claims.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Fenvato.Authorization.Core;
using Fenvato.Authorization.Core.Model;

namespace Fenvato.Smartpoint.Enterprise.LocalModels
{
  [Serializable]
  public class AuthorizationToken
  {
    [DataMember]
    public List<Claim> Claims { get; set; }

    public byte[] Signature { get; set; }

    public string LicenseKey
    {
      get
      {
        // SingleOrDefault returns null when no license-key claim exists, throws when two or more
        // exist, and throws if Claims is null.
        var licenseKeyClaim = Claims.SingleOrDefault(c => c.Type == ClaimType.LicenseKey);

        return licenseKeyClaim?.Value;
      }
    }
  }
}
