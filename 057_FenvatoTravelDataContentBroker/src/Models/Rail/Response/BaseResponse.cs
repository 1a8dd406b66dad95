/*
 * Response base with a status and Warnings and Errors lists that start empty rather than null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Fenvato.TravelData.ContentBroker.Models.Rail.Response
{
    public class BaseResponse
    {
        public string Status { get; set; }

        public List<string> Warnings { get; set; } = new List<string>();

        public List<string> Errors { get; set; } = new List<string>();
    }
}
