/*
 * Sets the Image sprite, in edit mode too, from Resources at Sprites/<name before first
 * underscore>/<full object name>.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[ExecuteInEditMode]
public class SetSprite : MonoBehaviour {

    // Use this for initialization
    void Start()
    {

        string[] words = name.Split('_');

        GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/" + words[0] + "/" + name);

    }
}
