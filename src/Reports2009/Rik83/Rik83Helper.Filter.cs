using System.Collections.Generic;
using System.Linq;
using DB.Objects;

namespace DB.Reports2009.Rik83
{
    internal static partial class Rik83Helper
    {
        /// <summary>
        /// Keeps the institutions whose passport is filled (type and kind set): the report splits
        /// workers and vacancies by the passport's settlement type and institution type.
        /// </summary>
        public static IList<Ou> Filter(IList<Ou> ouList)
        {
            return ouList.Where(ou => ou.IsPassportFilled()).ToList();
        }
    }
}
