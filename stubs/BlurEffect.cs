// Stand-in for the Unity engine's standard-assets image effect: CameraController only switches it on and off.
using UnityEngine;

public class BlurEffect : MonoBehaviour
{
}
