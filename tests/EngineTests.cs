using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in's rules that every job rests on. The engine's state is global, so these tests
// share the "engine" collection and each begins with EngineHost.Reset().
[Collection("engine")]
public class EngineTests
{
	static readonly List<string> calls = new List<string>();

	class Recorder : MonoBehaviour
	{
		public string label;
		void Awake() { calls.Add(label + " Awake"); }
		void OnEnable() { calls.Add(label + " OnEnable"); }
		void Start() { calls.Add(label + " Start"); }
		void Update() { calls.Add(label + " Update"); }
		void LateUpdate() { calls.Add(label + " LateUpdate"); }
		void OnDisable() { calls.Add(label + " OnDisable"); }
		void OnDestroy() { calls.Add(label + " OnDestroy"); }
	}

	public EngineTests()
	{
		EngineHost.Reset();
		calls.Clear();
	}

	[Fact]
	public void LifeCycleRunsInUnitysOrder()
	{
		// The host fills a field after AddComponent; Awake comes after the scene build, so it sees it.
		EngineHost.SceneBuilder = name => { new GameObject("obj").AddComponent<Recorder>().label = name; return true; };
		EngineHost.Start("Scene");
		Assert.Equal(new[] { "Scene Awake", "Scene OnEnable", "Scene Start", "Scene Update", "Scene LateUpdate" }, calls);

		calls.Clear();
		var obj = GameObject.Find("obj");
		Object.Destroy(obj);
		Assert.NotNull(GameObject.Find("obj"));
		EngineHost.Frame();
		Assert.Equal(new[] { "Scene Update", "Scene LateUpdate", "Scene OnDisable", "Scene OnDestroy" }, calls);
		Assert.True(obj == null);
	}

	class Waiter : MonoBehaviour
	{
		public readonly List<int> frames = new List<int>();
		public IEnumerator Outer()
		{
			yield return StartCoroutine(Wait(0.5f));
			frames.Add(Time.frameCount);
			yield return Wait(0.25f);
			frames.Add(Time.frameCount);
		}
		IEnumerator Wait(float seconds) { yield return new WaitForSeconds(seconds); }
	}

	[Fact]
	public void CoroutineWaitsOnNestedCoroutinesCountedInFramesOfASixtieth()
	{
		var waiter = new GameObject("waiter").AddComponent<Waiter>();
		waiter.StartCoroutine(waiter.Outer());
		for (int i = 0; i < 45; i++) EngineHost.Frame();
		Assert.Equal(new[] { 30, 45 }, waiter.frames);
	}

	[Fact]
	public void LoadLevelDestroysWhatIsNotKept()
	{
		EngineHost.SceneBuilder = name => { new GameObject(name).AddComponent<Recorder>().label = name; return true; };
		EngineHost.Start("A");
		var kept = new GameObject("kept").AddComponent<Recorder>();
		Object.DontDestroyOnLoad(kept.gameObject);
		calls.Clear();

		var load = Application.LoadLevelAsync("B");
		Assert.False(load.isDone);
		EngineHost.Frame();
		Assert.True(load.isDone);
		Assert.Equal("B", Application.loadedLevelName);
		Assert.Null(GameObject.Find("A"));
		Assert.NotNull(GameObject.Find("B"));
		Assert.True(kept != null);
		Assert.Equal(new[] { "A OnDisable", "A OnDestroy", "B Awake", "B OnEnable" }, calls.GetRange(0, 4));
	}

	class Part : MonoBehaviour
	{
		public Transform child;
		public List<GameObject> objects = new List<GameObject>();
		private int count;
		public Transform childSeenInAwake;
		public int Count { get { return count; } set { count = value; } }
		void Awake() { childSeenInAwake = child; }
	}

	[Fact]
	public void InstantiateCopiesTheTreeAndPointsItsReferencesAtTheCopies()
	{
		var outside = new GameObject("outside");
		EngineHost.PrefabProvider = path =>
		{
			var root = new GameObject("root");
			var child = new GameObject("child");
			child.transform.SetParent(root.transform, false);
			var part = root.AddComponent<Part>();
			part.child = child.transform;
			part.objects.Add(child);
			part.objects.Add(outside);
			part.Count = 3;
			return root;
		};
		var prefab = Resources.Load("Prefabs/root", typeof(GameObject)) as GameObject;
		Assert.Null(GameObject.Find("root"));
		Assert.Null(prefab.GetComponent<Part>().childSeenInAwake);

		var copy = (Object.Instantiate(prefab) as GameObject).GetComponent<Part>();
		var copiedChild = copy.transform.Find("child");
		Assert.NotSame(prefab.transform.Find("child"), copiedChild);
		Assert.Same(copiedChild, copy.child);
		Assert.Same(copiedChild, copy.childSeenInAwake);
		Assert.Equal(new[] { copiedChild.gameObject, outside }, copy.objects);
		Assert.NotSame(prefab.GetComponent<Part>().objects, copy.objects);
		Assert.Equal(3, copy.Count);
		Assert.NotNull(GameObject.Find("root(Clone)/child"));
	}
}
