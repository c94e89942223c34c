/*
 * Dresses an AI fighter. It applies a colour by index, with an out-of-range aiColor reset to 0,
 * and shows a random helmet. The int overload of Random.Range excludes its upper bound, so aiHelm
 * is always a valid index into itemObject.
 */
using UnityEngine;

public class ItemForAI : MonoBehaviour {

	ItemLoader linkItemLoader;
	ColorChange linkColorChange;
	CharStat linkCharStat;

	public int aiColor;
	public int aiHelm;
	public int playerColor;
	public int playerHelm;

	void Awake()
	{
		linkItemLoader = GetComponent<ItemLoader>(); 
		linkColorChange = GetComponent<ColorChange>(); 
		linkCharStat = GetComponent<CharStat>(); 
	}
	void Start () 
	{
		playerColor = PlayerPrefs.GetInt("PlayerColor");
		if(aiColor >= linkColorChange.myMaterial.Length)
		{
			aiColor = 0;
		}
		for(int i = 0; i < linkColorChange.myMaterial.Length; i++)
		{
			linkColorChange.Sorting(i, aiColor);
		}

		aiHelm = Random.Range(0, linkItemLoader.itemObject.Length);
		linkItemLoader.SpawnObject(aiHelm);
	}
	
	void Update () 
	{
		
	}
}
