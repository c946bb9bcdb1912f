namespace Assets.Scripts.src.app.screens.screen
{
    /// <summary>
    /// Campaign modes
    /// </summary>
    public enum CampaignType
    {
        /// <summary>
        /// New campaign for XMas
        /// </summary>
        New,
        /// <summary>
        /// Old campaign for summer school
        /// </summary>
        Old
    }
}
