/*
 * Holds one medical examination of a student. The constructor passes the id to DtoIdentified and
 * assigns the ten other arguments to properties in parameter order. Only the date is nullable; an
 * unmeasured height or weight can only appear as whatever int the caller passes, such as 0.
 */
using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Данные медицинского осмотра ученика.
    /// </summary>
    [Serializable]
    public class DtoPhysicalData : DtoIdentified
    {
        public DtoPhysicalData(long id, DateTime? date, int height, int weight, VisionType vision,
                               bool hasChronicalDecease, HealthGroupType healthGroupType,
                               PTLessonGroupType ptLessonGroupType, HearingType hearingType, BearingType bearingType,
                               SpeechDefectType speechDefectType)
            : base(id)
        {
            Date = date;
            Height = height;
            Weight = weight;
            Vision = vision;
            HasChronicalDecease = hasChronicalDecease;
            HealthGroupType = healthGroupType;
            PtLessonGroupType = ptLessonGroupType;
            HearingType = hearingType;
            BearingType = bearingType;
            SpeechDefectType = speechDefectType;
        }

        /// <summary>
        /// Дата осмотра.
        /// </summary>
        public DateTime? Date { get; set; }

        /// <summary>
        /// The type carries no unit for height or weight.
        /// </summary>
        public int Height { get; set; }
        public int Weight { get; set; }
        public VisionType Vision { get; set; }
        /// <summary>
        /// A single flag, so which chronic condition applies is not stored here.
        /// </summary>
        public bool HasChronicalDecease { get; set; }
        public HealthGroupType HealthGroupType { get; set; }
        /// <summary>
        /// The parameter spelling ptLessonGroupType differs from the PTLessonGroupType enum name
        /// only in letter case.
        /// </summary>
        public PTLessonGroupType PtLessonGroupType { get; set; }
        public HearingType HearingType { get; set; }
        public BearingType BearingType { get; set; }
        public SpeechDefectType SpeechDefectType { get; set; }
    }
}
