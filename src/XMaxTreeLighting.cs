using UnityEngine;

public class XMaxTreeLighting : MonoBehaviour {
  public Texture greenTextureOff;
  public Texture greenTextureOn;
  private float elapsedTime;
  // Use this for initialization
  void Start() {
   

  }

  // Update is called once per frame
  void Update() {
    // elapsedTime accumulates seconds, so the texture swaps every whole second: off on even seconds,
    // on on odd ones.
    if(((int)elapsedTime)%2==0){
      gameObject.GetComponent<Renderer>().material.mainTexture = greenTextureOff;
    }
    else{
      gameObject.GetComponent<Renderer>().material.mainTexture = greenTextureOn;
    }
  elapsedTime+= Time.deltaTime;

  }
}
