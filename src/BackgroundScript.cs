/*
 * Holds the background's default, success and fail colors, and can replace the default color with
 * a random pick from a fixed palette of eight opaque colors.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackgroundScript : MonoBehaviour {

	public Color defaultColor;
	public Color successColor;
	public Color failColor;

    List<Color> _colorList = new List<Color>()
    {
        new Color32(119, 158, 203, 255),
        new Color32(255, 179, 71, 255),
        new Color32(177, 156, 217, 255),
        new Color32(179, 158, 181, 255),
        new Color32(222, 165, 164, 255),
        
        new Color32(150, 111, 214, 255),
        new Color32(244, 154, 194, 255),
        new Color32(255, 105, 97, 255)
    };

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void ChangeColor()
    {
        // The integer overload of Random.Range excludes its upper bound, so the index runs from 0
        // to Count - 1, which is 0 to 7 here.
        this.defaultColor = _colorList[Random.Range(0, _colorList.Count)];
    }
}
