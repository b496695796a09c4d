/*
 * Holds one lesson's subject, display text, hours per funding source and the student's marks keyed
 * by standard mark type, and defines the order in which table rows are sorted. The first
 * constructor starts with an empty mark dictionary, which the report generator replaces when the
 * lesson has marks; the second constructor sets only the id and the marks.
 */
using System;
using System.Collections.Generic;
using Contracts.DTO.Dictionaries;

namespace DB.Reports.StudentTabel
{
    internal class LessonInfo: IComparable<LessonInfo>
    {
        public long LessonId { get; set; }

        public long SubjectId { get; set; }

        public string Text { get; set; }

        public double HoursFederal { get; set; }

        public double HoursRegional { get; set; }

        public double HoursOu { get; set; }

        public Dictionary<StandardMarkType, MarkInfo> MarkInfos { get; set; }

        public LessonInfo(long lessonId, long subjectId, string text, double hoursFederal, double hoursRegional, double hoursOu)
        {
            LessonId = lessonId;
            SubjectId = subjectId;
            Text = text;
            HoursFederal = hoursFederal;
            HoursRegional = hoursRegional;
            HoursOu = hoursOu;
            MarkInfos = new Dictionary<StandardMarkType, MarkInfo>();
        }

        public LessonInfo(long lessonId, Dictionary<StandardMarkType, MarkInfo> markInfos)
        {
            LessonId = lessonId;
            MarkInfos = markInfos;
        }

        public double HoursTotal
        {
            get
            {
                return HoursFederal + HoursRegional + HoursOu;
            }
        }

        /// <summary>
        /// Sorts lessons with neither federal nor regional hours first, then lessons with regional
        /// hours only, then lessons with federal hours, each group ordered by SubjectId. Example:
        /// if A has 2 federal hours and B has only regional hours, the method returns 1, so A sorts
        /// after B.
        /// </summary>
        public int CompareTo(LessonInfo other)
        {
            if(HoursFederal>0)
            {
                return (other.HoursFederal > 0)
                           ? SubjectId.CompareTo(other.SubjectId)
                           : 1;
            }
            if(other.HoursFederal>0) return -1;
            if(HoursRegional>0)
            {
                return (other.HoursRegional > 0)
                           ? SubjectId.CompareTo(other.SubjectId)
                           : 1;
            }
            if(other.HoursRegional>0) return -1;
            return SubjectId.CompareTo(other.SubjectId);
        }
    }
}
