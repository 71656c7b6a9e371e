// Stand-in for UnityEngine.Rect (Unity engine): 2D rectangle.
namespace UnityEngine
{
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public Rect(Rect source) : this(source.x, source.y, source.width, source.height)
        {
        }

        public float xMin { get { return this.x; } }
        public float yMin { get { return this.y; } }
        public float xMax { get { return this.x + this.width; } }
        public float yMax { get { return this.y + this.height; } }

        public bool Contains(Vector2 p) { return p.x >= this.xMin && p.x < this.xMax && p.y >= this.yMin && p.y < this.yMax; }

        public bool Contains(Vector3 p) { return this.Contains((Vector2)p); }

        public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", this.x, this.y, this.width, this.height); }
    }
}
