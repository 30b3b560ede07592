namespace WindowsWidgets.Standard.Repository.Azure.Models
{
    /// <summary>
    /// Where a featured item shows on the Featured page.
    /// </summary>
    public enum FeatureType
    {
        Fallback,
        HeroLarge,
        HeroSmall,
    }
}
