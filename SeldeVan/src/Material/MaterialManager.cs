/*
 * Keeps the recipe list for SeldeVanMaterial projects. A singleton loads a name-keyed index of
 * SeldeVanMaterialSimple from data.json in Folder, and SaveAllProjects updates it when a recipe is
 * saved. The static Current holds the loaded recipe. Replacing it disposes the previous one and
 * raises ProjectChanged. LoadProject and DeleteProject also store the last project name in
 * AppConfig.
 */
using Keyboard.Core.Message;
using System;
using System.Collections.Generic;
using System.IO;
using Keyboard.Material;
using Keyboard.Core;
using Newtonsoft.Json;

namespace SeldeVan.Material
{
    public class MaterialManager : ProjectManager<SeldeVanMaterial>
    {

        public const string DefaultName = "Untitled";
        /// <summary>
        /// Static, keyed by recipe name, and rebuilt by LoadAllProjects whenever a MaterialManager
        /// is constructed.
        /// </summary>
        public static Dictionary<string, SeldeVanMaterialSimple> Projects;

        #region SingletonInstance
        private static readonly Lazy<MaterialManager> LazyInstance = new Lazy<MaterialManager>(() => new MaterialManager());
        public static MaterialManager Instance => LazyInstance.Value;
        #endregion

        #region Property


        private static SeldeVanMaterial _current;



        public static event EventHandler<SeldeVanMaterial> ProjectChanged;
        #endregion


        #region 
        public static SeldeVanMaterial Current
        {
            get { return _current; }
            private set
            {
                // Assigning the same instance does nothing. Otherwise the old recipe is disposed
                // before the swap, and the event fires even when the new value is null.
                if (value == _current) return;
                _current?.Dispose();
                _current = value;
                OnProjectChanged(_current);
            }
        }
        #endregion

        #region 构造函数


        public MaterialManager()
        {
            // The folder must exist before the index is read and before recipes save into
            // subfolders of it.
            if (!Directory.Exists(Folder)) Directory.CreateDirectory(Folder);
            LoadAllProjects();
        }
        #endregion

        #region Method
        public void SaveAllProjects(SeldeVanMaterial project)
        {
            if (project == null) return;
            bool needSave = false;
            SeldeVanMaterialSimple item;
            // A name not yet in the index gets a new entry and always causes a write.
            if (!Projects.TryGetValue(project.Name, out item))
            {
                item = new SeldeVanMaterialSimple() { Name = project.Name, Code = project.Code, IoPort = project.IoPort };
                needSave = true;
            }
            // The file is written only when the saved recipe is new to the index or its name,
            // code or IO port changed.
            needSave = needSave || (!(item.Name == project.Name && item.Code == project.Code) || item.IoPort != project.IoPort);
            item.Name = project.Name;
            item.Code = project.Code;
            item.IoPort = project.IoPort;
            // Lookup and storage use the current name, so an entry stored under an earlier name is
            // left in the index.
            Projects[item.Name] = item;
            // The in-memory entry is updated either way. Only the file write is skipped.
            if (!needSave) return;
            SaveIndex();
        }

        /// <summary>
        /// Writes the name-keyed index to data.json.
        /// </summary>
        private void SaveIndex()
        {
            var fileFullName = Path.Combine(Folder, "data.json");
            File.WriteAllText(fileFullName, JsonConvert.SerializeObject(Projects));
        }
        private void LoadAllProjects()
        {
            Projects = new Dictionary<string, SeldeVanMaterialSimple>();
            var fileFullName = Path.Combine(Folder, "data.json");
            if (!File.Exists(fileFullName)) return;

            // A file that deserializes to null, such as the text "null", gives an empty index.
            Projects = JsonConvert.DeserializeObject<Dictionary<string, SeldeVanMaterialSimple>>(File.ReadAllText(fileFullName)) ?? new Dictionary<string, SeldeVanMaterialSimple>();
        }

        public override SeldeVanMaterial LoadProject(string name)
        {
            // Current may become null when the base load fails, and that null name is then saved
            // as LastProjectName.
            Current = base.LoadProject(name);
            AppConfig.Instance.LastProjectName = Current?.Name;
            AppConfig.Instance.Save();
            return Current;
        }
        public override SeldeVanMaterial NewProject(string name = DefaultName)
        {
            return base.NewProject(name);
        }
        public override bool DeleteProject(string name)
        {
            var deleted = base.DeleteProject(name);
            // The index entry is removed and the file rewritten only when the base delete
            // succeeded and the name was indexed.
            if (deleted && Projects.Remove(name))
                SaveIndex();
            if (deleted && name == Current?.Name)
            {
                // Deleting the current recipe clears it.
                Current = null;
                // Clearing LastProjectName keeps a deleted recipe from being chosen as the last
                // one used.
                AppConfig.Instance.LastProjectName = string.Empty;
                AppConfig.Instance.Save();
            }
            return deleted;
        }

        private static void OnProjectChanged(SeldeVanMaterial e)
        {
            // The sender is null because the event and Current are static.
            ProjectChanged?.Invoke(null, e);
        }
        #endregion





    }
}
