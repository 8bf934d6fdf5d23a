/*
 * Shows a room item by loading the sprite named by the item's FileName into _image.
 */
using UnityEngine;

public class RoomItem : MonoBehaviour {
	public SpriteRenderer _image;

	private Item mItem;

	public void initialize(Item iItem) {
    mItem = iItem;
		StartCoroutine(MainCtrl.GetInstance().loadSprite("Textures/RoomItems/" + mItem.FileName, _image));
	}
}
