using UnityEngine;
using UnityEngine.Events;
using EasyMobile.Internal;

namespace EasyMobile
{
    public enum ClipPlayerScaleMode
    {
        None, AutoHeight, AutoWidth
    }


    /// <summary>
    /// A struct, so assignment copies it. A default instance has every string null and isHidden
    /// false, so only fields that are set need filling in.
    /// </summary>
    public struct GiphyUploadParams
    {
        /// <summary>
        /// The local path of the image to upload.
        /// </summary>
        public string localImagePath;

        /// <summary>
        /// You can provide an optional source_image_url parameter which we will try to cache the image from and prefer over any fallback image you provide with file.
        /// </summary>
        public string sourceImageUrl;

        /// <summary>
        /// A string maximum 100 characters long of tags describing the GIF. Multiple tags should be separated by commas.
        /// </summary>
        public string tags;

        /// <summary>
        /// You can optionally provide the URL this gif came from, and we will dynamically fetch the source image if you leave the source_image_url unspecified. 
        /// Images automatically expire, so it's recommended to provide this field to ensure we can refetch the source images later.
        /// </summary>
        public string sourcePostUrl;

        /// <summary>
        /// Optional parameter to set the GIF as hidden in search results.
        /// </summary>
        public bool isHidden;
    }
}
