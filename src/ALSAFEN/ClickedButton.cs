/*
 * Gives a UI button a pressed look: Pressed and Released swap the image sprite and move the rect
 * to height posDown or posUp while keeping its x.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ALSAFEN
{
	public class ClickedButton : MonoBehaviour
	{
		public RectTransform rectTransform;

		public Sprite spriteDown;
		public Sprite spriteUp;
		public Image buttonImg;
		public float posDown;
		public float posUp;
		public void Pressed()
		{
			buttonImg.sprite = spriteDown;
			rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, posDown);
		}

		public void Released()
		{
			buttonImg.sprite = spriteUp;
			rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, posUp);
		}
	}
}
