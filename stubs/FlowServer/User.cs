// Stand-in for the workflow server host's membership user: a user name and a mail address.
namespace ALRARO.DMS.Membership
{
	/// <summary>
	/// A user known to the flow server.
	/// </summary>
	public class User
	{
		private string _name;
		private string _email;

		public User(string name, string email)
		{
			_name = name;
			_email = email;
		}

		public string Name
		{
			get { return _name; }
		}

		public string Email
		{
			get { return _email; }
		}
	}
}
