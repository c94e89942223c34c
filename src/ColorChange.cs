/*
 * Puts one of its materials on the object's Renderer by index. Sorting does so only when both
 * numbers match.
 */
using UnityEngine;

public class ColorChange : MonoBehaviour
{
	public Material[] myMaterial;

	public void ChangeMaterial(int _index)
	{
		GetComponent<Renderer>().material = myMaterial[_index];
	}

	public void Sorting(int _counter, int _current)
	{
		if(_counter == _current) {ChangeMaterial(_counter);}
	}
}
