/*
 * Loads a pupil's marks with NHibernate, either through criteria passed to the inherited
 * CriteriaList or through HQL with bound parameters, and builds the pupil's education history from
 * class placements.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using Contracts;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.StudentCard;
using Contracts.Services;
using DB.Dao.Interfaces;
using DB.Objects;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;
using NHibernate.Transform;
using System.Collections;
using System.Diagnostics.Contracts;

namespace DB.Dao
{
    public class StudentMarkDao : BaseDao<StudentMark>, IStudentMarkDao
    {
        public IDictionaryService DictionaryService { private get; set; }
        public IStudentGroupDao StudentGroupDao { private get; set; }

        /// <summary>
        /// All of the student's marks for the lesson are loaded, then grouped in memory by standard
        /// mark type; each group keeps the mark with the highest Id, so marks with Ids 5 and 9 of
        /// one type yield 9.
        /// </summary>
        public IDictionary<StandardMarkType, StudentMark> GetStandartMarks(long studentId, long lessonId)
        {
            return CriteriaList(criteria =>
                                    {
                                        criteria.CreateCriteria("Student")
                                            .Add(Restrictions.Eq("Id", studentId));
                                        // Joining MarkType and then its Lesson limits results to
                                        // marks whose mark type belongs to this lesson.
                                        criteria.CreateCriteria("MarkType")
                                            .CreateCriteria("Lesson")
                                            .Add(Restrictions.Eq("Id", lessonId));
                                    }).GroupBy(t => t.MarkType.StandardMark).
                ToDictionary(t => t.Key, t => t.OrderByDescending(s => s.Id).First());
        }

        /// <summary>
        /// Despite the name, there is no filter on standard mark type, so every mark of the student
        /// is returned.
        /// </summary>
        public IEnumerable<StudentMark> GetStandartMarks(long studentId)
        {
            return CriteriaList(criteria =>
                                    {
                                        criteria.CreateCriteria("Student")
                                            .Add(Restrictions.Eq("Id", studentId));
                                    });
        }

        public IList<StudentMark> GetForStudentAndMarkType(long studentId, long markTypeId)
        {
            // Positional parameters bind by index: 0 is the student id and 1 is the mark type id.
            return session.CreateQuery("from StudentMark sm where sm.Student.Id = ? and sm.MarkType.Id = ?").
                SetParameter(0, studentId).SetParameter(1, markTypeId).List<StudentMark>();
        }


        public IList<StudentMark> GetForMarkType(MarkType markType)
        {
            return session.CreateQuery("from StudentMark sm where sm.MarkType = ?").SetParameter(0, markType).List
                <StudentMark>();
        }

        /// <summary>
        /// The pupil's class placements, earliest first.
        /// </summary>
        public DtoEduHistory GetStudentEduHistory(long studentId)
        {
            // Placements without a school class are skipped.
            var classes = session.CreateQuery("from StudentInClass sic where sic.Student.Id = :studentId and sic.SchoolClass is not null order by sic.Period.BeginDate")
                .SetParameter("studentId", studentId).List<StudentInClass>();
            return new DtoEduHistory {Classes = classes.Select(c => c.ToDtoStudentInClass()).ToList()};
        }
    }
}
