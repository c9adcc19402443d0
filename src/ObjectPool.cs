/*
 * Reuses scene objects by prefab name instead of creating and destroying them. Obtain returns the
 * first inactive instance listed under a name, or instantiates a new one from a cached prefab,
 * then activates it and runs its IPoolItem hooks. Release only deactivates, which puts the object
 * back up for reuse. Reset and Clear deactivate whole groups at once, each sparing some names.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ObjectPool : MonoBehaviour
{//기존에 등록된 오브젝트가 있는지 확인한다.
    /// <summary>
    /// Every instance ever created, grouped by name. Entries are never removed, and destroyed ones
    /// stay in the list as null and are skipped.
    /// </summary>
    static private Dictionary<string, List<GameObject>> pool = new Dictionary<string, List<GameObject>>();
    static private Dictionary<string, GameObject> resources = new Dictionary<string, GameObject>();		//리소스 캐쉬

    static public GameObject Obtain(string name)
    {
        if (pool.ContainsKey(name) == false)
        {
            pool.Add(name, new List<GameObject>());
        }

        GameObject returnVal = null;
        List<GameObject> list = pool[name];

        for (int i = 0; i < list.Count; ++i)
        {
            GameObject go = list[i];
            if (go != null && go.activeInHierarchy == false)
            {
                returnVal = go;
                break;
            }
        }

        // The prefab for each name is looked up once, first under "Pool/" and then under
        // "Effects/"; for example, "Gold" tries "Pool/Gold" and then "Effects/Gold". The result is
        // cached even when both loads fail.
        if (resources.ContainsKey(name) == false)
        {
            //이름으로 Resources의 Pool 폴더에서 찾고, 없으면 Effects 폴더에서 찾는다
            UnityEngine.Object resource = Resources.Load("Pool/" + name, typeof(GameObject));
            if (resource == null)
            {
                resource = Resources.Load("Effects/" + name, typeof(GameObject));
            }
            resources.Add(name, resource as GameObject);
        }

        if (returnVal == null)
        {
            returnVal = Instantiate(resources[name]) as GameObject;
            list.Add(returnVal);
        }

        // The hooks run on every Obtain, for reused and new instances alike, after activation.
        returnVal.SetActive(true);

        IPoolItem poolItem = returnVal.GetComponent(typeof(IPoolItem)) as IPoolItem;

        if (poolItem != null)
        {
            poolItem.AwakePoolItem();
            poolItem.StartPoolItem();
        }

        return returnVal;
    }
    //사용이 끝난 오브젝트를 다시 비활성화 시켜 pool로 돌려보낸다.
    static public void Release(GameObject obj)
    {
        obj.SetActive(false);			//비활성화만 시켜주면 다른 곳에서 Obtain할때 사용된다.
    }

    static public void Reset()
    {
        // Works on a copy of the entries. Names are spared by substring, so any name merely
        // containing Gold, Shadow or Player stays active too.
        List<KeyValuePair<string, List<GameObject>>> list = new List<KeyValuePair<string, List<GameObject>>>(pool);

        foreach (KeyValuePair<string, List<GameObject>> element in list)
        {
            if (element.Key.Contains("Gold") || element.Key.Contains("Shadow") || element.Key.Contains("Player"))
                continue;

            List<GameObject> goList = element.Value;
            int iCount = goList.Count;
            for (int i = 0; i < iCount; ++i)
            {
                if (goList[i] != null)
                    goList[i].SetActive(false);
            }
        }
    }

    static public void Clear()
    {
        // Unlike Reset, only names containing Shadow are spared, so players and gold are
        // deactivated as well.
        foreach (KeyValuePair<string, List<GameObject>> element in pool)
        {
            if (element.Key.Contains("Shadow"))
                continue;
            List<GameObject> goList = element.Value;
            int iCount = goList.Count;
            for (int i = 0; i < iCount; ++i)
            {
                if (goList[i] != null)
                    goList[i].SetActive(false);
            }
        }
    }
}
