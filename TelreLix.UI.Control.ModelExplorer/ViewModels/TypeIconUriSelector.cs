/*
 * Maps a type definition's kind to an icon path. For example, a struct gives
 * /TelreLix.UI.Common;component/Images/icons/struct/struct32.ico.
 */
using TelreLix.Domain.Model;

namespace TelreLix.UI.Control.ModelExplorer.ViewModels
{
    public static class TypeIconUriSelector
    {
        /// <summary>
        /// A pack URI path into the TelreLix.UI.Common assembly's resources. Each case appends a
        /// subfolder and a file name to it.
        /// </summary>
        private const string IconFolder = "/TelreLix.UI.Common;component/Images/icons/";

        public static string GetIconUriForType(ITypeDefinition typeDefinition)
        {
            switch (typeDefinition.Type)
            {
                case TypeType.Interface:
                    return IconFolder + "interface/interface32.ico";
                case TypeType.Struct:
                    return IconFolder + "struct/struct32.ico";
                case TypeType.Enum:
                    return IconFolder + "enum/enum32.ico";
                case TypeType.Delegate:
                    return IconFolder + "delegate/delegate32.ico";
                // Any other kind, classes included, falls back to the class icon.
                default:
                    return IconFolder + "class/class32.ico";
            }
        }
    }
}
