/*
 * Holds a group's name and numeric ID, which default to empty and -1, and offers virtual Update,
 * Add, Delete, AddUser and AddUsers members with empty bodies for subclasses to override.
 */
namespace priroren.Orgnize.Abstract
{
    public class Group:IOrgnize
    {
        public string GroupName;
        public int    GroupID;

        public Group()
        {
            GroupName = "";
            GroupID = -1;
        }

        public virtual void Update()
        {
            return;
        }

        public virtual void Add()
        {
            return;
        }

        public virtual void Delete()
        {
            return;
        }

        public virtual void AddUser(User user)
        {

        }

        public virtual void AddUsers(User[] users)
        {

        }
    }
}
