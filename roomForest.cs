using UnityEngine;

[System.Serializable]
public class roomForest : MonoBehaviour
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
    // Exits wait 0.1 s, about 6 frames at 60 fps, so a new arrival is not sent on at once.
    deadZone = 0.1f;

    //GetComponents
    gameEngine = (GameLogic) GetComponent("GameLogic");

    //initialize room
    gameEngine.ChangeBackground("Backgrounds/28-Woods");
    levelObject= (GameObject) Instantiate(Resources.Load("Levels/levelForest"),
      new Vector3(0,0,0),Quaternion.identity);

    //Initialize Audio
    GameObject.Find("sndBGM").SendMessage("PlayTrack",4,SendMessageOptions.DontRequireReceiver);
    GameObject.Find("sndFootsteps").SendMessage("SetType",2,SendMessageOptions.DontRequireReceiver);

    //Day-dependent changes
    if (gameEngine.GetGlobalVariable("day4done")==1&&gameEngine.GetGlobalVariable("gameDay")==4)
    {
      // Only on day 4 and only after day4done is 1.
      gameEngine.FirePaperParticles(0);
    }

    if(gameEngine.GetGlobalVariable("gameDay")==5)
    {
      // Rain only on day 5, independent of the particle check above.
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
      case "triggerPath":
        if (gameEngine.GameButton("Interact") && gameEngine.GameState==0) {
          // The path opens only with Interact pressed and GameState 0, since this callback repeats
          // every physics step.
          gameEngine.LoadLevel("roomShortcut",new Vector3(-1,-0.5f,4));
        }

      break;
    }
  }

  //Logic to be executed when player leaves room right
  void  ExitRight()
  {
    if(deadZone<=0){
      gameEngine.LoadLevel("roomChurchExternal",new Vector3(-1,-0.5f,4));
    }
  }

  //Logic to be executed when player leaves room left
  void  ExitLeft()
  {
    if(deadZone<=0){
      // The right edge leads to the church and the left edge to the bike sheds.
      gameEngine.LoadLevel("roomBikeSheds",new Vector3(-1,-0.8f,-4.4f));
    }

  }

  //Delete all room related objects
  void  OnDestroy()
  {
    if (levelObject!=null) {
      // The name includes the (Clone) suffix from Instantiate.
      gameEngine.DeleteObject(levelObject.name);
    }
  }





}
