using UnityEngine;
using BelvoNex;

/// <summary>
/// Each frame, turns this object to the camera's yaw minus 180 degrees while keeping its own x and
/// z angles.
/// </summary>
public class CameraFacing : MonoBehaviour
{
  public Camera referenceCamera;

  Vector3 _vec3;
  /// <summary>
  /// The camera comes first from the ViralLeader's cameraTransform, else any assigned
  /// referenceCamera, else the first "Player"-tagged object with a Camera, else Camera.main.
  /// </summary>
  void Awake()
  {
    if (null != ViralLeader.instance && null != ViralLeader.instance.cameraTransform)
    {
      referenceCamera = ViralLeader.instance.cameraTransform.GetComponent<Camera>();
    }

    if (null != referenceCamera)
    {
      return;
    }

    GameObject[] g = GameObject.FindGameObjectsWithTag("Player");
    foreach (GameObject gg in g)
    {
      if (null == gg.GetComponent<Camera>())
      {
        continue;
      }

      referenceCamera = gg.GetComponent<Camera>();
      break;
    }

    if (null == referenceCamera)
    {
      referenceCamera = Camera.main;
    }
  }

  void Update()
  {
    _vec3 = transform.localRotation.eulerAngles;
    _vec3.y = referenceCamera.transform.rotation.eulerAngles.y - 180f;
    transform.localRotation = Quaternion.Euler(_vec3.x, _vec3.y, _vec3.z);
  }
}
