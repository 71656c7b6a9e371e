/*
 * Declares an empty TextCommunication subclass plus BaseModel data models for a user name/password
 * pair and a result code.
 */
namespace Communications
{
	public class UserInterface : TextCommunication
	{
	}

	public class UserModel : BaseModel
	{
		public string UserName;

		public string Password;
	}

	public class ResultCodeModel : BaseModel
	{
		public int Code;
	}
}
