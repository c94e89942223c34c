/*
 * Applies a colour to each ColorChange, starting at the saved PlayerColor index and stepping one
 * per entry, wrapping to 0. For example, start 2 with three materials gives 2, 0, 1.
 */
using UnityEngine;

public class ColorChanger : MonoBehaviour {

	public ColorChange[] colorChange;
	public int currentColor;
	// Use this for initialization

	void Awake ()
	{
		currentColor = PlayerPrefs.GetInt ("PlayerColor");
	}

	void Start () 
	{
		for(int counter = 0; counter < colorChange.Length; counter++)
		{
			colorChange[counter].GetComponent<ColorChange>().ChangeMaterial(currentColor);
			currentColor++;
			if(currentColor >= colorChange[counter].GetComponent<ColorChange>().myMaterial.Length) {currentColor = 0;}
		}
	}
}
