namespace TelviNix.RestApi.Interface.Models.References
{
    /// <summary>
    /// An item known to the server by its MId.
    /// </summary>
    public interface IResourceIdentity
    {
        string MId { get; }
    }
}
