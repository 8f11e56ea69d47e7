/*
 * A recipe for one keyboard product. Its JSON-serialized settings hold tolerances, keys, key
 * points, adjacent-point lines and the detect step list. JsonIgnore members are kept as side files
 * in the project folder: the template bitmap and the 3D scan data. OnSaving writes those files,
 * writes one key-name mapping file per detect mode and updates MaterialManager's index. OnLoading
 * reloads the bitmap, fills any missing tolerance entries and links lines to points. 3D data is
 * loaded only on demand through Load3dData.
 */
using Keyboard.Core;
using Keyboard.Core.Json;
using Keyboard.Material;
using Keyboard.Material.Component;
using SeldeVan.Material.Dto;
using SeldeVan.Scan3D;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace SeldeVan.Material
{
    [Serializable]
    public class SeldeVanMaterial : ProjectBase, IDisposable
    {
        /// <summary>
        /// Extension of the key-name mapping files written by SaveKeyNameConfig.
        /// </summary>
        public const string TemplateKeyboardFileExtension = ".keyboard";


        /// <summary>
        /// Joined with KeyItem.Sort to form mapping keys, so Sort 7 gives "Key_7".
        /// </summary>
        public const string AutoGenerateKeyPrefix = "Key_";

        #region property

        private string _name;
        public override string Name
        {
            get => _name;
            set
            {
                if (value != _name)
                {
                    // A name change points ProjectFolder at a subfolder of the manager's Folder.
                    // Touching MaterialManager.Instance here constructs the manager on first use.
                    ProjectFolder = new DirectoryInfo(Path.Combine(MaterialManager.Instance.Folder, value));
                }
                _name = value;
            }
        }

        /// <summary>
        /// Detect results for this recipe go under a subfolder named after it.
        /// </summary>
        [JsonIgnore]
        [Browsable(false)]
        public string ResultRootFolder => Path.Combine(FileDirectory.SavedDetectResultFolder, Name);
        /// <summary>
        /// 物料料号
        /// </summary>
        public string Code { get; set; }



        /// <summary>
        /// pad范本
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public Bitmap Template { get; set; }

        #region 3d

        /// <summary>
        /// 3D采集的数据
        /// </summary>
        [JsonIgnore]
        [Browsable(false)]
        public _3D.Scan3DDataSimple Data3d { get; set; }

        #endregion

        /// <summary>
        /// Both names are relative and are resolved in the project folder by GetFilePath.
        /// </summary>
        private string TemplateImageFileName = "lmi3d.bmp";
        private string Template3dFileName = "lmi3d.data";

        /// <summary>
        /// 基板补偿值
        /// </summary>
        public float BaseCompensationValue { get; set; }

        /// <summary>
        /// 顶针补偿值
        /// </summary>
        public float ThimbleCompensationValue { get; set; }

        /// <summary>
        /// IO端口号
        /// </summary>
        public int IoPort { get; set; }

        /// <summary>
        /// 3D扫描配置
        /// </summary>
        public Scan3DSetting ScanSetting { get; set; } = new Scan3DSetting();

        /// <summary>
        /// 按键公差值
        /// </summary>
        public Dictionary<DetectKeyMode, Dictionary<ToleranceType, ToleranceRange>> ToleranceRanges { get; set; } = new Dictionary<DetectKeyMode, Dictionary<ToleranceType, ToleranceRange>>();


        /// <summary>
        /// SN条码检测配置
        /// </summary>
        public SNCheckConfig SnCheck { get; set; } = new SNCheckConfig();

        /// <summary>
        /// 基准面
        /// </summary>
        public List<KeyBasePlaneItem> KeyBasePlaneItems { get; set; } = new List<KeyBasePlaneItem>();


        /// <summary>
        /// 拍照检测 的按键
        /// </summary>
        public Dictionary<DetectKeyMode, List<KeyItem>> KeyItems { get; set; } = new Dictionary<DetectKeyMode, List<KeyItem>>();


        /// <summary>
        /// 关键点
        /// </summary>
        public Dictionary<DetectKeyMode, List<KeyPointItem>> KeyPoints { get; set; } = new Dictionary<DetectKeyMode, List<KeyPointItem>>();

        /// <summary>
        /// 相邻点
        /// </summary>
        public Dictionary<DetectKeyMode, List<KeyLinePointItem>> AdjacentPoints { get; set; } = new Dictionary<DetectKeyMode, List<KeyLinePointItem>>();

        /// <summary>
        /// 配置检测顺序
        /// </summary>
        public List<SeldeVanStepItem> DetectItems { get; set; } = new List<SeldeVanStepItem>();



        /// <summary>
        /// 相邻搜索点半径
        /// </summary>
        public float AdjacentSearchRadius { get; set; } = 150f;

        /// <summary>
        /// 线最大角度
        /// </summary>
        public float MaxKeyLineAngle { get; set; } = 40;
        /// <summary>
        /// 关键点半径
        /// </summary>
        public float PointRadius { get; set; } = 20;

        public int MinKeySize { get; set; } = 100;
        public PointF PointCorner { get; set; } = new PointF(2, 2);
        #endregion
        public SeldeVanMaterial()
        {
            // A new recipe starts with a tolerance entry for every DetectKeyMode and ToleranceType
            // pair.
            InitToleranceRanges();
        }
        protected override void OnSaving()
        {
            if (Template != null)
                Template?.Save(GetFilePath(TemplateImageFileName), ImageFormat.Bmp);
            // The 3D file is written only when scan data is actually loaded, so an unloaded recipe
            // keeps its existing file.
            if (Data3d?.Data != null)
            {
                var fileName = GetFilePath(Template3dFileName);
                Data3DHelper.SaveData(fileName, Data3d);
            }
            // The 3D data is dropped from the recipe after each save, so Load3dData must run again
            // before it is used.
            Data3d = null;
            SaveKeyNameConfig();
            // The mapping files are written first. The manager index is then updated and written
            // only if name, code or IO port changed.
            MaterialManager.Instance.SaveAllProjects(this);
        }
        protected override void OnLoading()
        {
            // The template is optional, and a missing file leaves Template null.
            if (base.CheckFileExists(TemplateImageFileName))
                Template = base.LoadBitmap(TemplateImageFileName);

            // Saved tables may lack modes or types that the enums now have, so they are filled
            // again after deserialization.
            InitToleranceRanges();
            LinkAdjacentPoints();
        }

        /// <summary>
        /// Links each adjacent-point line to its two points by their Ids.
        /// </summary>
        private void LinkAdjacentPoints()
        {
            foreach (var item in AdjacentPoints)
            {
                var mode = item.Key;
                var lines = item.Value;
                // Every mode in AdjacentPoints must also be a key of KeyPoints, otherwise this
                // indexer throws KeyNotFoundException.
                var points = this.KeyPoints[mode];
                var removeItems = new List<KeyLinePointItem>();
                foreach (var line in lines)
                {
                    line.StartPoint = points.FirstOrDefault(x => x.Id == line.StartPointId);
                    line.EndPoint = points.FirstOrDefault(x => x.Id == line.EndPointId);
                    // A line whose start or end Id matches no point in its mode is dropped.
                    // Removal waits until after the loop because changing the list during foreach
                    // would throw.
                    if (line.StartPoint == null || line.EndPoint == null)
                    {
                        removeItems.Add(line);
                    }
                }
                foreach (var removeItem in removeItems)
                {
                    lines.Remove(removeItem);
                }
            }

        }
        public void Load3dData()
        {
            if (base.CheckFileExists(Template3dFileName))
            {
                // When a file exists, the previous data is disposed before it is replaced.
                Data3d?.Dispose();
                Data3d = null;
                Data3d = Data3DHelper.ReadData(GetFilePath(Template3dFileName));
            }
            // Data3d is never null after this call: a missing file or a null read gives an empty
            // instance.
            if (Data3d == null)
            {
                Data3d = new _3D.Scan3DDataSimple();
            }
        }
        public override object Clone()
        {
            // The serialising copy skips JsonIgnore members: the lines are linked to their points
            // again and the bitmap is copied by hand; Data3d is not copied and stays null in the clone.
            var clone = this.SerializingClone();
            clone.LinkAdjacentPoints();
            clone.Template = Template?.CloneBitmap();
            return clone;
        }

        private void SaveKeyNameConfig()
        {
            try
            {
                foreach (var item in KeyItems)
                {
                    var keys = item.Value;
                    // Modes with a null or empty key list write no file, and any file already
                    // there is left unchanged.
                    if (keys == null || keys.Count == 0) continue;
                    Dictionary<string, string> keyMappingInfos = new Dictionary<string, string>();
                    foreach (var key in keys)
                    {
                        string keyName = $"{AutoGenerateKeyPrefix}{key.Sort}";
                        // Keys sharing a Sort keep the first key's name. With two keys at Sort 3,
                        // only the first becomes "Key_3".
                        if (keyMappingInfos.ContainsKey(keyName)) continue;
                        keyMappingInfos.Add(keyName, key.Name);
                    }
                    // The file is named after the recipe and the mode, as Name_Mode.keyboard, in
                    // the project folder.
                    var fileFullName = GetFilePath($"{this.Name}_{item.Key}{TemplateKeyboardFileExtension}");
                    var json = keyMappingInfos.Serialize();
                    File.WriteAllText(fileFullName, json);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        private void InitToleranceRanges()
        {
            // The first pass adds a table for each missing mode. The second pass adds a default
            // range for each missing type to every table, including tables that were already
            // there. Existing entries are kept.
            foreach (DetectKeyMode mode in Enum.GetValues(typeof(DetectKeyMode)))
            {
                if (!ToleranceRanges.ContainsKey(mode))
                {
                    ToleranceRanges.Add(mode, new Dictionary<ToleranceType, ToleranceRange>());
                }
            }
            foreach (var range in ToleranceRanges.Values)
            {
                foreach (ToleranceType toleranceType in Enum.GetValues(typeof(ToleranceType)))
                {
                    if (!range.ContainsKey(toleranceType))
                    {
                        range.Add(toleranceType, new ToleranceRange { Type = toleranceType });
                    }
                }
            }
        }

        [JsonIgnore]
        [Browsable(false)]
        public DetectKeyMode SummarySettingMode => this.KeyItems.OrderBy(o => o.Value.Count).LastOrDefault().Key;



        public string GetResultSummaryFileName(DateTime? createTime = null)
        {
            var time = createTime ?? DateTime.Now;
            // The configured summary folder is used when set, otherwise the default result folder.
            // Either one is created if missing.
            var dir = string.IsNullOrEmpty(AppConfig.Instance.SummarySave.FolderPath) ? FileDirectory.SavedDetectResultFolder : AppConfig.Instance.SummarySave.FolderPath;
            if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
            // One summary file per recipe per day: name, '#', the date as yyyy-MM-dd, then the
            // configured extension.
            return Path.Combine(dir, $"{this.Name}#{time:yyyy-MM-dd}{AppConfig.Instance.SummarySave.FileExtension}");
        }
        public bool BackupResultSummaryFile()
        {
            try
            {
                var fileName = GetResultSummaryFileName();

                // Having no summary for today counts as success, and nothing is moved.
                if (!File.Exists(fileName)) return true;
                // The backup stays in the same folder with a "backup#HH-mm-ss_" prefix. A second
                // backup within the same second makes File.Move throw, which returns false below.
                var backUpFileName = Path.Combine(Path.GetDirectoryName(fileName), $"backup#{DateTime.Now:HH-mm-ss}_{Path.GetFileNameWithoutExtension(fileName)}{Path.GetExtension(fileName)}");
                File.Move(fileName, backUpFileName);
                return true;
            }
            catch (Exception ex)
            {
                // Failures are reported through MessageCenter and returned as false instead of
                // thrown.
                Keyboard.Core.Message.MessageCenter.Instance.Error($"物料配置保存,备份历史汇总结果出错:" + ex.Message);
                return false;
            }
        }

        public void Dispose()
        {
            Template?.Dispose();
            Data3d?.Dispose();
            // After Dispose, Data3d is null. Load3dData would create it again.
            Data3d = null;
        }
    }
}
