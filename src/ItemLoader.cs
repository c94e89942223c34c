/*
 * Shows the item chosen for a group, whose index is stored in PlayerPrefs under nameItemGroup. In
 * normal mode the scene objects in itemObject are toggled, and only the saved index ends active.
 * In weapon mode prefabs are instantiated at pointForObject, each replacing the last.
 */
using UnityEngine;

public class ItemLoader : MonoBehaviour {

	public bool ball;
	public bool weapon;
	public string nameItemGroup;
	public GameObject[] itemObject;
	public Transform pointForObject;
	public int currentImage;

	private GameObject currentItem;
	// Use this for initialization
	void Awake()
	{
		currentImage = PlayerPrefs.GetInt(nameItemGroup);
		if(weapon)
		{
			int currentWeapon = PlayerPrefs.GetInt(nameItemGroup);
			if(currentWeapon < 1) {currentWeapon = 1;}
			// Indices 0 through the saved value are spawned, each one destroying the previous, so
			// only the last stays. A saved value of 0 or below counts as 1, which spawns indices 0
			// and 1.
			for(int counter = 0; counter < currentWeapon + 1; counter++)
			{
				Sorting(counter);
			}
		}
		else
		{
			// A negative index is raised to 0; an index past the array matches no counter, so
			// nothing is shown.
			if(currentImage < 0) {currentImage = 0;}
			for(int counter = 0; counter < itemObject.Length; counter++)
			{
				Sorting(counter);
			}
		}
	}

	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	void Sorting(int _counter)
	{
		if(weapon)
		{
			SpawnObject(_counter);			
		}
		else if(_counter == currentImage)
		{
			SpawnObject(_counter);
		}
	}

	public void SpawnObject(int _counter)
	{
		if(weapon)
		{
			if(currentItem != null) { Destroy(currentItem);}
			GameObject tItem = Instantiate(itemObject[_counter], pointForObject.position, pointForObject.rotation) as GameObject;
			if(!ball)
			{
				// Non-ball items follow the attach point; a ball stays free in the world.
				tItem.transform.SetParent(pointForObject);
			}
			else
			{
				tItem.transform.GetComponent<Rigidbody>().AddForce(0,0,0);
			}
			currentItem = tItem;
		}
		else
		{
			// Scene objects are hidden, not destroyed, so they can be shown again.
			if(currentItem != null) { currentItem.SetActive(false); }
			itemObject[_counter].SetActive(true);
			currentItem = itemObject[_counter];
		}

	}
}
