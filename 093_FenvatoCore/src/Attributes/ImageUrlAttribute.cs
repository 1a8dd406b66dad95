/*
 * Marks a field with an image path; a null or omitted argument falls back to a fixed default
 * resource path, so ImageUrl is never null.
 */
using System;

namespace Fenvato.Core.Attributes
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ImageUrlAttribute : Attribute
    {
        private const string DefaultImageReference = "/Fenvato.Controls;component/Resources/Amenities/blank-amenity.png";

        public ImageUrlAttribute(string imageUrl = null)
        {
            ImageUrl = imageUrl ?? DefaultImageReference;
        }

        public string ImageUrl { get; }
    }
}
