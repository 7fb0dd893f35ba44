/*
 * On Awake, scales and places this object's GUITexture pixelInset at a fixed offset, sized against
 * a 1920x1080 reference screen.
 */
using UnityEngine;

namespace BelvoNex
{
  public class GUITexturePlacingJoystick : MonoBehaviour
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
      // The offsets use GUIsF.y (width/1920) and the square's size uses GUIsF.x (height/1080). For
      // example, at 1280x720 the inset sits at about (147, 147) with sides of about 133.
      _rect.x = 220 * GUIsF.y;
      _rect.y = 220 * GUIsF.y;
      _rect.width = 200 * GUIsF.x;
      _rect.height = 200 * GUIsF.x;
      GetComponent<GUITexture>().pixelInset = _rect;


    }
  }
}
