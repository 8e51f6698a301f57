// Stand-in for Firebase Analytics (LogEvent prints the event and its parameters) and
// Firebase Auth (signs the local Play Games player in).
using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace Firebase.Analytics
{
	public class Parameter
	{
		public readonly string Name;
		public readonly object Value;

		public Parameter(string name, string value) { Name = name; Value = value; }
		public Parameter(string name, long value) { Name = name; Value = value; }
	}

	public static class FirebaseAnalytics
	{
		public static void LogEvent(string name, params Parameter[] parameters)
		{
			StringBuilder sb = new StringBuilder("Analytics " + name + ":");
			foreach (Parameter p in parameters)
			{
				sb.Append(' ').Append(p.Name).Append('=').Append(p.Value);
			}
			Console.WriteLine(sb.ToString());
		}
	}
}

namespace Firebase.Auth
{
	public class Credential
	{
		internal string IdToken;
	}

	public static class GoogleAuthProvider
	{
		public static Credential GetCredential(string idToken, string accessToken)
		{
			return new Credential { IdToken = idToken };
		}
	}

	public class FirebaseUser
	{
		public string UserId { get; internal set; }
	}

	public class FirebaseAuth
	{
		public static FirebaseAuth DefaultInstance { get; } = new FirebaseAuth();

		public Task<FirebaseUser> SignInWithCredentialAsync(Credential credential)
		{
			if (string.IsNullOrEmpty(credential.IdToken))
			{
				return Task.FromException<FirebaseUser>(new InvalidOperationException("no id token"));
			}
			byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(credential.IdToken));
			return Task.FromResult(new FirebaseUser { UserId = Convert.ToHexString(hash, 0, 14) });
		}
	}
}
