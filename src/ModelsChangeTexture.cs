using UnityEngine; 

public class ModelsChangeTexture : MonoBehaviour {
	
	public Texture2D[] ttLighting=new Texture2D[3];
	
	public GameObject lighting;
	
	private int i;
	
	// Use this for initialization
	void Start () {
		lighting = GameObject.Find("Assets/Fbx/Track/Element/Light");
		InvokeRepeating("Change",0,0.3f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void Change()
	{
		renderer.material.mainTexture = ttLighting[i++%3];
	}
}
