/*
 * Handles two kinds of server packets for the form: a catalog packet, whose images are downloaded
 * into a "Catalog" folder under the startup path and stored as catalog rows, and an HTML document
 * packet, whose ZIP archives are downloaded into an "HTML" folder, optionally checked, extracted,
 * and whose HTML pages are stored as rows. Both handlers follow the same order: set the updating
 * state in the database and on clients, pause briefly, clear earlier rows, and process each item
 * in its own try/catch so one failed download does not stop the rest. Each then queues a UI
 * refresh on the form's thread. Both use the shared _httpClient and DbHelper's packet settings.
 */
using DualQrScreen.Common;
using System;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using ZLinq;
namespace DualQrScreen
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// 处理服务器下发的TMS编目（更新下载本地+刷新Catalog.html）
        /// </summary>
        private async Task HandleReceiveTmsCatalogPacket(JObject json)
        {
            AppendTmsLog("开始处理TMS编目信息");
            // 设置更新中状态
            DbHelper.SetUpdatingState("正在更新", "正在处理编目");
            // The updating state is set before the try below, so only the finally block resets it;
            // both the database state and the clients are told.
            await NotifyClientUpdateStateAsync("", "正在处理编目");
            await Task.Delay(300);
            // Everything from here runs under try/finally, so the updating state is cleared on
            // every exit, including the early return for a bad packet.
            try
            {
                // 1. 解析数据包
                TmsCatalogPacket tmsPacket = json.ToObject<TmsCatalogPacket>();
                // A packet missing CatalogInfo or StructureData returns before the table is
                // cleared, so the existing catalog rows stay as they were.
                if (tmsPacket == null || tmsPacket.CatalogInfo == null || tmsPacket.CatalogInfo.StructureData == null)
                {
                    AppendTmsLog("数据包解析失败，无CatalogInfo或StructureData");
                    return;
                }
                // 2. 获取配置并清空编目表
                bool deleteManual = DbHelper.GetDeleteManualOnPacket();
                // Rows are cleared before any download, so if every download then fails the table
                // holds no packet rows; whether manual rows go too depends on the setting.
                DbHelper.ClearCatalogItems(deleteManual);
                AppendTmsLog($"已清空编目表（deleteManual={deleteManual}）");
                // 4. 下载并处理图片
                string imgSaveDir = Path.Combine(Application.StartupPath, "Catalog");
                DbHelper.CreateDirectoryWithFullControl(imgSaveDir);

                // Counts only images that were both downloaded and inserted; skipped and failed
                // images are not counted.
                int success_count = 0;
                foreach (var structure in tmsPacket.CatalogInfo.StructureData)
                {
                    if (structure.ImageData == null) continue;
                    foreach (var img in structure.ImageData)
                    {
                        if (string.IsNullOrWhiteSpace(img.FilePath)) continue;
                        string fileName = "";
                        try
                        {
                            Uri uri = new Uri(img.FilePath);
                            fileName = Path.GetFileName(uri.AbsolutePath);
                        }
                        catch
                        {
                            fileName = Path.GetFileName(img.FilePath);
                        }
                        if (!string.IsNullOrWhiteSpace(fileName))
                        {
                            try
                            {
                                // Turns escapes back into characters, e.g. "b%20c.png" becomes "b
                                // c.png"; if unescaping throws, the escaped name is kept.
                                fileName = Uri.UnescapeDataString(fileName);
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            // Used when the path yields no name, such as a URL ending in a slash;
                            // e.g. Id 5 and FileName "logo.png" give "Image_5_logo.png".
                            fileName = $"Image_{img.Id}_{img.FileName}";
                        }
                        var invalidChars = Path.GetInvalidFileNameChars();
                        // Invalid file-name characters, path separators among them, become
                        // underscores, so the name is combined as a single file inside the Catalog
                        // folder.
                        foreach (var c in invalidChars) fileName = fileName.Replace(c, '_');
                        string imgSavePath = Path.Combine(imgSaveDir, fileName);
                        try
                        {
                            AppendTmsLog($"开始下载素材：{img.Name}（路径：{fileName}）");
                            string downloadUrl = img.FilePath;
                            // Only strings that are not well-formed absolute URIs, such as ones
                            // with spaces, are escaped; if escaping throws, the original string is
                            // requested as is.
                            if (!Uri.IsWellFormedUriString(downloadUrl, UriKind.Absolute))
                            {
                                try { downloadUrl = Uri.EscapeUriString(downloadUrl); } catch { }
                            }
                            // Network or disk errors here jump to the catch below, which logs them
                            // and moves to the next image without inserting a row.
                            var imgBytes = await _httpClient.GetByteArrayAsync(downloadUrl);
                            File.WriteAllBytes(imgSavePath, imgBytes);

                            string validateMsg = "";
                            // IsDamaged is 1 only when validation is enabled and the validator
                            // rejects the file; a rejected file is still recorded, just flagged.
                            int isDamaged = (DbHelper.GetValidateMediaOnPacket() && 
                                !MediaValidator.ValidateMediaFile(imgSavePath, out validateMsg)) ? 1 : 0;
                            if (isDamaged == 1)
                            {
                                AppendTmsLog($"素材 {img.Name} 校验失败：{validateMsg}，已标记为损坏");
                            }

                            // CatalogId falls back from the structure's id to the packet's id,
                            // then to empty; e.g. structure id 0 and packet id 12 give "12".
                            // Position prefers the image's own positive value over the
                            // structure's.
                            var catalog = new CatalogItem
                            {
                                DateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                                CatalogId = structure.CatalogId > 0 ? structure.CatalogId.ToString() : (tmsPacket.Id > 0 ? tmsPacket.Id.ToString() : ""),
                                CatalogName = string.IsNullOrEmpty(structure.CatalogName) ? tmsPacket.Name ?? "" : structure.CatalogName,
                                StructureId = structure.StructureId.ToString(),
                                CatalogStructureName = structure.CatalogStructureName ?? "",
                                StartTime = structure.StartTime ?? "",
                                EndTime = structure.EndTime ?? "",
                                ImageId = img.Id.ToString(),
                                ImageName = img.Name ?? "",
                                Position = img.Position > 0 ? img.Position : structure.Position,
                                OriginalFileName = img.FileName ?? "",
                                StoreFileName = fileName,
                                Active = 1,
                                IsManual = 0,
                                IsDamaged = isDamaged
                            };
                            // The row is inserted only after the file is written, so each inserted
                            // row has its stored file on disk.
                            DbHelper.InsertCatalogItem(catalog);
                            success_count += 1;
                        }
                        catch (Exception ex)
                        {
                            AppendTmsLog($"素材下载/生成记录失败，URL：{img.FilePath}，错误：{ex.Message}");
                            continue;
                        }
                    }
                }
                // Logs the number of images that were inserted as rows.
                AppendTmsLog($"TMS编目处理完成，共处理{success_count}个素材");
                // 5. 延迟触发本地编目刷新
                this.BeginInvoke(new Action(RefreshPlayerAndCatalogAfterPacket));
            }
            finally
            {
                // 清除更新中状态
                DbHelper.ClearUpdatingState();
                // Empty strings tell clients the catalog update has ended.
                await NotifyClientUpdateStateAsync("", "");
            }
        }

        /// <summary>
        /// 处理服务器下发的HtmlDocZip数据包（下载、校验、解压文档ZIP）
        /// </summary>
        private async Task HandleReceiveHtmlDocZipPacket(JObject json)
        {
            AppendTmsLog("开始处理HtmlDocZip数据包");

            // 设置更新中状态
            DbHelper.SetUpdatingState("课件更新中", "正在更新课件");
            // Clients receive the same title and message that were stored as the database state.
            await NotifyClientUpdateStateAsync("课件更新中", "正在更新课件");
            await Task.Delay(300);
            try
            {
                var packet = json.ToObject<TmsHtmlDocZipPacket>();
                // An empty or missing list returns before any HTML rows are cleared.
                if (packet == null || packet.HtmlDocZips == null || packet.HtmlDocZips.Count == 0)
                {
                    AppendTmsLog("收到的HtmlDocZip数据包为空");
                    return;
                }

                // 1. 先清空所有非手动添加的HTML记录
                DbHelper.ClearHtmlZipItems(false);

                // 2. 准备目录
                string htmlSaveDir = Path.Combine(Application.StartupPath, "HTML");
                // The folder is created before any archive is written into it.
                DbHelper.CreateDirectoryWithFullControl(htmlSaveDir);

                // 3. 下载和解压处理
                int valid_count = 0;
                foreach (var item in packet.HtmlDocZips)
                {
                    if (string.IsNullOrWhiteSpace(item.DownloadPath)) continue;

                    // Name fallback is SystemFileName, then OrgFileName, then Name plus ".zip";
                    // e.g. both names empty and Name "Lesson1" give "Lesson1.zip".
                    string sys_file = item.SystemFileName;
                    if (string.IsNullOrEmpty(sys_file)) sys_file = item.OrgFileName;
                    if (string.IsNullOrEmpty(sys_file)) sys_file = item.Name + ".zip";
                    foreach (var c in Path.GetInvalidFileNameChars()) sys_file = sys_file.Replace(c, '_');
                    string reSysFile = Path.Combine(htmlSaveDir, sys_file);
                    // Checks that the resolved file sits directly in the HTML folder,
                    // case-insensitively; a name such as ".." survives the character replacement
                    // but resolves to the startup folder, whose parent is not the HTML folder, so
                    // it is skipped.
                    if (!string.Equals(Path.GetDirectoryName(Path.GetFullPath(reSysFile)),
                            Path.GetFullPath(htmlSaveDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar),
                            StringComparison.OrdinalIgnoreCase))
                    {
                        AppendTmsLog($"文档 {item.Name} 的文件名无效：{sys_file}，已跳过");
                        continue;
                    }

                    try
                    {
                        AppendTmsLog($"开始下载HTML链接：{item.Name}（路径：{item.DownloadPath}）");
                        string downloadUrl = item.DownloadPath;
                        if (!Uri.IsWellFormedUriString(downloadUrl, UriKind.Absolute))
                        {
                            try { downloadUrl = Uri.EscapeUriString(downloadUrl); } catch { }
                        }
                        
                        // Failures from here on are logged by the outer catch, and the loop moves
                        // to the next archive.
                        var htmlBytes = await _httpClient.GetByteArrayAsync(downloadUrl);
                        File.WriteAllBytes(reSysFile, htmlBytes);

                        // When validation is enabled, the archive must open as a ZIP and contain
                        // at least one entry; otherwise it is deleted and skipped without
                        // extraction.
                        if (DbHelper.GetValidateMediaOnPacket())
                        {
                            try
                            {
                                using (var z = ZipFile.OpenRead(reSysFile))
                                {
                                    if (z.Entries.Count == 0)
                                    {
                                        AppendTmsLog($"下载的文档 {item.Name} 无效（ZIP为空），已删除");
                                        try { File.Delete(reSysFile); } catch { }
                                        // Leaves the using block, disposing the archive, and goes
                                        // on to the next item.
                                        continue;
                                    }
                                }
                            }
                            catch (Exception valEx)
                            {
                                AppendTmsLog($"下载的文档 {item.Name} 校验失败：{valEx.Message}，已删除");
                                try { File.Delete(reSysFile); } catch { }
                                continue;
                            }
                        }

                        // The paths this returns are what limits the insert step below to this
                        // archive's files.
                        string[] fromArchive = ExtractAndFlattenZip(reSysFile, htmlSaveDir);

                        // The ZIP is removed after extraction; a failed delete is ignored.
                        try { File.Delete(reSysFile); } catch { }
                        // 5. 解压后扫描文件夹中所有 HTML 进行入库
                        // Only this archive's files are taken, so HTML files left from earlier
                        // archives or packets are not inserted again.
                        var htmlFiles = Array.FindAll(Directory.GetFiles(htmlSaveDir, "*.html", SearchOption.AllDirectories),
                            f => Array.IndexOf(fromArchive, Path.GetFullPath(f)) >= 0);
                        foreach (var htmlFile in htmlFiles)
                        {
                            var html_name_no_ext = Path.GetFileNameWithoutExtension(htmlFile);
                            // Pages whose names start with "_Manual_" get no automatic row.
                            if (!html_name_no_ext.StartsWith("_Manual_"))
                            {
                                // DocZipId comes from the packet id, or is empty when it is not
                                // positive; HtmlZipName prefers the item's name over the packet's.
                                var htmlItem = new HtmlZipItem
                                {
                                    datetime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                                    DocZipId = packet.Id > 0 ? packet.Id.ToString() : "",
                                    HtmlZipName = string.IsNullOrEmpty(item.Name) ? (packet.Name ?? "") : item.Name,
                                    HtmlName = html_name_no_ext,
                                    FilePath = Path.GetFullPath(htmlFile),
                                    IsManual = 0
                                };
                                DbHelper.InsertHtmlZip(htmlItem, null);
                                // Counts inserted HTML rows across all archives, not archives.
                                valid_count += 1;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Rows already inserted for this archive before the error stay in the
                        // table.
                        AppendTmsLog($"处理HTML链接出错，URL：{item.Name}，错误：{ex.Message}");
                    }
                }

                // Logs the total number of HTML rows inserted from this packet.
                AppendTmsLog($"HtmlDocZip包处理完成，共成功提取{valid_count}条有效HTML");

                // 6. 延迟刷新播放器及课件目录UI
                this.BeginInvoke(new Action(RefreshHtmlCatalogAfterPacket));
            }
            finally
            {
                // 清除更新中状态
                DbHelper.ClearUpdatingState();
                // Clients get the same title with an empty message, ending the update shown to
                // them.
                await NotifyClientUpdateStateAsync("课件更新中", "");
            }
        }
    }
}
