namespace TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;

/// <summary>
/// Base for tags that print an image; the text-only receipt shows TextOnlyPlaceholder instead.
/// </summary>
public abstract class ImageTemplateTag : TemplateTag
{
    /// <summary>
    /// Sets the height of the image before adjusting it.
    /// </summary>
    public int Height { get; set; }
	public byte[]? ImageBytes { get; set; }
	public abstract string TextOnlyPlaceholder { get; }
}
