using UnityEngine;

/// <summary>
/// Implemented by components that ObjectPool hands out. ObjectPool.Obtain calls AwakePoolItem and
/// then StartPoolItem on every hand-out, the first one included, so both must reset the object
/// fully for reuse.
/// </summary>
public interface IPoolItem
{
	void AwakePoolItem();
	void StartPoolItem();
}
