using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports
{
    /// <summary>
    /// Ошибка или замечание, найденные при построении отчета.
    /// </summary>
    [Serializable]
    public class ReportError
    {
        public ReportError()
        {
        }

        public ReportError(ReportErrorType errorType, string message, object entity, DbErrorType dbErrorType)
            : this(errorType, message, entity, dbErrorType, null)
        {
        }

        public ReportError(ReportErrorType errorType, string message, object entity, DbErrorType dbErrorType,
                           string details)
        {
            ErrorType = errorType;
            Message = message;
            Entity = entity;
            DbErrorType = dbErrorType;
            Details = details;
        }

        public ReportErrorType ErrorType { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// The object the error is about, as a DTO: a school, class, pupil or study year, or a
        /// bare DtoIdentified with the id.
        /// </summary>
        public object Entity { get; set; }

        public DbErrorType DbErrorType { get; set; }

        /// <summary>
        /// Extra text, such as the path of an unfilled property or the document type that does
        /// not match. Null when not given.
        /// </summary>
        public string Details { get; set; }

        /// <summary>
        /// ReportErrors.AddErrorIfNotExist relies on this. Errors are equal when their types,
        /// texts and details match and they point to the same kind of object with the same id.
        /// Generators build a new DTO for every error, so the objects themselves are never the
        /// same instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as ReportError;
            if (other == null)
                return false;
            return ErrorType.Equals(other.ErrorType) && DbErrorType.Equals(other.DbErrorType) &&
                   Message == other.Message && Details == other.Details && SameEntity(Entity, other.Entity);
        }

        public override int GetHashCode()
        {
            return ErrorType.GetHashCode() ^ DbErrorType.GetHashCode() ^ (Message ?? string.Empty).GetHashCode();
        }

        private static bool SameEntity(object a, object b)
        {
            if (a == null || b == null)
                return a == b;
            if (a.GetType() != b.GetType())
                return false;
            var idA = a as IHasId;
            return idA == null || idA.Id == ((IHasId) b).Id;
        }
    }
}
