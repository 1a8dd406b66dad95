/*
 * Describes one media item: caption, type, URL, icon URL and nullable height, width and image
 * size; all setters are internal, so only code in the same assembly fills it.
 */
using System;

using Fenvato.TravelData.Domain.Enumerations;
namespace Fenvato.TravelData.Domain.Services
{
    public class MediaItem
    {
        #region public properties

        public string Caption { get; internal set; }

        public int? Height { get; internal set; }

        public string IconUrl { get; internal set; }

        public ImageSizeType? ImageSize { get; internal set; }

        public string Type { get; internal set; }

        public string Url { get; internal set; }

        public int? Width { get; internal set; }
        #endregion

    }
}
