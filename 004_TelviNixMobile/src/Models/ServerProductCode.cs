/*
 * A read-only product code as supplied by the server, offered to selection lists with its id, name
 * and description.
 */
namespace TelviNix.Mobile.Models
{
    public class ServerProductCode : ISelectableItem
    {
        public ServerProductCode(int id, string name, string description)
        {
            Description = description;
            Id = id;
            Name = name;
        }

        public int Id { get; }
        public string Name { get; }
        public string Description { get; }
        public int? ItemId => Id;
        public string ItemDisplayName => Name;
        public string ItemDescription => Description;
    }
}
