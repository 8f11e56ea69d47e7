/*
 * Tracks the detection of one serial-numbered item. The constructor creates a DetectResult and
 * then one or two DetectStepItems, chosen by the configured DetectMode from the material's step
 * definitions. Each step's scan-finished and detect-finished events write that step's result into
 * Result.Results at the step's index and republish the event. RunAsync sends an IO trigger to the
 * step whose PreparePort matches. Start and Stop record the timing, and Stop also cancels
 * unfinished steps and saves the result in the background. Dispose releases the steps and the
 * result.
 */
using SeldeVan.Notification;
using Keyboard.Core;
using Keyboard.Core.Message;
using Keyboard.Core.Notification;
using SeldeVan.Material;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace SeldeVan.Detect
{
    /// <summary>
    /// 工程检测及结果实体
    /// </summary>
    public class ProjectDetection : IDisposable
    {
        private readonly SeldeVanMaterial _materialItem;
        private int _startTicks;

        /// <summary>物料序列号</summary>
        public string SerialNumber { get; private set; }

        /// <summary>物料名称</summary>
        public string Name { get; set; }

        public DateTime DateTime4Begin { get; private set; }

        /// <summary>检测项</summary>
        public List<DetectStepItem> DetectItems { get; set; }

        public DateTime DateTime4End { get; private set; }

        /// <summary>
        /// Start stores Environment.TickCount, so any nonzero tick value counts as started.
        /// </summary>
        public bool IsStarted => _startTicks != 0;

        public long TimeElapsed { get; private set; }


        public DetectResult Result { get; set; }

        /// <summary>
        /// 是否所有检测项都完成
        /// </summary>
        public bool IsComplete => DetectItems.All(x => x.IsCompleted);

        /// <summary>
        /// 是否所有检测项都已3D扫描
        /// </summary>
        public bool IsScaned => DetectItems.All(x => x.IsScan3D);

        /// <summary>产品是否为NG</summary>
        public bool IsNG => Result.IsNG;

        /// <summary>
        /// 是否已经被释放资源
        /// </summary>
        public bool IsDisposed { get; private set; }

        /// <summary>
        /// 物料检测
        /// </summary>
        /// <param name="materialItem">物料</param>
        /// <param name="serialNumber">序列码</param>
        public ProjectDetection(SeldeVanMaterial materialItem, string serialNumber)
        {
            _materialItem = materialItem;
            SerialNumber = serialNumber;
            DetectItems = new List<DetectStepItem>();
            Result = new DetectResult(materialItem.Name, serialNumber);
            InitDetectSteps();
        }

        private void InitDetectSteps()
        {
            // Keyed by mode, so each mode gets at most one step; a DetectMode not listed in the
            // switch leaves the item with no steps.
            var list = new Dictionary<DetectKeyMode, SeldeVanStepItem>();
            switch (AppConfig.Instance.DetectMode)
            {
                case DetectMode.Normal:
                    list.Add(DetectKeyMode.Normal, _materialItem.DetectItems[0]);
                    break;
                case DetectMode.Thimble:
                    list.Add(DetectKeyMode.Thimble, _materialItem.DetectItems[0]);
                    break;
                // The two-step modes read DetectItems[0] and DetectItems[1], so the material must
                // define at least two steps; the mode name gives the order in which the
                // definitions are used.
                case DetectMode.Thimble_Normal:
                    list.Add(DetectKeyMode.Thimble, _materialItem.DetectItems[0]);
                    list.Add(DetectKeyMode.Normal, _materialItem.DetectItems[1]);
                    break;
                case DetectMode.Normal_Thimble:
                    list.Add(DetectKeyMode.Normal, _materialItem.DetectItems[0]);
                    list.Add(DetectKeyMode.Thimble, _materialItem.DetectItems[1]);
                    break;
            }

            foreach (var keyValue in list)
            {
                var item = new DetectStepItem(_materialItem, SerialNumber, keyValue.Value, keyValue.Key);
                // These handlers are the only path by which step results reach Result.Results.
                item.Scan3DFinished += OnStepItemScan3DFinished;
                item.DetectFinished += OnStepItemDetectFinished;
                DetectItems.Add(item);
            }
        }

        public bool Start()
        {
            DateTime4Begin = DateTime.Now;
            _startTicks = Environment.TickCount;
            return true;
        }

        public bool Stop()
        {
            DateTime4End = DateTime.Now;
            // Elapsed milliseconds come from the difference of int tick counts, which stays
            // correct across a single TickCount wraparound.
            TimeElapsed = Environment.TickCount - _startTicks;
            foreach (var detectStepItem in DetectItems)
            {
                // A step is left alone only when it is both scanned and completed; every other
                // step is cancelled.
                if (detectStepItem.IsScan3D && detectStepItem.IsCompleted) continue;
                detectStepItem.Cancel();
            }

            // The message reports Result.DetectElapsed, not the TimeElapsed just computed above.
            MessageCenter.Instance.Info($"物料:{SerialNumber},所有项检测完成,耗时:{Result.DetectElapsed}ms",MessageMode.Form);
            //异步保存数据
            LoggerHelper.Info($"物料:{SerialNumber},所有项检测完成,耗时:{Result.DetectElapsed}ms,开始保存检测结果");
            // Stop returns true before the save finishes. The continuation runs whether the save
            // succeeded or failed, waits 50 ms and then trims the finished items down to
            // KeepHistoryResultCount.
            Result.SaveAsync().ContinueWith(task =>
            {
                Thread.Sleep(50);
                Bootstrapper.ClearDetectionFinishedProcess(AppConfig.Instance.KeepHistoryResultCount);
            });
            return true;
        }

        public Task<bool> RunAsync(TriggerScan3DParam param)
        {
            // A trigger is refused when no step uses that IO port or the matching step has already
            // been scanned, so a repeated trigger for the same port fails with a logged error.
            var stepItem = DetectItems.FirstOrDefault(x => x.StepItem.PreparePort == param.IoPort);
            if (stepItem == null || stepItem.IsScan3D)
            {
                var errorInfo = $"3D扫描IO-{param.IoPort}触发,物料:{SerialNumber},检测步骤信息获取异常，运行模式:{Result.DetectMode.GetDescription()}";
                LoggerHelper.Error(errorInfo);
                MessageCenter.Instance.Error(errorInfo,MessageMode.Form);
                return Task.FromResult(false);
            }

            return stepItem.RunAsync();
        }

        #region IDisposable 成员

        /// <summary>

        /// 释放占用的资源

        /// </summary>

        public void Dispose()
        {
            // Repeated calls do nothing after the first one.
            if (IsDisposed) return;

            var ticks = Environment.TickCount;

            #region 3D回调释放相关处理

            //释放所有相关图像资源

            if (DetectItems != null && DetectItems.Count > 0)
            {
                foreach (var item in DetectItems)
                {
                    item?.Dispose();
                }
            }

            #endregion

            Result?.Dispose();
            // After disposal Result is null, so IsNG and the step callbacks can no longer read or
            // write it.
            Result = null;

            IsDisposed = true;

            var msg = $"开始释放物料:{SerialNumber} 相关图像及资源,耗时:{Environment.TickCount - ticks}ms";
            MessageCenter.Instance.Info(msg,MessageMode.Form);
            LoggerHelper.Info(msg);
        }

        #endregion


        private void OnStepItemScan3DFinished(object sender, ProjectScanFinishedNotificationData e)
        {
            Debug.WriteLine($"物料:{SerialNumber},步骤:{e.StepItem?.Index},3D扫描回调,结果: {e.Success}");
            // Results is indexed by the step's Index, so a later detect-finished callback for the
            // same step overwrites this scan result.
            Result.Results[e.StepItem.Index] = e.Result;
            EventNotificationCenter.Publish(e);
        }
        private void OnStepItemDetectFinished(object sender, ProjectDetectFinishedNotificationData e)
        {
            Debug.WriteLine($"物料:{SerialNumber},步骤:{e.Result.Index},检测结束回调 {e.Success}");

            Result.Results[e.Result.Index] = e.Result;
            // ModifyTime is updated only when detection finishes, not when a 3D scan finishes.
            Result.ModifyTime = DateTime.Now;
            EventNotificationCenter.Publish(e);
        }
    }
}
