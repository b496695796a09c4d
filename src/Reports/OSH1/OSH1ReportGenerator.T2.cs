using System.Collections.Generic;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports.OSH1;
using DB.Objects;

namespace DB.Reports.OSH1
{
    public partial class OSH1ReportGenerator
    {
        /// <summary>
        /// Table 2: for each class, from the senior kindergarten group to the 12th class, the pupils
        /// of last year's normal-form, non-correction classes whose placement was closed by a
        /// move-to-next-class order (trial or final). Other out-orders are not counted.
        /// </summary>
        private void FillT2()
        {
            var moved = new int[(int) ClassType.Number12 + 1];
            foreach (StudentInClass sic in GetStudentsInClassWithOrderOut(lastYear))
            {
                var from = (int) sic.ClassType;
                if (GetNextClassFromOrder(sic.OrderOut) != null && from < moved.Length)
                {
                    moved[from]++;
                }
            }

            var list = new List<OSH1T2Info>();
            var num = 0;
            for (var key = ClassType.Classless; key <= ClassType.Number12; key++)
            {
                num++;
                list.Add(new OSH1T2Info
                             {
                                 T2_1 = key.GetClassText(),
                                 T2_2 = num.ToString("00"),
                                 T2_3 = moved[(int) key]
                             });
            }
            data.T2Data = list;
        }
    }
}
