/*
 * Checks engine-side helpers on their own: the object pool, camera edge maths, trigger forwarding,
 * layer lookups, random picks and the singleton lookup. Only the camera test builds a Scene; the
 * others create bare GameObjects. Errors logged by the code under test are read from the error
 * stream the base class captures.
 */
using System.Collections.Generic;
using Game.Code.Gameplay.PowerUps;
using Game.Code.Gameplay.Road;
using Game.Code.Pool;
using Game.Code.Utilities;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UtilityTests : EngineTest
{
	[Fact]
	public void PoolSpawnsRefreshedCopiesAndReusesDespawnedOnes()
	{
		ObjectPool pool = new GameObject("Pool").AddComponent<ObjectPool>();
		var prefab = new GameObject("Item");
		prefab.SetActive(false);
		Text text = prefab.AddComponent<Text>();
		text.text = "Shield";
		// Engine.Set fills the powerup's typeText field, which gives spawning a Text to refresh.
		Engine.Set(prefab.AddComponent<Powerup>(), "typeText", text);

		Powerup item = pool.Spawn<Powerup>(prefab);
		// The clone takes the prefab's name, is active even though the prefab is not, and has its
		// text emptied while the prefab keeps Shield.
		Assert.Equal(("Item(Clone)", true, "", "Shield"), (item.gameObject.name, item.gameObject.activeInHierarchy, item.GetComponent<Text>().text, text.text));

		pool.Despawn(item.gameObject);
		Assert.False(item.gameObject.activeSelf);
		// The next spawn hands back the despawned object; with none free, the spawn after that
		// makes a new copy.
		Assert.Same(item.gameObject, pool.Spawn<GameObject>(prefab));
		Assert.NotSame(item.gameObject, pool.Spawn<GameObject>(prefab));
		// Asking for a component the prefab lacks returns null and logs an error.
		Assert.Null(pool.Spawn<Camera>(prefab));
		Assert.Contains("Can't find component", Errors.ToString());
	}

	[Fact]
	public void CameraSeesItsBoxAndFindsTheRoadAtTheScreensEdges()
	{
		new Scene();
		Camera camera = Camera.main;
		// The view is 10 units tall and 5.625 wide, an aspect of 0.5625, so the edges sit 5 units
		// either side of the camera.
		Assert.Equal(new Vector3(5.625f, 10, 0), camera.OrthographicBounds().size);
		Assert.Equal((-5f, 5f), (camera.BottomWorldPosition(), camera.TopWorldPosition()));
		// The road ends at z 50.
		camera.transform.position = new Vector3(0, 10, 52);
		// At z 52 the bottom edge, z 47, lies on the road, while the top edge, z 57, is past the
		// road's end and gives 0.
		Assert.Equal((47f, 0f), (camera.BottomWorldPosition(), camera.TopWorldPosition()));
	}

	[Fact]
	public void CollisionRecieverPassesTriggerEntries()
	{
		var reciever = new GameObject("Reciever").AddComponent<CollisionReciever>();
		Collider entered = null;
		reciever.OnTrigger = other => entered = other;
		BoxCollider car = new GameObject("Car").AddComponent<BoxCollider>();

		// The receiver carries its own BoxCollider set as a trigger, and it hands the entering
		// collider to OnTrigger.
		reciever.gameObject.SendMessage("OnTriggerEnter", car);
		Assert.True(reciever.GetComponent<BoxCollider>().isTrigger);
		Assert.Same(car, entered);
	}

	[Fact]
	public void LayersComeFromTheProjectSettings()
	{
		Assert.Equal(8, LayerConverter.GetLayerId(LayerType.Road));
		// The mask is a single bit at the layer index: 1 << 8 = 256.
		Assert.Equal(256, LayerConverter.GetLayerMask(LayerType.Road));
	}

	[Fact]
	public void RandomHelpersPickByWeightAndPercent()
	{
		Assert.Equal(7, new List<int> { 7 }.PickRandom());
		var movements = new List<WeightedData<MovementType>> { new WeightedMovement { Type = MovementType.Static }, new WeightedMovement { Type = MovementType.Moving, Weight = 2 } };
		// Static is given no weight, so Moving at weight 2 is picked; swapping the weights flips
		// the result.
		Assert.Equal(MovementType.Moving, movements.GetWeighted());
		(movements[0].Weight, movements[1].Weight) = (2, 0);
		Assert.Equal(MovementType.Static, movements.GetWeighted());
		// A chance of 0 percent never hits, and 100 percent always does.
		Assert.False(Mathematics.IsInPercentRange(0));
		Assert.True(Mathematics.IsInPercentRange(100));
	}

	[Fact]
	public void SingletonFindsTheOneInstanceAndKeepsIt()
	{
		// With no ObjectPool in the scene, Instance is null.
		Assert.Null(ObjectPool.Instance);
		ObjectPool first = new GameObject("First").AddComponent<ObjectPool>();
		ObjectPool second = new GameObject("Second").AddComponent<ObjectPool>();
		Assert.Same(first, ObjectPool.Instance);
		// A second instance is reported as an error, but the first one is kept.
		Assert.Contains("More than 1 instance", Errors.ToString());

		Object.Destroy(first.gameObject);
		// Destroying the kept instance makes the lookup find the remaining one, which then stays
		// even when a third appears.
		Assert.Same(second, ObjectPool.Instance);
		new GameObject("Third").AddComponent<ObjectPool>();
		Assert.Same(second, ObjectPool.Instance);
	}
}
