using Contracts.DTO;
using Contracts.DTO.Dictionaries;

namespace DB.Dao
{
    public partial class OuDao
    {
        /// <summary>
        /// Whether an inactive school still goes into a report of this type. No report type keeps
        /// inactive schools, so it is always false.
        /// </summary>
        private bool CheckForExceptions(DtoOu dtoOu, ReportType reportType)
        {
            return false;
        }
    }
}
