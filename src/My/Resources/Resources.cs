using System.Drawing;
using System.Resources;

namespace Calranex.Unity.Connection.RemotePortStatusMonitor.My.Resources
{
    /// <summary>
    /// The images in Resources.resx beside this file.
    /// </summary>
    internal static class Resources
    {
        private static readonly ResourceManager _ResourceManager = new ResourceManager(typeof(Resources).FullName, typeof(Resources).Assembly);

        internal static Bitmap copy_32 { get { return (Bitmap)_ResourceManager.GetObject("copy_32"); } }
        internal static Bitmap binoculars_32 { get { return (Bitmap)_ResourceManager.GetObject("binoculars_32"); } }
        internal static Bitmap help_32 { get { return (Bitmap)_ResourceManager.GetObject("help_32"); } }
        internal static Bitmap cancel_32 { get { return (Bitmap)_ResourceManager.GetObject("cancel_32"); } }
        internal static Bitmap ok_32 { get { return (Bitmap)_ResourceManager.GetObject("ok_32"); } }
    }
}
