/*
 * Rebuilds the local schedule catalog from a packet. The packet's images are fetched into
 * per-catalog folders under the catalog directory and recorded as catalog rows. While it runs, an
 * updating state is set through DbHelper and clients are notified; the finally block clears the
 * state and notifies them again, whatever the outcome. The packet is read first through typed
 * models from four branches, and through ParseDynamicScheduleJson only when those yield nothing.
 * Each resulting candidate is turned into a sanitized folder and file name, confined with
 * IsPathWithin, downloaded with the shared _httpClient, optionally validated and inserted. The
 * catalog view is then refreshed on the UI thread.
 */
using DualQrScreen.Common;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace DualQrScreen
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Reports whether candidatePath, once made absolute and normalized, lies inside
        /// baseDirectory. It is used to reject folder or file names that would escape the catalog
        /// directory, since characters such as dots are not replaced by the file-name sanitizing
        /// below.
        /// </summary>
        private static bool IsPathWithin(string baseDirectory, string candidatePath)
        {
            // The base is normalized to exactly one trailing separator. With a base of C:\cat this
            // gives C:\cat\, so a sibling such as C:\catalog2 does not pass the prefix test. A
            // null or empty base is treated as the current directory.
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(baseDirectory) ? "." : baseDirectory)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // GetFullPath resolves segments such as "..". For example, C:\cat\..\x becomes C:\x,
            // which then fails the prefix check against C:\cat\.
            string fullPath = Path.GetFullPath(candidatePath);
            // The comparison ignores case, and the base path itself without a trailing separator
            // does not match, so only paths strictly below the base are accepted.
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Runs the full replace cycle for one packet: it wipes the catalog folder and the stored
        /// rows, then collects candidates, downloads them and inserts a row for each success. A
        /// failed download skips only that item. Any other exception ends the run, and it is logged
        /// by the outer catch.
        /// </summary>
        private async Task ApplyScheduleCatalogPacketAsync(JObject json)
        {
            AppendTmsLog(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(120206));
            // The updating state set here is always cleared in the finally block below, including
            // on the early return when no candidates are found.
            DbHelper.SetUpdatingState(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(120328), btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(106496));
            await NotifyClientUpdateStateAsync(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(118402), btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(118442));
            // A fixed 300 ms pause comes between the client notification and the start of the
            // destructive cleanup.
            await Task.Delay(300);
            try
            {
                try
                {
                    // The same directory is used both for cleanup and as the root that every item
                    // folder is checked against with IsPathWithin.
                    string catalogDirectory = DbHelper.GetScheduleCatalogDirectory("");
                    try
                    {
                        if (Directory.Exists(catalogDirectory))
                        {
                            DirectoryInfo directoryInfo = new DirectoryInfo(catalogDirectory);
                            // Files matching the pattern are deleted in every subfolder first,
                            // then each top-level subfolder is removed recursively. A file or
                            // folder that cannot be deleted is skipped silently, so leftovers can
                            // remain.
                            foreach (FileInfo file in directoryInfo.GetFiles(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(120348), SearchOption.AllDirectories))
                            {
                                try
                                {
                                    file.Delete();
                                }
                                catch
                                {
                                }
                            }
                            foreach (DirectoryInfo subDirectory in directoryInfo.GetDirectories())
                            {
                                try
                                {
                                    subDirectory.Delete(true);
                                }
                                catch
                                {
                                }
                            }
                        }
                        else
                        {
                            // A missing directory is created, so the download loop always has a
                            // root to create item folders in.
                            DbHelper.CreateDirectoryWithFullControl(catalogDirectory);
                        }
                    }
                    catch (Exception cleanupEx)
                    {
                        // Cleanup failures are only logged. The run continues and still clears the
                        // stored rows on the next step.
                        AppendTmsLog(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(120354) + cleanupEx.Message);
                    }
                    // Stored catalog rows are cleared even if the folder cleanup failed. This
                    // happens before any download, so a packet that yields no candidates leaves an
                    // empty catalog.
                    DbHelper.ClearScheduleCatalogItems(true);
                    AppendTmsLog(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(120484));
                    // savedCount counts only rows actually inserted. Items skipped for bad names,
                    // and items whose download failed, are not counted.
                    int savedCount = 0;
                    List<ScheduleCatalogItemCandidate> candidates = new List<ScheduleCatalogItemCandidate>();
                    try
                    {
                        // The typed parse covers four packet layouts, handled in order below. An
                        // exception anywhere in it clears every candidate collected so far.
                        TmsScheduleCatalogPacket tmsScheduleCatalogPacket = json.ToObject<TmsScheduleCatalogPacket>();
                        if (tmsScheduleCatalogPacket != null)
                        {
                            string sch_id;
                            // The top-level scheduler id prefers SchedulerId, then Id, then empty.
                            // For example, SchedulerId 0 with Id 7 gives "7". Zero and negative
                            // ids count as missing.
                            if (tmsScheduleCatalogPacket.SchedulerId > 0)
                            {
                                sch_id = tmsScheduleCatalogPacket.SchedulerId.ToString();
                            }
                            else if (tmsScheduleCatalogPacket.Id > 0)
                            {
                                sch_id = tmsScheduleCatalogPacket.Id.ToString();
                            }
                            else
                            {
                                sch_id = "";
                            }
                            // The top-level name falls back from SchedulerName to Name to empty. A
                            // null is replaced but an empty SchedulerName is kept, unlike the
                            // IsNullOrEmpty checks used for nested names.
                            string sch_name = tmsScheduleCatalogPacket.SchedulerName ?? tmsScheduleCatalogPacket.Name ?? "";
                            // First layout: catalogs nested under ScheduleCatalogInfo, each with
                            // structures and images. The info-level id and name override the
                            // top-level ones only when the id is positive and the name is
                            // non-empty.
                            if (tmsScheduleCatalogPacket.ScheduleCatalogInfo?.CatalogInfo != null && tmsScheduleCatalogPacket.ScheduleCatalogInfo.CatalogInfo.Count > 0)
                            {
                                string info_sch_id = (tmsScheduleCatalogPacket.ScheduleCatalogInfo.SchedulerId > 0) ? tmsScheduleCatalogPacket.ScheduleCatalogInfo.SchedulerId.ToString() : sch_id;
                                string info_sch_name = (string.IsNullOrEmpty(tmsScheduleCatalogPacket.ScheduleCatalogInfo.SchedulerName) ? sch_name : tmsScheduleCatalogPacket.ScheduleCatalogInfo.SchedulerName);
                                foreach (TmsCatalogInfo item in tmsScheduleCatalogPacket.ScheduleCatalogInfo.CatalogInfo)
                                {
                                    // Catalogs without structures and structures without images
                                    // are skipped rather than failing the whole packet.
                                    if (item.StructureData == null)
                                    {
                                        continue;
                                    }
                                    foreach (TmsStructureData structure in item.StructureData)
                                    {
                                        if (structure.ImageData == null)
                                        {
                                            continue;
                                        }
                                        string catalog_id;
                                        // The catalog id prefers the structure's own id and falls
                                        // back to the enclosing catalog item's id.
                                        if (structure.CatalogId > 0)
                                        {
                                            catalog_id = structure.CatalogId.ToString();
                                        }
                                        else if (item.Id > 0)
                                        {
                                            catalog_id = item.Id.ToString();
                                        }
                                        else
                                        {
                                            catalog_id = "";
                                        }
                                        // The structure's catalog name wins when non-empty.
                                        // Otherwise the catalog item's name is used, or empty.
                                        string catalog_name = (string.IsNullOrEmpty(structure.CatalogName) ? (item.Name ?? "") : structure.CatalogName);
                                        foreach (TmsImageData image in structure.ImageData)
                                        {
                                            if (!string.IsNullOrWhiteSpace(image.FilePath))
                                            {
                                                // Only images with a non-blank FilePath become
                                                // candidates. An image Position of 0 or less takes
                                                // the structure's Position instead; for example,
                                                // image 0 with structure 3 gives 3.
                                                candidates.Add(new ScheduleCatalogItemCandidate
                                                {
                                                    SchedulerId = info_sch_id,
                                                    SchedulerName = info_sch_name,
                                                    CatalogId = catalog_id,
                                                    CatalogName = catalog_name,
                                                    StructureId = ((structure.StructureId > 0) ? structure.StructureId.ToString() : ""),
                                                    CatalogStructureName = (structure.CatalogStructureName ?? ""),
                                                    StartTime = (structure.StartTime ?? ""),
                                                    EndTime = (structure.EndTime ?? ""),
                                                    Position = ((image.Position > 0) ? image.Position : structure.Position),
                                                    ImageId = ((image.Id > 0) ? image.Id.ToString() : ""),
                                                    ImageName = (image.Name ?? ""),
                                                    FileName = (image.FileName ?? ""),
                                                    FilePath = image.FilePath
                                                });
                                            }
                                        }
                                    }
                                }
                            }
                            // Second layout: structures listed directly under ScheduleCatalogInfo.
                            // This is not an alternative to the first layout; both are read when
                            // present, so one packet can contribute from each.
                            if (tmsScheduleCatalogPacket.ScheduleCatalogInfo?.StructureData != null)
                            {
                                string info_sch_id = (tmsScheduleCatalogPacket.ScheduleCatalogInfo.SchedulerId > 0) ? tmsScheduleCatalogPacket.ScheduleCatalogInfo.SchedulerId.ToString() : sch_id;
                                string info_sch_name = (string.IsNullOrEmpty(tmsScheduleCatalogPacket.ScheduleCatalogInfo.SchedulerName) ? sch_name : tmsScheduleCatalogPacket.ScheduleCatalogInfo.SchedulerName);
                                foreach (TmsScheduleStructureData structure in tmsScheduleCatalogPacket.ScheduleCatalogInfo.StructureData)
                                {
                                    if (structure.ImageData == null)
                                    {
                                        continue;
                                    }
                                    // Each structure may carry its own scheduler id and name,
                                    // overriding the info-level values in the same positive-id and
                                    // non-empty-name way.
                                    string structure_sch_id = (structure.SchedulerId > 0) ? structure.SchedulerId.ToString() : info_sch_id;
                                    string structure_sch_name = (string.IsNullOrEmpty(structure.SchedulerName) ? info_sch_name : structure.SchedulerName);
                                    foreach (TmsImageData image in structure.ImageData)
                                    {
                                        if (!string.IsNullOrWhiteSpace(image.FilePath))
                                        {
                                            candidates.Add(new ScheduleCatalogItemCandidate
                                            {
                                                SchedulerId = structure_sch_id,
                                                SchedulerName = structure_sch_name,
                                                CatalogId = ((structure.CatalogId > 0) ? structure.CatalogId.ToString() : ""),
                                                CatalogName = (structure.CatalogName ?? ""),
                                                StructureId = ((structure.StructureId > 0) ? structure.StructureId.ToString() : ""),
                                                CatalogStructureName = (structure.CatalogStructureName ?? ""),
                                                StartTime = (structure.StartTime ?? ""),
                                                EndTime = (structure.EndTime ?? ""),
                                                Position = ((image.Position > 0) ? image.Position : structure.Position),
                                                ImageId = ((image.Id > 0) ? image.Id.ToString() : ""),
                                                ImageName = (image.Name ?? ""),
                                                FileName = (image.FileName ?? ""),
                                                FilePath = image.FilePath
                                            });
                                        }
                                    }
                                }
                            }
                            // Third layout: a list of scheduler entries. Each entry's id and name
                            // fall back to the top-level sch_id and sch_name.
                            if (tmsScheduleCatalogPacket.Schedulers != null)
                            {
                                foreach (TmsScheduleCatalogEntry scheduler in tmsScheduleCatalogPacket.Schedulers)
                                {
                                    string entry_sch_id = (scheduler.SchedulerId > 0) ? scheduler.SchedulerId.ToString() : sch_id;
                                    string entry_sch_name = (string.IsNullOrEmpty(scheduler.SchedulerName) ? sch_name : scheduler.SchedulerName);
                                    // When an entry has StructureData, even an empty list, only
                                    // its structures are read. The continue below then skips the
                                    // entry's own ImageData.
                                    if (scheduler.StructureData != null)
                                    {
                                        foreach (TmsStructureData structure in scheduler.StructureData)
                                        {
                                            if (structure.ImageData == null)
                                            {
                                                continue;
                                            }
                                            foreach (TmsImageData image in structure.ImageData)
                                            {
                                                if (!string.IsNullOrWhiteSpace(image.FilePath))
                                                {
                                                    string catalog_id;
                                                    if (structure.CatalogId > 0)
                                                    {
                                                        catalog_id = structure.CatalogId.ToString();
                                                    }
                                                    else if (scheduler.CatalogId > 0)
                                                    {
                                                        catalog_id = scheduler.CatalogId.ToString();
                                                    }
                                                    else
                                                    {
                                                        catalog_id = "";
                                                    }
                                                    candidates.Add(new ScheduleCatalogItemCandidate
                                                    {
                                                        SchedulerId = entry_sch_id,
                                                        SchedulerName = entry_sch_name,
                                                        CatalogId = catalog_id,
                                                        CatalogName = (string.IsNullOrEmpty(structure.CatalogName) ? (scheduler.CatalogName ?? "") : structure.CatalogName),
                                                        StructureId = ((structure.StructureId > 0) ? structure.StructureId.ToString() : ""),
                                                        CatalogStructureName = (structure.CatalogStructureName ?? ""),
                                                        StartTime = (string.IsNullOrEmpty(structure.StartTime) ? (scheduler.StartTime ?? "") : structure.StartTime),
                                                        EndTime = (string.IsNullOrEmpty(structure.EndTime) ? (scheduler.EndTime ?? "") : structure.EndTime),
                                                        Position = ((image.Position > 0) ? image.Position : structure.Position),
                                                        ImageId = ((image.Id > 0) ? image.Id.ToString() : ""),
                                                        ImageName = (image.Name ?? ""),
                                                        FileName = (image.FileName ?? ""),
                                                        FilePath = image.FilePath
                                                    });
                                                }
                                            }
                                        }
                                        // Skipping here means an entry's direct ImageData is read
                                        // only when StructureData is null.
                                        continue;
                                    }
                                    // Images attached directly to an entry have no structure, so
                                    // StructureId and CatalogStructureName stay empty and catalog
                                    // and time fields come from the entry alone.
                                    if (scheduler.ImageData == null)
                                    {
                                        continue;
                                    }
                                    foreach (TmsImageData image in scheduler.ImageData)
                                    {
                                        if (!string.IsNullOrWhiteSpace(image.FilePath))
                                        {
                                            // The position defaults to 1 here, because no
                                            // structure position exists to fall back on.
                                            candidates.Add(new ScheduleCatalogItemCandidate
                                            {
                                                SchedulerId = entry_sch_id,
                                                SchedulerName = entry_sch_name,
                                                CatalogId = ((scheduler.CatalogId > 0) ? scheduler.CatalogId.ToString() : ""),
                                                CatalogName = (scheduler.CatalogName ?? ""),
                                                StructureId = "",
                                                CatalogStructureName = "",
                                                StartTime = (scheduler.StartTime ?? ""),
                                                EndTime = (scheduler.EndTime ?? ""),
                                                Position = ((image.Position > 0) ? image.Position : 1),
                                                ImageId = ((image.Id > 0) ? image.Id.ToString() : ""),
                                                ImageName = (image.Name ?? ""),
                                                FileName = (image.FileName ?? ""),
                                                FilePath = image.FilePath
                                            });
                                        }
                                    }
                                }
                            }
                            // Fourth layout: top-level CatalogInfo structures. They are read only
                            // when the other three produced nothing, and the packet Id doubles as
                            // a catalog id fallback.
                            if (tmsScheduleCatalogPacket.CatalogInfo?.StructureData != null && candidates.Count == 0)
                            {
                                foreach (TmsStructureData structure in tmsScheduleCatalogPacket.CatalogInfo.StructureData)
                                {
                                    if (structure.ImageData == null)
                                    {
                                        continue;
                                    }
                                    foreach (TmsImageData image in structure.ImageData)
                                    {
                                        if (!string.IsNullOrWhiteSpace(image.FilePath))
                                        {
                                            string catalog_id;
                                            if (structure.CatalogId > 0)
                                            {
                                                catalog_id = structure.CatalogId.ToString();
                                            }
                                            else if (tmsScheduleCatalogPacket.Id > 0)
                                            {
                                                catalog_id = tmsScheduleCatalogPacket.Id.ToString();
                                            }
                                            else
                                            {
                                                catalog_id = "";
                                            }
                                            // The catalog name falls back to the packet's Name
                                            // when the structure has none.
                                            candidates.Add(new ScheduleCatalogItemCandidate
                                            {
                                                SchedulerId = sch_id,
                                                SchedulerName = sch_name,
                                                CatalogId = catalog_id,
                                                CatalogName = (string.IsNullOrEmpty(structure.CatalogName) ? (tmsScheduleCatalogPacket.Name ?? "") : structure.CatalogName),
                                                StructureId = ((structure.StructureId > 0) ? structure.StructureId.ToString() : ""),
                                                CatalogStructureName = (structure.CatalogStructureName ?? ""),
                                                StartTime = (structure.StartTime ?? ""),
                                                EndTime = (structure.EndTime ?? ""),
                                                Position = ((image.Position > 0) ? image.Position : structure.Position),
                                                ImageId = ((image.Id > 0) ? image.Id.ToString() : ""),
                                                ImageName = (image.Name ?? ""),
                                                FileName = (image.FileName ?? ""),
                                                FilePath = image.FilePath
                                            });
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                        // A partial list is discarded on any parse error, so the dynamic walk
                        // below starts from an empty list rather than mixing the two results.
                        candidates.Clear();
                    }
                    // The typed model is tried first; the dynamic walk runs only when the typed
                    // parse yields no candidates, including when it threw and the partial list
                    // was dropped above.
                    if (candidates.Count == 0)
                    {
                        ParseDynamicScheduleJson(json, candidates, "", "", "", "", "", "", "", "");
                    }
                    // With no candidates from either parse, the method logs and returns. The
                    // folder and rows were already cleared, and the finally block still resets the
                    // updating state.
                    if (candidates.Count == 0)
                    {
                        AppendTmsLog(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(120638));
                        return;
                    }
                    // Candidates are not de-duplicated. Two with the same folder and file name
                    // download to the same path, the later file overwrites the earlier one, and
                    // both rows are inserted.
                    foreach (ScheduleCatalogItemCandidate candidate in candidates)
                    {
                        // The folder is the trimmed catalog name, else the trimmed scheduler name,
                        // else a fixed fallback name. For example, " Menu A " becomes "Menu A".
                        string catalogFolder = ((!string.IsNullOrWhiteSpace(candidate.CatalogName)) ? candidate.CatalogName.Trim() : ((!string.IsNullOrWhiteSpace(candidate.SchedulerName)) ? candidate.SchedulerName.Trim() : btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(42174)));
                        // Each character that is invalid in a file name, including path
                        // separators, is replaced with '_'. For example, "A/B" becomes "A_B".
                        foreach (char invalidChar in Path.GetInvalidFileNameChars())
                        {
                            catalogFolder = catalogFolder.Replace(invalidChar, '_');
                        }
                        string path = Path.Combine(catalogDirectory, catalogFolder);
                        // Names such as ".." survive the sanitizing. Path.Combine then points
                        // outside the catalog directory, so IsPathWithin rejects them and the item
                        // is skipped.
                        if (!IsPathWithin(catalogDirectory, path))
                        {
                            AppendTmsLog("Skipped catalog entry with invalid folder name: " + catalogFolder);
                            continue;
                        }
                        // The folder is created on every pass, and each item reuses its folder
                        // when several items share a catalog.
                        DbHelper.CreateDirectoryWithFullControl(path);
                        string storeFileName = "";
                        try
                        {
                            // For an absolute URI, the file name comes from its path with any
                            // query dropped. A relative path makes the Uri constructor throw, and
                            // the catch below takes the name from the raw string instead.
                            storeFileName = Path.GetFileName(new Uri(candidate.FilePath).AbsolutePath);
                        }
                        catch
                        {
                            // For example, "a/b%20c.jpg" throws in the Uri constructor here and
                            // yields "b%20c.jpg", which the unescape step turns into "b c.jpg".
                            storeFileName = Path.GetFileName(candidate.FilePath);
                        }
                        if (!string.IsNullOrWhiteSpace(storeFileName))
                        {
                            try
                            {
                                // Percent-encoded names are decoded so the stored file keeps
                                // readable characters. If decoding fails, the encoded name is
                                // kept.
                                storeFileName = Uri.UnescapeDataString(storeFileName);
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            // When no name can be taken from the path, the name is built from the
                            // image id and the packet's FileName joined by a fixed string. Either
                            // part may be empty.
                            storeFileName = candidate.ImageId + btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(13008) + candidate.FileName;
                        }
                        // Decoding can reintroduce invalid characters, such as an encoded slash,
                        // so sanitizing happens after the unescape.
                        foreach (char invalidChar in Path.GetInvalidFileNameChars())
                        {
                            storeFileName = storeFileName.Replace(invalidChar, '_');
                        }
                        string storePath = Path.Combine(path, storeFileName);
                        // This check guards against a file name of ".." or similar that would
                        // resolve outside the item folder.
                        if (!IsPathWithin(path, storePath))
                        {
                            AppendTmsLog("Skipped catalog entry with invalid file name: " + storeFileName);
                            continue;
                        }
                        try
                        {
                            AppendTmsLog(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(120766) + candidate.ImageName + btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(10888) + storeFileName + btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(120840) + catalogFolder + btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(120858));
                            string downloadUrl = candidate.FilePath;
                            // Only strings that are not already well-formed absolute URIs are
                            // escaped, so valid encoded URLs are not double-escaped. An escaping
                            // failure leaves the original string.
                            if (!Uri.IsWellFormedUriString(downloadUrl, UriKind.Absolute))
                            {
                                try
                                {
                                    downloadUrl = Uri.EscapeUriString(downloadUrl);
                                }
                                catch
                                {
                                }
                            }
                            // A failed request throws and is caught below, so that item gets
                            // neither a row nor a count. Downloads run one at a time in candidate
                            // order.
                            byte[] result = await _httpClient.GetByteArrayAsync(downloadUrl);
                            // The file is written before validation, so a damaged file stays on
                            // disk.
                            File.WriteAllBytes(storePath, result);
                            int isDamaged = 0;
                            // Validation runs only when the setting is on. A file that fails is
                            // still inserted and counted, with IsDamaged set to 1.
                            if (DbHelper.GetValidateMediaOnPacket() && !MediaValidator.ValidateMediaFile(storePath, out string error))
                            {
                                isDamaged = 1;
                                AppendTmsLog(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(120870) + candidate.ImageName + btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(50964) + error + btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(118918));
                            }
                            // CatalogName is stored as the sanitized folder name, not the raw
                            // candidate value, so rows match the folders on disk. Position again
                            // defaults to 1 when not positive.
                            ScheduleCatalogItem scheduleCatalogItem = new ScheduleCatalogItem
                            {
                                DateTime = DateTime.Now.ToString(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(8512)),
                                SchedulerId = candidate.SchedulerId ?? "",
                                SchedulerName = candidate.SchedulerName ?? "",
                                CatalogId = candidate.CatalogId ?? "",
                                CatalogName = catalogFolder,
                                StructureId = candidate.StructureId ?? "",
                                CatalogStructureName = candidate.CatalogStructureName ?? "",
                                StartTime = NormalizeTimeToHHmmss(candidate.StartTime),
                                EndTime = NormalizeTimeToHHmmss(candidate.EndTime),
                                ImageId = candidate.ImageId ?? "",
                                ImageName = candidate.ImageName ?? "",
                                Position = ((candidate.Position > 0) ? candidate.Position : 1),
                                OriginalFileName = (string.IsNullOrEmpty(candidate.FileName) ? storeFileName : candidate.FileName),
                                StoreFileName = storeFileName,
                                Active = 1,
                                IsManual = 0,
                                IsDamaged = isDamaged
                            };
                            // The row is inserted only after the file has been written, so every
                            // counted row has a stored file.
                            DbHelper.InsertScheduleCatalogItem(scheduleCatalogItem);
                            savedCount++;
                        }
                        catch (Exception downloadEx)
                        {
                            // A per-item failure is logged with the source path, and the loop
                            // moves on to the next candidate.
                            AppendTmsLog(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(120994) + candidate.FilePath + btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(50758) + downloadEx.Message);
                        }
                    }
                    AppendTmsLog(string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(121082), savedCount));
                    // BeginInvoke queues the refresh on the form's UI thread without waiting for
                    // it. It is reached only when at least one candidate existed, even if no row
                    // was saved.
                    BeginInvoke(new Action(RefreshScheduleCatalogAfterPacket));
                }
                catch (Exception ex)
                {
                    // Errors outside the per-item handling are logged here, including a failure
                    // while clearing rows or creating an item folder. Any rows already inserted
                    // remain.
                    AppendTmsLog(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(121234) + ex.Message);
                }
            }
            finally
            {
                // The updating state is cleared and clients are notified on every exit path:
                // success, early return or exception.
                DbHelper.ClearUpdatingState();
                await NotifyClientUpdateStateAsync(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(118402), btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(119146));
            }
        }
    }
}
