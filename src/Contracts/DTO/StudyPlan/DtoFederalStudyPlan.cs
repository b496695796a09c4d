using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.StudyPlan
{
    /// <summary>
    ///     Федеральный учебный план.
    /// </summary>
    [Serializable]
    public class DtoFederalStudyPlan : DtoIdentified
    {
        /// <summary>
        ///     Called by the select new in DictionaryDao.GetFederalPlansByClassType.
        /// </summary>
        public DtoFederalStudyPlan(long id, string text) : base(id)
        {
            Text = text;
        }

        public string Text { get; set; }
    }
}
