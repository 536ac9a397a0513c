/*
 * Lets UI events drive every Animator in the array with one packed string argument. Each setter
 * splits the string on ',' or ';', takes the first part as the parameter name and, except for
 * triggers, converts the second part to the needed type. It logs the pair, then applies it to all
 * animators in turn.
 */
using UnityEngine;
using System;

namespace Ixvavo
{
	public class AnimatorController : MonoBehaviour
	{
		public Animator[] animators;

		/// <summary>
		/// Flips the given object's own active flag; a parent that is inactive still hides it.
		/// </summary>
		public void SwapVisibility(GameObject obj)
		{
			obj.SetActive(!obj.activeSelf);
		}

		public void SetFloat(string parameter = "key,value")
		{
			// "Speed,1.5" and "Speed;1.5" parse the same way; a string with no separator has no
			// second part, so reading it throws.
			var temp = parameter.Split(new char[] { ',', ';' }); ;
			var key = temp[0];
			var value = (float)Convert.ToDouble(temp[1]);

			Debug.Log(key + " " + value);
			foreach (var animator in animators)
				animator.SetFloat(key, value);
		}
		public void SetInt(string parameter = "key,value")
		{
			var temp = parameter.Split(new char[] { ',', ';' }); ;
			var key = temp[0];
			var value = Convert.ToInt32(temp[1]);

			Debug.Log(key + " " + value);
			foreach (var animator in animators)
				animator.SetInteger(key, value);
		}
		public void SetBool(string parameter = "key,value")
		{
			var temp = parameter.Split(new char[] { ',', ';' }); ;
			var key = temp[0];
			// Convert.ToBoolean accepts "true" or "false" in any letter case and throws on
			// anything else.
			var value = Convert.ToBoolean(temp[1]);

			Debug.Log(key + " " + value);
			foreach (var animator in animators)
				animator.SetBool(key, value);
		}
		public void SetTrigger(string parameter = "key,value")
		{
			var temp = parameter.Split(new char[] { ',', ';' }); ;
			var key = temp[0];

			Debug.Log(key);
			foreach (var animator in animators)
				animator.SetTrigger(key);
		}
	}
}
