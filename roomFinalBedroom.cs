using UnityEngine;

[System.Serializable]
public class roomFinalBedroom : MonoBehaviour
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
    // Exits are ignored for 0.1 s, about 6 frames at 60 fps.
    deadZone = 0.1f;

    //GetComponents
    gameEngine = (GameLogic) GetComponent("GameLogic");

    //initialize room
    gameEngine.ChangeBackground("Backgrounds/33-FinalBedroom");
    levelObject= (GameObject) Instantiate(Resources.Load("Levels/levelFinalBedroom"),
      new Vector3(0,0,0),Quaternion.identity);
    gameEngine.MagnifyPlayer(1.2f);

    //Initialize Audio
    GameObject.Find("sndBGM").SendMessage("PlayTrack",-1,SendMessageOptions.DontRequireReceiver);  //stop music
    GameObject.Find("sndFootsteps").SendMessage("SetType",1,SendMessageOptions.DontRequireReceiver);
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
      case "triggerSister":
        if (gameEngine.GameButton("Interact") && gameEngine.GameState==0) {
          int day = gameEngine.GetGlobalVariable("gameDay");
          // The sister talks only on day 5, with dialog 38.
          if (day == 5) gameEngine.EnterDialog(38);
        }
      break;
      case "triggerJournal":
        if (gameEngine.GameButton("Interact") && gameEngine.GameState==0) {
          // The journal has no day check and opens on any day.
          gameEngine.ShowJournal();
        }
      break;
    }
  }

  //Logic to be executed when player leaves room right
  void  ExitRight()
  {
    if(deadZone<=0){

    }
  }

  //Logic to be executed when player leaves room left
  void  ExitLeft()
  {
    if(deadZone<=0){
      // While day5done is 0 the left exit leads to roomCarnival. Any other value loads the
      // Epilogue scene, leaving the room flow.
      if (gameEngine.GetGlobalVariable("day5done") == 0)
        gameEngine.LoadLevel("roomCarnival",new Vector3(-1,-0.8f,-4.4f));
      else
        Application.LoadLevel("Epilogue");
    }
  }

  //Delete all room related objects
  void  OnDestroy()
  {
    if (levelObject!=null) {
      // The name passed on is the clone's, e.g. levelFinalBedroom(Clone).
      gameEngine.DeleteObject(levelObject.name);
    }
  }

}
