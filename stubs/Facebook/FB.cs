// Stand-in for the Facebook SDK (Facebook.Unity), a sign-in service that cannot be reached here:
// it starts and signs in at once, and prints what would be shared, sent or asked for.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	public interface IResult
	{
		string Error { get; }
	}

	public static class FB
	{
		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get; private set; }

		public static void Init(Action onInitComplete, Action<bool> onHideUnity)
		{
			IsInitialized = true;
			onInitComplete();
		}

		public static void ActivateApp() => Console.WriteLine("[facebook] app activated");

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, Action<IResult> callback)
		{
			IsLoggedIn = true;
			Console.WriteLine("[facebook] signed in with " + string.Join(", ", permissions));
			callback(new Result());
		}

		public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, Action<IResult> callback)
		{
			Console.WriteLine($"[facebook] share {contentURL} \"{contentTitle}\" \"{contentDescription}\" {photoURL}");
			callback(new Result());
		}

		public static class Mobile
		{
			public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl, Action<IResult> callback)
			{
				Console.WriteLine($"[facebook] invite {appLinkUrl} {previewImageUrl}");
				callback(new Result());
			}
		}

		class Result : IResult
		{
			public string Error => null;
		}
	}
}
