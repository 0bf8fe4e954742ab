using Player;
using UnityEngine;
using Xunit;

public class EnginePartsTests
{
    [Fact]
    public void CoinPoolerHandsOutAndTakesBackInstances()
    {
        TestScene.Home();
        Pooler pooler = PrefabFetcher.Instance.GetCoinPooler();

        GameObject coin = pooler.Get(new Vector3(1f, 2f, 3f), Quaternion.identity);
        Assert.True(coin.activeSelf);
        Assert.Equal(new Vector3(1f, 2f, 3f), coin.transform.position);
        Assert.Equal(PickupTypeValue.Coin, coin.GetComponent<CollectibleController>().GetPickupType());

        coin.transform.SetParent(new GameObject("segment").transform);
        coin.GetComponent<PoolerInstance>().Free();
        Assert.False(coin.activeSelf);
        Assert.Null(coin.transform.parent);
        Assert.Same(coin, pooler.Get());

        // A pooled coin destroyed elsewhere is skipped.
        pooler.Free(coin);
        UnityEngine.Object.Destroy(coin);
        Commands.Frames(1);
        GameObject next = pooler.Get();
        Assert.True(next != null && next != coin && next.activeSelf);
    }

    [Fact]
    public void SetLayerMovesOnlyThatObjectIntoTheLayerRaysMaskFor()
    {
        TestScene.Boot();
        GameObject floor = new GameObject("floor");
        floor.AddComponent<BoxCollider>().size = new Vector3(10f, 1f, 10f);
        GameObject child = new GameObject("detail");
        child.transform.SetParent(floor.transform);
        Commands.Frames(1);
        Ray down = new Ray();
        down.origin = new Vector3(0f, 5f, 0f);
        down.direction = new Vector3(0f, -1f, 0f);
        RaycastHit hit;

        Layers.SetLayer(floor, Layers.floor);
        Assert.Equal(LayerMask.NameToLayer("Floor"), floor.layer);
        Assert.Equal(0, child.layer);
        Assert.True(Physics.Raycast(down, out hit, 100, LayerMask.GetMask("Floor")));

        Layers.SetLayer(floor, Layers.ignoreAll);
        Assert.False(Physics.Raycast(down, out hit, 100, LayerMask.GetMask("Floor")));
        Layers.SetLayer(null, Layers.floor);
    }
}
