using System;

namespace DualQrScreen.Common
{
    /// <summary>
    /// ذخیره مدل آمار از طریق سوکت
    /// </summary>
    public class StatisticsModel
    {
        /// <summary>
        /// حالت کار - باید 'save' باشد
        /// </summary>
        public string Action { get; set; } = "save";

        /// <summary>
        /// نام مشتری
        /// </summary>
        public string MerchantName { get; set; } = "";

        /// <summary>
        /// کلید برنامه برای احراز هویت
        /// </summary>
        public string Key { get; set; } = "";

        /// <summary>
        /// نام نمایشگر
        /// </summary>
        public string PosName { get; set; } = "";

        /// <summary>
        /// دیتای آمار
        /// </summary>
        public StatisticsDataModel Statistics { get; set; }
    }
}
