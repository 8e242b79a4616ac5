/*
 * One static CurrentUser, null until a successful login assigns it.
 */
namespace PPTZHLantenor
{
	/// <summary>
	/// 当前登录的账号。AccountVIP 是账号服务答复的会员等级，如“免费会员”。
	/// </summary>
	public class LoginInfo
	{
		public static LoginInfo CurrentUser { get; set; }

		public string AccountVIP { get; set; }
	}
}
