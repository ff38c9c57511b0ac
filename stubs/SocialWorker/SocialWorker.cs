// Stand-in for SocialWorker (SWorker): the post is reported on the console.
using System.IO;
using UnityEngine;

namespace SWorker {
	public static class SocialWorker {
		public static void PostTwitter(string message, string hashtag, string imagePath) =>
			Debug.Log("Twitter post: " + message + "\nHashtag: " + hashtag + "\nImage: " + imagePath + (File.Exists(imagePath) ? " (exists)" : " (missing)"));
	}
}
