/*
 * Adds a title and an Action delegate to an ignorable message.
 */
using Fenvato.Smartpoint.Enterprise.Models;
using System;

namespace Fenvato.PolicyGateway.Models
{
    public class PolicyMessageModel : IgnorableMessage
    {
        public string Title { get; set; }
        public Action MessageAction { get; set; }
    }
}
