/*
 * Carries timing for a policy response; the gateway sets ResponseTime to the provider call's
 * duration.
 */
using System;

namespace Fenvato.PolicyGateway.Models
{
    public class BaseStatisticsModel
    {
        public TimeSpan ResponseTime { get; set; }
    }
}
