using System.Collections.Generic;

namespace DualQrScreen.Common
{
    /// <summary>
    /// 普通包命令（设置明细表，获取状态等）
    /// </summary>
    public class TmsCatalogPacket
    {
        /// <summary>
        /// 操作类型 set获取数据
        /// </summary>
        public string Action { get; set; }
    
        /// <summary>
        /// 是否为回复消息
        /// </summary>
        public bool IsResponse { get; set; }
        
        /// <summary>
        /// 消息信息（错误时为错误原因）
        /// </summary>
        public string Msg { get; set; }
        
        /// <summary>
        /// 上次下载包名
        /// </summary>
        public string Name { get; set; }
        
        /// <summary>
        /// Id包Id
        /// </summary>
        public long Id { get; set; }
        
        /// <summary>
        /// 包含的明细表数据
        /// </summary>
        public TmsCatalogInfo CatalogInfo { get; set; }
    }

    /// <summary>
    /// 明细表目录信息
    /// </summary>
    public class TmsCatalogInfo
    {
        /// <summary>
        /// 逻辑Id
        /// </summary>
        public long Id { get; set; }
        
        /// <summary>
        /// 目录名
        /// </summary>
        public string Name { get; set; }
        
        /// <summary>
        /// 结构数据
        /// </summary>
        public List<TmsStructureData> StructureData { get; set; }

        /// <summary>
        /// Starts StructureData empty so a catalog sent with no structures is read as an empty
        /// list, not null. Newtonsoft.Json appends any received structures to this list.
        /// </summary>
        public TmsCatalogInfo()
        {
            // Each entry gives a display window as StartTime and EndTime strings; no date format
            // is enforced here, so sender and display must agree on one.
            StructureData = new List<TmsStructureData>();
        }
    }

    /// <summary>
    /// 明细表结构数据
    /// </summary>
    public class TmsStructureData
    {
        /// <summary>
        /// 图片数据开始时间
        /// </summary>
        public string StartTime { get; set; }
        
        /// <summary>
        /// 图片数据结束时间
        /// </summary>
        public string EndTime { get; set; }
        
        /// <summary>
        /// 结构数据Id
        /// </summary>
        public long StructureId { get; set; }
        
        /// <summary>
        /// 明细表Id
        /// </summary>
        public long CatalogId { get; set; }
        
        /// <summary>
        /// 明细表结构名称（同时为图片结构包名）
        /// </summary>
        public string CatalogStructureName { get; set; }
        
        /// <summary>
        /// 明细表名称（同时为图片包名）
        /// </summary>
        public string CatalogName { get; set; }

        /// <summary>
        /// 位置
        /// </summary>
        public int Position { get; set; }
        
        /// <summary>
        /// 包含的图片数据
        /// </summary>
        public List<TmsImageData> ImageData { get; set; }
        
        /// <summary>
        /// Starts ImageData empty so a structure with no images iterates as zero items.
        /// TmsScheduleStructureData gets this list too through its base constructor.
        /// </summary>
        public TmsStructureData()
        {
            // Each image names its file through FileName and FilePath, and Position orders it
            // within this structure.
            ImageData = new List<TmsImageData>();
        }
    }

    /// <summary>
    /// 明细数据（图片数据）
    /// </summary>
    public class TmsImageData
    {
        /// <summary>
        /// 图片Id
        /// </summary>
        public long Id { get; set; }
        
        /// <summary>
        /// 图片信息名
        /// </summary>
        public string Name { get; set; }
        
        /// <summary>
        /// 明细表中图片结构的位置
        /// </summary>
        public int Position { get; set; }
        
        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName { get; set; }
        
        /// <summary>
        /// 文件路径
        /// </summary>
        public string FilePath { get; set; }
    }
} 
