/*
 * Defines three folders under the application's base directory and, when Init runs, creates
 * whichever of them are missing.
 */
using System;
using System.IO;

namespace Keyboard.Core
{
    public static class FileDirectory
    {
        /// <summary>
        /// Each path is fixed when the class is first used. It comes from the AppDomain's base
        /// directory, whatever the current working directory is.
        /// </summary>
        public static readonly string SystemImageFolder =
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Images");

        public static readonly string SavedDetectResultFolder =
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Result");

        public static readonly string SavedSPTempFolder =
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ShopFloorTemp");

        public static void Init()
        {
            // Folders are created in order, and the first failure skips the rest. The error is
            // only logged, so callers receive no exception.
            try
            {
                if (!Directory.Exists(SystemImageFolder))
                    Directory.CreateDirectory(SystemImageFolder);

                if (!Directory.Exists(SavedDetectResultFolder))
                    Directory.CreateDirectory(SavedDetectResultFolder);

                if (!Directory.Exists(SavedSPTempFolder))
                    Directory.CreateDirectory(SavedSPTempFolder);
            }
            catch (Exception ex)
            {
                LoggerHelper.Error("Init File Directory Error!", ex);
            }
        }
    }
}
