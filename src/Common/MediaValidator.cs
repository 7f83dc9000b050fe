/*
 * Checks whether a media file on disk looks complete enough to use, choosing the check by file
 * extension. ValidateMediaFile applies shared path, existence and minimum-size tests. It then
 * hands image extensions to ValidateImageFile and video extensions to ValidateVideoFile, and
 * applies a plain size threshold to anything else. Images are either decoded in full or, for
 * .webp, matched against a fixed header. Videos are matched against container signatures, with
 * .mp4 and .mov walked atom by atom in ValidateMp4Container. Each method reports failure as false
 * plus a readable message in errorMessage, turning exceptions into that form instead of throwing.
 */
using System;
using System.IO;
using System.Text;

namespace DualQrScreen.Common
{
    /// <summary>
    /// 媒体文件完整性校验器 根据文件扩展名选择对应的校验策略 验证文件大小、格式签名、容器结构等
    /// </summary>
    public static class MediaValidator
    {
        /// <summary>
        /// 校验媒体文件完整性 根据扩展名自动选择校验策略
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="errorMessage">校验失败时的错误描述</param>
        /// <returns>True表示文件完整可用</returns>
        public static bool ValidateMediaFile(string filePath, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                if (string.IsNullOrWhiteSpace(filePath))
                {
                    errorMessage = "文件路径为空";
                    return false;
                }

                if (!File.Exists(filePath))
                {
                    errorMessage = "文件不存在";
                    return false;
                }

                FileInfo fi = new FileInfo(filePath);
                // Files under 64 bytes are rejected before the extension is examined, so even a
                // tiny but valid image fails here.
                if (fi.Length < 64)
                {
                    errorMessage = $"文件过小({fi.Length}字节),疑似截断或空文件";
                    return false;
                }

                // The extension match is case-insensitive, so "CLIP.MP4" takes the video branch.
                string ext = Path.GetExtension(filePath).ToLowerInvariant();
                // 图片类型
                if (ext == ".jpg" || ext == ".jpeg" || ext == ".png" || ext == ".gif" || ext == ".bmp" || ext == ".webp")
                {
                    return ValidateImageFile(filePath, out errorMessage);
                }
                // 视频类型
                else if (ext == ".mp4" || ext == ".avi" || ext == ".wmv" || ext == ".mkv" || ext == ".mov" || ext == ".webm")
                {
                    return ValidateVideoFile(filePath, fi.Length, out errorMessage);
                }
                // 纯文本/其他
                else
                {
                    // Any extension not listed above only needs at least 1024 bytes: a 500-byte
                    // .txt fails, while a 2000-byte one passes with no content inspected.
                    if (fi.Length < 1024)
                    {
                        errorMessage = "文本文件过小,疑似截断";
                        return false;
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Exceptions such as denied access while reading file info are reported through
                // errorMessage instead of propagating.
                errorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 校验图片文件 检查格式签名和尺寸
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="errorMessage">校验失败时的错误描述</param>
        /// <returns>True表示图片有效</returns>
        public static bool ValidateImageFile(string filePath, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                // The extension lookup is null-tolerant because this method is public and can be
                // called without ValidateMediaFile's earlier checks.
                string ext = Path.GetExtension(filePath)?.ToLowerInvariant() ?? "";
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    // Repeats the 64-byte floor for callers that come straight here.
                    if (fs.Length < 64)
                    {
                        errorMessage = "图片文件头不完整";
                        return false;
                    }

                    // 格式特征校验
                    if (ext == ".webp")
                    {
                        if (fs.Length < 12)
                        {
                            errorMessage = "WebP文件头不完整";
                            return false;
                        }
                        byte[] buf = new byte[12];
                        // The first four and last four of the twelve bytes are compared against
                        // fixed values; bytes 4 to 7 are not checked.
                        fs.Read(buf, 0, 12);
                        if (buf[0] == 0x52 && buf[1] == 0x49 && buf[2] == 0x46 && buf[3] == 0x46 &&
                            buf[8] == 0x57 && buf[9] == 0x45 && buf[10] == 0x42 && buf[11] == 0x50)
                        {
                            return true;
                        }
                        errorMessage = "WebP格式签名无效,文件已损坏";
                        return false;
                    }
                    else
                    {
                        // Every extension other than .webp goes through a full decode. Passing
                        // true as the last argument asks for the image data to be validated, and a
                        // decode failure throws into the catch below, which prefixes the message.
                        using (System.Drawing.Image img = System.Drawing.Image.FromStream(fs, false, true))
                        {
                            if (img.Width <= 0 || img.Height <= 0)
                            {
                                errorMessage = "图片尺寸无效";
                                return false;
                            }
                            var fmt = img.RawFormat;
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                errorMessage = "图片解码失败,文件已被截断或损坏: " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 校验视频文件 检查容器签名和文件长度
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="fileLength">文件总长度</param>
        /// <param name="errorMessage">校验失败时的错误描述</param>
        /// <returns>True表示视频有效</returns>
        public static bool ValidateVideoFile(string filePath, long fileLength, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                // Uses the caller-supplied length rather than re-reading it, so this threshold
                // applies to whatever size the caller measured.
                if (fileLength < 1024)
                {
                    errorMessage = $"视频文件过小({fileLength}字节),疑似未传输完成";
                    return false;
                }

                string ext = Path.GetExtension(filePath).ToLowerInvariant();
                // The BinaryReader reads from the same stream starting at offset 0, so each branch
                // sees the file header.
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (BinaryReader br = new BinaryReader(fs))
                {
                    // MP4/MOV 容器结构校验
                    if (ext == ".mp4" || ext == ".mov")
                    {
                        // Passes the shared stream on; ValidateMp4Container sets the stream
                        // position itself before each read.
                        return ValidateMp4Container(fs, fileLength, out errorMessage);
                    }
                    // AVI 容器校验
                    else if (ext == ".avi")
                    {
                        if (fs.Length < 12)
                        {
                            errorMessage = "AVI文件头不完整";
                            return false;
                        }
                        byte[] buf = br.ReadBytes(12);
                        string riff = Encoding.ASCII.GetString(buf, 0, 4);
                        string avi = Encoding.ASCII.GetString(buf, 8, 4);
                        // Requires "RIFF" at offset 0 and "AVI " with a trailing space at offset
                        // 8; the four bytes between them are ignored.
                        if (riff != "RIFF" || avi != "AVI ")
                        {
                            errorMessage = "AVI格式签名(RIFF/AVI)无效,文件已损坏";
                            return false;
                        }
                        return true;
                    }
                    // WMV/ASF 容器校验
                    else if (ext == ".wmv")
                    {
                        if (fs.Length < 16)
                        {
                            errorMessage = "WMV文件头不完整";
                            return false;
                        }
                        byte[] buf = br.ReadBytes(16);
                        byte[] asfGuid = new byte[] { 0x30, 0x26, 0xB2, 0x75, 0x8E, 0x66, 0xCF, 0x11, 0xA6, 0xD9, 0x00, 0xAA, 0x00, 0x62, 0xCE, 0x6C };
                        // All 16 leading bytes must equal the fixed table in order, and the first
                        // mismatch fails the file.
                        for (int i = 0; i < 16; i++)
                        {
                            if (buf[i] != asfGuid[i])
                            {
                                errorMessage = "WMV(ASF)容器头校验失败,文件已损坏";
                                return false;
                            }
                        }
                        return true;
                    }
                    // MKV/WEBM 容器校验
                    else if (ext == ".mkv" || ext == ".webm")
                    {
                        if (fs.Length < 4)
                        {
                            errorMessage = "MKV文件头不完整";
                            return false;
                        }
                        byte[] buf = br.ReadBytes(4);
                        // The same four-byte signature is required for both .mkv and .webm.
                        if (buf[0] != 0x1A || buf[1] != 0x45 || buf[2] != 0xDF || buf[3] != 0xA3)
                        {
                            errorMessage = "MKV(EBML)头部签名无效,文件已损坏";
                            return false;
                        }
                        return true;
                    }
                }
                // Reached only for extensions that no branch handles, which ValidateMediaFile
                // never passes in; such files pass on length alone.
                return true; // 其他格式仅做长度校验
            }
            catch (Exception ex)
            {
                errorMessage = "视频文件结构校验异常: " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 校验MP4/MOV容器结构 检查moov原子
        /// </summary>
        /// <param name="fs">文件流</param>
        /// <param name="fileLength">文件总长度</param>
        /// <param name="errorMessage">校验失败时的错误描述</param>
        /// <returns>True表示容器结构完整</returns>
        private static bool ValidateMp4Container(FileStream fs, long fileLength, out string errorMessage)
        {
            errorMessage = "";
            bool hasFtyp = false;
            bool hasMoov = false;
            bool hasMdat = false;

            long position = 0;
            byte[] header = new byte[8];
            // Walks top-level atoms only, seeking to each header in turn, so nested atoms are
            // skipped over by their parent's length. The loop stops once fewer than 8 bytes remain
            // before the end.
            while (position + 8 <= fileLength)
            {
                fs.Position = position;
                if (fs.Read(header, 0, 8) < 8) break;

                // The header is a big-endian 32-bit size followed by a four-character type. For
                // example, bytes 00 00 00 20 followed by ftyp give a 32-byte ftyp atom, so the
                // next header is read at offset 32.
                uint atomSize = ((uint)header[0] << 24) | ((uint)header[1] << 16) | ((uint)header[2] << 8) | header[3];
                string atomType = Encoding.ASCII.GetString(header, 4, 4);

                long currentAtomLength = atomSize;
                // Size 1 means the real length is a 64-bit big-endian value in the next 8 bytes,
                // read directly because the stream already sits at position + 8.
                if (atomSize == 1)
                {
                    if (position + 16 > fileLength)
                    {
                        errorMessage = "MP4 64位扩展原子头不完整";
                        return false;
                    }
                    byte[] extLenBytes = new byte[8];
                    fs.Read(extLenBytes, 0, 8);
                    currentAtomLength = 0;
                    for (int i = 0; i < 8; i++) currentAtomLength = (currentAtomLength << 8) | extLenBytes[i];
                }
                else if (atomSize == 0)
                {
                    // Size 0 means the atom runs to the end of the file, so position reaches
                    // fileLength and the loop ends.
                    currentAtomLength = fileLength - position;
                }

                // Rejecting lengths under 8 keeps position moving forward, so the loop cannot spin
                // on an empty atom. An extended length with its top bit set becomes negative in a
                // long and is rejected here too.
                if (currentAtomLength < 8)
                {
                    errorMessage = $"MP4 原子长度异常({currentAtomLength}),类型={atomType},偏移={position}";
                    return false;
                }

                if (atomType == "ftyp") hasFtyp = true;
                else if (atomType == "moov") hasMoov = true;
                else if (atomType == "mdat") hasMdat = true;

                position += currentAtomLength;
                // A declared length may overrun the file by up to 1024 bytes without error, and
                // the loop then simply ends. At 1025 bytes or more past the end, the atom is
                // reported as truncated.
                if (position > fileLength + 1024)
                {
                    errorMessage = $"MP4 原子 {atomType} 声明长度超出文件实际大小,已截断";
                    return false;
                }
            }

            // ftyp and mdat matter only for this check: a file containing none of the three known
            // top-level types is treated as not being MP4 at all.
            if (!hasFtyp && !hasMoov && !hasMdat)
            {
                errorMessage = "未检测到有效的MP4媒体头结构,文件严重损坏";
                return false;
            }

            // MP4 moov 原子缺失 = 文件写入中断，不可播放
            if (!hasMoov)
            {
                errorMessage = "MP4 moov原子缺失,文件写入中断或损坏,无法播放";
                return false;
            }

            return true;
        }
    }
}
