/*
 * Looks up WebUser records by name or by text GUID, and finds related data through each user's
 * ApplicationServer. That data is the MuoPassport sharing the server, and the users on the servers
 * below a given one. The two GetWebUserList overloads differ in their starting point: one starts
 * from a username's server and its Children, the other from a MuoPassport's server and
 * GetChildServerIds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
    public class WebUserDao : BaseDao<WebUser>, IWebUserDao
    {
        /// <summary>
        /// UserGuid is stored as text; with no matching user the result is Guid.Empty.
        /// </summary>
        public Guid GetGuid(string username)
        {
            // new Guid(string) throws a FormatException if the stored text is not in a GUID
            // format.
            var guid =
                session.CreateQuery(@"select wu.UserGuid from WebUser wu where wu.Name = :uname")
                    .SetParameter("uname", username)
                    .UniqueResult<string>();
            return guid == null ? Guid.Empty : new Guid(guid);
        }

        public WebUser Get(string username)
        {
            return
                session.CreateQuery("from WebUser wu where wu.Name = :name").SetParameter("name", username).
                    UniqueResult<WebUser>();
        }

        public WebUser GetByGuid(string guid)
        {
            return
                session.CreateQuery("from WebUser wu where wu.UserGuid = :guid").SetParameter("guid", guid).
                    UniqueResult<WebUser>();
        }

        public long GetWebUserMuoId(string username)
        {
            // Joins the user to the MuoPassport on the same ApplicationServer; UniqueResult throws
            // if more than one passport shares that server.
            return session.CreateQuery(@"select mp.Id from WebUser wu, MuoPassport mp where wu.Name = :name 
and wu.ApplicationServer.Id=mp.ApplicationServer.Id").SetParameter("name", username).UniqueResult<long>();
        }

        public IList<WebUser> GetWebUserList(string username)
        {
            // The username must exist and the user must have an ApplicationServer, because both
            // are dereferenced directly.
            var parentUser = Get(username);
            // Takes only the direct Children of the user's server. The user's own server id is not
            // in the list, so users on that same server are not returned.
            var ownerServerIds = parentUser.ApplicationServer.Children.Select(s => s.Id);
            return session.CreateQuery("from WebUser wu where wu.ApplicationServer.Id in (:ids)").SetParameterList("ids", ownerServerIds.ToArray()).List<WebUser>();
        }

        public IList<WebUser> GetWebUserList(long muoId)
        {
            // Starts from the MuoPassport's server, not from a user's.
            var parentUser = session.CreateQuery("select mp.ApplicationServer from MuoPassport mp where mp.Id=:muoId")
                .SetParameter("muoId", muoId).UniqueResult<ApplicationServer>();

            var ownerServerIds = parentUser.GetChildServerIds();
            return session.CreateQuery("from WebUser wu where wu.ApplicationServer.Id in (:ids)").SetParameterList("ids", ownerServerIds.ToArray()).List<WebUser>();
        }
    }
}
