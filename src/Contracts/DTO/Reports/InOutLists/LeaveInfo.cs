using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.InOutLists
{
    /// <summary>
    /// Запись о выбытии ученика: пребывание в учреждении, пребывание в классе и приказ о
    /// выбытии.
    /// </summary>
    [Serializable]
    public class LeaveInfo<TSto, TSic, TOrderOut>
    {
        public LeaveInfo(TSto sto, TSic sic, TOrderOut orderOut)
        {
            Sto = sto;
            Sic = sic;
            OrderOut = orderOut;
        }

        public TSto Sto { get; set; }
        public TSic Sic { get; set; }
        public TOrderOut OrderOut { get; set; }
    }
}
