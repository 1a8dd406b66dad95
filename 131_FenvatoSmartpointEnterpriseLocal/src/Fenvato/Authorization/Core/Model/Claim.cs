/*
 * Pairs a claim type with its string value, both marked as data members.
 */
using System;
using System.Runtime.Serialization;
using Fenvato.Authorization.Core;

namespace Fenvato.Authorization.Core.Model
{
  [Serializable]
  public class Claim
  {
    [DataMember]
    public string Value { get; set; }

    [DataMember]
    public ClaimType Type { get; set; }
  }
}
