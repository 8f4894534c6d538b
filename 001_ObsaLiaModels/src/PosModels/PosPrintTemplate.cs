namespace ObsaLia.Models.PosModels;

/// <summary>
/// Print template preview request — the template to render.
/// </summary>
public class PosTemplatePreviewRequest
{
    /// <summary>
    /// The template is passed whole, so an unsaved draft can be previewed.
    /// </summary>
    public PosPrintTemplate Template { get; set; } = new();
}

/// <summary>
/// Print template preview image (PNG base64 at the paper width).
/// </summary>
public class PosTemplatePreview
{
    /// <summary>
    /// Pixel width derived from the template's paper width.
    /// </summary>
    public int WidthPx { get; set; }
    public string ImageBase64 { get; set; } = "";
}
