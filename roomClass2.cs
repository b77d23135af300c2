using UnityEngine;

[System.Serializable]
public class roomClass2 : MonoBehaviour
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
    // Exits wait 0.5 s, about 30 frames at 60 fps.
    deadZone = 0.5f;

    //initialize room
    SendMessage("ChangeBackground","Backgrounds/14-Classroom");
    levelObject = (GameObject) Instantiate(Resources.Load("Levels/levelClass2"),
      new Vector3(0,0,0),Quaternion.identity);

    //GetComponents
    gameEngine = (GameLogic) GetComponent("GameLogic");

    //Initialize Audio
    GameObject.Find("sndBGM").SendMessage("PlayTrack",1,SendMessageOptions.DontRequireReceiver);
    GameObject.Find("sndFootsteps").SendMessage("SetType",4,SendMessageOptions.DontRequireReceiver);

    //Dependent changes
    if(gameEngine.GetGlobalVariable("gameDay")==5)
    {
      // On day 5 Anne and her trigger are removed, so the dialog case below is unreachable that
      // day.
      Destroy(GameObject.Find("characterAnne"));
      Destroy(GameObject.Find("triggerAnne"));
    }
  }

  // Update is called once per frame
  void Update ()
  {
    if (deadZone>0) {
      deadZone-=Time.deltaTime;
    }
  }

  //Logic to be executed when player leaves room left
  void  ExitLeft()
  {
    if(deadZone<=0){
      gameEngine.LoadLevel("roomSchoolCorridor",new Vector3(-1,-1.2f,-1.8f));
    }

  }

  //Logic to be executed when player leaves room right
  void  ExitRight()
  {

  }

  //Delete all room related objects
  void  OnDestroy()
  {
    if (levelObject!=null) {
      gameEngine.DeleteObject(levelObject.name);
    }
  }

  //Niggle logic
  void OnTriggerStay(Collider other)
  {
    switch (other.name)
    {
      case "triggerAnne":
        if (gameEngine.GameButton("Interact") && gameEngine.GameState==0) {
          int day = gameEngine.GetGlobalVariable("gameDay");
          // The dialog depends on the day: day 2 opens 15, day 3 opens 24 and day 4 opens 50. Days
          // 1 and 5 do nothing.
          if (day == 2) gameEngine.EnterDialog(15);
          else if (day == 3) gameEngine.EnterDialog(24);
          else if (day == 4) gameEngine.EnterDialog(50);
        }
      break;
    }
  }

}
