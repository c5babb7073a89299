/*
 * Downloads an image over HTTP in a coroutine and returns it through a callback. LoadSprite wraps
 * DoLoadTex and runs it on the shared coroutine host, so the callback fires on a later frame, not
 * during the call.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System;
using System.IO;
using Unity.Collections.LowLevel.Unsafe;
using System.Collections.Generic;

namespace Game.Util
{
    public class HttpImageLoader
    {
		public static void LoadSprite(string url, Action<Sprite> callback) {
            CoroutineUtils.StartCoroutine(DoLoadTex(url, delegate(Texture2D tex) {
                // The sprite covers the whole texture with its pivot at the center. A failed load
                // passes null through.
                Sprite sprite = tex == null ? null : Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                callback(sprite);
            }));
		}

        private static IEnumerator DoLoadTex(string url, Action<Texture2D> callback)
        {
            Debug.Log("load start : url=" + url);
            float startTime = Time.time;
            UnityWebRequest request = new UnityWebRequest(url);
            DownloadHandlerTexture texHandler = new DownloadHandlerTexture(readable: true);
            request.downloadHandler = texHandler;
            yield return request.SendWebRequest();

            // Only network errors take the null path. Otherwise the handler's texture is passed
            // on. The request is disposed after the callback returns.
            if (request.isNetworkError) {
				Debug.Log("load error : url=" + url + ", code=" + request.responseCode + ", dt=" + (Time.time - startTime));
				callback(null);
			} else {
				Debug.Log("load complete : url=" + url + ", dt=" + (Time.time - startTime));
                callback(texHandler.texture);
            }
            request.Dispose();
        }
    }
}
