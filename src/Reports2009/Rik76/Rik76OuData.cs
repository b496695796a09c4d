using System.Collections.Generic;
using System.Linq;
using DB.Objects;

namespace DB.Reports2009.Rik76
{
    public class Rik76OuData
    {
        /// <summary>
        /// Список школ в городе, у которых нет филиалов, и которые не закрылись в прошлом году
        /// </summary>
        public IList<Ou> CityOus { get; set; }
        /// <summary>
        /// Список школ в поселках, у которых нет филиалов, и которые не закрылись в прошлом году
        /// </summary>
        public IList<Ou> VillageOus { get; set; }
        /// <summary>
        /// Список филиалов в городе, которые не закрылись в прошлом году
        /// </summary>
        public IList<Ou> CityFilials { get; set; }
        /// <summary>
        /// Список филиалов в поселках, которые не закрылись в прошлом году
        /// </summary>
        public IList<Ou> VillageFilials { get; set; }
        /// <summary>
        /// Список заведений в городе, которые прошли реорганизацию в этом году
        /// </summary>
        public IList<Ou> CityRecon { get; set; }
        /// <summary>
        /// Список заведений в поселках, которые прошли реорганизацию в этом году
        /// </summary>
        public IList<Ou> VillageRecon { get; set; }
        /// <summary>
        /// Список всех заведений в городе и поселках, у которых нет реорганизации
        /// </summary>
        public IList<Ou> AllNotReconOus
        {
            get
            {
                // Union removes duplicates, so an institution present in several lists appears
                // once. Reorganised and closed lists are not included. Each access builds a new
                // list, and any of the four lists being null throws.
                return CityOus.Union(VillageOus).Union(CityFilials).Union(VillageFilials).ToList();
            }
        }
        /// <summary>
        /// Study year that closures are measured against; the closed lists below hold institutions
        /// that closed in it.
        /// </summary>
        public StudyYear PreviousYear { get; set; }
        public IList<Ou> CityClosed { get; set; }
        public IList<Ou> VillageClosed { get; set; }
    }
}
