using System.Drawing;
using Keyboard.Core;

namespace Keyboard.Material.Helper
{
    public static class BitmapHelper
    {
        /// <summary>
        /// Loads a copy of the image file that keeps no hold on the file.
        /// </summary>
        public static Bitmap LoadBitmap(string fileName) => ImageUtility.LoadBitmap(fileName);
    }
}
