/*
 * Keeps a stack of inactive copies of one prefab so they can be reused instead of instantiated
 * each time. The Pooler constructor fills the stack up front. Get pops a copy, or instantiates one
 * when the stack is empty, then activates and places it and stamps a PoolerInstance on it that
 * points back to the pool. Free, called directly or through that PoolerInstance, detaches the
 * copy, deactivates it and pushes it back. A debugging setting can hide inactive copies from the
 * hierarchy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pooler {
    protected GameObject m_Original;
    protected Stack<GameObject> m_FreeInstances = new Stack<GameObject>();

    public Pooler(GameObject original, int initialSize) {
            m_Original = original;
            // The stack is replaced with one pre-sized to initialSize; e.g. initialSize 5 creates
            // five inactive copies, so the first five Get calls instantiate nothing.
            m_FreeInstances = new Stack<GameObject>(initialSize);
            for (int i = 0; i < initialSize; ++i) {
                var go = GameObject.Instantiate(original);
                go.SetActive(false);
                UpdateHideFlag(go, go.activeSelf);
                m_FreeInstances.Push(go);
            }
    }
    public GameObject Get() {

        // With no position given, a copy takes the pooled prefab's own transform position and
        // rotation.
        Vector3 pos = m_Original.transform.position;
        Quaternion quat = m_Original.transform.rotation;

        return Get(pos, quat);
    }

    public GameObject Get(Vector3 pos, Quaternion quat) {

        GameObject item;
        if (m_FreeInstances.Count > 0) {
            item = m_FreeInstances.Pop();
        }
        else {
            item = GameObject.Instantiate(m_Original);
        }

        // A pooled copy destroyed elsewhere still sits in the stack but compares equal to null in
        // Unity, so Get drops it and retries with the next free copy or a fresh instance.
        if (item == null)
        {
            //what? this happens when the go is destroyed by whatever mechanism
            //really it should be so well integrated that this should never happen
            return Get(pos, quat);
        }

        item.SetActive(true);
        UpdateHideFlag(item, item.activeSelf);
        item.transform.position = pos;
        item.transform.rotation = quat;
        // The back-reference is rewritten on every Get, so a copy frees into the pool that handed
        // it out most recently.
        var pooledObj = item.GetComponent<PoolerInstance>();
        if (pooledObj == null) {
            pooledObj = item.AddComponent<PoolerInstance>();
        }
        pooledObj.pooler = this;
        
        return item;
    }
    public void Free(GameObject obj) {
        if (obj != null) {
            // Unparenting first keeps a free copy from being deactivated or destroyed along with
            // whatever it was attached to while in use.
            obj.transform.SetParent(null);
            obj.SetActive(false);
            UpdateHideFlag(obj, obj.activeSelf);
            m_FreeInstances.Push(obj);
        }
    }

    public void UpdateHideFlag(GameObject obj, bool active) {
        // Flags are set to hide only while the object is inactive and the debugging option is on;
        // in every other case they are reset to None.
        obj.hideFlags = (!active) && Singleton<Debugging>.Instance.objectPool.hideInHierarchyWhenInactive ? HideFlags.HideInHierarchy : HideFlags.None;
    }
}

public class PoolerInstance : MonoBehaviour {
    public Pooler pooler;
    
    public void Free() {
        if(gameObject != null && pooler != null) {
            pooler.Free(gameObject);
        }
    }
}
