namespace Beacon_Configuration_1000_Series.Properties
{
    /// <summary>
    /// The program's resources (Resources.resx). BeaconConfig_Load reads the event icons from them
    /// by name through a ResourceManager of its own.
    /// </summary>
    internal static class Resources
    {
    }
}
