/*
 * Returns the channel name: a fixed value on iPhone, else the trimmed text of the channel
 * resource, else a default.
 */
using UnityEngine;
using System;

namespace Idiom.Domain
{
    public class Channel
    {
        public static string GetChannel() {
            if (Application.platform == RuntimePlatform.IPhonePlayer) return "ios";
			TextAsset resChannel = Resources.Load<TextAsset>("channel");
			if (resChannel != null && resChannel.text.Length > 0) return resChannel.text.Replace("\n", "").Trim();
			return "taptap";
        }
    }
}
