/*
 * Scrolls the road texture and recycles a pool of 14 Lamppost objects, made from the cactus
 * prefab, along x=-8.5. Start builds the pool and works out the spawn interval. In GAME, Update
 * lays the pool out again after a LOAD or GAMEOVER frame has cleared treeInited. Then, every
 * roadtimer seconds, it activates the first inactive post at z=350.
 */
using System.Collections.Generic;
using UnityEngine;

public class Road : MonoBehaviour
{
	public MeshRenderer mesh;
	public float speedRoll;
	public float size =243f;
	
	public GameObject cactus;
	float timer;
	float roadtimer;
	bool hasCreated = false;
	int index;
	Vector3 position;
	bool lefting = true;
	float treeSpeed;
	/// <summary>
	/// Starts true, so the pool is laid out again only after a LOAD or GAMEOVER frame has cleared
	/// it.
	/// </summary>
	bool treeInited = true;
	public List<Lamppost> o_left;
	GameObject item;

	// Use this for initialization

    void Start()
    {
		o_left= new List<Lamppost>();
		// This reduces to mainTextureScale.y/(speedRoll*10). With size 243, a scale of 3 and
		// speedRoll 0.5: 243/(0.5*81)/10 = 0.6 seconds.
		roadtimer = size / ((speedRoll * (size / mesh.material.mainTextureScale.y)))/10f;
	
		// Gives this road its own material instance, so the offset changes below do not touch the
		// shared asset.
		this.mesh.material = new Material(mesh.material);
        // World units per texture repeat; times speedRoll, it gives posts the same speed as the
        // scrolling texture. Example: 243/3 = 81, so speedRoll 0.5 gives 40.5.
        treeSpeed = size / mesh.material.mainTextureScale.y;
		for(index=0; index<14; index++){
			// Spaced 20 apart here; initTrees later spreads them 30 apart, down to z = 350-13*30 =
			// -40.
			position =new  Vector3(-8.5f,-3,350-(index*20));
			item=Instantiate(cactus,position,Quaternion.identity) as GameObject;
			o_left.Add(item.GetComponent<Lamppost>());
		}
    }

    void Update()
    {
        
		if(LevelManager.Instance.levelstate==LevelManager.LevelStates.GAME){
        	initTrees();
        
        	timer += Time.deltaTime;
        
        	if (timer > roadtimer)
        	{
            	Create(350f,lefting);
            	timer = 0f;
			}
		 
            this.mesh.material.mainTextureOffset += new Vector2(0f, -this.speedRoll * Time.deltaTime);
            // Shifting by a whole 10 keeps the offset bounded, and a whole-number shift leaves a
            // repeating texture looking the same.
            if (this.mesh.material.mainTextureOffset.y < -10f)
            {
                this.mesh.material.mainTextureOffset += new Vector2(0f, 10f);
            }
		}else if(LevelManager.Instance.levelstate==LevelManager.LevelStates.LOAD){
			treeInited=false;
		}else if(LevelManager.Instance.levelstate==LevelManager.LevelStates.GAMEOVER){
			treeInited=false;
		}
    }
    
    void initTrees()
    {
        if(treeInited)
            return;
        
		Debug.Log("initTrees");
        
        for(index=0; index<o_left.Count; index++){
        	o_left[index].Activate(new Vector3(-8.5f,-3,350-(index*30)), speedRoll * treeSpeed);
        }
       
        treeInited=true;
    }
    /// <summary>
    /// If every post is already active, nothing is spawned for this interval.
    /// </summary>
    private void Create(float zposition, bool lefting)
    {
        hasCreated = false;
        for (int i = 0; i < o_left.Count; i++)
        {
            if (o_left[i].isActive == false)
            {
                o_left[i].Activate(new Vector3(-8.5f,-3,zposition), speedRoll * treeSpeed);
                hasCreated = true;
                break;
            }
        }
    }
	
	/// <summary>
	/// Only speeds are zeroed; posts keep their positions and active flags.
	/// </summary>
	public void stopTrees(){
		Debug.Log("stopTrees");
		for (int i = 0; i < o_left.Count; i++)
        {
			o_left[i].setSpeed(0);
        }
	}
}
