/*
 * Reads per-OU property values through NHibernate; each OuProperty is tied to an OU, a study year
 * and an OuPropertyType. GetForFolder joins property types to values with native SQL, so types
 * without a value still appear. GetForOuPropertyType and Sum fall back to the latest year at or
 * before the requested one, while IsPropertiesExists and GetAll match the year exactly. Every
 * query goes through the inherited session field.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Contracts.DTO.Dictionaries;
using DB.Dao.Interfaces;
using Contracts.Exceptions;
using DB.Dao.Objects;
using DB.Objects;
using NHibernate.Util;

namespace DB.Dao
{
	public class OuPropertyDao: BaseDao<OuProperty>, IOuPropertyDao
	{
        /// <summary>
        /// Returns one entry per property type in the given folder, in the types' orderby order,
        /// each paired with the OU's value for that year or with null.
        /// </summary>
        public virtual IList<OuPropertyWithType> GetForFolder(long ouId, OuPropertyFolder folder, long studyYearId)
        {
            // The OU and year conditions sit in the left join's ON clause rather than in WHERE, so
            // a type with no stored value still yields a row with nulls for p; in WHERE they would
            // drop such types.
            var sql = @"select {pt.*}, {p.*} from ou_property_type pt left join ou_property p on (pt.id = p.ou_property_type_id and p.ou_id = :ouId and p.study_year_id = :studyYearId)
                            where pt.parent_folder_id = :folderId order by pt.orderby";
            // AddEntity maps the {pt.*} columns to index 0 and the {p.*} columns to index 1 of
            // each object[] row; the folder enum is bound as its long value.
            var list = session.CreateSQLQuery(sql)
                          .AddEntity("pt", typeof(OuPropertyTypeEx))
                          .AddEntity("p", typeof(OuProperty))
                          .SetParameter("ouId", ouId)
                          .SetParameter("folderId", (long)folder)
                          .SetParameter("studyYearId", studyYearId)
                          .List<object[]>();
            IList<OuPropertyWithType> pList = new List<OuPropertyWithType>();

            foreach (var qList in list)
            {
                // qList[1] is null when the left join found no value, so OuPropertyWithType can
                // receive a null property.
                pList.Add(new OuPropertyWithType((OuProperty)qList[1], (OuPropertyTypeEx)qList[0]));
            }
            return pList;
        }

        /// <summary>
        /// Свойство ОУ для определённого года
        /// </summary>
        /// <param name="ouId">Id ОУ</param>
        /// <param name="oupType">Тип свойства ОУ</param>
        /// <param name="studyYearId">Id учебного года</param>
        /// <returns>Свойство</returns>
        public virtual OuProperty GetForOuPropertyType(long ouId, OuPropertyType oupType, long studyYearId)
        {
            // Looks at all years up to studyYearId and sorts them newest first, and
            // SetMaxResults(1) keeps only the latest value. For example, with values stored for
            // years 3 and 5, a request for year 6 returns the year 5 value. No match yields null.
            return session.CreateQuery(@"select o from OuProperty o 
                      where o.OuPropertyType=:propType and o.Ou.Id = :ouId and o.StudyYear.Id <= :studyYearId
                      order by o.StudyYear.Id desc"
                )
               .SetParameter("ouId", ouId)
               .SetParameter("propType", oupType)
               .SetParameter("studyYearId", studyYearId)
               .SetMaxResults(1)
               .UniqueResult<OuProperty>();
        }

        /// <summary>
        /// Сумма свойств ОУ
        /// </summary>
        /// <param name="ouList">Список ОУ</param>
        /// <param name="propertyType">Тип свойства</param>
        /// <returns>Сумма</returns>
        public double Sum(IList<Ou> ouList, StudyYear year, OuPropertyType propertyType)
        {
            // The early return also keeps an empty list out of the IN (:ouIds) parameter.
            if (ouList.Count == 0)
            {
                return 0.0;
            }
            // последние значения свойства для тех ОУ что есть в списке
            IList<object[]> list = session.CreateQuery(@"select o.OuData, o.StudyYear.Id, o.Ou.Id from OuProperty o 
                   where o.Ou.Id in (:ouIds) and o.OuData is not null and o.OuPropertyType = :type and o.StudyYear.Id <= :studyYearId")
                .SetParameter("type", propertyType)
                .SetParameter("studyYearId", year.Id)
                .SetParameterList("ouIds", ouList.Select(o => o.Id).ToArray())
                .List<object[]>();
            // Rows arrive as OuData, year id and OU id, matching the select order; the query has
            // already excluded rows with null OuData.
            var pairs = list.Select(a => new { Data = Convert.ToDouble(a[0]), YearId = (long)a[1], OuId = (long)a[2] });
            try
            {
                pairs = pairs.ToList();
            } catch (FormatException)
            {
                throw new KiasuoException("Свойство " + propertyType + " не может быть представлено в виде числа.");
            }
            // For each OU, the Aggregate keeps the row with the highest year id; on equal ids the
            // earlier row stays, because the test is strict. Those values are then summed.
            // Example: OU 1 has 10 in year 3 and 12 in year 4, and OU 2 has 7 in year 2; with year
            // 4 requested the result is 12 + 7 = 19.
            return pairs.GroupBy(p => p.OuId).Select(g => new { g, lastYearProperty = g.Aggregate((a, cur) => { return cur.YearId > a.YearId ? cur : a; }) })
                .Select(a => a.lastYearProperty.Data).Sum();            
        }


        /// <summary>
        /// Существует ли свойство заведомо указанному году и ОУ
        /// </summary>
        /// <param name="ouId">ид организации образования</param>
        /// <param name="studyYearId">ид учебного года</param>
        /// <returns>Да/нет</returns>
        public bool IsPropertiesExists(long ouId, long studyYearId)
        {
            // Counts rows for the exact study year only, unlike GetForOuPropertyType, which also
            // accepts earlier years.
            return session.CreateQuery(@"select count(op.Id) from OuProperty op where op.Ou.Id=:ouId and op.StudyYear.Id=:studyYearId")
                .SetParameter("ouId", ouId)
                .SetParameter("studyYearId", studyYearId).UniqueResult<long>() > 0;
        }

        /// <summary>
        /// Returns every property the OU has stored for exactly this study year, or an empty list
        /// if there are none.
        /// </summary>
        public IList<OuProperty> GetAll(long ouId, long studyYearId)
        {
            return session.CreateQuery(@"from OuProperty op where op.Ou.Id=:ouId and op.StudyYear.Id=:studyYearId")
                .SetParameter("ouId", ouId)
                .SetParameter("studyYearId", studyYearId).List<OuProperty>();
        }
    }
}
