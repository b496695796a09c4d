/*
 * Lazily builds and keeps a static lookup from table 3 line codes "01" to "08" to the class types
 * counted in each line. The dictionary is created on the first read of the property, and that same
 * instance is returned on every later read.
 */
using System.Collections.Generic;
using Contracts.DTO.Dictionaries;

namespace DB.Reports2009.Sv1
{
    internal static class Sv1Helper
    {

        /// <summary>
        /// Stays null until the property is first read.
        /// </summary>
        private static IDictionary<string,IList<ClassType>> table3LinesToClassTypes; 

        // соответствующие строкам таблицы3 коды, usaj_k
        internal static IDictionary<string,IList<ClassType>> Table3LinesToClassTypes
        {
            get
            {
                // The dictionary is built only once, and later reads reuse it.
                if( table3LinesToClassTypes == null )
                {
                    // Lines "06" to "08" map to empty lists, so lookups with those codes succeed
                    // but match no class type. Codes outside "01" to "08" are not keys at all.
                    table3LinesToClassTypes = new Dictionary<string, IList<ClassType>>
                                                  {
                                                      { "01", new List<ClassType>(){ClassType.ContractWorker, ClassType.TimeWorker, ClassType.Pensioner, ClassType.StudentHighFullTime } },
                                                      { "02", new List<ClassType>(){ClassType.PassOnly, ClassType.WhereGo, ClassType.WorkHistory, ClassType.ClientNotificationOnly}},
                                                      { "03", new List<ClassType>(){ClassType.Civil}},
                                                      { "04", new List<ClassType>(){ClassType.WithoutMaterialBenefit}},
                                                      { "05", new List<ClassType>(){ClassType.PublicWork, ClassType.PublicWorkStudent}},
                                                      { "06", new List<ClassType>()},
                                                      { "07", new List<ClassType>()},
                                                      { "08", new List<ClassType>()},
                                                  };
                }
                return table3LinesToClassTypes;
            }
        }

    }
}
