// Stand-in for UnityEngine.Camera (Unity engine): orthographic camera over the whole screen.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public int cullingMask = -1;
        public float depth;

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>
        /// Always orthographic over the full screen: at 640 by 960, screen point (320, 480, 0) maps
        /// to the camera's own position.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = this.orthographicSize;
            Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * h * this.aspect, (position.y / Screen.height * 2f - 1f) * h, position.z);
            return this.transform.position + this.transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float h = this.orthographicSize;
            Vector3 local = Quaternion.Inverse(this.transform.rotation) * (position - this.transform.position);
            return new Vector3((local.x / (h * this.aspect) + 1f) * 0.5f * Screen.width, (local.y / h + 1f) * 0.5f * Screen.height, local.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(this.ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), this.transform.rotation * Vector3.forward);
        }
    }
}
