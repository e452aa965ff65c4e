/*
 * Token access: email (directly or by callback), access token, id token for a server client id,
 * and a rationale string.
 */
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
	internal interface TokenClient
	{
		string GetEmail();

		void GetEmail(System.Action<CommonStatusCodes, string> callback);

		string GetAccessToken();

		void GetIdToken(string serverClientId, System.Action<string> idTokenCallback);

		void SetRationale(string rationale);
	}
}
