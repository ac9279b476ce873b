// Stand-ins for the outside packages the scripts call: a colour picker, an orbit camera, a
// minimap and an AI rig. None of them draws or steers anything here.
using UnityEngine;

namespace uCPf
{
    public class ColorPicker : MonoBehaviour
    {
        public Color hsv;

        public void UpdateUI()
        {
        }
    }
}

namespace RAIN.Core
{
    public class AI
    {
        public GameObject Body;
    }

    public class AIRig : MonoBehaviour
    {
        public AI AI = new AI();
    }
}

public class bl_CameraOrbit : MonoBehaviour
{
    public float horizontal, vertical, Distance;
}

public class bl_MiniMapItem : MonoBehaviour
{
    public void HideItem()
    {
        gameObject.SetActive(false);
    }
}
