// Stand-in for Camera Filter Pack: the filters only carry their enabled switch, no drawing.
using UnityEngine;

public class CameraFilterPack_TV_VHS_Rewind : MonoBehaviour { }

public class CameraFilterPack_VHS_Tracking : MonoBehaviour { }

public class CameraFilterPack_FX_Drunk : MonoBehaviour { }

public class CameraFilterPack_Blur_Blurry : MonoBehaviour { }
