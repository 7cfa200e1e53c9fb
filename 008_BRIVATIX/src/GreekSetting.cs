using System.Xml.Serialization;

namespace BRIVATIX
{
    /// <summary>
    /// Plain public fields with no logic or defaults, likely filled by XmlSerializer given the
    /// import; an unset int is 0, so a missing shiftDueDay or workDay reads as zero.
    /// </summary>
    public class GreekSetting
    {
        /// <summary>
        /// 商品全名
        /// </summary>
        public string fullname;
        /// <summary>
        /// 指數代碼
        /// </summary>
        public string com;
        /// <summary>
        /// 顯示時間
        /// </summary>
        public string month;
        /// <summary>
        /// 更換顯示週月時間
        /// </summary>
        public int shiftDueDay;
        /// <summary> 
        /// 距離到期日的交易日天數
        /// </summary>
        public int workDay;
        /// <summary>
        /// 濾掉實際價位深度大於這個%數的Call合約
        /// </summary>
        public double c_filter;
        /// <summary>
        /// 濾掉實際價位深度大於這個%數的Put合約
        /// </summary>
        public double p_filter;
        
    }
}
