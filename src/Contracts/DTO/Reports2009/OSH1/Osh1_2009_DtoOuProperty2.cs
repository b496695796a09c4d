using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.OSH1
{
    /// <summary>
    /// Характеристика учреждения для отчёта ОШ-1: значение (текстом) и наименование.
    /// </summary>
    [Serializable]
    public class Osh1_2009_DtoOuProperty2
    {
        public Osh1_2009_DtoOuProperty2()
        {
        }

        public Osh1_2009_DtoOuProperty2(string data, string text)
        {
            Data = data;
            Text = text;
        }

        public string Data { get; set; }
        public string Text { get; set; }
    }
}
