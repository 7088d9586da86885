/// <summary>
/// Control of the bundles kept on the device.
/// </summary>
public class LocalBundleControl_bw
{
}
