using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.D4
{
    /// <summary>
    /// Строка отчёта Д-4 (материальная база): номер, наименование и значения по типам учреждений.
    /// Значения дробные (площади, тысячи книг).
    /// </summary>
    [Serializable]
    public class DtoD4Line
    {
        public string LineNumber { get; set; }
        public string Name { get; set; }
        public double KinderSchool { get; set; }
        public double CommonSchool { get; set; }
        public double InternatSchool { get; set; }
        public double CadetSchool { get; set; }
        public double InternatSummerSchool { get; set; }
        public double CorrectionSchool { get; set; }
        public double DeviationSchool { get; set; }
        public double OrphanSchool { get; set; }
        public double SanatrnoLongDesieseSchool { get; set; }
        public double SocialHelpSchool { get; set; }
        public double EveningSchool { get; set; }
    }
}
