/// <summary>
/// Battle report tip: up to this dock level the video is skipped, and the seconds the tip stays without a click.
/// </summary>
public enum WarReportEnum
{
    CloseVideo = 3,
    NotClickClose = 5,
}
