// Stands in for the Unity engine: Component, Behaviour, Transform, Camera and the plain mesh / material holders.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }

		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			m_GameObject.SendMessage(methodName, value, options);
		}
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
				{
					return;
				}
				m_Enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && gameObject.IsLive)
				{
					if (value)
					{
						mb.Activate();
					}
					else
					{
						mb.Deactivate();
					}
				}
			}
		}

		public bool isActiveAndEnabled { get { return m_Enabled && gameObject.activeInHierarchy; } }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		// Setting the parent keeps the local values; the callers set localPosition / localScale right after.
		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, false); }
		}

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == m_Parent)
			{
				return;
			}
			Vector3 p = position;
			Quaternion r = rotation;
			bool was = gameObject.IsLive;
			if (m_Parent != null)
			{
				m_Parent.m_Children.Remove(this);
			}
			m_Parent = parent;
			if (parent != null)
			{
				parent.m_Children.Add(this);
			}
			if (worldPositionStays)
			{
				position = p;
				rotation = r;
			}
			gameObject.LiveChanged(was);
		}

		public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }
		public int childCount { get { return m_Children.Count; } }

		public Transform GetChild(int index)
		{
			return m_Children[index];
		}

		public IEnumerator GetEnumerator()
		{
			return m_Children.ToArray().GetEnumerator();
		}

		// A child by name or by path "A/B" (inactive children too).
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.m_Children.Find(c => c.name == part);
				if (t == null)
				{
					return null;
				}
			}
			return t;
		}

		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition); }
			set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 lossyScale { get { return m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); } }

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			return position + rotation * Vector3.Scale(lossyScale, p);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
		}

		public void Rotate(Vector3 eulerAngles)
		{
			localRotation = localRotation * Quaternion.Euler(eulerAngles);
		}

		public void Rotate(float x, float y, float z)
		{
			Rotate(new Vector3(x, y, z));
		}

		public void LookAt(Vector3 worldPosition)
		{
			if (worldPosition != position)
			{
				rotation = Quaternion.LookRotation(worldPosition - position);
			}
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}
	}

	// An orthographic view: orthographicSize world units from the centre to the top edge of the screen.
	public class Camera : Behaviour
	{
		public float orthographicSize = 1f;

		public static Camera main
		{
			get { return Object.FindObjectOfType<Camera>(); }
		}

		float Scale { get { return Screen.height / (2f * orthographicSize); } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = transform.InverseTransformPoint(position);
			return new Vector3(p.x * Scale + Screen.width / 2f, p.y * Scale + Screen.height / 2f, p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.TransformPoint(new Vector3((position.x - Screen.width / 2f) / Scale, (position.y - Screen.height / 2f) / Scale, position.z));
		}
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Material : Object
	{
		Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();

		public void SetTextureOffset(string name, Vector2 offset)
		{
			m_Offsets[name] = offset;
		}
	}

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public Vector2[] uv;
		public int[] triangles;
		public Vector3[] normals;

		public void RecalculateNormals()
		{
			normals = new Vector3[vertices == null ? 0 : vertices.Length];
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		public Mesh mesh;
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer
	{
	}
}
