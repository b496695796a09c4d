using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.ClassMaster
{
    /// <summary>
    /// Ученик и его данные по предметам.
    /// </summary>
    [Serializable]
    public class gt<TFio, TSubjects>
    {
        public gt(TFio fio, TSubjects subjects)
        {
            Fio = fio;
            Subjects = subjects;
        }

        public TFio Fio { get; set; }
        public TSubjects Subjects { get; set; }
    }
}
