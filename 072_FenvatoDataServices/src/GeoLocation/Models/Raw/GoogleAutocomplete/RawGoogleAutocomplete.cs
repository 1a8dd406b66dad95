/*
 * Top-level autocomplete response: the list of predictions and the status string.
 */
using System.Collections.Generic;

namespace Fenvato.DataServices.GeoLocation.Models.Raw.GoogleAutocomplete
{
    public class RawGoogleAutocomplete
    {
        public List<Prediction> predictions { get; set; }
        public string status { get; set; }
    }
}
