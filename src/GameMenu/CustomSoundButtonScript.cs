/*
 * A Button that plays the SoundBox button sound under Main, if Main exists, then clicks normally
 * and passes its GameObject to actionOnClick.
 */
using UnityEngine;
using System;

namespace GameMenu {
	public class CustomSoundButtonScript : UnityEngine.UI.Button {
		/// <summary>
		/// The empty delegate lets invocation skip a null check.
		/// </summary>
		public Action<GameObject> actionOnClick = delegate(GameObject _go){};

		public override void OnPointerClick(UnityEngine.EventSystems.PointerEventData data)
		{
			GameObject main = GameObject.Find("Main");
			if (main != null)
			{
				main.GetComponentInChildren<SoundBox>().ButtonSound();
			}
			
			base.OnPointerClick(data);
			actionOnClick(this.gameObject);
		}
		
		public override void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
		{
			base.OnPointerEnter(eventData);
		}

		public override void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
		{
			base.OnPointerExit(eventData);
			this.OnDeselect(eventData);
		}
	}
}
