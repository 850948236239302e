// Stand-in for the workflow server host's roles: the roles of a workflow version (by name) and the
// users each one holds. GetAllUsers returns the role's users for any map instance.
using System.Collections;

namespace ALRARO.Workflow
{
	/// <summary>
	/// The roles of a workflow version.
	/// </summary>
	public class Roles : CollectionBase
	{
		public Role Add(string name)
		{
			Role role = new Role(name);
			List.Add(role);
			return role;
		}

		/// <summary>
		/// Returns the role with the given name, or null (also for a null name).
		/// </summary>
		public Role ItemByName(string name)
		{
			foreach(Role role in List)
			{
				if(name != null && role.Name == name)
					return role;
			}
			return null;
		}
	}

	/// <summary>
	/// A role and its users.
	/// </summary>
	public class Role
	{
		private string _name;
		private ArrayList _users = new ArrayList();

		internal Role(string name)
		{
			_name = name;
		}

		public string Name
		{
			get { return _name; }
		}

		public void AddUser(ALRARO.DMS.Membership.User user)
		{
			_users.Add(user);
		}

		/// <summary>
		/// The users holding this role in the given map instance.
		/// </summary>
		public ICollection GetAllUsers(MapInstance mapInstance)
		{
			return ArrayList.ReadOnly(_users);
		}
	}
}
