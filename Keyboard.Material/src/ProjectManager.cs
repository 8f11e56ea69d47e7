using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Keyboard.Core.Json;

namespace Keyboard.Material
{
    /// <summary>
    /// Keeps one folder per recipe under Folder; a folder holding the recipe's JSON is a recipe.
    /// </summary>
    public class ProjectManager<T> where T : ProjectBase, new()
    {
        public string Folder { get; protected set; } =
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Materials");

        public bool Exist(string name) =>
            !string.IsNullOrWhiteSpace(name) && File.Exists(GetProjectFile(name));

        public List<string> GetProjectNames()
        {
            if (!Directory.Exists(Folder)) return new List<string>();
            return Directory.GetDirectories(Folder).Select(Path.GetFileName).Where(Exist)
                .OrderBy(x => x, StringComparer.OrdinalIgnoreCase).ToList();
        }

        /// <summary>
        /// Reads the recipe of that name, or gives null when there is none.
        /// </summary>
        public virtual T LoadProject(string name)
        {
            if (!Exist(name)) return null;
            var project = File.ReadAllText(GetProjectFile(name)).Deserialize<T>();
            if (project == null) return null;
            project.ProjectFolder = new DirectoryInfo(Path.Combine(Folder, name));
            project.OnLoading();
            return project;
        }

        /// <summary>
        /// A new recipe in memory; it is written by Save.
        /// </summary>
        public virtual T NewProject(string name)
        {
            var project = new T { Name = name };
            project.ProjectFolder = new DirectoryInfo(Path.Combine(Folder, name));
            return project;
        }

        /// <summary>
        /// Removes the recipe's folder with all its files; false when there is no such folder.
        /// </summary>
        public virtual bool DeleteProject(string name)
        {
            if (string.IsNullOrWhiteSpace(name)) return false;
            var folder = Path.Combine(Folder, name);
            if (!Directory.Exists(folder)) return false;
            Directory.Delete(folder, true);
            return true;
        }

        private string GetProjectFile(string name) => Path.Combine(Folder, name, ProjectBase.ProjectFileName);
    }
}
