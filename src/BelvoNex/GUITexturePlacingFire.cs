/*
 * On Awake, sizes and places this object's GUITexture pixelInset in proportion to a 1920x1080
 * reference screen. The inset depends on the screen only through GUIsF.
 */
using UnityEngine;

namespace BelvoNex
{
  public class GUITexturePlacingFire : MonoBehaviour
  {
    public float guiRatioy = 0;
    public float guiRatiox = 0;

    public float sWidth = 0;
    public float sHeigth = 0;
    public Vector3 GUIsF;
    public GUISkin SKIN;
    public float xfactor;
    public float yfactor;
    public float xposition;
    public float yposition;
    public float xdistance;
    public float ydistance;
    public float xspace;

    public int xdistancefact;
    public int ydistancefact;

    public float buttonxsize;
    public float buttonysize;

    Rect _rect;
    void Awake()
    {
      sWidth = Screen.width;
      xposition = sWidth / 12;
      sHeigth = Screen.height;
      buttonxsize = sWidth / (xfactor);
      buttonysize = sWidth / (yfactor);
      xdistance = (sWidth / xdistancefact);
      ydistance = (sHeigth / ydistancefact);
      guiRatioy = sWidth / 1920f;
      guiRatiox = sHeigth / 1080f;

      GUIsF = new Vector3(guiRatiox, guiRatioy, 1f);


      _rect = GetComponent<GUITexture>().pixelInset;
      // At 1280x720, GUIsF.x = 720/1080 ≈ 0.667, so x ≈ 1280 − 137 = 1143 and width and height ≈
      // 133. GUIsF.y = 1280/1920 ≈ 0.667, so y ≈ 123.
      _rect.x = sWidth - (205 * GUIsF.x);
      _rect.y = 185 * GUIsF.y;
      _rect.width = 200 * GUIsF.x;
      _rect.height = 200 * GUIsF.x;
      GetComponent<GUITexture>().pixelInset = _rect;

    }
  }
}
