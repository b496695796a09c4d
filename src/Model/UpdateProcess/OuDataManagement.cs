/*
 * Holds a BLToolkit Db and a logger, both set from outside; subclasses can override the logger.
 */
using BLToolkit.Data;
using DB.Dao.Toolkit;
using DB.Objects;
using Common.Logging;

namespace DB.Model.UpdateProcess
{
    public class OuDataManagement
    {
        public Db DbManager { get; set; }
        protected virtual ILog logger { get; set; }
    }
}
