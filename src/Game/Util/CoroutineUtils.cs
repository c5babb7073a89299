/*
 * Runs coroutines for plain classes by attaching a MonoBehaviour to the main camera's GameObject
 * the first time this helper is used.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace Game.Util
{
	public class CoroutineObj : MonoBehaviour
	{
		public CoroutineObj() {
        }
	}

	public class CoroutineUtils
	{
		private static MonoBehaviour coroutineObj;

        static CoroutineUtils()
        {
			coroutineObj = Camera.main.gameObject.AddComponent<CoroutineObj>();
        }

        public static void StartCoroutine(IEnumerator routine) {
			coroutineObj.StartCoroutine(routine);
        }
	}
}
