using System;
using Newtonsoft.Json;

namespace DualQrScreen.Common
{
    /// <summary>
    /// استاتستک داده مدل
    /// </summary>
    public class StatisticsDataModel
    {
        /// <summary>
        /// نمایشگر شماره
        /// </summary>
        [JsonIgnore] // فعلاً از سرور نمی‌خواهیم
        public long Id { get; set; }

        /// <summary>
        /// شناسه صف پخش
        /// </summary>
        public long ScheduleId { get; set; }

        /// <summary>
        /// نام صف پخش
        /// </summary>
        public string ScheduleName { get; set; } = "";

        /// <summary>
        /// نام فایل ویدیو
        /// </summary>
        public string CatalogName { get; set; } = "";

        /// <summary>
        /// شماره کتالوگ
        /// </summary>
        public long CatalogId { get; set; }

        /// <summary>
        /// تاریخ ثبت
        /// </summary>
        public long Date { get; set; }

        /// <summary>
        /// زمان آغاز
        /// </summary>
        public string StartTime { get; set; } = "";

        /// <summary>
        /// زمان پایان
        /// </summary>
        public string EndTime { get; set; } = "";

        /// <summary>
        /// زمان شروع پخش واقعی (DateTime.Now.ToString MM/dd/yyyy HH:mm:ss)
        /// </summary>
        public string StartTimeRunning { get; set; } = "";

        /// <summary>
        /// زمان پایان پخش واقعی (DateTime.Now.ToString MM/dd/yyyy HH:mm:ss)
        /// </summary>
        public string EndTimeRunning { get; set; } = "";

        /// <summary>
        /// زمان پخش (واقعی)
        /// </summary>
        public long TotalRunningTime { get; set; }

        /// <summary>
        /// تعداد وقفه ها
        /// </summary>
        public long InterruptsCount { get; set; }

        /// <summary>
        /// تعداد دور
        /// </summary>
        public long CompleteCycleCount { get; set; }

        /// <summary>
        /// ویژگی های اضافی
        /// </summary>
        public string Extra1 { get; set; } = "";

        /// <summary>
        /// ویژگی های اضافی
        /// </summary>
        public string Extra2 { get; set; } = "";

        /// <summary>
        /// ویژگی های اضافی
        /// </summary>
        public string Extra3 { get; set; } = "";

        /// <summary>
        /// ویژگی های اضافی
        /// </summary>
        public string Extra4 { get; set; } = "";

        /// <summary>
        /// ویژگی های اضافی
        /// </summary>
        public string Extra5 { get; set; } = "";

        /// <summary>
        /// ارسال شده
        /// </summary>
        public string TargetUrl { get; set; } = "";

        public long TotalFramesRead { get; set; }

        public string AlarmDesc { get; set; } = "";

        public long ScanCount { get; set; }

        public long UploadCount { get; set; }

        public long AlarmDurationSeconds { get; set; }

        [JsonIgnore]
        public string SessionName => ScheduleName;

        [JsonIgnore]
        public long DurationSeconds => TotalRunningTime;

        [JsonIgnore]
        public string Duration => FormattedRunningTime;

        [JsonIgnore]
        public long AlarmTriggers => InterruptsCount;

        [JsonIgnore]
        public string AlarmDuration => TimeSpan.FromSeconds(AlarmDurationSeconds).ToString();

        // A session that started running and never recorded its end did not exit normally.
        [JsonIgnore]
        public bool HasCrashed => !string.IsNullOrEmpty(StartTimeRunning) && string.IsNullOrEmpty(EndTimeRunning);

        [JsonIgnore] // فعلاً از سرور نمی‌خواهیم
        public int IsSent { get; set; }

        /// <summary>
        /// وضعیت همگام‌سازی برای نمایش در GUI
        /// </summary>
        [JsonIgnore]
        public string SyncStatus => IsSent == 1 ? "ارسال شده" : "در صف ارسال";

        /// <summary>
        /// ایجاد شده در
        /// </summary>
        [JsonIgnore] // فعلاً از سرور نمی‌خواهیم
        public string CreatedAt { get; set; } = "";

        /// <summary>
        /// آپدیت شده در
        /// </summary>
        [JsonIgnore] // فعلاً از سرور نمی‌خواهیم
        public string UpdatedAt { get; set; } = "";

        /// <summary>
        /// تاریخ فرمت شده برای نمایش
        /// </summary>
        [JsonIgnore]
        public string FormattedDate
        {
            // This getter never throws, so it can be bound directly to a grid column.
            get
            {
                // Zero and negative values are shown as unknown rather than as dates at or before
                // 1970.
                if (Date <= 0) return "نامعلوم";
                try
                {
                    // Date is read as Unix seconds from 1970-01-01 with DateTimeKind left
                    // Unspecified, so no time zone conversion is applied; 86400 gives "1970-01-02
                    // 00:00:00".
                    var dateTime = new DateTime(1970, 1, 1).AddSeconds(Date);
                    return dateTime.ToString("yyyy-MM-dd HH:mm:ss");
                }
                catch
                {
                    // AddSeconds throws when the result passes DateTime.MaxValue, so very large
                    // values are shown as the raw number instead of failing the display.
                    return Date.ToString();
                }
            }
        }

        /// <summary>
        /// زمان پخش فرمت شده برای نمایش
        /// </summary>
        [JsonIgnore]
        public string FormattedRunningTime
        {
            get
            {
                // Negative TotalRunningTime is not rejected here; the minute and second parts then
                // also come out negative.
                try
                {
                    // TimeSpan.FromSeconds throws OverflowException for values beyond TimeSpan's
                    // range; the catch below then falls back to a plain seconds count with a unit
                    // word.
                    var timeSpan = TimeSpan.FromSeconds(TotalRunningTime);
                    // Hours come from TotalHours cast to int, so durations over a day keep
                    // counting hours instead of wrapping; 90061 seconds gives "25:01:01 (90061s)".
                    return $"{(int)timeSpan.TotalHours:D2}:{timeSpan.Minutes:D2}:{timeSpan.Seconds:D2} ({TotalRunningTime}s)";
                }
                catch
                {
                    return TotalRunningTime.ToString() + " ثانیه";
                }
            }
        }
    }
}
