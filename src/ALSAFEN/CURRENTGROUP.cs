namespace ALSAFEN
{
    /// <summary>
    /// The group of letter blocks used by a level
    /// </summary>
    public enum CURRENTGROUP
    {
        /// <summary>
        /// Level files store these by index, so keep this order.
        /// </summary>
        G_3,
        G_4,
        G_7
    }
}
