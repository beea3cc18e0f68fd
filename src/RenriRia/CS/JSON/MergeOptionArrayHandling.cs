using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RenriRia.CS.JSON
{
    /// <summary>
    /// JSON Mergeのオプション
    /// </summary>
    public enum MergeOptionArrayHandling
    {
        /// <summary>
        /// Overwrite 上書き
        /// MergeArrayHandling.Merge + MergeNullValueHandling.Merge
        /// </summary>
        Overwrite = 0,
        /// <summary>
        /// Concat 配列結合
        /// MergeArrayHandling.Concat + MergeNullValueHandling.Ignore
        /// </summary>
        Concat = 1,
    }
}
