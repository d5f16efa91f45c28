namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// A value entered for a key field (a custom asset info type).
    /// </summary>
    public class KeyFieldValue
    {
        public KeyFieldValue(CustomAssetInfoType type)
        {
            TypeId = type.Id;
            TypeName = type.Name;
        }

        public int TypeId { get; }
        public string TypeName { get; }
        public string Value { get; set; }
    }
}
