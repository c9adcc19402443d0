// Stand-in for the Facebook plug-in (namespace Facebook) as the game calls it: FB.Init, which
// calls its callback at once, and FB.PublishInstall, which does nothing. Not the plug-in's code.
using System;

namespace Facebook
{
	public static class FB
	{
		/// <summary>Calls onInitComplete; nothing is contacted.</summary>
		public static void Init(Action onInitComplete, string appId, bool cookie, bool logging, bool status, bool xfbml, bool frictionlessRequests)
		{
			if (onInitComplete != null)
			{
				onInitComplete();
			}
		}

		/// <summary>Would report the install to Facebook; does nothing.</summary>
		public static void PublishInstall(Action<object> callback)
		{
		}
	}
}

namespace Facebook.MiniJSON
{
	// src/PlayerData.cs has `using Facebook.MiniJSON;` but calls nothing in it; a namespace only
	// exists in C# when it holds a type, so this empty one keeps that using compiling.
	internal static class NamespacePlaceholder
	{
	}
}
