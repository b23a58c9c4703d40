/*
 * Declares the registry key field that all Settings accessors share.
 */
namespace Susi.Collections.Config
{
    public partial class Settings
    {
        private static Microsoft.Win32.RegistryKey Registry;
    }
}
