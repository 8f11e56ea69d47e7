/*
 * Holds the results of one keyboard inspection. Key, point, adjacent-point and base-plane results
 * are collected into a DetectItemResult for each process step, and a DetectResult keys those items
 * by step number for one serial number. DetectResult.SaveAsync writes the whole result as JSON
 * into a dated per-material folder, passes it to ResultStorageProvider, and then lets each item
 * save its 3D scan data and images into the same folder. Load and LoadList read the JSON back, but
 * members marked JsonIgnore stay empty until LoadDetectImages reloads the scan data. Both
 * containers release their scan data and bitmaps in Dispose.
 */
using Keyboard.Core;
using Keyboard.Core.Json;
using Keyboard.Material.Component;
using SeldeVan.Material;
using SeldeVan.Scan3D;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace SeldeVan.Detect
{
    /// <summary>
    /// 按键检测的结果数据
    /// </summary>
    public class KeyResult : BaseRoiResult
    {
        /// <summary>
        /// 按键配置(为按键检测任务前用户配置的按键数据)
        /// </summary>
        [Category("C-按键配置")]
        [Description("按键配置")]
        [Browsable(true)]
        [ReadOnly(true)]
        [JsonIgnore]
        [TypeConverter(typeof(Keyboard.Material.PropertyConverter.SorterObjectConverter))]
        public KeyItem KeyData { get; set; }

        /// <summary>
        /// 检测到的按键Id(来自KeyData)
        /// </summary>
        [Category("A-基础信息")]
        [Description("按键Id")]
        [Browsable(true)]
        [ReadOnly(true)]
        public string Id { get; set; }

        /// <summary>
        /// 检测到的按键名称(来自KeyData)
        /// </summary>
        [Category("A-基础信息")]
        [Description("按键名称")]
        [Browsable(true)]
        [ReadOnly(true)]
        public string Name { get; set; }

        /// <summary>
        /// 按键中心坐标(来自KeyData)
        /// </summary>
        [Category("A-基础信息")]
        [Description("按键中心点")]
        [Browsable(true)]
        [ReadOnly(true)]
        public PointF Location { get; set; }

        /// <summary>
        /// 按键尺寸(来自KeyData)
        /// </summary>
        [Category("A-基础信息")]
        [Description("按键尺寸(宽)")]
        [Browsable(true)]
        [ReadOnly(true)]
        public float Width { get; set; }

        /// <summary>
        /// 按键尺寸(来自KeyData)
        /// </summary>
        [Category("A-基础信息")]
        [Description("按键尺寸(高)")]
        [Browsable(true)]
        [ReadOnly(true)]
        public float Height { get; set; }

        /// <summary>
        /// 按键高度平均值(mm)
        /// </summary>
        [Category("B-检测结果")]
        [Description("按键平均高度")]
        [Browsable(true)]
        [ReadOnly(true)]
        public float ZAverage { get; set; }

        /// <summary>
        /// 按键倾斜平均值(°)
        /// </summary>
        [Category("B-检测结果")]
        [Description("按键平均倾斜")]
        [Browsable(true)]
        [ReadOnly(true)]
        public float TiltAverage => Tilts == null || Tilts.Length == 0 ? 0 : Tilts.Average(x => x.Value);

        /// <summary>
        /// 按键最大倾斜值(°)(绝对值最大的倾斜)
        /// </summary>
        [Category("B-检测结果")]
        [Description("按键最大倾斜")]
        [Browsable(true)]
        [ReadOnly(true)]
        public float TiltMax => Tilts == null || Tilts.Length == 0 ? 0 : Tilts.OrderByDescending(o => Math.Abs(o.Value)).First().Value;

        /// <summary>
        /// Holds the height differences between clockwise-adjacent measuring points of this key.
        /// TiltAverage and TiltMax are recomputed from it on every read, and both return 0 when it
        /// is null or empty. Example: values 0.2, -0.5 and 0.3 give a TiltAverage of 0 and a
        /// TiltMax of -0.5, because TiltMax orders by absolute value but returns the signed value.
        /// </summary>
        [Category("B-检测结果")]
        [Description("顺时针相邻点之间的倾斜值")]
        [Browsable(true)]
        [ReadOnly(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public KeyAdjacentPointResult[] Tilts { get; set; }

        /// <summary>
        /// Stored exactly as assigned; unlike TiltMax it is not derived from Tilts, so it keeps its
        /// value when Tilts changes.
        /// </summary>
        [Category("B-检测结果")]
        [Description("最大倾斜NG")]
        [Browsable(true)]
        [ReadOnly(true)]
        public bool IsTiltNG { get; set; }

        /// <summary>
        /// 是否NG
        /// </summary>
        [Category("B-检测结果")]
        [Description("是否NG")]
        [Browsable(true)]
        [ReadOnly(true)]
        public bool IsNG { get; set; }

        /// <summary>
        /// Json.NET uses this parameterless constructor when reading data.json back; KeyData then
        /// stays null because it is excluded from JSON.
        /// </summary>
        public KeyResult()
        {

        }

        /// <summary>
        /// Copies the display fields from the configured key so that they survive a JSON round
        /// trip, since KeyData itself is JsonIgnore. ZAverage, Tilts and both NG flags stay at
        /// their defaults for detection to fill. A null data throws NullReferenceException at the
        /// first copy.
        /// </summary>
        public KeyResult(KeyItem data)
        {
            KeyData = data;

            Id = data.Id;
            Name = data.Name;
            Location = data.Location;
            Width = data.Width;
            Height = data.Height;
        }
    }

    /// <summary>
    /// 按键检测的点位结果数据
    /// </summary>
    public class KeyPointResult : BaseRoiResult
    {
        /// <summary>
        /// Id
        /// </summary>
        [Category("A-基础信息")]
        [Description("测量点Id")]
        [Browsable(true)]
        [ReadOnly(true)]
        public string Id { get; set; }

        /// <summary>
        /// 测量点所属按键Id
        /// </summary>
        [Category("A-基础信息")]
        [Description("测量点所属按键Id")]
        [Browsable(true)]
        [ReadOnly(true)]
        public string KeyId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [Category("A-基础信息")]
        [Description("测量点名称")]
        [Browsable(true)]
        [ReadOnly(true)]
        public string Name { get; set; }

        /// <summary>
        /// 坐标
        /// </summary>
        [Category("A-基础信息")]
        [Description("测量点坐标")]
        [Browsable(true)]
        [ReadOnly(true)]
        public PointF Location { get; set; }

        /// <summary>
        /// 位置类型
        /// </summary>
        [Category("A-基础信息")]
        [Description("测量点位置")]
        [Browsable(true)]
        [ReadOnly(true)]
        public PointLocation LocationType { get; set; }

        /// <summary>
        /// 检测半径
        /// </summary>
        [Category("A-基础信息")]
        [Description("测量点检测半径")]
        [Browsable(true)]
        [ReadOnly(true)]
        public float Radius { get; set; }

        /// <summary>
        /// 高度(mm)
        /// </summary>
        [Category("B-检测结果")]
        [Description("测量点高度")]
        [Browsable(true)]
        [ReadOnly(true)]
        public float ZValue { get; set; }

        /// <summary>
        /// Lmi测量高度值(mm)
        /// </summary>
        [Category("B-检测结果")]
        [Description("Lmi测量高度值")]
        [Browsable(true)]
        [ReadOnly(true)]
        public float LmiZValue { get; set; }

        /// <summary>
        /// 是否NG
        /// </summary>
        [Category("B-检测结果")]
        [Description("是否NG")]
        [Browsable(true)]
        [ReadOnly(true)]
        public bool IsNG { get; set; }

        /// <summary>
        /// 在整体列表中的顺序
        /// </summary>
        [Category("B-检测结果")]
        [Description("序号")]
        [Browsable(true)]
        [ReadOnly(true)]
        public int Sequence { get; set; }

        /// <summary>
        /// 测量点配置
        /// </summary>
        [Category("C-测量点配置")]
        [Description("测量点配置")]
        [Browsable(true)]
        [ReadOnly(true)]
        [JsonIgnore]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public KeyPointItem KeyPointData { get; set; }

        public KeyPointResult()
        {

        }

        /// <summary>
        /// Follows the same pattern as KeyResult. Identity, geometry and Sequence are copied from
        /// the configuration, KeyPointData is kept only in memory, and ZValue, LmiZValue and IsNG
        /// start at their defaults.
        /// </summary>
        public KeyPointResult(KeyPointItem data)
        {
            KeyPointData = data;
            Id = data.Id;
            KeyId = data.KeyId;
            Name = data.Name;
            Location = data.Location;
            Radius = data.Radius;
            LocationType = data.LocationType;
            Sequence = data.Sequence;
        }
    }

    /// <summary>
    /// 按键公差检测结果数据
    /// </summary>
    public class KeyAdjacentPointResult : BaseRoiResult
    {
        /// <summary>
        /// 公差点名称
        /// </summary>
        [Category("A-基础信息")]
        [Description("名称")]
        [Browsable(true)]
        [ReadOnly(true)]
        public string Name { get; set; }

        /// <summary>
        /// 所属按键Id
        /// </summary>
        [Category("A-基础信息")]
        [Description("所属按键Id")]
        [Browsable(false)]
        [ReadOnly(true)]
        public string KeyId { get; set; }

        /// <summary>
        /// 公差类型
        /// </summary>
        [Category("A-基础信息")]
        [Description("类型")]
        [Browsable(false)]
        [ReadOnly(true)]
        public ToleranceType Type { get; set; }

        /// <summary>
        /// 起始点坐标
        /// </summary>
        [Category("A-基础信息")]
        [Description("起始点坐标")]
        [Browsable(true)]
        [ReadOnly(true)]
        public PointF Start { get; set; }

        /// <summary>
        /// 结束点坐标
        /// </summary>
        [Category("A-基础信息")]
        [Description("结束点坐标")]
        [Browsable(true)]
        [ReadOnly(true)]
        [TypeConverter(typeof(Keyboard.Material.PropertyConverter.PointFConverter))]
        public PointF End { get; set; }

        /// <summary>
        /// 相邻点高度差
        /// </summary>
        [Category("B-检测结果")]
        [Description("相邻点高度差")]
        [Browsable(true)]
        [ReadOnly(true)]
        public float Value { get; set; }

        /// <summary>
        /// 是否NG
        /// </summary>
        [Category("B-检测结果")]
        [Description("是否NG")]
        [Browsable(true)]
        [ReadOnly(true)]
        public bool IsNG { get; set; }

        public KeyAdjacentPointResult()
        {

        }

        /// <summary>
        /// Only the segment end points are set; Name, KeyId, Type, Value and IsNG must be assigned
        /// afterwards.
        /// </summary>
        public KeyAdjacentPointResult(PointF start, PointF end)
        {
            Start = start;
            End = end;
        }

        public override string ToString()
        {
            return "";
        }
    }

    /// <summary>
    /// 按键基准图检测结果
    /// </summary>
    public class KeyBasePlaneResult : BaseRoiResult
    {
        /// <summary>
        /// 基准Id
        /// </summary>
        [Category("A-基础信息")]
        [Description("基准点Id")]
        [Browsable(true)]
        [ReadOnly(true)]
        public string Id { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [Category("A-基础信息")]
        [Description("基准点名称")]
        [Browsable(true)]
        [ReadOnly(true)]
        public string Name { get; set; }

        /// <summary>
        /// 中心坐标
        /// </summary>
        [Category("A-基础信息")]
        [Description("基准中心点")]
        [Browsable(true)]
        [ReadOnly(true)]
        public PointF Location { get; set; }

        /// <summary>
        /// 按键尺寸(宽)
        /// </summary>
        [Category("A-基础信息")]
        [Description("基准点尺寸(宽)")]
        [Browsable(true)]
        [ReadOnly(true)]
        public float Width { get; set; }

        /// <summary>
        /// 按键尺寸(高)
        /// </summary>
        [Category("A-基础信息")]
        [Description("基准点尺寸(高)")]
        [Browsable(true)]
        [ReadOnly(true)]
        public float Height { get; set; }

        /// <summary>
        /// Lmi测量高度值(mm)
        /// </summary>
        [Category("B-检测结果")]
        [Description("Lmi测量高度值")]
        [Browsable(true)]
        [ReadOnly(true)]
        public float ZValue { get; set; }

        public KeyBasePlaneResult()
        {
            
        }

        /// <summary>
        /// Copies identity and geometry but, unlike the other result types, keeps no reference to
        /// the configuration item; ZValue starts at 0.
        /// </summary>
        public KeyBasePlaneResult(KeyBasePlaneItem data)
        {
            Id = data.Id;
            Name = data.Name;
            Location = data.Location;
            Width = data.Width;
            Height = data.Height;
        }
    }

    /// <summary>
    /// 检测单项步骤的结果数据
    /// </summary>
    public class DetectTaskElapsed
    {
        /// <summary>
        /// 步骤序号
        /// </summary>
        public int Index { get; set; }
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime StartTime { get; set; } = DateTime.Now;
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime EndTime { get; set; } = DateTime.Now;
        /// <summary>
        /// 耗时，单位ms
        /// </summary>
        public double ElapsedMilliseconds { get; set; }
    }

    /// <summary>
    /// 检测项结果数据
    /// </summary>
    public class DetectItemResult : IDisposable
    {
        /// <summary>
        /// 结果文件名
        /// </summary>
        public const string ResultRoiFileName = "roi.bmp";

        /// <summary>
        /// 结果文件名
        /// </summary>
        public const string ResultKeyFileName = "key.csv";

        /// <summary>
        /// 结果文件名
        /// </summary>
        public const string ResultKeyLineFileName = "keyLine.csv";

        /// <summary>
        /// 结果文件名
        /// </summary>
        public const string ResultKeySummaryFileName = "keyboard.csv";

        /// <summary>
        /// 物料序列号
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// 流程号
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// 3D数据
        /// </summary>
        [JsonIgnore] 
        public Base3DScanData Data3D { get; set; }

        /// <summary>
        /// True when there is no 3D data or the data reports itself as an error. Data3D is not
        /// serialized, so a result loaded from JSON reports true until LoadData fills it.
        /// </summary>
        [JsonIgnore] 
        public bool Scan3DError => Data3D == null || Data3D.IsErrorData;

        /// <summary>
        /// 采集3D数据用时
        /// </summary>
        public int Scan3DElapsed { get; set; }

        /// <summary>
        /// 检测用时
        /// </summary>
        public int DetectElapsed { get; set; }

        /// <summary>
        /// 检测时的额外偏移量计算方程
        /// </summary>
        public Data3dPlaneFactorStruct KeyPlaneFactor { get; set; }

        /// <summary>
        /// 结果图像
        /// </summary>
        [JsonIgnore] 
        public Bitmap ResultBitmap { get; set; }

        /// <summary>
        /// 检测到的按键数据结果(来自算法检测)
        /// </summary>
        public List<KeyResult> Keys { get; set;  } = new List<KeyResult>();

        /// <summary>
        /// 检测到的按键点坐标数据(来自算法检测)
        /// </summary>
        public List<KeyPointResult> KeyPoints { get; set; } = new List<KeyPointResult>();

        /// <summary>
        /// 检测到的按键间公差检测结果(来自算法检测)
        /// </summary>
        public List<KeyAdjacentPointResult> KeyAdjacent { get; set; } = new List<KeyAdjacentPointResult>();

        /// <summary>
        /// 检测到的基准结果(来自算法检测)
        /// </summary>
        public List<KeyBasePlaneResult> BasePlanes { get; set; } = new List<KeyBasePlaneResult>();

        /// <summary>
        /// 是否NG
        /// </summary>
        public bool IsNG { get; set; }

        /// <summary>
        /// 最后一次出错原因
        /// </summary>
        public string LastError { get; set; }

        /// <summary>
        /// 采集数据是否落成硬盘数据
        /// </summary>
        [JsonIgnore] 
        public bool IsSavedData { get; private set; }


        public DateTime FinishedTime { get; set; }

        public bool IsCancel { get; set; }

        public DetectKeyMode DetectMode { get; set; }

        /// <summary>
        /// Returns an already completed task, without saving, when the data was saved before or
        /// AppConfig's OperatingMode is non-zero. Otherwise it runs SaveData on the thread pool.
        /// The mode check exists only here, so DetectResult.SaveAsync, which calls SaveData
        /// directly, writes data in any mode.
        /// </summary>
        public Task SaveDataAsync(string saveFolder)
        {
            if (IsSavedData || AppConfig.Instance.OperatingMode != 0) return Task.FromResult(false);
            return Task.Run(() => SaveData(saveFolder));
        } 

        /// <summary>
        /// Writes the 3D scan data into saveFolder, then optionally the raw images and the result
        /// bitmap. IsSavedData is set at the end whatever the outcome, so every later call returns
        /// false without writing again.
        /// </summary>
        public bool SaveData(string saveFolder)
        {
            if (IsSavedData) return false;

            var tk = Environment.TickCount;
            var dir = new DirectoryInfo(saveFolder);
            // The folder is created when it is missing so the writers below can assume it exists.
            if (!dir.Exists)
                Directory.CreateDirectory(saveFolder);

            bool isSaveData = true;
            // Without 3D data nothing is written, including the result bitmap, and the method
            // still returns true.
            if (Data3D != null)
            {
                isSaveData = Data3D.Save3DData(saveFolder);
                if (AppConfig.Instance.IsSaveRawImage)
                {
                    // The &= keeps a failure from Save3DData: the result is true only if every
                    // attempted 3D write reported success.
                    isSaveData &= Data3D.SaveImageData(saveFolder);
                }
                // The bitmap is written only when enabled in the configuration and valid, and its
                // outcome does not change the return value. Example: SerialNumber SN1 and Index 2
                // give SN1_2_roi.bmp.
                if (AppConfig.Instance.IsSaveResultImage && ResultBitmap.IsValidImage())
                {
                    ResultBitmap.Save(Path.Combine(saveFolder, $"{SerialNumber}_{Index}_{ResultRoiFileName}"),
                        ImageFormat.Bmp);
                }
            }

            // The elapsed time is the TickCount difference in milliseconds.
            var log = $"物料:{SerialNumber} 步骤:{Index},保存3D扫描数据完成,结果:{isSaveData},耗时:{Environment.TickCount - tk}ms";
            LoggerHelper.Debug(log);
            IsSavedData = true;
            return isSaveData;
        }

        /// <summary>
        /// Writes two CSV files into saveFolder, which must already exist; SN1 at step 2 gives
        /// SN1_2_key.csv and SN1_2_keyLine.csv. Any exception is logged and turned into false. If
        /// the second write fails, the first file is already on disk.
        /// </summary>
        public bool SaveResult2Csv(string saveFolder)
        {
            try
            {
                var tk = Environment.TickCount;
                var sb = new StringBuilder();
                // Sets a fixed number of Z columns per row, matching Z1 to Z6 in the header.
                var PointSplitLength = 6;
                sb.AppendLine($"Key,NG,MaxTilt,ZAvg,Z1,Z2,Z3,Z4,Z5,Z6");
                var keyFileName = Path.Combine(saveFolder, $"{SerialNumber}_{Index}_{ResultKeyFileName}");
                foreach (var key in Keys)
                {
                    // The key name is quoted so that commas in names stay in one cell. IsNG prints
                    // as True or False, and numbers print with four decimals.
                    var row = $"\"{key.Name}\",{key.IsNG},{key.TiltMax:f4},{key.ZAverage:f4},";
                    // Points are matched to the key by KeyId and ordered by Name, so column Z1
                    // holds the point whose name sorts first, not the one with the lowest
                    // Sequence.
                    var points = KeyPoints.Where(x => x.KeyId == key.Id).OrderBy(o => o.Name).ToArray();
                    // Pads or truncates each row to six columns. A key with four points yields
                    // four values followed by two blank cells, and points beyond the sixth are
                    // dropped. Every row ends with a trailing comma.
                    for (int i = 0; i < PointSplitLength; i++)
                    {
                        if (i >= points.Length)
                        {
                            row += " ,";
                            continue;
                        }

                        var point = points[i];
                        row += $"{point.ZValue:f4},";
                    }

                    sb.AppendLine(row);
                }

                // The header was already appended, so the length is never zero and the file is
                // written even when Keys is empty.
                if(sb.Length>0)
                    File.WriteAllText(keyFileName, sb.ToString());

                var keyLineFileName = Path.Combine(saveFolder, $"{SerialNumber}_{Index}_{ResultKeyLineFileName}");
                sb.Clear();
                sb.AppendLine($"Name,NG,Z");
                // Writes one row per adjacent-point result, in list order, with its height
                // difference in the Z column.
                foreach (var line in KeyAdjacent)
                {
                    var row = $"\"{line.Name}\",{line.IsNG},{line.Value:f4}";
                    sb.AppendLine(row);
                }

                if(sb.Length>0)
                    File.WriteAllText(keyLineFileName, sb.ToString());
                LoggerHelper.Info($"物料:{SerialNumber} 步骤:{Index},保存检测结果到CSV完成,耗时:{Environment.TickCount - tk}ms");
                return true;
            }
            catch (Exception e)
            {
                LoggerHelper.Error($"物料:{SerialNumber} 步骤:{Index},保存检测结果到CSV出错:{e.Message}", e);
                return false;
            }
        }

        /// <summary>
        /// Creates an LMI3DData container when none exists and loads the saved scan data from
        /// saveFolder into it. The loadImage flag is passed through to decide whether images are
        /// loaded as well.
        /// </summary>
        public void LoadData(string saveFolder, bool loadImage = false)
        {
            if (Data3D == null)
            {
                Data3D = new LMI3DData();
            }
            Data3D.LoadScanData(saveFolder, loadImage);
        }

        /// <summary>
        /// Releases the 3D data and the result bitmap; the result lists are left intact.
        /// </summary>
        public void Dispose()
        {
            Data3D?.Dispose();
            ResultBitmap?.Dispose();
        }
    }

    /// <summary>
    /// 检测结果数据
    /// </summary>
    [Serializable]
    public class DetectResult : IDisposable
    {
        /// <summary>
        /// 结果文件名
        /// </summary>
        public const string ResultFileName = "data.json";

        /// <summary>
        /// 物料序列号
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// 物料更新时间
        /// </summary>
        public DateTime ModifyTime { get; set; } = DateTime.Now;

        /// <summary>
        /// 物料创建时间
        /// </summary>
        public DateTime CreateTime { get; set; } = DateTime.Now;

        /// <summary>
        /// 使用的料号
        /// </summary>
        public string MaterialName { get; set; }

        /// <summary>
        /// 检测结果集合，key为当前物料流程次数
        /// </summary>
        public ConcurrentDictionary<int, DetectItemResult> Results { get; set; }

        /// <summary>
        /// 只要有一个为NG即为NG
        /// </summary>
        public bool IsNG => Results.Any(x => x.Value.IsNG);

        /// <summary>
        /// 检测总用时
        /// </summary>
        public int DetectElapsed => Results.Sum(x => x.Value.DetectElapsed);

        /// <summary>
        /// 检测时间记录
        /// </summary>
        public DetectTaskElapsed[] TaskElapsed { get; set; }
        /// <summary>
        /// 记录的操作模式
        /// </summary>
        public DetectMode DetectMode { get; set; }

        /// <summary>
        /// 是否为从硬盘加载的历史数据
        /// </summary>
        [JsonIgnore] 
        public bool IsHistory { get; set; }

        /// <summary>
        /// 项目存储目录
        /// </summary>
        public string ProjectFolder
        {
            get
            {
                // Builds SavedDetectResultFolder/MaterialName/yyyy-MM-dd/SerialNumber#HH-mm-ss
                // from CreateTime and creates the directory on every read, so even reading this
                // getter touches the disk. Load rebuilds the same path from a date and the folder
                // name.
                var f = Path.Combine(FileDirectory.SavedDetectResultFolder, MaterialName, $"{CreateTime:yyyy-MM-dd}",
                    $"{SerialNumber}#{CreateTime:HH-mm-ss}");
                if (!Directory.Exists(f)) Directory.CreateDirectory(f);
                return f;
            }
        }

        /// <summary>
        /// SP数据临时文件夹
        /// </summary>
        public string ShopFloorTempFolder
        {
            get
            {
                // Returns a per-material folder under SavedSPTempFolder, created on the first
                // read.
                var f = Path.Combine(FileDirectory.SavedSPTempFolder, MaterialName);
                if (!Directory.Exists(f)) Directory.CreateDirectory(f);
                return f;
            }
        }

        public DetectResult()
        {

        }

        /// <summary>
        /// Results is created only in this constructor; the parameterless constructor leaves it for
        /// the JSON reader to fill. DetectMode is captured from the current configuration at
        /// creation.
        /// </summary>
        public DetectResult(string materialName, string serialNumber)
        {
            MaterialName = materialName;
            SerialNumber = serialNumber;
            Results = new ConcurrentDictionary<int, DetectItemResult>();
            DetectMode = AppConfig.Instance.DetectMode;
        }

        /// <summary>
        /// 异步保存数据到硬盘
        /// </summary>
        /// <returns></returns>
        public Task SaveAsync()
        {
            // Runs on the thread pool in this order: the JSON file, the shop-floor export, the
            // summary, and then each step's scan data into the same project folder. Exceptions are
            // not caught here and surface through the returned task. Steps saved earlier are
            // skipped by SaveData.
            return Task.Run(() =>
            {
                var tk = Environment.TickCount;
                // Example: SerialNumber SN1 gives SN1_data.json inside ProjectFolder.
                var path = Path.Combine(ProjectFolder, $"{SerialNumber}_{ResultFileName}");
                var json = this.Serialize();
                File.WriteAllText(path, json);
                ResultStorageProvider.Instance.SaveShopFloor(this);
                ResultStorageProvider.Instance.SaveResultSummary(this);
                foreach (var result in Results.Values)
                {
                    result.SaveData(ProjectFolder);
                }
                LoggerHelper.Debug($"物料:{SerialNumber} 保存检测结果完成,耗时:{Environment.TickCount - tk}ms");
            });
        }

        /// <summary>
        /// 根据料号加载最近日期目录下的检测数据列表
        /// </summary>
        /// <param name="materialName"></param>
        /// <param name="loadAmount"></param>
        public static List<DetectResult> LoadList(string materialName, int loadAmount = 10)
        {
            // Reads only the newest date folder, since yyyy-MM-dd names sort chronologically as
            // strings. Inside it, folder names start with the serial number, so the descending
            // order is by serial number before time: B#08-00-00 comes before A#09-00-00.
            List<DetectResult> results = new List<DetectResult>();
            var materialDir = new DirectoryInfo(Path.Combine(FileDirectory.SavedDetectResultFolder, materialName));
            if (!materialDir.Exists) return results;
            var latestDir = materialDir.GetDirectories().OrderByDescending(o => o.Name).FirstOrDefault();
            if (latestDir == null || !latestDir.Exists) return results;
            var dirs = latestDir.EnumerateDirectories();
            if (!dirs.Any()) return results;
            dirs = dirs.OrderByDescending(o => o.Name)
                .Take(loadAmount);
            // The date folder name is parsed back into a date so that Load can rebuild the same
            // path. If parsing fails, the directory's creation time is used instead, which reaches
            // the same folder only when its date matches the name.
            if (!DateTime.TryParse(latestDir.Name, out var serialTime))
                serialTime = latestDir.CreationTime;
            foreach (var dir in dirs)
            {
                // Folders without a JSON file give null and are skipped; other read errors are
                // rethrown by Load and abort the whole list.
                var d = Load(dir.Name, serialTime, materialName);
                if (d != null)
                    results.Add(d);
            }
            return results;
        }

        /// <summary>
        /// 根据料号、流水号加载历史数据
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="serialTime"></param>
        /// <param name="materialName"></param>
        /// <param name="loadRawImage"></param>
        public static DetectResult Load(string serialNumber, DateTime serialTime, string materialName,
            bool loadRawImage = false)
        {
            // The serialNumber argument is a folder name, which LoadList passes as
            // SerialNumber#HH-mm-ss, and serialTime supplies only the date part of the path.
            try
            {
                var folder = Path.Combine(FileDirectory.SavedDetectResultFolder, materialName,$"{serialTime:yyyy-MM-dd}", 
                    serialNumber); 
                // SaveAsync names the file "{SerialNumber}_data.json"; the folder name adds
                // "#HH-mm-ss" to the serial number.
                var path = Path.Combine(folder, $"{serialNumber.Split('#')[0]}_{ResultFileName}");
                if (!File.Exists(path)) return null;
                var json = File.ReadAllText(path);
                // Members marked JsonIgnore, such as the 3D data and result bitmaps, are absent
                // after this. IsHistory marks the result as loaded from disk, and loadRawImage
                // restores the scan data from the same folder.
                var result = JsonConvert.DeserializeObject<DetectResult>(json);
                if (result != null)
                {
                    result.IsHistory = true;
                    if(loadRawImage)
                        result.LoadDetectImages(folder);
                }
                return result;
            }
            catch (Exception exception)
            {
                // The exception is printed and then rethrown, so callers still see the original
                // failure.
                Console.WriteLine(exception);
                throw;
            }
        }

        /// <summary>
        /// 根据物料目录查找到加载原始的图像
        /// </summary>
        /// <param name="saveFolder"></param>
        public void LoadDetectImages(string saveFolder)
        {
            // Every step reads from the same folder with images enabled; a step without 3D data
            // gets a new LMI3DData first.
            foreach (var itemResult in Results.Values)
            {
                itemResult.LoadData(saveFolder, true);
            }
        }

        /// <summary>
        /// Disposes every step's scan data and bitmap and then empties Results, after which IsNG
        /// reads false and DetectElapsed reads 0.
        /// </summary>
        public void Dispose()
        {
            foreach (var itemResult in Results.Values)
            {
                itemResult.Dispose();
            }
            Results.Clear();
        }
    }
}
