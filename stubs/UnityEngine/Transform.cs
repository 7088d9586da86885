// Stand-in for the Unity engine: Transform, parent/child links and a plain local-space position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentInternal;
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 m_LocalPosition = Vector3.zero;
        private Quaternion m_LocalRotation = Quaternion.identity;
        private Vector3 m_LocalScale = Vector3.one;

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_LocalRotation.eulerAngles; }
            set { m_LocalRotation = Quaternion.Euler(value); }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 position
        {
            get { return (object)parentInternal == null ? m_LocalPosition : parentInternal.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = (object)parentInternal == null ? value : parentInternal.InverseTransformPoint(value); }
        }

        internal Quaternion rotation
        {
            get { return (object)parentInternal == null ? m_LocalRotation : parentInternal.rotation * m_LocalRotation; }
            set { m_LocalRotation = (object)parentInternal == null ? value : Quaternion.Inverse(parentInternal.rotation) * value; }
        }

        internal Vector3 lossyScale
        {
            // Multiplies the scales axis by axis and ignores rotation, so under a rotated parent
            // with unequal scales the result can differ from Unity's lossyScale. Here rotation and
            // lossyScale are internal, while Unity makes them public.
            get { return (object)parentInternal == null ? m_LocalScale : Vector3.Scale(parentInternal.lossyScale, m_LocalScale); }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (point - position);
            Vector3 s = lossyScale;
            return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
        }

        private static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        public void Rotate(Vector3 axis, float angle)
        {
            m_LocalRotation = m_LocalRotation * Quaternion.AngleAxis(angle, axis);
        }

        public Transform parent
        {
            get { return parentInternal; }
            set { SetParent(value); }
        }

        // The world position, rotation and scale stay as they were, as with Unity's parent setter.
        private void SetParent(Transform p)
        {
            if ((object)p == (object)parentInternal)
            {
                return;
            }
            for (Transform t = p; (object)t != null; t = t.parentInternal)
            {
                if ((object)t == this)
                {
                    Debug.LogError("Cannot make " + name + " a child of its own descendant " + p.name);
                    return;
                }
            }
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            Attach(p);
            position = worldPosition;
            rotation = worldRotation;
            Vector3 ps = (object)parentInternal == null ? Vector3.one : parentInternal.lossyScale;
            m_LocalScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
            Engine.Refresh(gameObject);
        }

        // Moves this transform under p (or to the scene roots) with no lifecycle call.
        internal void Attach(Transform p)
        {
            if ((object)parentInternal != null)
            {
                Engine.RemoveSame(parentInternal.children, this);
            }
            else
            {
                Engine.RemoveRoot(gameObject);
            }
            parentInternal = p;
            if ((object)p != null)
            {
                p.children.Add(this);
            }
            else if (!gameObject.templateRoot)
            {
                Engine.AddRoot(gameObject);
            }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while ((object)t.parentInternal != null)
                {
                    t = t.parentInternal;
                }
                return t;
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count)
            {
                throw new UnityException("Transform child out of bounds");
            }
            return children[index];
        }

        // A descendant by relative path "a/b", active or not.
        public Transform Find(string path)
        {
            Transform cur = this;
            string[] parts = path.Split('/');
            for (int i = 0; i < parts.Length && (object)cur != null; i++)
            {
                if (parts[i].Length == 0)
                {
                    continue;
                }
                Transform next = null;
                for (int c = 0; c < cur.children.Count; c++)
                {
                    if (cur.children[c].gameObject.name == parts[i])
                    {
                        next = cur.children[c];
                        break;
                    }
                }
                cur = next;
            }
            return cur;
        }
    }
}
