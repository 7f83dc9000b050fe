using System;
using System.Collections.Generic;

namespace DualQrScreen.Common
{
    /// <summary>
    /// 班表目录设置包
    /// </summary>
    public class TmsScheduleCatalogPacket
    {
        /// <summary>
        /// 操作类型 set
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
        /// 包Id
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// 班表Id
        /// </summary>
        public long SchedulerId { get; set; }

        /// <summary>
        /// 班表名称
        /// </summary>
        public string SchedulerName { get; set; }

        /// <summary>
        /// 班表信息
        /// </summary>
        public TmsScheduleCatalogInfo ScheduleCatalogInfo { get; set; }

        /// <summary>
        /// 明细表信息
        /// </summary>
        public TmsCatalogInfo CatalogInfo { get; set; }
        
        /// <summary>
        /// 班表历史数据（状态获取时返回）
        /// </summary>
        public List<TmsScheduleCatalogEntry> Schedulers { get; set; }
    }

    /// <summary>
    /// 班表目录信息
    /// </summary>
    public class TmsScheduleCatalogInfo
    {
        /// <summary>
        /// 逻辑Id
        /// </summary>
        public long SchedulerId { get; set; }

        /// <summary>
        /// 目录名
        /// </summary>
        public string SchedulerName { get; set; }

        /// <summary>
        /// 包含的明细表数据(列表）
        /// </summary>
        public List<TmsCatalogInfo> CatalogInfo { get; set; }

        /// <summary>
        /// 结构数据
        /// </summary>
        public List<TmsScheduleStructureData> StructureData { get; set; } 

        /// <summary>
        /// Starts both lists empty so code that reads or appends to them needs no null check.
        /// Newtonsoft.Json fills these existing lists rather than replacing them, so a message that
        /// leaves a list out keeps it empty instead of null.
        /// </summary>
        public TmsScheduleCatalogInfo()
        {
            // Every catalog of the schedule goes here, unlike the single CatalogInfo on the
            // packet, so one schedule can group several catalogs.
            CatalogInfo = new List<TmsCatalogInfo>();
            // Each entry also carries SchedulerId and SchedulerName, so a structure keeps its
            // schedule when read apart from this object.
            StructureData = new List<TmsScheduleStructureData>();
        }
    }

    /// <summary>
    /// 班表历史数据（备份）
    /// </summary>
    public class TmsScheduleCatalogEntry
    {
        /// <summary>
        /// 班表Id
        /// </summary>
        public long SchedulerId { get; set; }

        /// <summary>
        /// 班表名称
        /// </summary>
        public string SchedulerName { get; set; }

        /// <summary>
        /// 生效开始时间
        /// </summary>
        public string StartTime { get; set; }

        /// <summary>
        /// 生效结束时间
        /// </summary>
        public string EndTime { get; set; }

        /// <summary>
        /// 文件包ID
        /// </summary>
        public long CatalogId { get; set; }

        /// <summary>
        /// 文件包名称
        /// </summary>
        public string CatalogName { get; set; }

        /// <summary>
        /// 结构数据
        /// </summary>
        public List<TmsStructureData> StructureData { get; set; }

        /// <summary>
        /// 图片数据
        /// </summary>
        public List<TmsImageData> ImageData { get; set; }
    }

    /// <summary>
    /// 班表结构数据
    /// </summary>
    public class TmsScheduleStructureData : TmsStructureData
    {
        /// <summary>
        /// 班表Id
        /// </summary>
        public long SchedulerId { get; set; }

        /// <summary>
        /// 班表名称
        /// </summary>
        public string SchedulerName { get; set; }
    }
} 
