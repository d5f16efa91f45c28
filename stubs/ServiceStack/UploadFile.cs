// Stand-in of ServiceStack.Client (not served here): a file that a service client uploads with a request.
namespace ServiceStack;

/// <summary>A file to upload: its name, content stream and MIME type.</summary>
public class UploadFile
{
    public UploadFile(string fileName, Stream stream, string contentType)
    {
        this.FileName = fileName;
        this.Stream = stream;
        this.ContentType = contentType;
    }

    public string FileName { get; set; }

    public Stream Stream { get; set; }

    public string ContentType { get; set; }
}
