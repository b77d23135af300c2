using UnityEngine;

[System.Serializable]
public class roomGraveyard : MonoBehaviour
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
    // Exits are ignored until 0.1 s of frame time has passed.
    deadZone = 0.1f;

    //GetComponents
    gameEngine = (GameLogic) GetComponent("GameLogic");

    //initialize room
    gameEngine.ChangeBackground("Backgrounds/27-Graveyard");
    levelObject= (GameObject) Instantiate(Resources.Load("Levels/levelGraveyard"),
      new Vector3(0,0,0),Quaternion.identity);

    //Initialize Audio
    GameObject.Find("sndBGM").SendMessage("PlayTrack",4,SendMessageOptions.DontRequireReceiver);
    GameObject.Find("sndFootsteps").SendMessage("SetType",2,SendMessageOptions.DontRequireReceiver);

    //Day-dependent changes
    if(gameEngine.GetGlobalVariable("gameDay")!=4||int.Parse(GlobalStorage.dialogVariables["Day4WordsMother"].ToString())!=1)
    {
      //Remove elements
      Destroy(GameObject.Find("sceneryMother"));
      // The mother stays only on day 4 when Day4WordsMother is 1. Because of the ||, the
      // dictionary is read only on day 4, and int.Parse throws if that value is not an integer
      // string.
      Destroy(GameObject.Find("triggerMother"));
    }

    if (gameEngine.GetGlobalVariable("day4done")==1&&gameEngine.GetGlobalVariable("gameDay")==4)
    {
      gameEngine.FirePaperParticles(0);
    }

    if(gameEngine.GetGlobalVariable("gameDay")==5)
    {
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
      case "triggerGrave":
        if (gameEngine.GameButton("Interact") && gameEngine.GameState==0) {
          //Day-dependent dialog
          int day = gameEngine.GetGlobalVariable("gameDay");
          // The grave opens dialog 31 only on day 4. Other days do nothing.
          if (day == 4) gameEngine.EnterDialog(31);
        }
      break;
      case "triggerMother":
        if (gameEngine.GameButton("Interact") && gameEngine.GameState==0) {
          int day = gameEngine.GetGlobalVariable("gameDay");
          // Dialog 28 is reachable only on day 4, the only day the mother is kept.
          if (day == 4) gameEngine.EnterDialog(28);
        }
      break;
    }
  }

  //Logic to be executed when player leaves room right
  void  ExitRight()
  {
    if(deadZone<=0){
      // The right edge leads to roomFlatExternal and the left edge to roomChurchExternal.
      gameEngine.LoadLevel("roomFlatExternal",new Vector3(-1,-1.4f,4));
    }
  }

  //Logic to be executed when player leaves room left
  void  ExitLeft()
  {

    if(deadZone<=0){
      gameEngine.LoadLevel("roomChurchExternal",new Vector3(-1,0.5f,-4.4f));
    }
  }

  //Delete all room related objects
  void  OnDestroy()
  {
    if (levelObject!=null) {
      // The name passed on is the clone's, e.g. levelGraveyard(Clone).
      gameEngine.DeleteObject(levelObject.name);
    }
  }




}
