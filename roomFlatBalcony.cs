using UnityEngine;

[System.Serializable]
public class roomFlatBalcony : MonoBehaviour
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
    // Exits wait until 0.1 s of frame time has elapsed.
    deadZone = 0.1f;

    //GetComponents
    gameEngine = (GameLogic) GetComponent("GameLogic");

    //initialize room
    gameEngine.ChangeBackground("Backgrounds/25-FlatBalcony");
    levelObject= (GameObject) Instantiate(Resources.Load("Levels/levelFlatBalcony"),
      new Vector3(0,0,0),Quaternion.identity);
    gameEngine.MagnifyPlayer(1.3f);

    //Initialize Audio
    GameObject.Find("sndBGM").SendMessage("PlayTrack",3,SendMessageOptions.DontRequireReceiver);
    GameObject.Find("sndFootsteps").SendMessage("SetType",0,SendMessageOptions.DontRequireReceiver);

    //Night Changes
    if (gameEngine.GetGlobalVariable("gameDay")==5)
    {
      // Rain only on day 5.
      gameEngine.RainOn();
    }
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
    switch (other.name)
    {
      case "triggerEntrance":
        // The door works only with Interact pressed and GameState 0, because this callback repeats
        // every physics step.
        if (gameEngine.GameButton("Interact") && gameEngine.GameState==0) {
          gameEngine.LoadLevel("roomFlatInternal",new Vector3(-1,-0.2f,4));
        }
      break;
    }
  }

  //Logic to be executed when player leaves room right
  void  ExitRight()
  {
    if(deadZone<=0){
      // The right edge leads to the stairs. The left edge does nothing here.
      gameEngine.LoadLevel("roomFlatStairs",new Vector3(-1,0.5f,3.4f));
    }
  }

  //Logic to be executed when player leaves room left
  void  ExitLeft()
  {
    if(deadZone<=0){

    }
  }

  //Delete all room related objects
  void  OnDestroy()
  {
    if (levelObject!=null) {
      // The name includes the (Clone) suffix added by Instantiate.
      gameEngine.DeleteObject(levelObject.name);
    }
  }

}
