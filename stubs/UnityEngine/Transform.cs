// Stand-in for UnityEngine.Transform (Unity engine): hierarchy and local/world position, rotation, scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parent0;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return this.parent0; }
            set { this.SetParent(value, true); }
        }

        /// <summary>
        /// No check stops p from being this transform or one of its descendants, unlike Unity,
        /// which refuses such a parent; here the loop makes position, rotation and lossyScale
        /// recurse without end.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = this.position;
            Quaternion rot = this.rotation;
            Vector3 scale = this.lossyScale;
            this.SetParentRaw(p);
            if (worldPositionStays)
            {
                this.position = pos;
                this.rotation = rot;
                Vector3 ps = p != null ? p.lossyScale : Vector3.one;
                this.localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            Host.Reparented(this.go);
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        internal void SetParentRaw(Transform p)
        {
            if (this.parent0 != null)
            {
                this.parent0.children.Remove(this);
            }
            this.parent0 = p;
            if (p != null)
            {
                p.children.Add(this);
            }
        }

        public int childCount { get { return this.children.Count; } }

        public Transform GetChild(int index) { return this.children[index]; }

        public IEnumerator GetEnumerator() { return this.children.ToArray().GetEnumerator(); }

        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                {
                    if (c.name == part)
                    {
                        next = c;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                t = next;
            }
            return t;
        }

        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.parent0)
            {
                if (t == p)
                {
                    return true;
                }
            }
            return false;
        }

        public Vector3 position
        {
            get { return this.parent0 == null ? this.localPosition : this.parent0.TransformPoint(this.localPosition); }
            set { this.localPosition = this.parent0 == null ? value : this.parent0.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return this.parent0 == null ? this.localRotation : this.parent0.rotation * this.localRotation; }
            set { this.localRotation = this.parent0 == null ? value : Quaternion.Inverse(this.parent0.rotation) * value; }
        }

        public Vector3 localEulerAngles
        {
            get { return this.localRotation.eulerAngles; }
            set { this.localRotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return this.parent0 == null ? this.localScale : Vector3.Scale(this.parent0.lossyScale, this.localScale); }
        }

        /// <summary>
        /// TransformPoint and InverseTransformPoint are internal in this stub, while Unity's are
        /// public.
        /// </summary>
        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = this.localPosition + this.localRotation * Vector3.Scale(this.localScale, p);
            return this.parent0 == null ? local : this.parent0.TransformPoint(local);
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = (this.parent0 == null ? p : this.parent0.InverseTransformPoint(p)) - this.localPosition;
            Vector3 r = Quaternion.Inverse(this.localRotation) * local;
            return new Vector3(Div(r.x, this.localScale.x), Div(r.y, this.localScale.y), Div(r.z, this.localScale.z));
        }
    }
}
