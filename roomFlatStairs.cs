using UnityEngine;

[System.Serializable]
public class roomFlatStairs : MonoBehaviour
{
  //GameObjects
  private GameObject levelObject;

  //Variables
  private float deadZone;

  //Components
  private GameLogic gameEngine;



  // Use this for initialization
  void  Start ()
  {
    // Both exits are ignored for the first 0.1 s, about 6 frames at 60 fps.
    deadZone = 0.1f;

    //GetComponents
    gameEngine = (GameLogic) GetComponent("GameLogic");

    //initialize room
    gameEngine.ChangeBackground("Backgrounds/24-FlatStairs");
    levelObject= (GameObject) Instantiate(Resources.Load("Levels/levelFlatStairs"),
      new Vector3(0,0,0),Quaternion.identity);

    //Initialize Audio
    GameObject.Find("sndBGM").SendMessage("PlayTrack",3,SendMessageOptions.DontRequireReceiver);
    GameObject.Find("sndFootsteps").SendMessage("SetType",0,SendMessageOptions.DontRequireReceiver);
  }

  // Update is called once per frame
  void Update ()
  {
    if (deadZone>0) {
      deadZone-=Time.deltaTime;
    }
  }

  //Niggle logic
  void OnTriggerStay(Collider other)
  {
    // No interaction spots exist in this room, so any trigger overlap is ignored.
    switch (other.name)
    {

    }
  }

  //Logic to be executed when player leaves room right
  void  ExitRight()
  {
    if(deadZone<=0){
      // The right edge leads outside and the left edge leads to the balcony.
      gameEngine.LoadLevel("roomFlatExternal",new Vector3(-1,-1.2f,-1.5f));
    }
  }

  //Logic to be executed when player leaves room left
  void  ExitLeft()
  {

    if(deadZone<=0){
      gameEngine.LoadLevel("roomFlatBalcony",new Vector3(-1,-0.1f,-3));
    }
  }

  //Delete all room related objects
  void  OnDestroy()
  {
    if (levelObject!=null) {
      // The name passed on includes the (Clone) suffix added by Instantiate.
      gameEngine.DeleteObject(levelObject.name);
    }
  }




}
