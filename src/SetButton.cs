/*
 * Gives the Button hover and pressed sprites loaded from Resources, in edit mode too, picking the
 * folder from the object's name.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[ExecuteInEditMode]
public class SetButton : MonoBehaviour {

	// Use this for initialization
	void Start () {

        // words[0] is the text before the first underscore, or the whole name if none.
        string[] words = name.Split('_');
        SpriteState spriteState = new SpriteState();

        // For example, Menu_Play loads Sprites/Menu/Menu_Play_Hover@1x.
        spriteState.highlightedSprite = Resources.Load<Sprite>("Sprites/" + words[0] + "/" + name + "_Hover@1x");
        spriteState.pressedSprite = Resources.Load<Sprite> ("Sprites/" + words[0] + "/" + name + "_Pressed@1x");

        GetComponent<Button>().spriteState = spriteState;
    }
}
