/*
 * Picks an id with probability proportional to its weight; Add stores pairs, Init clears them, and
 * Get returns -1 for an empty list.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomEntry : MonoBehaviour
{

	[System.Serializable]
	public class EntryInfo 
	{
		public int id;
		public int weight;
		
	}
	
	
	public List<EntryInfo> entryList = new List<EntryInfo>();
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	
	public void Init()
	{
		entryList.Clear();
		
	}
	
	public void Add( int id, int weight )
	{
		
		EntryInfo entry = new EntryInfo();
		entry.id = id;
		entry.weight = weight;
		entryList.Add( entry );
	}
	
	public int Get()
	{
		if( entryList.Count == 0 )
		{
			return -1;
		}
		
		int total = 0;
		for( int i = 0 ; i < entryList.Count ; i++ )
		{
			total += entryList[i].weight;
		}
		
		// Range excludes total. Example: weights 3 and 1 give total 4; r of 0 to 2 returns the
		// first id, 3 the second.
		int r = Random.Range( 0, total );
		
		
		total = 0;
		for( int i = 0 ; i < entryList.Count ; i++ )
		{
			total += entryList[i].weight;
			
			if( r < total )
			{
				return entryList[i].id;
			}
		}
		
		Debug.DebugBreak();
		
		return -1;
	}
}
