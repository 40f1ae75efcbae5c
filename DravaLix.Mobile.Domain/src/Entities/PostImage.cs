/*
 * Image links of a post, keyed by size from XtraLarge down to Nano, with values 0 to 5.
 */
using System;
using System.Collections.Generic;

namespace DravaLix.Mobile.Domain.Entities
{
    public class PostImage
    {
        public IDictionary<ImageSize, Uri> ImageUrls { get; set; }
    }

    public enum ImageSize
    {
        XtraLarge,
        Large,
        Medium,
        Small,
        XtraSmall,
        Nano
    }
}
