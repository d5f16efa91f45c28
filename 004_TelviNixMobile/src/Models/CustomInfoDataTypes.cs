namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Values 7 to 9 are option lists that read their choices from different sources.
    /// </summary>
    public enum CustomInfoDataTypes
    {
        /// <summary>
        /// Unknown is 0, so a type that was never set reads as Unknown.
        /// </summary>
        Unknown = 0,
        String = 1,
        Integer = 2,
        Date = 3,
        Decimal = 4,
        Boolean = 5,
        OptionList = 6,

        /// <summary>
        /// OptionList but the data will be stored in the CustomAssetInfoTypeOptions tables.
        /// </summary>
        CustomAssetOptionList = 7,

        /// <summary>
        /// OptionList, though the data will be stored in the AvailableCustomAssetInfoOptions Table
        /// </summary>
        CustomAssetInfoTypeOptionList = 8,

        /// <summary>
        /// Option list composed of branch location details, however doesn't use the CustomAssetInfoTypeOptions tables.
        /// </summary>
        BranchLocationList = 9
    }
}
