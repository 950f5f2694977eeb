/*
 * Declares a component marked to run in edit mode as well as play mode, with no members.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SceneViewCameraFollower : MonoBehaviour {
}
