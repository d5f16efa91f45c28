// Stand-in of the TinyIoC container (outside code, not served as a package): the members that the parts call.
namespace TinyIoC
{
    /// <summary>
    /// Constructor arguments given by parameter name, used instead of what the container would
    /// resolve for those parameters.
    /// </summary>
    public sealed class NamedParameterOverloads : Dictionary<string, object>
    {
        public NamedParameterOverloads()
        {
        }

        public NamedParameterOverloads(IDictionary<string, object> data)
            : base(data)
        {
        }

        public static NamedParameterOverloads FromIDictionary(IDictionary<string, object> data)
        {
            return data as NamedParameterOverloads ?? new NamedParameterOverloads(data ?? new Dictionary<string, object>());
        }
    }
}
