/*
 * Each property loads its image again from the assembly's embedded resources on every read,
 * through GetImage. GetImage builds the resource name from the namespace prefix, the given name
 * and ".png".
 */
using System.Drawing;

namespace ELRITRA.Properties
{
    /// <summary>
    /// The ribbon icons, read from the PNG files embedded beside this class (blank placeholders).
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// For an unknown name GetManifestResourceStream returns null and Image.FromStream then
        /// fails. The stream is left open because the image needs it for as long as it lives.
        /// </summary>
        private static Image GetImage(string name)
        {
            return Image.FromStream(typeof(Resources).Assembly.GetManifestResourceStream("ELRITRA.Properties." + name + ".png"));
        }

        internal static Image ribbon_application { get { return GetImage("ribbon_application"); } }
        internal static Image ribbon_document { get { return GetImage("ribbon_document"); } }
        internal static Image ribbon_page { get { return GetImage("ribbon_page"); } }
        internal static Image ribbon_shape { get { return GetImage("ribbon_shape"); } }
        internal static Image ribbon_stencil { get { return GetImage("ribbon_stencil"); } }
        internal static Image ribbon_hidden { get { return GetImage("ribbon_hidden"); } }
        internal static Image ribbon_options { get { return GetImage("ribbon_options"); } }
        internal static Image ribbon_help { get { return GetImage("ribbon_help"); } }
    }
}
