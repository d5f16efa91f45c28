namespace TelviNix.RestApi.Interface.Common
{
    public enum AssetMovement
    {
        Delivered,
        Returned
    }
}
