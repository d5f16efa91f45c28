// Stand-in of ServiceStack.Client (not served here): the error that a service client throws for a failed HTTP response.
namespace ServiceStack;

/// <summary>A non-success HTTP response: its status code and the <see cref="ResponseStatus"/> of its body.</summary>
public class WebServiceException : Exception
{
    public WebServiceException(string message)
        : base(message)
    {
    }

    public int StatusCode { get; set; }

    public string StatusDescription { get; set; }

    public string ResponseBody { get; set; }

    public ResponseStatus ResponseStatus { get; set; }

    /// <summary>The server's error code, or the status description when the body has none.</summary>
    public string ErrorCode => this.ResponseStatus?.ErrorCode ?? this.StatusDescription;

    /// <summary>The server's error message, null when the body has none.</summary>
    public string ErrorMessage => this.ResponseStatus?.Message;

    public override string ToString()
    {
        return $"{this.StatusCode} {this.ErrorCode}: {this.ErrorMessage ?? this.Message}{Environment.NewLine}{this.ResponseBody}{Environment.NewLine}{base.ToString()}";
    }
}
