/*
 * Holds one 3D height scan as a flat float array with its size, resolution and orientation, and
 * tracks a capture from Start to Stop, Cancel or Error, firing the matching handler. Data comes in
 * through Set3DData or the file loaders and goes out through Save3DData. The gray image is built
 * from ZData on first request and cached in ZImage. Height lookups and the base-plane fit go
 * through AM3DArithm and Data3DHelper, with ZErrorValue marking a failed sample so later steps can
 * drop it. DisposeObject is the shared reset that releases the image and drops ZData and ImageData
 * whenever data is replaced or discarded.
 */
using System;
using System.Linq;
using System.Drawing;
using SeldeVan.Material;
using Newtonsoft.Json;
using System.IO;
using AM3DArithmCaller;
using SeldeVan._3D;

namespace SeldeVan.Scan3D
{
    public abstract class Base3DScanData : IDisposable
    {
        #region Constants

        public const string Scan3dDataFileExtension = ".data";

        public const string Scan3dImageFileExtension = ".bmp";

        /// <summary>
        /// Sentinel that GetZHeight returns when no data is loaded or the lookup reports -99999;
        /// the base-plane fit filters out points carrying it.
        /// </summary>
        public const float ZErrorValue = -999f;

        #endregion

        #region Properties

        /// <summary>
        /// Prefix of both save file names; this default stays until a loader or derived constructor
        /// sets another.
        /// </summary>
        public string Name { get; set; } = "lmi";

        /// <summary>
        /// 扫描花费的时间
        /// </summary>
        public int ScanElapsed { get; protected set; }

        /// <summary>
        /// 扫描是否已完成
        /// </summary>
        public bool IsFinished { get; protected set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMessage { get; protected set; }

        /// <summary>
        /// 高度数据的宽
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// 高度数据的高
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// 高度数据的物理分辨率
        /// </summary>
        public float ZResolution { get; set; }

        /// <summary>
        /// 3D扫描图的宽度
        /// </summary>
        public int ImageWidth { get; set; }

        /// <summary>
        /// 3D扫描图的高度
        /// </summary>
        public int ImageHeight { get; set; }


        /// <summary>
        /// 高度数据
        /// </summary>
        public float[] ZData { get; set; }

        /// <summary>
        /// 扫描的高度数据转成的灰度图。
        /// 如果此值为NULL，则表示还没有转换
        /// </summary>
        public Bitmap ZImage { get; protected set; }

        /// <summary>
        /// 图像数据
        /// </summary>
        public byte[] ImageData { get; set; }

        /// <summary>
        /// Passed unchanged, together with H_Flip and V_Flip, to both getGray8 and getAltitude, so
        /// the gray image and height lookups use the same orientation.
        /// </summary>
        public int Rotate90 { get; set; }

        /// <summary>
        /// Horizontal flip the data3d
        /// false : default
        /// </summary>
        public bool H_Flip { get; set; }

        /// <summary>
        /// Vertical flip the data3d
        /// false : default
        /// </summary>
        public bool V_Flip { get; set; }

        /// <summary>
        /// True when no height data is loaded; Save3DData, GetZHeight and the gray conversion check
        /// it first. Like the other derived members it is left out of JSON.
        /// </summary>
        [JsonIgnore]
        public bool IsErrorData => ZData == null || ZData.Length == 0;

        /// <summary>
        /// Built from the current Name, Width and Height, e.g. Name "lmi3" at 1280 x 1000 gives
        /// "lmi3_1280_1000.bmp"; LoadScanData rebuilds it the same way, so these three must match
        /// the saved scan before loading.
        /// </summary>
        [JsonIgnore]
        public string Scan3dImageFileName =>
            $"{Name}_{Width}_{Height}{Scan3dImageFileExtension}";


        /// <summary>
        /// Same pattern with the .data extension; Save3DData writes this file and LoadScanData
        /// reads it.
        /// </summary>
        [JsonIgnore]
        public string Scan3dDataFileName =>
            $"{Name}_{Width}_{Height}{Scan3dDataFileExtension}";


        [JsonIgnore]
        public bool IsDisposed { get; protected set; }

        /// <summary>
        /// 扫描完成时调用的代码
        /// 仅限代码调用使用
        /// </summary>
        public Action<Base3DScanData> FinishedHandler { get; set; }

        /// <summary>
        /// 扫描出错时调用
        /// </summary>
        public Action<Base3DScanData, string> ErrorHandler { get; set; }

        /// <summary>
        /// 扫描取消时调用
        /// </summary>
        public Action<Base3DScanData> CancelHandler { get; set; }
        #endregion

        #region Constructor

        protected Base3DScanData()
        {
        }

        protected Base3DScanData(string fileName)
        {
            // If the file cannot be read, the object stays empty; the false result from LoadData
            // is not passed on here.
            LoadData(fileName);
        }
        #endregion

        #region Capture

        /// <summary>
        /// Reads a saved scan through Data3DHelper.ReadData. On a null result it returns false and
        /// keeps the current state; otherwise it releases the cached image and image bytes, then
        /// takes the file's name, size, resolution, heights and orientation.
        /// </summary>
        public bool LoadData(string fileName)
        {
            var scanData = Data3DHelper.ReadData(fileName);
            if (scanData == null) return false;
            DisposeObject();
            Name = scanData.Name;
            Width = scanData.Width;
            Height = scanData.Height;
            ZResolution = scanData.Resolution;
            ZData = scanData.Data;
            Rotate90 = scanData.Rotate90;
            H_Flip = scanData.H_Flip;
            V_Flip = scanData.V_Flip;
            return true;
        }

        /// <summary>
        /// Marks the capture as running and records the start tick, so Stop, Cancel and Error can
        /// report ScanElapsed in milliseconds.
        /// </summary>
        public virtual void Start()
        {
            IsFinished = false;
            _startScanTicks = Environment.TickCount;
        }

        /// <summary>
        /// Stop has no IsFinished check, so each call recomputes ScanElapsed and fires
        /// FinishedHandler again.
        /// </summary>
        public virtual void Stop()
        {
            IsFinished = true;
            ScanElapsed = Environment.TickCount - _startScanTicks;
            FinishedHandler?.Invoke(this);
        }

        public virtual void Cancel()
        {
            // After Stop, Cancel or Error has set IsFinished, later Cancel or Error calls return
            // without touching data or firing handlers.
            if (IsFinished) return;
            IsFinished = true;
            ErrorMessage = "自动取消";
            ScanElapsed = Environment.TickCount - _startScanTicks;
            // The data is discarded before CancelHandler runs, so the handler already sees
            // IsErrorData as true.
            DisposeObject();
            CancelHandler?.Invoke(this);
        }

        public virtual void Error(string errorMessage = "采集失败")
        {
            if (IsFinished) return;
            IsFinished = true;
            ErrorMessage = errorMessage;
            ScanElapsed = Environment.TickCount - _startScanTicks;
            // As in Cancel, the data is dropped before ErrorHandler receives the message.
            DisposeObject();
            ErrorHandler?.Invoke(this, errorMessage);
        }

        /// <summary>
        /// Returns the cached gray image. ZData is converted to an 8-bit bitmap through getGray8
        /// only when the cache holds none and height data exists. A conversion exception is logged
        /// and stored in ErrorMessage instead of being thrown. Changing Rotate90 or the flips after
        /// conversion does not rebuild the cached image.
        /// </summary>
        public virtual bool TryGetZBitmap(out Bitmap image)
        {
            image = ZImage;
            try
            {
                if (!image.Is8Bitmap() && !IsErrorData)
                {
                    ZImage = image = AM3DArithm.Instance.getGray8(ZData, Width, Rotate90, H_Flip, V_Flip);
                }
            }
            catch (Exception e)
            {
                ErrorMessage = $"3D高度数据转灰度图出错:{e.Message}";
                Keyboard.Core.LoggerHelper.Error(ErrorMessage, e);
            }

            return image.Is8Bitmap();
        }

        /// <summary>
        /// Finds key regions on the gray height image through analyseAreas with minAreaSize. The
        /// rectangles stay empty when no image can be built or the analysis throws, and the
        /// exception message goes to ErrorMessage.
        /// </summary>
        public virtual bool TryGetKeyRoiRectangles(out Rectangle[] rectangles, int minAreaSize = 100)
        {
            rectangles = new Rectangle[0];
            try
            {
                if (!TryGetZBitmap(out var bitmap)) // 高度图不存在
                {
                    return false;
                }

                rectangles = AM3DArithm.Instance.analyseAreas(bitmap, minAreaSize);
                return true;
            }
            catch (Exception e)
            {
                ErrorMessage = $"3D高度灰度图自动获取按键ROI区域出错:{e.Message}";
                return false;
            }
        }

        /// <summary>
        /// Replaces the heights with a copy of the first size values of sourceData. The new array
        /// has sourceData's length, so size must not exceed it. DisposeObject runs first, so the
        /// old gray image is dropped and will be rebuilt from the new data.
        /// </summary>
        public virtual bool Set3DData(float[] sourceData, int size, int width, int height, float resolution)
        {
            Width = width;
            Height = height;
            ZResolution = resolution;
            DisposeObject();
            ZData = new float[sourceData.Length];
            Array.Copy(sourceData, ZData, size);
            return true;
        }

        /// <summary>
        /// The base version stores nothing and returns false.
        /// </summary>
        public virtual bool SetImageData(IntPtr sourceDataPtr, int size, int width, int height)
        {
            return false;
        }

        #endregion

        #region SaveAndLoadData

        /// <summary>
        /// Returns false without writing when no heights are loaded; otherwise wraps this scan in a
        /// Scan3DDataSimple and saves it as Scan3dDataFileName inside saveFolder.
        /// </summary>
        public virtual bool Save3DData(string saveFolder)
        {
            if (IsErrorData) return false;
            var data = new Scan3DDataSimple(this);
            var savePath = Path.Combine(saveFolder, Scan3dDataFileName);
            return Data3DHelper.SaveData(savePath, data);
        }

        [Obsolete("使用 Save3DData 替换")]
        public virtual bool Save3DData2(string saveFolder)
        {
            var savePath = Path.Combine(saveFolder, Scan3dDataFileName);
            // Stores each height times 1000, truncated to an integer, e.g. 1.2345 becomes 1234.
            return Data3DHelper.SaveData(savePath, Array.ConvertAll(ZData, i => (int)(i * 1000)), Width, Height);
        }

        public virtual bool SaveImageData(string saveFolder)
        {
            // Only TryGetZBitmap or LoadScanData with loadImage fills ZImage, so without one of
            // them this returns false.
            if (!ZImage.IsValidImage()) return false;
            var savePath = Path.Combine(saveFolder, Scan3dImageFileName);
            ZImage?.Save(savePath, System.Drawing.Imaging.ImageFormat.Bmp);
            return true;
        }

        /// <summary>
        /// Both file names are built before LoadData runs, so they use the Name, Width and Height
        /// already set on this object. The result reports the data load only; a missing image file
        /// is not treated as an error.
        /// </summary>
        public virtual bool LoadScanData(string saveFolder, bool loadImage = false)
        {
            var dataFileName = Path.Combine(saveFolder, Scan3dDataFileName);
            var loadData3DResult = LoadData(dataFileName);
            var imgFileName = Path.Combine(saveFolder, Scan3dImageFileName);
            if (loadImage && File.Exists(imgFileName))
            {
                ZImage?.Dispose();
                ZImage = Keyboard.Material.Helper.BitmapHelper.LoadBitmap(imgFileName);
            }

            return loadData3DResult;
        }

        #endregion

        #region GetHeight

        /// <summary>
        /// Samples the height around point through getAltitude, truncating X, Y and radius to int
        /// (a radius of 2.7 becomes 2). Missing data and a -99999 result both map to ZErrorValue.
        /// </summary>
        public virtual float GetZHeight(PointF point, float radius = 10)
        {
            if (IsErrorData) return ZErrorValue;

            var h = AM3DArithm.Instance.getAltitude(ZData, Width, Rotate90, H_Flip, V_Flip, (int) point.X, (int) point.Y,
                (int) radius);
            return h == -99999 ? ZErrorValue : h;
        }

        /// <summary>
        /// 获取Z值, 以及基座面高度
        /// </summary>
        public virtual float[] GetZHeight(Data3dPlaneFactorStruct planeFactor,
            PointF point, float radius = 10)
        {
            var z = GetZHeight(point, radius);
            // A failed sample gives ZErrorValue for both entries.
            if (z == ZErrorValue) return new[] {z, z};
            // Solves A·x + B·y + C·z + D = 0 for z at the point, e.g. A = B = 0, C = 1, D = -2
            // gives a base z of 2, and a sampled z of 2.5 then gives a height of 0.5. The result
            // is [distance from the base, raw z], each rounded to four decimals by formatting and
            // parsing again.
            var basePlaneZ =
                (0 - planeFactor.D - planeFactor.A * point.X - planeFactor.B * point.Y) / planeFactor.C;
            var height = Math.Abs(basePlaneZ - z);
            return new[] {float.Parse(height.ToString("f4")), float.Parse(z.ToString("f4"))};
        }

        #endregion

        #region BasePlane

        /// <summary>
        /// 获取基准面的方程系数
        /// </summary>
        public Data3dPlaneFactorStruct GetBasePlaneFactors(System.Collections.Generic.List<KeyBasePlaneItem> basePlaneItems)
        {
            // Samples each region's height, then fits a plane to the samples that succeeded.
            var data3DStructs = GetBasePlaneHeight(basePlaneItems);
            return GetBasePlaneFactors(data3DStructs);
        }

        /// <summary>
        /// 获取基准面的方程系数
        /// </summary>
        public Data3dPlaneFactorStruct GetBasePlaneFactors(Data3dStruct[] basePlaneItems)
        {
            // Regions whose height lookup failed (ZErrorValue) are left out of the fit.
            basePlaneItems = basePlaneItems?.Where(x => x.Z != ZErrorValue).ToArray();
            // At least three usable points are needed; with fewer, the default factors are
            // returned.
            if (basePlaneItems == null || basePlaneItems.Length < 3) return default;
            // Flattens the points into x, y, z triples, so three points give nine floats for
            // GetPlaneFactors.
            var allCoordinates = new float[basePlaneItems.Length * 3];
            for (var i = 0; i < basePlaneItems.Length; i++)
            {
                allCoordinates[i * 3] = basePlaneItems[i].X;
                allCoordinates[i * 3 + 1] = basePlaneItems[i].Y;
                allCoordinates[i * 3 + 2] = basePlaneItems[i].Z;
            }

            return Data3DHelper.GetPlaneFactors(allCoordinates);
        }

        /// <summary>
        /// 获取基准面的高度
        /// </summary>
        public Data3dStruct[] GetBasePlaneHeight(System.Collections.Generic.List<KeyBasePlaneItem> basePlaneItems)
        {
            // Null or empty input yields an empty array, which the fit then rejects.
            if (basePlaneItems == null || basePlaneItems.Count == 0) return new Data3dStruct[0];
            var baseAllCoordinates = new Data3dStruct[basePlaneItems.Count];
            for (var i = 0; i < basePlaneItems.Count; i++)
            {
                var planeItem = basePlaneItems[i];
                var position = new Data3dStruct()
                {
                    X = planeItem.X,
                    Y = planeItem.Y,
                };
                // The smaller side of the region is used as the sampling radius. Points whose
                // lookup fails keep Z = ZErrorValue, which the fit leaves out.
                var radius = Math.Min(planeItem.Width, planeItem.Height);
                // For example, a region 20 wide and 8 high is sampled with radius 8 around its
                // Location.
                position.Z = GetZHeight(planeItem.Location, radius);
                baseAllCoordinates[i] = position;
            }
            
            return baseAllCoordinates;
        }

        #endregion

        /// <summary>
        /// Shared reset for replaced, cancelled, failed or disposed data. It releases the bitmap
        /// and drops both data arrays but keeps name, size and orientation.
        /// </summary>
        private void DisposeObject()
        {
            ZImage?.Dispose();
            ZImage = null;
            ZData = null;
            ImageData = null;
        }

        /// <summary>
        /// Repeated calls do nothing; handlers and metadata stay as they are.
        /// </summary>
        public void Dispose()
        {
            if (IsDisposed) return;
            DisposeObject();
            IsDisposed = true;
        }

        /// <summary>
        /// Set by Start; if Start was never called, ScanElapsed is measured from tick zero.
        /// </summary>
        private int _startScanTicks = 0;
    }
}
