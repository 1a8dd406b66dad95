/*
 * Data classes that mirror the JSON of a Google place search response, with property names
 * matching the JSON keys. RawGooglePlace is the root, and its results list holds one Result per
 * place. Each Result nests a Geometry (a point plus a Viewport box), OpeningHours and a list of
 * Photos.
 */
using System.Collections.Generic;

namespace Fenvato.DataServices.GeoLocation.Models.Raw.GooglePlaceSearch
{
    public class Location
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }

    public class Northeast
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }

    public class Southwest
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }

    public class Viewport
    {
        public Northeast northeast { get; set; }
        public Southwest southwest { get; set; }
    }

    public class Geometry
    {
        public Location location { get; set; }
        public Viewport viewport { get; set; }
    }

    public class OpeningHours
    {
        /// <summary>
        /// This is a plain bool, so a missing open_now reads as false and cannot be told apart from
        /// closed.
        /// </summary>
        public bool open_now { get; set; }
        public List<object> weekday_text { get; set; }
    }

    public class Photo
    {
        public int height { get; set; }
        public List<string> html_attributions { get; set; }
        public string photo_reference { get; set; }
        public int width { get; set; }
    }

    public class Result
    {
        public string formatted_address { get; set; }
        public Geometry geometry { get; set; }
        public string icon { get; set; }
        public string id { get; set; }
        public string name { get; set; }
        public OpeningHours opening_hours { get; set; }
        public List<Photo> photos { get; set; }
        public string place_id { get; set; }
        /// <summary>
        /// This is a non-nullable double, so a place whose JSON has no rating keeps the default of
        /// 0.
        /// </summary>
        public double rating { get; set; }
        public string reference { get; set; }
        public List<string> types { get; set; }
    }

    public class RawGooglePlace
    {
        public List<object> html_attributions { get; set; }
        public List<Result> results { get; set; }
        public string status { get; set; }
    }
}
