using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Components
{
    /// <summary>
    /// Реквизиты документа (название, серия, номер, дата), компонент.
    /// </summary>
    [Serializable]
    public class Document
    {
        public virtual string DocumentTitle { get; set; }
        public virtual string DocumentSeria { get; set; }
        public virtual string DocumentNumber { get; set; }
        public virtual DateTime? DocumentDate { get; set; }
    }
}
