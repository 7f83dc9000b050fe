/*
 * Data shapes for messages about downloadable HTML document zip files. A packet carries an action,
 * a response flag, a message, a name, an id and a list of entries, and each entry gives one file's
 * download path, names and byte size.
 */
using System.Collections.Generic;

namespace DualQrScreen.Common
{
    public class TmsHtmlDocZipPacket
    {
        public string Action { get; set; }
        public bool IsResponse { get; set; } = false;
        public string Msg { get; set; }
        public string Name { get; set; }
        public long Id { get; set; }
        public List<TmsHtmlDocZipEntry> HtmlDocZips { get; set; } = new List<TmsHtmlDocZipEntry>();
    }

    public class TmsHtmlDocZipEntry
    {
        public string DownloadPath { get; set; }
        public string Name { get; set; }
        public string SystemFileName { get; set; }
        public string OrgFileName { get; set; }
        public long FileSize { get; set; }
    }
}
