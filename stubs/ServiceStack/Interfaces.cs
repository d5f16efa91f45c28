// Stand-in of ServiceStack.Interfaces (not served here): the request/response contracts that the parts use.
namespace ServiceStack;

/// <summary>Marks a request DTO.</summary>
public interface IReturn
{
}

/// <summary>A request DTO whose response is a <typeparamref name="T"/>.</summary>
public interface IReturn<T> : IReturn
{
}

/// <summary>A request DTO with no response body.</summary>
public interface IReturnVoid : IReturn
{
}

/// <summary>A response that carries the error status of its request.</summary>
public interface IHasResponseStatus
{
    ResponseStatus ResponseStatus { get; set; }
}

/// <summary>The error status that the server returns with a failed request.</summary>
public class ResponseStatus
{
    public string ErrorCode { get; set; }

    public string Message { get; set; }

    public List<ResponseError> Errors { get; set; }
}

/// <summary>One error of a <see cref="ResponseStatus"/>.</summary>
public class ResponseError
{
    public string Message { get; set; }
}

/// <summary>The path, with {Property} variables, and the verbs under which the server serves a request DTO.</summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
public class RouteAttribute : Attribute
{
    public RouteAttribute(string path)
        : this(path, null)
    {
    }

    public RouteAttribute(string path, string verbs)
    {
        this.Path = path;
        this.Verbs = verbs;
    }

    public string Path { get; set; }

    /// <summary>Comma-separated verbs; null for all.</summary>
    public string Verbs { get; set; }
}

/// <summary>Describes a member of a request DTO; <see cref="Name"/> is the name it is sent under in a query.</summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = true)]
public class ApiMemberAttribute : Attribute
{
    public string Name { get; set; }

    public string ParameterType { get; set; }

    public string DataType { get; set; }

    public string Description { get; set; }

    public bool IsRequired { get; set; }
}
