/*
 * Highlights its button until the first click. Start saves the image's colour and applies
 * highlightCol, and the first click restores the saved colour.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AutoHelpButton : BaseMonoBehaviour
{
	public Color highlightCol;
	Color normalCol;

	Button button;
	Image image;
	
	void Start ()
	{
		image = GetComponent<Image> ();
		button = GetComponent<Button> ();
		normalCol = image.color;
		image.color = highlightCol;
		button.onClick.AddListener (DoClick);
	}

	void DoClick ()
	{
		image.color = normalCol;
		// Unsubscribing itself means later clicks leave the colour alone.
		button.onClick.RemoveListener (DoClick);
	}
}
