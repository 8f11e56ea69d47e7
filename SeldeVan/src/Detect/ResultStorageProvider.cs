/*
 * Writes finished detection results to two kinds of output: a summary table and a ShopFloor text
 * file for each serial number. The summary table is Excel (through EPPlus) or CSV, depending on
 * the configured extension. Both summary formats build the same column layout from
 * MaterialManager.Current's key, key-point and adjacent-point lists for SummarySettingMode. That
 * layout is four fixed columns, then for each key its point heights, a max-tilt column, four or
 * six tilt columns, and its adjacent items. Header and content walk it in the same order so values
 * line up, and cancelled item results are skipped. NG ShopFloor results may be buffered in a temp
 * file until a configured count is reached, and failures are reported and logged rather than
 * thrown.
 */
using Keyboard.Core;
using Keyboard.Core.Message;
using Keyboard.Material;
using Keyboard.Material.Component;
using SeldeVan.Material;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;

namespace SeldeVan.Detect
{
    public class ResultStorageProvider
    {

        /// <summary>
        /// Lazy&lt;T&gt; with only a factory uses its thread-safe default mode, so the shared
        /// instance is built once, on the first read of Instance.
        /// </summary>
        private static readonly Lazy<ResultStorageProvider> _lazyInstance = new Lazy<ResultStorageProvider>(() => new ResultStorageProvider());

        public static ResultStorageProvider Instance
        {
            get { return _lazyInstance.Value; }
        }

        #region SummarySaver

        /// <summary>
        /// 将检测结果保存到汇总表格
        /// </summary>
        public void SaveResultSummary(DetectResult data)
        {
            // Nothing is written when the result or its Results map is null.
            if (data?.Results == null) return;

            // Saving is skipped when disabled or when FolderPath is empty; the actual file name
            // comes from MaterialManager, not from FolderPath.
            if (!AppConfig.Instance.SummarySave.Enabled || string.IsNullOrEmpty(AppConfig.Instance.SummarySave.FolderPath)) return;

            // The check is a case-sensitive suffix match, so "xlsx" selects Excel and any other
            // extension, such as "csv" or "XLSX", goes to the CSV writer.
            if (AppConfig.Instance.SummarySave.FileExtension.EndsWith("xlsx"))
            {
                SaveResultSummary2Excel(data);
            }
            else
            {
                SaveResultSummary2Csv(data);
            }
        }

        private void SaveResultSummary2Excel(DetectResult data)
        {
            var errormsg = string.Empty;
            try
            {
                // TickCount is used only to log elapsed milliseconds.
                var time = Environment.TickCount;
                var filename = MaterialManager.Current.GetResultSummaryFileName(data.CreateTime);
                var resultInfo = new System.IO.FileInfo(filename);
                // EPPlus loads the workbook when the file exists and starts an empty one
                // otherwise; nothing reaches disk until Save below.
                using (var dataPackage = new ExcelPackage(resultInfo))
                {
                    // The sheet is named after the file name without extension and is reused when
                    // present, so each save appends rows below earlier ones.
                    var sheetName = Path.GetFileNameWithoutExtension(resultInfo.Name);
                    var sheet = dataPackage.Workbook.Worksheets.FirstOrDefault(x => x.Name == sheetName);
                    if (sheet == null)
                    {
                        sheet = dataPackage.Workbook.Worksheets.Add(sheetName);
                    }

                    // The header must be written first: on a new sheet Dimension is null until
                    // cells exist, and reading End.Row below would fail.
                    GenerateExcelSummaryHeader(sheet);
                    var row = sheet.Dimension.End.Row;
                    var col = sheet.Dimension.End.Column;
                    foreach (DetectItemResult result in data.Results.Values)
                    {
                        if (result.IsCancel)
                        {
                            continue;
                        }
                        // Each kept item goes on the next row; on a new sheet the header fills
                        // rows 1 and 2, so the first item lands on row 3.
                        row += 1;
                        GenerateExcelSummaryContent(sheet, result, row, col);
                    }
                    // Columns are auto-fitted once over the whole used range after all rows are
                    // added.
                    sheet.Cells[sheet.Dimension.Address].AutoFitColumns();
                    dataPackage.Save();
                }
                LoggerHelper.Info($"物料:{data.SerialNumber},保存汇总检测结果到Excel,耗时:{Environment.TickCount - time}ms");
            }
            catch (Exception ex)
            {
                // An exception before Save leaves the file as it was; the error is shown locally
                // and logged with the serial number.
                errormsg = $"物料:{data.SerialNumber},保存汇总检测结果到Excel出错:{ex.Message}";
                MessageCenter.Instance.Error(errormsg, MessageMode.Local);
                LoggerHelper.Error(errormsg, ex);
            }
        }

        /// <summary>
        /// Writes the two header rows: row 1 holds each key's name merged across that key's
        /// columns, and row 2 holds the column titles. It returns at once if the sheet already has
        /// any content.
        /// </summary>
        private void GenerateExcelSummaryHeader(ExcelWorksheet ws)
        {
            if (ws.Dimension != null) return;
            // The range spans rows 1 and 2 so both are bold; row 1 alone gets size 16.
            using (var headerRow = ws.Cells["1:1,2:2"])
            {
                var title = string.Empty;
                headerRow.Style.Font.Bold = true;
                headerRow["1:1"].Style.Font.Size = 16;
                headerRow[1, 1, 1, 3].Value = title;
                headerRow[2, 1].Value = "测试时间";
                headerRow[2, 2].Value = "K/B";
                headerRow[2, 3].Value = "模式";
                headerRow[2, 4].Value = "测试结果";
                // Columns 1 to 4 are the fixed fields; per-key columns start at 5.
                var col = 5;
                var mode = MaterialManager.Current.SummarySettingMode;
                var keyItems = MaterialManager.Current.KeyItems[mode];
                var keyPointItems = MaterialManager.Current.KeyPoints[mode];
                var adjacentPointItems = MaterialManager.Current.AdjacentPoints[mode];
                // A non-space key with 3 points and 2 adjacent items takes 3 + 1 + 6 + 2 = 12
                // columns; starting at 5 it covers 5..16, and the next key starts at 17.
                foreach (var keyItem in keyItems)
                {
                    // A failure is logged and the loop goes on with the next key, with col left
                    // where it stopped.
                    try
                    {
                        var startColIndex = col;
                        var points = keyPointItems.Where(x => x.KeyId == keyItem.Id).ToArray();
                        for (int i = 0; i < points.Length; i++)
                        {
                            var pointItem = points[i];
                            // Only the first point column gets the key name; the merge below turns
                            // it into the title over the whole span.
                            headerRow[1, col].Value = i == 0 ? keyItem.Name : title;
                            headerRow[2, col].Value = pointItem.Name;
                            col += 1;
                        }
                        // The max-tilt column always follows the point columns, even for a key
                        // with no points.
                        headerRow[2, col].Value = "最大倾斜";
                        headerRow[1, col].Value = title;
                        col += 1;

                        var tilts = new List<ToleranceType>();
                        // Space keys get four directional slant columns and other keys get six;
                        // this list and its order must match both content writers and the CSV
                        // header.
                        if (keyItem.IsSpace())
                        {
                            tilts.AddRange(new ToleranceType[] { ToleranceType.InKeySlantXUp, ToleranceType.InKeySlantXDown, ToleranceType.InKeySlantYLeft, ToleranceType.InKeySlantYRight });
                        }
                        else
                        {
                            tilts.AddRange(new ToleranceType[] { ToleranceType.DistanceX, ToleranceType.InKeySlantLeft2Right, ToleranceType.InKeySlantLeftUp2RightDown, ToleranceType.DistanceY, ToleranceType.InKeySlantUp2Down, ToleranceType.InKeySlantRightUp2LeftDown });
                        }
                        foreach (var tiltType in tilts)
                        {
                            headerRow[1, col].Value = title;
                            headerRow[2, col].Value = tiltType.GetDescription();
                            col += 1;
                        }

                        var keyAdjacentItems = adjacentPointItems.Where(x => x.KeyId == keyItem.Id).ToArray();
                        foreach (var adjacentItem in keyAdjacentItems)
                        {
                            headerRow[1, col].Value = title;
                            headerRow[2, col].Value = adjacentItem.Name;
                            col += 1;
                        }

                        // Every key adds at least the max-tilt column and four tilt columns, so
                        // the merged span is never narrower than five cells.
                        using (var mergeTitle = ws.Cells[1, startColIndex, 1, col - 1])
                        {
                            mergeTitle.Merge = true;
                        }
                    }
                    catch (Exception e)
                    {
                        LoggerHelper.Error($"GenerateExcelSummaryHeader KeyName:{keyItem.Name} Error:{e.Message}", e);
                    }
                }
            }
        }

        /// <summary>
        /// Fills one data row for one item result. Cells are indexed by absolute worksheet row and
        /// column, and the walk follows the same column order as GenerateExcelSummaryHeader.
        /// </summary>
        private void GenerateExcelSummaryContent(ExcelWorksheet ws, DetectItemResult result, int row, int column)
        {
            using (var contentRow = ws.Cells[$"{row}:{row}"])
            {
                // Only the time of day is written here.
                contentRow[row, 1].Value = result.FinishedTime.ToString("HH:mm:ss");
                contentRow[row, 2].Value = $"{result.SerialNumber}#{result.Index}";
                contentRow[row, 3].Value = result.DetectMode.GetDescription();
                // The result column uses the OK/NG names from the ShopFloor settings.
                contentRow[row, 4].Value = result.IsNG ? AppConfig.Instance.ShopFloor.NGName : AppConfig.Instance.ShopFloor.OKName;
                // For NG items, the K/B cell is shown as white text on a solid red fill.
                if (result.IsNG)
                {
                    contentRow[row, 2].Style.Font.Color.SetColor(Color.White);
                    contentRow[row, 2].Style.Fill.PatternType = ExcelFillStyle.Solid;
                    contentRow[row, 2].Style.Fill.BackgroundColor.SetColor(Color.Red);
                }
                var col = 5;
                var firstCol = 5;
                var mode = MaterialManager.Current.SummarySettingMode;
                var keyItems = MaterialManager.Current.KeyItems[mode];
                var keyPointItems = MaterialManager.Current.KeyPoints[mode];
                var adjacentPointItems = MaterialManager.Current.AdjacentPoints[mode];
                foreach (var keyItem in keyItems)
                {
                    try
                    {
                        // The key result is matched by Name, and its Id is then used to find that
                        // key's point and adjacent results.
                        var keyResult = result.Keys.FirstOrDefault(x => x.Name == keyItem.Name);
                        var points = keyPointItems.Where(x => x.KeyId == keyItem.Id).ToArray();
                        foreach (var pointItem in points)
                        {
                            // When the key or point has no result, the cell stays empty but col
                            // still advances, so later values stay under their headers.
                            var pointResult = keyResult == null ? null : result.KeyPoints.FirstOrDefault(x => x.KeyId == keyResult.Id && x.Name == pointItem.Name);
                            if (pointResult != null)
                            {
                                contentRow[row, col].Value = pointResult.ZValue;
                                // Each point, tilt or adjacent value flagged NG gets a red font.
                                if (pointResult.IsNG) contentRow[row, col].Style.Font.Color.SetColor(Color.Red);
                            }
                            col++;
                        }
                        if (keyResult != null) contentRow[row, col].Value = keyResult.TiltMax;
                        col++;

                        var tilts = new List<ToleranceType>();
                        if (keyItem.IsSpace())
                        {
                            tilts.AddRange(new ToleranceType[] { ToleranceType.InKeySlantXUp, ToleranceType.InKeySlantXDown, ToleranceType.InKeySlantYLeft, ToleranceType.InKeySlantYRight });
                        }
                        else
                        {
                            tilts.AddRange(new ToleranceType[] { ToleranceType.DistanceX, ToleranceType.InKeySlantLeft2Right, ToleranceType.InKeySlantLeftUp2RightDown, ToleranceType.DistanceY, ToleranceType.InKeySlantUp2Down, ToleranceType.InKeySlantRightUp2LeftDown });
                        }
                        foreach (var tiltType in tilts)
                        {
                            // Tilts may be null; the null-conditional chain then leaves the cell
                            // empty.
                            var tilt = keyResult?.Tilts?.FirstOrDefault(x => x.Type == tiltType);
                            if (tilt != null)
                            {
                                contentRow[row, col].Value = tilt.Value;
                                if (tilt.IsNG) contentRow[row, col].Style.Font.Color.SetColor(Color.Red);
                            }
                            col++;
                        }

                        var keyAdjacentItems = adjacentPointItems.Where(x => x.KeyId == keyItem.Id).ToArray();
                        foreach (var adjacentItem in keyAdjacentItems)
                        {
                            // Adjacent results are matched on the configured item's tolerance
                            // type, and FirstOrDefault takes the first result of that type for the
                            // key.
                            var adjacentResult = keyResult == null ? null : result.KeyAdjacent.FirstOrDefault(x => x.KeyId == keyResult.Id && x.Type == adjacentItem.Tolerance?.Type);
                            if (adjacentResult != null)
                            {
                                contentRow[row, col].Value = adjacentResult.Value;
                                if (adjacentResult.IsNG) contentRow[row, col].Style.Font.Color.SetColor(Color.Red);
                            }
                            col++;
                        }
                    }
                    catch (Exception e)
                    {
                        LoggerHelper.Error($"GenerateExcelSummaryContent KeyName:{keyItem.Name} Error:{e.Message}", e);
                    }
                }
                // col is one past the last per-key column, so max is the last filled column.
                // "0.####" shows at most four decimals; for example, 0.12345 displays as 0.1235.
                var max = col - 1;
                contentRow[row, firstCol, row, max].Style.Numberformat.Format = "0.####";
            }
        }

        /// <summary>
        /// Deletes trailing rows one at a time from the bottom while every cell in them is null or
        /// whitespace. The sheet must have content, since Dimension is read on every pass.
        /// </summary>
        private void TrimLastEmptyRows(ExcelWorksheet ws)
        {
            while (IsLastRowEmpty(ws))
            {
                ws.DeleteRow(ws.Dimension.End.Row, 1);
            }
        }

        private bool IsLastRowEmpty(ExcelWorksheet ws)
        {
            return IsRowEmpty(ws, ws.Dimension.End.Row);
        }

        /// <summary>
        /// A row counts as empty when each cell from column 1 to the last used column is null or
        /// converts to whitespace-only text.
        /// </summary>
        private bool IsRowEmpty(ExcelWorksheet ws, int rowIndex)
        {
            var cellsEmpty = new List<bool>();
            for (int i = 1; i <= ws.Dimension.End.Column; i++)
            {
                var val = ws.Cells[rowIndex, i].Value;
                cellsEmpty.Add(val == null || string.IsNullOrWhiteSpace(val.ToString()));
            }
            return cellsEmpty.All(e => e);
        }
        /// <summary>
        /// 保存表格文件
        /// </summary>
        private void SaveResultSummary2Csv(DetectResult result)
        {
            string errormsg = string.Empty;
            try
            {
                var time = Environment.TickCount;
                var filename = MaterialManager.Current.GetResultSummaryFileName(result.CreateTime);
                // FileMode.Append creates the file when missing and positions at its end, so each
                // call only adds lines.
                using (var fileStream = new FileStream(filename, FileMode.Append, FileAccess.Write))
                using (var sw = new StreamWriter(fileStream, Encoding.UTF8, 1024 * 100))
                {
                    // Length is read before any write; zero means a new file, which gets the two
                    // header lines first.
                    var resultempty = fileStream.Length == 0;
                    // AutoFlush pushes each Write straight to the file stream.
                    sw.AutoFlush = true;
                    if (resultempty)
                    {
                        var header = GenerateCsvSummaryHeader();
                        if (string.IsNullOrEmpty(header))
                        {
                            // After this error is reported, the data rows are still appended
                            // below.
                            errormsg = $"物料:{result.SerialNumber},保存汇总检测结果到CSV，生成Header失败";
                            MessageCenter.Instance.Error(errormsg, MessageMode.Local);
                            LoggerHelper.Error(errormsg);
                        }
                        else
                        {
                            sw.Write(header);
                        }
                    }
                    // Writes one line for each item that was not cancelled.
                    foreach (DetectItemResult data in result.Results.Values)
                    {
                        if (data.IsCancel)
                        {
                            continue;
                        }
                        var content = GenerateCsvSummaryContent(data);
                        sw.Write(content);
                    }
                }
                LoggerHelper.Info($"物料:{result.SerialNumber},保存汇总检测结果到CSV,耗时:{Environment.TickCount - time}ms");
            }
            catch (Exception e)
            {
                errormsg = $"物料:{result.SerialNumber},保存汇总检测结果到CSV出错:{e.Message}";
                MessageCenter.Instance.Error(errormsg, MessageMode.Local);
                LoggerHelper.Error(errormsg, e);
            }
        }
        /// <summary>
        /// 生成CSV文件表头
        /// </summary>
        private string GenerateCsvSummaryHeader()
        {
            // Builds two CSV lines with one field per column: the first has blanks except each key
            // name over its first point column, and the second has column titles. Every field ends
            // with a comma, so both lines end with a trailing comma.
            var nameTitle = $" , , , ,";
            var colTitle = "测试时间,K/B,模式,结果,";
            var mode = MaterialManager.Current.SummarySettingMode;
            var keyItems = MaterialManager.Current.KeyItems[mode];
            var keyPointItems = MaterialManager.Current.KeyPoints[mode];
            var adjacentPointItems = MaterialManager.Current.AdjacentPoints[mode];
            foreach (var keyItem in keyItems)
            {
                var points = keyPointItems.Where(x => x.KeyId == keyItem.Id).ToArray();
                for (int i = 0; i < points.Length; i++)
                {
                    var pointItem = points[i];
                    // Key names are wrapped in quotes so that a comma in a name does not split the
                    // field; point names in the title line are not quoted.
                    nameTitle += (i == 0 ? $"\"{keyItem.Name}\"" : " ") + ",";
                    colTitle += pointItem.Name + ",";
                }
                nameTitle += $" ,";
                // The max-tilt title and the blank above it keep both lines the same length as the
                // content rows.
                colTitle += $"最大倾斜,";

                var tilts = new List<ToleranceType>();
                if (keyItem.IsSpace())
                {
                    // This tilt list must stay in step with the Excel header and both content
                    // writers.
                    tilts.AddRange(new ToleranceType[] { ToleranceType.InKeySlantXUp, ToleranceType.InKeySlantXDown, ToleranceType.InKeySlantYLeft, ToleranceType.InKeySlantYRight });
                }
                else
                {
                    tilts.AddRange(new ToleranceType[] { ToleranceType.DistanceX, ToleranceType.InKeySlantLeft2Right, ToleranceType.InKeySlantLeftUp2RightDown, ToleranceType.DistanceY, ToleranceType.InKeySlantUp2Down, ToleranceType.InKeySlantRightUp2LeftDown });
                }
                foreach (var tiltType in tilts)
                {
                    nameTitle += " ,";
                    colTitle += tiltType.GetDescription() + ",";
                }

                var keyAdjacentItems = adjacentPointItems.Where(x => x.KeyId == keyItem.Id).ToArray();
                foreach (var adjacentItem in keyAdjacentItems)
                {
                    nameTitle += " ,";
                    colTitle += adjacentItem.Name + ",";
                }
            }

            // Each line is terminated with Environment.NewLine, so rows appended afterwards start
            // on their own line.
            return nameTitle + Environment.NewLine + colTitle + Environment.NewLine;
        }

        /// <summary>
        /// 生成结果文件内容
        /// </summary>
        private string GenerateCsvSummaryContent(DetectItemResult result)
        {
            var modeDescription = result.DetectMode.GetDescription();
            // Time, serial#index and mode are quoted; the OK/NG name is not.
            var contentText = $"\"{result.FinishedTime:HH:mm:ss}\",\"{result.SerialNumber}#{result.Index}\",\"{modeDescription}\",{(result.IsNG ? AppConfig.Instance.ShopFloor.NGName : AppConfig.Instance.ShopFloor.OKName)},";

            var mode = MaterialManager.Current.SummarySettingMode;
            var keyItems = MaterialManager.Current.KeyItems[mode];
            var keyPointItems = MaterialManager.Current.KeyPoints[mode];
            var adjacentPointItems = MaterialManager.Current.AdjacentPoints[mode];
            foreach (var keyItem in keyItems)
            {
                var keyResult = result.Keys.FirstOrDefault(x => x.Name == keyItem.Name);
                var points = keyPointItems.Where(x => x.KeyId == keyItem.Id).ToArray();
                foreach (var pointItem in points)
                {
                    var pointResult = keyResult == null ? null : result.KeyPoints.FirstOrDefault(x => x.KeyId == keyResult.Id && x.Name == pointItem.Name);
                    // A missing value is written as a single space, keeping the column count;
                    // present values use four decimals, so 0.5 becomes 0.5000.
                    contentText += pointResult == null ? $" ," : $"{pointResult.ZValue:f4},";
                }
                // The max-tilt field is written even when the key has no result, to keep
                // alignment.
                contentText += keyResult == null ? $" ," : $"{keyResult.TiltMax:f4},";

                var tilts = new List<ToleranceType>();
                if (keyItem.IsSpace())
                {
                    tilts.AddRange(new ToleranceType[] { ToleranceType.InKeySlantXUp, ToleranceType.InKeySlantXDown, ToleranceType.InKeySlantYLeft, ToleranceType.InKeySlantYRight });
                }
                else
                {
                    tilts.AddRange(new ToleranceType[] { ToleranceType.DistanceX, ToleranceType.InKeySlantLeft2Right, ToleranceType.InKeySlantLeftUp2RightDown, ToleranceType.DistanceY, ToleranceType.InKeySlantUp2Down, ToleranceType.InKeySlantRightUp2LeftDown });
                }
                foreach (var tiltType in tilts)
                {
                    // Tilt lookup follows the same rules as the Excel writer: any null along the
                    // chain gives a blank field.
                    var tilt = keyResult?.Tilts?.FirstOrDefault(x => x.Type == tiltType);
                    contentText += tilt == null ? $" ," : $"{tilt.Value:f4},";
                }

                var keyAdjacentItems = adjacentPointItems.Where(x => x.KeyId == keyItem.Id).ToArray();
                foreach (var adjacentItem in keyAdjacentItems)
                {
                    // Adjacent results are matched by key Id and tolerance type, as in the Excel
                    // writer.
                    var adjacentResult = keyResult == null ? null : result.KeyAdjacent.FirstOrDefault(x => x.KeyId == keyResult.Id && x.Type == adjacentItem.Tolerance?.Type);
                    contentText += adjacentResult == null ? $" ," : $"{adjacentResult.Value:f4},";
                }
            }
            return contentText + Environment.NewLine;
        }
        #endregion

        #region Shopfloor Saver

        /// <summary>
        /// Used both as the bracketed section name and as the key of the single value line in the
        /// ShopFloor file.
        /// </summary>
        public const string ShopFloorHeader = "Test Result";

        /// <summary>
        /// 将检测结果保存到ShopFloor文件
        /// </summary>
        public void SaveShopFloor(DetectResult data)
        {
            // Nothing is written when the result or its Results map is null.
            if (data?.Results == null) return;

            var config = AppConfig.Instance.ShopFloor;

            // Missing config or a disabled flag skips ShopFloor output entirely.
            if (config == null || !config.EnableShopFloor) return;

            try
            {
                // A null folder is checked as an empty path, which does not exist, so it reports
                // the same error; this case is shown but not logged.
                if (!Directory.Exists(config.ShopFloorFolder ?? string.Empty))
                {
                    MessageCenter.Instance.Error($"物料:{data.SerialNumber} 上传ShopFloor失败，上传路径无效:{config.ShopFloorFolder}", MessageMode.Local);
                    return;
                }

                // An NG result may be buffered instead of written; when CanSaveShopFloorTemp
                // returns true nothing more happens here. OK results are always written at once.
                if (data.IsNG && CanSaveShopFloorTemp(data))
                {
                    return;
                }

                // The file name is the serial number plus a fixed suffix and the configured
                // extension when one is set; WriteAllText replaces any earlier file for that
                // serial.
                var filename = Path.Combine(
                    config.ShopFloorFolder,
                    data.SerialNumber + "-Ixsafen" + (string.IsNullOrEmpty(config.FileExtension) ? "" : "." + config.FileExtension));
                // Two lines: a section header, then serial, OK/NG name, material, machine, user,
                // line and creation time.
                var content = $"[{ShopFloorHeader}]{Environment.NewLine}" +
                    $"{ShopFloorHeader}={data.SerialNumber},{(data.IsNG ? config.NGName : config.OKName)},{data.MaterialName},{config.MachineName},{config.UserNumber},{config.LineNumber},{data.CreateTime:yyyy.MM.dd-HH:mm}";
                File.WriteAllText(filename, content);
                // After a successful write, the NG buffer for this serial is removed so its count
                // starts again.
                RemoveShopFloorTemp(data);
            }
            catch (Exception e)
            {
                // Any failure is shown locally with the serial number; unlike the buffer helpers,
                // it is not passed to LoggerHelper.
                MessageCenter.Instance.Error($"物料:{data.SerialNumber} 上传ShopFloor出错:{e.Message}", MessageMode.Local);
            }
        }

        /// <summary>
        /// 是否缓存NG数据
        /// </summary>
        private bool CanSaveShopFloorTemp(DetectResult data)
        {
            var config = AppConfig.Instance.ShopFloor;
            // A limit of 1 or less disables buffering, so every NG is written at once.
            if (config.TriggerNgMinCount <= 1) return false;
            try
            {
                var filename = GetShopFloorTempFileName(data);
                if (File.Exists(filename))
                {
                    var ngs = File.ReadAllLines(filename);
                    if ((ngs.Length + 1) >= config.TriggerNgMinCount)
                    {
                        return false;
                    }
                }
                // Each buffered line ends with a trailing comma before the newline; only the line
                // count is used when deciding.
                var content = $"{data.SerialNumber},{(data.IsNG ? config.NGName : config.OKName)},{data.MaterialName},{config.MachineName},{config.UserNumber},{config.LineNumber},{data.CreateTime:yyyy.MM.dd-HH:mm},{Environment.NewLine}";
                File.AppendAllText(filename, content);
                return true;
            }
            catch (Exception e)
            {
                var error = $"物料:{data.SerialNumber} 缓存ShopFloor NG数据出错:{e.Message}";
                MessageCenter.Instance.Error(error, MessageMode.Local);
                LoggerHelper.Error(error, e);
                // On an I/O error the result is not buffered, so the caller writes the ShopFloor
                // file right away.
                return false;
            }
        }

        /// <summary>
        /// 移除ShopFloor缓存文件
        /// </summary>
        private void RemoveShopFloorTemp(DetectResult data)
        {
            try
            {
                var filename = GetShopFloorTempFileName(data);
                // File.Delete does not throw when the file is missing, so OK results with no
                // buffer pass through quietly.
                File.Delete(filename);
            }
            catch (Exception e)
            {
                // A failed delete is only logged; the ShopFloor file has already been written.
                LoggerHelper.Error($"物料:{data.SerialNumber} 移除缓存的ShopFloor NG缓存数据出错:{e.Message}", e);
            }
        }

        /// <summary>
        /// 获取ShopFloor缓存文件名
        /// </summary>
        private string GetShopFloorTempFileName(DetectResult data)
        {
            // One buffer file per serial number, kept in the result's ShopFloorTempFolder under a
            // ".temp" name.
            return Path.Combine(data.ShopFloorTempFolder, $"{data.SerialNumber}-Ixsafen.temp");
        }

        #endregion
    }
}
