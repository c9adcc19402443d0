using UnityEngine;
using System;
using System.Collections.Generic;

public class ParticlePool : MonoBehaviour {

	/// <summary>
	/// Static so obtain() needs no reference. Start must run before any obtain call.
	/// </summary>
	static List<ParticleSystem> effectList;
	static Transform self;
	// Use this for initialization
	void Start () {
		effectList = new List<ParticleSystem>();
		self = transform;
	}
	
	public static ParticleSystem obtain( string name )
	{
		for(int i = 0; i < effectList.Count; ++i)
		{
			if(effectList[i].isPlaying == false && effectList[i].name == name)
			{
				effectList[i].gameObject.SetActive(true);
				return effectList[i];
			}
		}
		
		// New systems load from Resources/Effects by name and stay under this object, under that
		// name, for later reuse by the same name.
		GameObject go = UnityEngine.Object.Instantiate(Resources.Load("Effects/"+name, typeof(GameObject))) as GameObject;
		go.name = name;
		ParticleSystem ps = go.GetComponent<ParticleSystem>();
		ps.transform.parent = self;
		effectList.Add(ps);
		
		return ps;
	}
}
