using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.OSH1
{
    /// <summary>
    /// Значение характеристики учреждения с подписью для отчета ОШ-1.
    /// </summary>
    [Serializable]
    public class Osh1DtoOuProperty2
    {
        public Osh1DtoOuProperty2()
        {
        }

        public Osh1DtoOuProperty2(string data, string text)
        {
            Data = data;
            Text = text;
        }

        public string Data { get; set; }
        public string Text { get; set; }
    }
}
