using System;
using System.Collections.Generic;
using System.Linq;

namespace Master
{
    public partial class FangTemplate
    {
        public static Dictionary<int, FangTemplate> Dict;

        /// <summary>The templates of PvpAttribute0..4, set by MasterDataManager.Bind.</summary>
        public IList<PvpAttribute> PvpAttributes { get; set; }

        /// <summary>The species named by the row; None when the row names none.</summary>
        public Species Species { get; private set; }

        /// <summary>When the fang opens (OpenAt); DateTime.MinValue when it always was.</summary>
        public DateTime OpenAtDate()
        {
            return string.IsNullOrEmpty(OpenAt) ? DateTime.MinValue : DateTime.Parse(OpenAt);
        }

        public void OnDeserialized()
        {
            Species = string.IsNullOrEmpty(SpeciesName) ? Species.None : (Species)Enum.Parse(typeof(Species), SpeciesName);
        }
    }
}
