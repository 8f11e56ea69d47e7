using System;
using System.Drawing;
using System.IO;
using Keyboard.Core.Json;
using Keyboard.Material.Helper;
using Newtonsoft.Json;

namespace Keyboard.Material
{
    /// <summary>
    /// A recipe kept in its own folder (ProjectFolder) as ProjectFileName, beside the files OnSaving
    /// writes there.
    /// </summary>
    public abstract class ProjectBase : ICloneable
    {
        public const string ProjectFileName = "project.json";

        public virtual string Name { get; set; }

        [JsonIgnore]
        public DirectoryInfo ProjectFolder { get; set; }

        /// <summary>
        /// Creates the folder, lets OnSaving write its files, then writes the recipe's JSON.
        /// </summary>
        public virtual void Save()
        {
            Directory.CreateDirectory(ProjectFolder.FullName);
            OnSaving();
            File.WriteAllText(GetFilePath(ProjectFileName), this.Serialize());
        }

        public virtual object Clone() => MemberwiseClone();

        public string GetFilePath(string fileName) => Path.Combine(ProjectFolder.FullName, fileName);

        public bool CheckFileExists(string fileName) => File.Exists(GetFilePath(fileName));

        public Bitmap LoadBitmap(string fileName) => BitmapHelper.LoadBitmap(GetFilePath(fileName));

        protected internal virtual void OnSaving()
        {
        }

        /// <summary>
        /// Runs after the recipe's JSON has been read, so the project can load its other files.
        /// </summary>
        protected internal virtual void OnLoading()
        {
        }
    }
}
