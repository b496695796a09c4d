using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.OuPassport
{
    /// <summary>
    /// Форма управления ОУ одного типа самоуправления.
    /// </summary>
    [Serializable]
    public class DtoOuControlForm
    {
        /// <summary>
        /// Пустая форма заданного типа.
        /// </summary>
        public DtoOuControlForm(SelfGovernmentType selfGovernmentType)
        {
            SelfGovernmentType = selfGovernmentType;
        }

        public DtoOuControlForm(string boss, string controlForm, string controlOrgan, DateTime? foundationDate,
                                string props, SelfGovernmentType selfGovernmentType)
        {
            Boss = boss;
            ControlForm = controlForm;
            ControlOrgan = controlOrgan;
            FoundationDate = foundationDate;
            Props = props;
            SelfGovernmentType = selfGovernmentType;
        }

        public SelfGovernmentType SelfGovernmentType { get; set; }

        /// <summary>
        /// Руководитель органа самоуправления.
        /// </summary>
        public string Boss { get; set; }

        /// <summary>
        /// Иная форма управления.
        /// </summary>
        public string ControlForm { get; set; }

        /// <summary>
        /// Иной орган управления.
        /// </summary>
        public string ControlOrgan { get; set; }

        public DateTime? FoundationDate { get; set; }

        /// <summary>
        /// Реквизиты документа.
        /// </summary>
        public string Props { get; set; }

        /// <summary>
        /// Ни одно поле, кроме типа, не заполнено.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return string.IsNullOrEmpty(Boss) && string.IsNullOrEmpty(ControlForm) &&
                       string.IsNullOrEmpty(ControlOrgan) && FoundationDate == null && string.IsNullOrEmpty(Props);
            }
        }
    }
}
