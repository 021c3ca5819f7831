using UnityEngine;

/// <summary>
/// In Start, pins this object to the top-left, top-centre or top-right of the screen, keeping its
/// z. With adDidShow true, it uses 90% of the screen height.
/// </summary>
public class PausePosition : MonoBehaviour {
  public Camera cam;
  public TextAlignment alinhamento;
  
  public static bool ADVER = false;
  
  void Start() {
    adViewDidChange(true);
  }
  
  void OnDestroy() {
    
  }
  
  private void adViewDidChange(bool adDidShow) {
  	
    float world;
    if (adDidShow){
	    world = Screen.height*0.9f;
	}
    else{
	    world = Screen.height;
	}
	
	
	// Vector3.up*world is the screen point (0, world); on a 1000-pixel-high screen with adDidShow
	// true, that gives y = 900. The ray's origin lies on the near plane under that point.
	Ray ray = cam.ScreenPointToRay(Vector3.up * world);
    
    switch(alinhamento){
    case TextAlignment.Left:
		transform.position = new Vector3(ray.origin.x , ray.origin.y , transform.position.z);
      break;
      
    case TextAlignment.Center:
		ray = cam.ScreenPointToRay(Vector3.up * world + Vector3.right * Screen.width*0.5f);
		transform.position = new Vector3(ray.origin.x , ray.origin.y , transform.position.z);
      break;
      
    case TextAlignment.Right:
		ray = cam.ScreenPointToRay(Vector3.up * world + Vector3.right * Screen.width);
		transform.position = new Vector3(ray.origin.x , ray.origin.y , transform.position.z);
       break;
    }
    
  }
}
