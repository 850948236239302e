// Stand-in for the workflow server host's membership user: its mail address.
namespace ALRARO.DMS.Membership
{
	/// <summary>
	/// A user known to the flow server.
	/// </summary>
	public class User
	{
		private string _email;

		public User(string email)
		{
			_email = email;
		}

		public string Email
		{
			get { return _email; }
		}
	}
}
