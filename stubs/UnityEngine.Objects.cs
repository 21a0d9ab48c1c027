// Stands in for the Unity engine: game objects, components, the camera, the screen and immediate
// mode GL, with only the members that the game's scripts call. Nothing is drawn: GL counts the
// vertices that a frame sends, so that a host can tell that a frame was drawn.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class GameObject : Object
	{
		private bool active = true;
		private readonly List<Component> components = new List<Component>();

		public Transform transform { get; }

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = new Transform { gameObject = this };
		}

		public bool activeSelf => active;

		/// <summary>Active itself and under active parents.</summary>
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) { active = value; }

		/// <summary>Binds the component to this object and calls its Awake, as the engine does.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			component.GetType().GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
			return component;
		}
	}

	public class Component : Object
	{
		private GameObject owner;

		public GameObject gameObject
		{
			get { return owner; }
			internal set { owner = value; name = value.name; }
		}

		public Transform transform => gameObject.transform;
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = Vector3.one;
		public Transform parent { get; private set; }

		public new GameObject gameObject { get; internal set; }

		public void SetParent(Transform value) { parent = value; }
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Camera : Behaviour
	{
		public static Camera main;

		public Color backgroundColor;
		public float orthographicSize = 160f;
		public Matrix4x4 projectionMatrix = Matrix4x4.identity;
	}

	public class Material : Object
	{
		public Material(string name) { this.name = name; }

		public bool SetPass(int pass)
		{
			return true;
		}
	}

	public static class Screen
	{
		public static int width = 480;
		public static int height = 320;
	}

	public static class GL
	{
		public const int TRIANGLE_STRIP = 5;

		/// <summary>Vertices sent since the host last reset it.</summary>
		public static int vertexCount;

		public static void Begin(int mode) { }
		public static void End() { }
		public static void Color(Color c) { }
		public static void TexCoord2(float x, float y) { }
		public static void MultMatrix(Matrix4x4 m) { }

		public static void Vertex3(float x, float y, float z) { vertexCount++; }
	}
}
