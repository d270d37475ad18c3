// Stands in for the Unity engine: Component, Behaviour, Transform, Camera and the plain mesh / material holders.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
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
	}

	public class Transform : Component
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
			// Unity's setter keeps the world position and changes the local values to match; here
			// the local values stay, so the object moves with its new parent.
			set
			{
				if (value == m_Parent)
				{
					return;
				}
				bool was = gameObject.IsLive;
				if (m_Parent != null)
				{
					m_Parent.m_Children.Remove(this);
				}
				m_Parent = value;
				if (value != null)
				{
					value.m_Children.Add(this);
				}
				gameObject.LiveChanged(was);
			}
		}

		public int childCount { get { return m_Children.Count; } }

		public Transform GetChild(int index)
		{
			return m_Children[index];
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

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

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
	}

	// An orthographic view: orthographicSize world units from the centre to the top edge of the screen.
	public class Camera : Behaviour
	{
		public float orthographicSize = 1f;

		public static Camera main
		{
			// Any camera found counts here; Unity's main is the first enabled camera tagged
			// MainCamera.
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
		protected Texture()
		{
		}
	}

	public class Texture2D : Texture
	{
		/// <summary>
		/// Width and height are ignored here; Unity creates a texture of that size.
		/// </summary>
		public Texture2D(int width, int height)
		{
		}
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

		// Nothing is lit here, so there are no normals to compute.
		public void RecalculateNormals()
		{
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
	}

	public class MeshRenderer : Renderer
	{
	}
}
