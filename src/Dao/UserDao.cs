/*
 * Looks up users of an application server by name and password hash, or by name alone, and lists a
 * server's users. A school server that is a group master also accepts users registered on any
 * server in its group, found through ApplicationServerDao.GetGroup.
 */
using System.Collections.Generic;
using System.Linq;
using DB.Dao.Interfaces;
using DB.Objects;
using NHibernate.Linq;

namespace DB.Dao
{
    public class UserDao : BaseDao<User>, IUserDao
    {
        /// <summary>
        /// Only the group-master branch of Get reads this, so it must be set before that branch
        /// runs.
        /// </summary>
        public IApplicationServerDao ApplicationServerDao { private get; set; }

        public User Get(string username, string passwordHash, ApplicationServer applicationServer)
        {
            if (applicationServer is SchoolAppServer && applicationServer.IsGroupMaster)
            {
                // Several servers in a group may each hold a user with the same name and hash, so
                // the first match is taken and no single result is demanded.
                return session
                    .CreateQuery("from User u where u.Name = :name and u.Password = :psw and u.ApplicationServer.Id in (:servers)")
                    .SetParameter("name", username)
                    .SetParameter("psw", passwordHash)
                    .SetParameterList("servers", ApplicationServerDao.GetGroup(applicationServer.Id).Select(server => server.Id).ToList())
                    .List<User>().FirstOrDefault();
            }
            // UniqueResult returns null when nothing matches and throws when more than one row
            // does.
            return session
                .CreateQuery("from User u where u.Name = :name and u.Password = :psw and u.ApplicationServer = :srv")
                .SetParameter("name", username)
                .SetParameter("psw", passwordHash)
                .SetParameter("srv", applicationServer)
                .UniqueResult<User>();
        }

        public IList<User> GetAll(ApplicationServer applicationServer)
        {
            // On the central server, users whose Name equals the UserGuid of any WebUser are left
            // out. Every other server gets all of its users.
            var hql = string.Format("from User u where u.ApplicationServer = :as{0}",
                                    applicationServer is CentralAppServer ? " and not exists (select wu.Id from WebUser wu where wu.UserGuid=u.Name)" : string.Empty);
            return
                session.CreateQuery(hql).
                    SetParameter("as", applicationServer).List<User>();
        }

        public User Get(string username, ApplicationServer applicationServer)
        {
            // Returns the first user with this name on this server, or null.
            return linq
                .Where(u => u.ApplicationServer == applicationServer && u.Name == username)
                .FirstOrDefault();
        }
    }
}
