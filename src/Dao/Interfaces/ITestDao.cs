/*
 * Base DAO for Test. It lists tests per ApplicationServer, with a separate variant for reports. It
 * checks at a given date whether the test, its participants and its marks can still be edited. It
 * also checks whether a participant belongs to a subject and saves a Test.
 */
using System;
using System.Collections.Generic;
using Contracts.DTO.Dictionaries;
using DB.Objects;

namespace DB.Dao.Interfaces {
    public interface ITestDao : IBaseDao<Test> {
        IList<Test> GetAll(ApplicationServer appServer);
        IList<Test> GetAllForReport(ApplicationServer appServer);
        bool TestEditable(long testId, DateTime date);
        bool TestParticipantsEditable(long testId, DateTime date);
        bool TestMarksEditable(long testId, DateTime date);
        bool CheckParticipantInSubject(long testId, long subjId);
        void Save(Test test);
    }
}
