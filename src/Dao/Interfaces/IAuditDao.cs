/*
 * Audit log access, kept apart from IBaseDao: initialising with or without a database path, saving
 * events with both server and client times, reading filtered logs and clearing by date.
 */
using System;
using System.Collections.Generic;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;

namespace DB.Dao.Interfaces
{
    public interface IAuditDao
    {
        void Init();
        void Init(string auditDatabasePath);

        void Save(AuditEventType eventType, string appServerCode, string kiasuoCode, DateTime serverTime, DateTime clientTime, string userName, string text);
        
        IList<DtoAuditLog> GetLog();
        IList<DtoAuditLog> GetLog(DtoAuditFilter auditFilter);
        void Clear(DateTime dateTime);
    }
}
